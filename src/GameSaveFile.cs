/*
 * Plain container for one save: the scene to reload, player stats, the equipped item and four
 * inventories, per-scene enemy and item snapshots, and quest flags. FileManager builds it through
 * the constructor and reads its fields one by one after loading.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameSaveFile
{   
    public string current_scene;
    public PlayerSaveData player_save_data;
    public Item player_equipped;
    public Item[] player_inventory;
    public Item[] key_items_inventory;
    public Item[] files_inventory;
    public Item[] chest_inventory;
    /// <summary>
    /// The constructor does not set this field, so it stays null on objects built through it.
    /// </summary>
    public Dictionary<string, SerializableVector3> player_position_dictionary;
    public Dictionary<string, ZombieData[]> zombie_dictionary;
    public Dictionary<string, BasiliskData[]> basilisk_dictionary;
    public Dictionary<string, ItemData[]> item_dictionary;
    /// <summary>
    /// Keyed by quest, then by subquest name with its completion flag, matching the shape of
    /// Quest.subquest_list.
    /// </summary>
    public Dictionary<QuestManager.QuestName, Dictionary<string, bool>> quests_completion;
    

    /// <summary>
    /// Stores each argument as given; arrays and dictionaries are shared with the caller rather
    /// than copied.
    /// </summary>
    public GameSaveFile(string _current_scene, PlayerSaveData _player_save_data, Item _player_equipped, Item[] _player_inventory, 
    Item[] _key_items_inventory, Item[] _files_inventory, Item[] _chest_inventory, Dictionary<string, ZombieData[]> _zombie_dictionary, 
    Dictionary<string, BasiliskData[]> _basilisk_dictionary, Dictionary<string, ItemData[]> _item_dictionary, 
    Dictionary<QuestManager.QuestName, Dictionary<string, bool>> _quests_completion)
    {
        current_scene = _current_scene;

        player_save_data = _player_save_data;
        
        player_equipped = _player_equipped;
        player_inventory = _player_inventory;
        key_items_inventory = _key_items_inventory;
        files_inventory = _files_inventory;
        chest_inventory = _chest_inventory;

        zombie_dictionary = _zombie_dictionary;
        basilisk_dictionary = _basilisk_dictionary;
        item_dictionary = _item_dictionary;

        quests_completion = _quests_completion;
    }
}
