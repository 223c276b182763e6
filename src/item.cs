/*
 * Builds an item from its lookup name. The constructor first sets every field to a default, then a
 * chain of name comparisons against ItemDatabase.item_dictionary fills in the display name,
 * category flag and stack limit. For weapons it also sets clip, damage, attack delay and ammo
 * name. Names matching no branch become an "empty" item with max_qty -1, and the last line turns
 * the qty argument into the stack size.
 */
using System.Collections.Generic;
using UnityEngine;

public class Item
{
    public string name, display_name;
    public bool is_inventory_item, is_key_item, is_file;
    /// <summary>
    /// clip, clip_size and damage stay -1 for anything that is not a weapon. qty is how many are
    /// stacked in one slot, up to max_qty.
    /// </summary>
    public int qty, max_qty, clip, clip_size, damage;
    /// <summary>
    /// Set only for weapons (0.35 for the handgun, 0.5 for the shotgun and magnum); 0 for
    /// everything else.
    /// </summary>
    public float attack_buffer_time;
    /// <summary>
    /// Names of the items this one combines with. CombineItems checks the target slot's list for
    /// the held item's name.
    /// </summary>
    public List<string> combine_input;
    /// <summary>
    /// Name of the ammo item ReloadWeapon draws from; null for anything that is not a weapon.
    /// </summary>
    public string corresponding_ammo;
    /// <summary>
    /// Every branch below leaves these at false and 0.
    /// </summary>
    public bool piercing;
    public int pierce_through_number;

