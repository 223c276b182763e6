/*
 * Holds the game's item slots as static arrays shared by every caller: 22 carried slots, 60 chest
 * slots, 30 key-item slots and 30 file slots, plus the equipped weapon. The static constructor
 * runs before any of these fields is first used. It fills every slot with an "empty" Item, then
 * seeds the starting weapons and ammo.
 */
using UnityEngine;

public class Inventory
{
    public static Item[] player;
    public static Item[] chest;
    public static Item[] key_items;
    public static Item[] files;
    public static Item equipped;

    static Inventory()
    {
        player = new Item[22];
        chest = new Item[60];
        key_items = new Item[30];
        files = new Item[30];

        for (int i = 0; i < player.Length; i++)
        {
            player[i] = new Item("empty");
        }

        for (int i = 0; i < chest.Length; i++)
        {
            chest[i] = new Item("empty");
        }

        for (int i = 0; i < key_items.Length; i++)
        {
            key_items[i] = new Item("empty");
        }

        for (int i = 0; i < files.Length; i++)
        {
            files[i] = new Item("empty");
        }

        player[0] = new Item(ItemDatabase.item_dictionary[ItemDatabase.item.handgun]);
        player[1] = new Item(ItemDatabase.item_dictionary[ItemDatabase.item.shotgun]);
        player[2] = new Item(ItemDatabase.item_dictionary[ItemDatabase.item.magnum]);
        player[3] = new Item(ItemDatabase.item_dictionary[ItemDatabase.item.shotgun_ammo], 64);
        player[4] = new Item(ItemDatabase.item_dictionary[ItemDatabase.item.handgun_ammo], 64);
        player[5] = new Item(ItemDatabase.item_dictionary[ItemDatabase.item.magnum_ammo], 30);
        chest[0] = new Item(ItemDatabase.item_dictionary[ItemDatabase.item.knife]);
        chest[1] = new Item(ItemDatabase.item_dictionary[ItemDatabase.item.shotgun_ammo], 8);
        chest[2] = new Item(ItemDatabase.item_dictionary[ItemDatabase.item.handgun_ammo], 9);
        chest[3] = new Item(ItemDatabase.item_dictionary[ItemDatabase.item.shotgun]);
        // equipped refers to the same Item object as player[0], so clip changes on the equipped
        // weapon show in that slot.
        equipped = player[0];
    }
}
