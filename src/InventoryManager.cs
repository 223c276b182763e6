/*
 * Carries out the in-game menu's item actions on the static Inventory arrays: using, equipping,
 * combining, swapping, moving to and from the chest, reloading and placing pickups. Start finds
 * the Player's PlayerManager and the Meta object's InGameMenuManager, whose selection and
 * c_selection indices pick the slots each action works on. Most actions end with
 * UpdateInventoryAmmo, which recounts the three ammo totals from the carried slots so GetAmmoCount
 * matches the array. Slots hold shared Item objects, so changing qty on an Item read from a slot
 * changes that slot.
 */
using UnityEngine;

public class InventoryManager : MonoBehaviour
{
    /// <summary>
    /// Found by tag in Start. InventoryUse and KeyMenuUse return early while player is null.
    /// </summary>
    PlayerManager player;
    InGameMenuManager menu;

    /// <summary>
    /// These are totals across all carried slots, rebuilt by UpdateInventoryAmmo rather than kept
    /// up by hand.
    /// </summary>
    public int handgun_ammo { get; set; } = 0;
    public int shotgun_ammo { get; set; } = 0;
    public int magnum_ammo { get; set; } = 0;
    
    private void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerManager>();
        menu = GameObject.FindGameObjectWithTag("Meta").GetComponent<InGameMenuManager>();
        // Runs once so the totals match the starting carried ammo before any action.
        UpdateInventoryAmmo();
    }

    public void InventoryUse()
    {
        if (player == null)
            return;

        // This is the slot's own Item object, so the qty decrements below change the slot
        // directly.
        Item selected_item = Inventory.player[menu.selection];

        // ====== HEAL ======

        if (selected_item.name == ItemDatabase.item_dictionary[ItemDatabase.item.painkillers])
        {
            if (player.current_health < player.max_health)
            {
                // Heals a quarter of max_health, capped at max_health. For example, max 100 and
                // health 90 gives 90 + 25, clamped to 100. At full health nothing is used up.
                player.current_health = Mathf.Clamp(player.current_health + (int)Mathf.Round(player.max_health / 4), 0, player.max_health);
                selected_item.qty -= 1;
            }
        }
        else if (selected_item.name == ItemDatabase.item_dictionary[ItemDatabase.item.medkit])
        {
            if (player.current_health < player.max_health)
            {
                player.current_health = player.max_health;
                selected_item.qty -= 1;
            }
        }

        // Weapons toggle by name. Choosing a weapon with the same name as the equipped one
        // unequips it to an empty Item; any other weapon becomes equipped as the slot's own
        // object.
        if (selected_item.name == ItemDatabase.item_dictionary[ItemDatabase.item.handgun])
        {
            Inventory.equipped = (Inventory.equipped.name == selected_item.name) ? new Item("empty") : Inventory.player[menu.selection];
        }
        else if (selected_item.name == ItemDatabase.item_dictionary[ItemDatabase.item.shotgun])
        {
            Inventory.equipped = (Inventory.equipped.name == selected_item.name) ? new Item("empty") : Inventory.player[menu.selection];
        }
        else if (selected_item.name == ItemDatabase.item_dictionary[ItemDatabase.item.magnum])
        {
            Inventory.equipped = (Inventory.equipped.name == selected_item.name) ? new Item("empty") : Inventory.player[menu.selection];
        }
        else if (selected_item.name == ItemDatabase.item_dictionary[ItemDatabase.item.holy_candle])
        {
            if (player.infection > 0)
            {
                player.infection = 0;
                selected_item.qty -= 1;
            }
        }
        else if (selected_item.name == ItemDatabase.item_dictionary[ItemDatabase.item.adrenaline])
        {
            if (player.adrenaline < 100f)
            {
                player.adrenaline = 100f;
                selected_item.qty -= 1;
            }
        }

        // An item whose count reaches zero frees its slot. An empty slot (qty -1) also passes here
        // and is simply replaced by a new empty Item.
        if (selected_item.qty <= 0)
        {
            Inventory.player[menu.selection] = new Item("empty");
        }

        // Refreshes the shown weapon model and attack timing, since the equipped item may have
        // changed.
        player.UpdateEquippedMeshDisplay();
        player.UpdateAttackAlarmTime();
    }

    public void UpdateInventoryAmmo()
    {
        // Sums into locals and writes the properties at the end, so every carried stack of one
        // ammo type adds up. For example, two 64-round handgun stacks give 128.
        Item item = null;
        int handgun_ammo = 0;
        int shotgun_ammo = 0;
        int magnum_ammo = 0;

        for (int i = 0; i < Inventory.player.Length; i++)
        {
            item = Inventory.player[i];

            if (item.name == ItemDatabase.item_dictionary[ItemDatabase.item.handgun_ammo])
            {
                handgun_ammo += item.qty;
            }
            else if (item.name == ItemDatabase.item_dictionary[ItemDatabase.item.shotgun_ammo])
            {
                shotgun_ammo += item.qty;
            }
            else if (item.name == ItemDatabase.item_dictionary[ItemDatabase.item.magnum_ammo])
            {
                magnum_ammo += item.qty;
            }
        }

        this.handgun_ammo = handgun_ammo;
        this.shotgun_ammo = shotgun_ammo;
        this.magnum_ammo = magnum_ammo;
    }

    public int GetAmmoCount(string ammo_type)
    {
        if (ammo_type == ItemDatabase.item_dictionary[ItemDatabase.item.handgun_ammo])
        {
            return handgun_ammo;
        }
        else if (ammo_type == ItemDatabase.item_dictionary[ItemDatabase.item.shotgun_ammo])
        {
            return shotgun_ammo;
        }
        else if (ammo_type == ItemDatabase.item_dictionary[ItemDatabase.item.magnum_ammo])
        {
            return magnum_ammo;
        }
        else
        {
            // Any other name, including null, counts as 0.
            return 0;
        }
    }

    public bool PlaceItemInInventory(Item item)
    {
        // item_amount is what still needs a home; it shrinks as matching stacks are topped up.
        int item_amount = item.qty;
        for (int i = 0; i < Inventory.player.Length; i++)
        {
            if (item_amount <= 0)
                break;

            // An empty slot takes the whole remainder at once, and the new Item clamps it to its
            // max_qty.
            if (Inventory.player[i].name == "empty")
            {
                Inventory.player[i] = new Item(item.name, item_amount);
                UpdateInventoryAmmo();
                return true;
            }
            else if (Inventory.player[i].name == item.name && Inventory.player[i].qty < Inventory.player[i].max_qty)
            {
                Inventory.player[i].qty += item_amount;
                if (Inventory.player[i].qty > Inventory.player[i].max_qty)
                {
                    item_amount = Inventory.player[i].qty - Inventory.player[i].max_qty;
                    Inventory.player[i].qty = Inventory.player[i].max_qty;
                }
                else
                    item_amount = 0;
            }
        }

        // The remainder still equals the original qty only when nothing was placed. Returning
        // false then lets WithdrawFromStorage put the item back.
        if (item_amount == item.qty)
        {
            return false;
        }

        // A leftover from partly topped-up stacks goes to the first free chest slot.
        if (item_amount > 0)
        {
            for (int i = 0; i < Inventory.chest.Length; i++)
            {
                if (Inventory.chest[i].name == "empty")
                {
                    Inventory.chest[i] = new Item(item.name, item_amount);
                    break;
                }
            }
        }

        UpdateInventoryAmmo();
        return true;
    }

    /// <summary>
    /// Puts one key item in the first empty key slot; with no empty slot, nothing happens.
    /// </summary>
    public void PlaceInKeyItems(string item_name)
    {
        for (int i = 0; i < Inventory.key_items.Length; i++)
        {
            if (Inventory.key_items[i].name == "empty")
            {
                Inventory.key_items[i] = new Item(item_name);
                break;
            }
        }
    }

    public bool CheckKeyItemExists(string item_name)
    {
        for (int i = 0; i < Inventory.key_items.Length; i++)
        {
            if (Inventory.key_items[i].name == item_name)
            {
                return true;
            }
        }
        return false;
    }

    public void CombineItems()
    {
        Item[] selected_item_list = null;
        // Picks the array the open menu screen shows; the storage_inventory screen works on the
        // carried items. Any other screen leaves the array null, and the method returns.
        switch (menu.current_screen)
        {
            case InGameMenuManager.menu_screen.inventory:
                selected_item_list = Inventory.player;
                break;
            case InGameMenuManager.menu_screen.key:
                selected_item_list = Inventory.key_items;
                break;
            case InGameMenuManager.menu_screen.storage:
                selected_item_list = Inventory.chest;
                break;
            case InGameMenuManager.menu_screen.storage_inventory:
                selected_item_list = Inventory.player;
                break;
        }

        if (selected_item_list == null)
        {
            return;
        }

        // Choosing the held slot again cancels the pick.
        if (menu.c_selection == menu.selection)
        {
            menu.c_selection = -1;
            return;
        }

        // Works in two presses. A c_selection below 0 means nothing is held, so the first press
        // remembers the slot; the second press combines, merges or swaps that slot with the newly
        // selected one.
        if (menu.c_selection <= -1)
        {
            menu.c_selection = menu.selection;
        }
        else
        {
            // The selected slot's partner list must name the held item. ItemCombinations then
            // rewrites the selected slot with the result, and the held slot is emptied.
            if (selected_item_list[menu.selection].combine_input != null
                && selected_item_list[menu.selection].combine_input.Contains(selected_item_list[menu.c_selection].name))
            {
                ItemCombinations(selected_item_list[menu.c_selection].name, selected_item_list);
                selected_item_list[menu.c_selection] = new Item("empty");
            }
            else if (selected_item_list[menu.selection].name == selected_item_list[menu.c_selection].name
                && selected_item_list[menu.selection].name != "empty")
            {
                // Merges two stacks of the same item. For example, 990 selected plus 20 held gives
                // 1010, so too_much is 11: the selected stack becomes 999 and the held slot keeps
                // 11. With no overflow, the held slot is emptied.
                int too_much = 0;
                selected_item_list[menu.selection].qty += selected_item_list[menu.c_selection].qty;
                if (selected_item_list[menu.selection].qty > selected_item_list[menu.selection].max_qty)
                {
                    too_much = selected_item_list[menu.selection].qty - selected_item_list[menu.selection].max_qty;
                }
                if (too_much == 0)
                {
                    selected_item_list[menu.c_selection] = new Item("empty");
                }
                else
                {
                    selected_item_list[menu.selection].qty -= too_much;
                    selected_item_list[menu.c_selection].qty = too_much;
                }
            }
            else
            {
                // Anything else, including an empty slot, is a plain swap of the two slots.
                Item temp = selected_item_list[menu.c_selection];
                selected_item_list[menu.c_selection] = selected_item_list[menu.selection];
                selected_item_list[menu.selection] = temp;
            }
            // Clears the held pick after any second press.
            menu.c_selection = -1;
        }
        UpdateInventoryAmmo();
    }

    public void KeyMenuUse()
    {
        if (player == null)
            return;

        Debug.Log("Key Item Use");

        // Opening the fish hook box turns it into a fish hook in the same key slot.
        if (Inventory.key_items[menu.selection].name == ItemDatabase.item_dictionary[ItemDatabase.item.fish_hook_box])
        {
            Inventory.key_items[menu.selection] = new Item(ItemDatabase.item_dictionary[ItemDatabase.item.fish_hook]);
        }
    }

    public void FileMenuUse()
    {
    }

    public void WithdrawFromStorage()
    {
        Item withdrawn_item = Inventory.chest[menu.selection];
        // The chest slot is emptied first, so a leftover from topping up always has a chest slot,
        // and it is given back if nothing was placed.
        Inventory.chest[menu.selection] = new Item("empty");
        if (!PlaceItemInInventory(withdrawn_item))
            Inventory.chest[menu.selection] = withdrawn_item;

        UpdateInventoryAmmo();
    }

    public void SendToStorage()
    {
        Item stored_item = Inventory.player[menu.selection];
        if (stored_item.name == "empty")
            return;

        // A reference comparison: only the exact Item object that is equipped gets unequipped when
        // it leaves the carried slots.
        if (stored_item == Inventory.equipped)
            Inventory.equipped = new Item("empty");

        // If the chest has no empty slot, the item stays in its carried slot.
        for (int i = 0; i < Inventory.chest.Length; i++)
        {
            if (Inventory.chest[i].name == "empty")
            {
                Inventory.chest[i] = stored_item;
                // The player slot is cleared only once a chest slot has taken the item.
                Inventory.player[menu.selection] = new Item("empty");
                break;
            }
        }

        UpdateInventoryAmmo();
        // Refreshes the model in case the equipped weapon was just put away.
        player.UpdateEquippedMeshDisplay();
    }


    public void ReloadWeapon()
    {
        if (Inventory.equipped.name == "empty")
            return;

        // The rounds needed to fill the clip; for example, a shotgun at 4 of 6 needs 2.
        int diff_from_max = Mathf.Abs(Inventory.equipped.clip - Inventory.equipped.clip_size);

        int removed_ammo = 0;
        Item storage_item = null;
        for (int i = 0; i < Inventory.player.Length; i++)
        {
            storage_item = Inventory.player[i];

            if (storage_item.name == Inventory.equipped.corresponding_ammo)
            {
                // A stack that covers what is still needed gives exactly that and stops the
                // search. A smaller stack is used up whole and the search goes on. For example,
                // needing 6 with stacks of 4 and 10 takes 4, then 2, leaving 8.
                if (storage_item.qty >= diff_from_max - removed_ammo)
                {
                    storage_item.qty -= diff_from_max - removed_ammo;
                    removed_ammo = diff_from_max;

                    if (storage_item.qty <= 0)
                    {
                        // A stack emptied by the reload frees its slot.
                        Inventory.player[i] = new Item("empty");
                    }
                    break;
                    
                }
                else
                {
                    removed_ammo += storage_item.qty;
                    Inventory.player[i] = new Item("empty");
                    if (removed_ammo >= diff_from_max)
                        break;
                }

            }
        }

        // Only the rounds actually found are added, so with no matching ammo the clip is
        // unchanged.
        Inventory.equipped.clip += removed_ammo;
        UpdateInventoryAmmo();
    }

    void ItemCombinations(string c_selection_item_name, Item[] item_list)
    {
        // Random.Range(0, 100) on ints returns 0 to 99, so upgrade_ammo is false about 12 times in
        // 100. False picks the larger *_50_amount yields.
        bool upgrade_ammo = (Random.Range(0, 100) < 12) ? false : true;
        int result;
        int handgun_00_amount = 12;
        int handgun_50_amount = 18;
        int shotgun_00_amount = 4;
        int shotgun_50_amount = 6;
        int magnum_00_amount = 5;
        int magnum_50_amount = 6;

        // c_selection_item_name is the held item and item_list[menu.selection] the target. A + A
        // makes handgun ammo; A + B makes shotgun ammo.
        if (c_selection_item_name == ItemDatabase.item_dictionary[ItemDatabase.item.gunpowder_a])
        {
            if (item_list[menu.selection].name == ItemDatabase.item_dictionary[ItemDatabase.item.gunpowder_a])
            {
                result = (upgrade_ammo) ? handgun_00_amount : handgun_50_amount;
                item_list[menu.selection] = new Item(ItemDatabase.item_dictionary[ItemDatabase.item.handgun_ammo], result);
            }
            if (item_list[menu.selection].name == ItemDatabase.item_dictionary[ItemDatabase.item.gunpowder_b])
            {
                result = (upgrade_ammo) ? shotgun_00_amount : shotgun_50_amount;
                item_list[menu.selection] = new Item(ItemDatabase.item_dictionary[ItemDatabase.item.shotgun_ammo], result);
            }
        }

        // B + B makes magnum ammo; B + A makes shotgun ammo.
        if (c_selection_item_name == ItemDatabase.item_dictionary[ItemDatabase.item.gunpowder_b])
        {
            if (item_list[menu.selection].name == ItemDatabase.item_dictionary[ItemDatabase.item.gunpowder_b])
            {
                result = (upgrade_ammo) ? magnum_00_amount : magnum_50_amount;
                item_list[menu.selection] = new Item(ItemDatabase.item_dictionary[ItemDatabase.item.magnum_ammo], result);
            }
            if (item_list[menu.selection].name == ItemDatabase.item_dictionary[ItemDatabase.item.gunpowder_a])
            {
                result = (upgrade_ammo) ? shotgun_00_amount : shotgun_50_amount;
                item_list[menu.selection] = new Item(ItemDatabase.item_dictionary[ItemDatabase.item.shotgun_ammo], result);
            }
        }

        // Hook and floss give hook_and_floss in either order.
        if (c_selection_item_name == ItemDatabase.item_dictionary[ItemDatabase.item.fish_hook] && 
            item_list[menu.selection].name == ItemDatabase.item_dictionary[ItemDatabase.item.dental_floss])
        {
            item_list[menu.selection] = new Item(ItemDatabase.item_dictionary[ItemDatabase.item.hook_and_floss]);
        }

        if (c_selection_item_name == ItemDatabase.item_dictionary[ItemDatabase.item.dental_floss] &&
            item_list[menu.selection].name == ItemDatabase.item_dictionary[ItemDatabase.item.fish_hook])
        {
            item_list[menu.selection] = new Item(ItemDatabase.item_dictionary[ItemDatabase.item.hook_and_floss]);
        }
        
    }

}