    /// <summary>
    /// qty defaults to -1, which means a full stack of max_qty.
    /// </summary>
    public Item(string name, int qty=-1)
    {
        is_inventory_item = false;
        is_key_item = false;
        is_file = false;
        clip = -1;
        clip_size = -1;
        damage = -1;
        attack_buffer_time = 0;
        // A fresh list for each item, so adding combine partners below never affects another Item.
        combine_input = new List<string>();
        corresponding_ammo = null;
        piercing = false;
        pierce_through_number = 0;

        // Each branch copies the name only after it matches, so this.name ends up as either a
        // matched name or "empty".
        if (name == ItemDatabase.item_dictionary[ItemDatabase.item.painkillers])
        {
            this.name = name;
            display_name = "Painkillers";
            is_inventory_item = true;
            max_qty = 99;
        }
        else if (name == ItemDatabase.item_dictionary[ItemDatabase.item.medkit])
        {
            this.name = name;
            display_name = "Med-Kit";
            is_inventory_item = true;
            max_qty = 99;
        }
        else if (name == ItemDatabase.item_dictionary[ItemDatabase.item.adrenaline])
        {
            this.name = name;
            display_name = "Adrenaline";
            is_inventory_item = true;
            max_qty = 99;
        }
        else if (name == ItemDatabase.item_dictionary[ItemDatabase.item.holy_candle])
        {
            this.name = name;
            display_name = "Holy Candle";
            is_inventory_item = true;
            max_qty = 99;
        }
        else if (name == ItemDatabase.item_dictionary[ItemDatabase.item.handgun])
        {
            this.name = name;
            display_name = "Handgun";
            is_inventory_item = true;
            max_qty = 1;
            clip = 9;
            clip_size = 9;
            corresponding_ammo = ItemDatabase.item_dictionary[ItemDatabase.item.handgun_ammo];
            // The handgun does 60 damage with a 0.35 delay; the shotgun and magnum below do 500
            // and 1000 with a 0.5 delay.
            damage = 60;
            attack_buffer_time = 0.35f;
        }
        else if (name == ItemDatabase.item_dictionary[ItemDatabase.item.shotgun])
        {
            this.name = name;
            display_name = "Shotgun";
            is_inventory_item = true;
            max_qty = 1;
            // The shotgun starts with 4 of its 6 rounds loaded, so a new one can be reloaded at
            // once.
            clip = 4;
            clip_size = 6;
            damage = 500;
            attack_buffer_time = 0.5f;
            corresponding_ammo = ItemDatabase.item_dictionary[ItemDatabase.item.shotgun_ammo];
        }
        else if (name == ItemDatabase.item_dictionary[ItemDatabase.item.magnum])
        {
            this.name = name;
            display_name = "Magnum";
            is_inventory_item = true;
            max_qty = 1;
            clip = 7;
            clip_size = 7;
            damage = 1000;
            attack_buffer_time = 0.5f;
            corresponding_ammo = ItemDatabase.item_dictionary[ItemDatabase.item.magnum_ammo];
        }
        else if (name == ItemDatabase.item_dictionary[ItemDatabase.item.handgun_ammo])
        {
            this.name = name;
            display_name = "9mm Ammo";
            is_inventory_item = true;
            // Ammo stacks up to 999 per slot; PlaceItemInInventory carries any excess on to later
            // slots.
            max_qty = 999;
        }
        else if (name == ItemDatabase.item_dictionary[ItemDatabase.item.magnum_ammo])
        {
            this.name = name;
            display_name = "Magnum Ammo";
            is_inventory_item = true;
            max_qty = 999;
        }
        else if (name == ItemDatabase.item_dictionary[ItemDatabase.item.shotgun_ammo])
        {
            this.name = name;
            display_name = "Shotgun Ammo";
            is_inventory_item = true;
            max_qty = 999;
        }
        else if (name == ItemDatabase.item_dictionary[ItemDatabase.item.master_key])
        {
            this.name = name;
            display_name = "main room key";
            // Key items set is_key_item instead of is_inventory_item and hold at most one.
            is_key_item = true;
            max_qty = 1;
        }
        else if (name == ItemDatabase.item_dictionary[ItemDatabase.item.knife])
        {
            this.name = name;
            display_name = "Knife";
            is_inventory_item = true;
            max_qty = 1;
        }
        else if (name == ItemDatabase.item_dictionary[ItemDatabase.item.gunpowder_a])
        {
            this.name = name;
            display_name = "Gunpowder A";
            is_inventory_item = true;
            // Gunpowder A lists both powders as partners, so A + A and A + B both pass the
            // CombineItems check. ItemCombinations then turns them into handgun or shotgun ammo.
            combine_input.Add(ItemDatabase.item_dictionary[ItemDatabase.item.gunpowder_a]);
            combine_input.Add(ItemDatabase.item_dictionary[ItemDatabase.item.gunpowder_b]);
            max_qty = 1;
        }
        else if (name == ItemDatabase.item_dictionary[ItemDatabase.item.gunpowder_b])
        {
            this.name = name;
            display_name = "Gunpowder B";
            is_inventory_item = true;
            combine_input.Add(ItemDatabase.item_dictionary[ItemDatabase.item.gunpowder_b]);
            combine_input.Add(ItemDatabase.item_dictionary[ItemDatabase.item.gunpowder_a]);
            max_qty = 1;
        }
        else if (name == ItemDatabase.item_dictionary[ItemDatabase.item.control_room_key])
        {
            this.name = name;
            display_name = "Control Room Key";
            is_key_item = true;
            max_qty = 1;
        }
        else if (name == ItemDatabase.item_dictionary[ItemDatabase.item.manager_office_key])
        {
            this.name = name;
            display_name = "Manager Office Key";
            is_key_item = true;
            max_qty = 1;
        }
        else if (name == ItemDatabase.item_dictionary[ItemDatabase.item.black_light])
        {
            this.name = name;
            display_name = "Black Light";
            is_key_item = true;
            max_qty = 1;
        }
        else if (name == ItemDatabase.item_dictionary[ItemDatabase.item.employee_keycard])
        {
            this.name = name;
            display_name = "Employee Keycard";
            is_key_item = true;
            max_qty = 1;
        }
        else if (name == ItemDatabase.item_dictionary[ItemDatabase.item.fish_hook_box])
        {
            this.name = name;
            display_name = "Fish Hook Box";
            is_key_item = true;
            max_qty = 1;
        }
        else if (name == ItemDatabase.item_dictionary[ItemDatabase.item.fish_hook])
        {
            this.name = name;
            display_name = "Fish Hook";
            is_key_item = true;
            // The fish hook and dental floss each list the other, so the pair combines in either
            // order.
            combine_input.Add(ItemDatabase.item_dictionary[ItemDatabase.item.dental_floss]);
            max_qty = 1;
        }
        else if (name == ItemDatabase.item_dictionary[ItemDatabase.item.dental_floss])
        {
            this.name = name;
            display_name = "Dental Floss";
            is_key_item = true;
            combine_input.Add(ItemDatabase.item_dictionary[ItemDatabase.item.fish_hook]);
            max_qty = 1;
        }
        else if (name == ItemDatabase.item_dictionary[ItemDatabase.item.hook_and_floss])
        {
            this.name = name;
            display_name = "Hook and Floss";
            is_key_item = true;
            max_qty = 1;
        }
        else if (name == ItemDatabase.item_dictionary[ItemDatabase.item.locker_combination_note])
        {
            this.name = name;
            display_name = "Locker Combination Note";
            is_key_item = true;
            max_qty = 1;
        }
        else if (name == ItemDatabase.item_dictionary[ItemDatabase.item.lighter])
        {
            this.name = name;
            display_name = "Lighter";
            is_key_item = true;
            max_qty = 1;
        }
        else if (name == ItemDatabase.item_dictionary[ItemDatabase.item.wax_figure])
        {
            this.name = name;
            display_name = "Wax Figure";
            is_key_item = true;
            max_qty = 1;
        }
        else if (name == ItemDatabase.item_dictionary[ItemDatabase.item.iron_tongs])
        {
            this.name = name;
            display_name = "Iron Tongs";
            is_key_item = true;
            max_qty = 1;
        }
        else if (name == ItemDatabase.item_dictionary[ItemDatabase.item.keepers_key])
        {
            this.name = name;
            display_name = "Keeper's Room Key";
            is_key_item = true;
            max_qty = 1;
        }
        else
        {
            // Any name not matched above becomes the empty placeholder that the inventory arrays
            // use for a free slot.
            this.name = "empty";
            display_name = "empty";
            this.qty = -1;
            max_qty = -1;
        }
        // An explicit qty is clamped to 1 through max_qty. For example, new Item(handgun_ammo,
        // 1200) holds 999, and new Item(handgun_ammo, 0) holds 1. With the default -1, an empty
        // item gets qty -1 and a weapon gets 1.
        this.qty = (qty == -1) ? max_qty : Mathf.Clamp(qty, 1, max_qty);
    }
}
