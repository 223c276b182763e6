/*
 * Static, scene-name-keyed store of enemy and item state that outlives scene loads.
 * ObjectPersistenceManager fills and reads it; FileManager saves it and replaces it on load.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectDictionaries
{
    public static Dictionary<string, ZombieData[]> zombie_dictionary = new Dictionary<string, ZombieData[]>();
    public static Dictionary<string, BasiliskData[]> basilisk_dictionary = new Dictionary<string, BasiliskData[]>();
    public static Dictionary<string, ItemData[]> item_dictionary = new Dictionary<string, ItemData[]>();
}
