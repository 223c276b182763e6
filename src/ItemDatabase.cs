/*
 * Gives each item kind a fixed display string through a static lookup table.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemDatabase
{
    /// <summary>
    /// Each member, including none, has exactly one entry in item_dictionary; a new member needs
    /// its own entry or lookups for it throw KeyNotFoundException. Values follow declaration order,
    /// so inserting a member mid-list renumbers every member after it.
    /// </summary>
    public enum item {painkillers, medkit, knife, handgun, shotgun, magnum, handgun_ammo, shotgun_ammo, magnum_ammo, gunpowder_a, gunpowder_b, holy_candle, adrenaline, master_key, 
    control_room_key, fish_hook, dental_floss, hook_and_floss, locker_combination_note, fish_hook_box, manager_office_key, black_light, employee_keycard, lighter, wax_figure, keepers_key, iron_tongs, none}

    /// <summary>
    /// Display text need not match the member name, e.g. manager_office_key reads "train station
    /// office key". Entry order differs from the enum (iron_tongs before keepers_key) without
    /// affecting lookups, but a repeated key would make the static initializer throw on first use
    /// of the class.
    /// </summary>
    public static Dictionary<item, string> item_dictionary = 
        new Dictionary<item, string> 
        {
            { item.painkillers, "painkillers" },
            { item.medkit, "medkit" },
            { item.knife, "knife" },
            { item.handgun, "handgun" },
            { item.shotgun, "shotgun" },
            { item.magnum, "magnum" },
            { item.handgun_ammo, "handgun ammo" },
            { item.shotgun_ammo, "shotgun ammo" },
            { item.magnum_ammo, "magnum ammo" },
            { item.gunpowder_a, "gunpowder a" },
            { item.gunpowder_b, "gunpowder b" },
            { item.holy_candle, "holy candle" },
            { item.adrenaline, "adrenaline" },
            { item.master_key, "master key" },
            { item.control_room_key, "train station control room key" },
            { item.fish_hook, "fish hook" },
            { item.dental_floss, "dental floss" },
            { item.hook_and_floss, "hook and floss" },
            { item.locker_combination_note, "locker combination note" },
            { item.fish_hook_box, "fish hook box" },
            { item.manager_office_key, "train station office key" },
            { item.black_light, "black light" },
            { item.employee_keycard, "employee keycard" },
            { item.lighter, "lighter" },
            { item.wax_figure, "wax figure" },
            { item.iron_tongs, "iron tongs" },
            { item.keepers_key, "keepers key" },
            { item.none, "none" }
        };
}
