/*
 * Writes the whole game state to one save file and reads it back. SerializeJSON first has
 * ObjectPersistenceManager refresh the per-scene enemy and item dictionaries. It then packs the
 * active scene name, the player's stats, the static Inventory collections, those dictionaries and
 * each quest's subquest flags into a GameSaveFile and hands it to data_service. DeserializeJSON
 * copies the loaded data back into the static holders and loads the saved scene last, so that
 * scene starts from the restored state.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.SceneManagement;

public class FileManager : MonoBehaviour
{
    /// <summary>
    /// Every save and load goes through this service, with file_path_save_game and
    /// encryption_enabled passed on each call.
    /// </summary>
    IDataService data_service = new JSONDataService();
    bool encryption_enabled;
    string file_path_save_game = "/savegame.json";

    public void SerializeJSON()
    {
        
        string scene_name = SceneManager.GetActiveScene().name;
        PlayerManager player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerManager>();

        GameObject meta = GameObject.FindGameObjectWithTag("Meta");
        ObjectPersistenceManager opm = meta.GetComponent<ObjectPersistenceManager>();
        // Must run before the GameSaveFile is built. It overwrites this scene's entries in
        // ObjectDictionaries with live health, sleep and item state; otherwise they would still
        // hold the state recorded on scene entry.
        opm.RecordObjects();

        Dictionary<QuestManager.QuestName, Dictionary<string, bool>> quests_completion = new Dictionary<QuestManager.QuestName, Dictionary<string, bool>>();

        // Maps each quest to its own subquest dictionary object, not a copy, so the save refers to
        // the live flags.
        foreach(KeyValuePair<QuestManager.QuestName, Quest> quest in QuestManager.quest_list)
        {
            if(!QuestManager.quest_list.ContainsKey(quest.Key))
            {   
                quests_completion.Add(quest.Key, quest.Value.subquest_list);
            }
            else
            {   
                quests_completion[quest.Key] = quest.Value.subquest_list;
            }
        }

        
        PlayerSaveData player_save_data = new PlayerSaveData();
        player_save_data.player_hp = player.current_health; 
        player_save_data.shadow = player.infection;
        player_save_data.adrenaline = player.adrenaline;
        player_save_data.crit_countdown = player.crit_countdown;
        player_save_data.can_random_crit = player.can_random_crit;

        // Inventory and ObjectDictionaries values are passed by reference, so the save object
        // holds the live collections rather than snapshots of them.
        GameSaveFile save_game = new GameSaveFile(scene_name, player_save_data, Inventory.equipped, Inventory.player, Inventory.key_items, Inventory.files, Inventory.chest,
        ObjectDictionaries.zombie_dictionary, ObjectDictionaries.basilisk_dictionary, ObjectDictionaries.item_dictionary, quests_completion);

        if(data_service.SaveData<GameSaveFile>(file_path_save_game, save_game, encryption_enabled))
        {
            Debug.Log("Success save!");
        }
        else
        {
            Debug.LogError("Could not save file.");
        }

        
        return;
    }

    public void DeserializeJSON()
    {
        
        try
        {
            // Any failure here or in the copies below is caught at the bottom and only logged.
            // Fields assigned before the failure keep their new values.
            GameSaveFile load_data = data_service.LoadData<GameSaveFile>(file_path_save_game, encryption_enabled);
            Debug.Log("Loaded data!");
            PlayerPersistentData.player_hp = load_data.player_save_data.player_hp;
            PlayerPersistentData.infection = load_data.player_save_data.shadow;
            PlayerPersistentData.adrenaline = load_data.player_save_data.adrenaline;
            PlayerPersistentData.crit_countdown = load_data.player_save_data.crit_countdown;
            PlayerPersistentData.can_random_crit = load_data.player_save_data.can_random_crit;

            Inventory.equipped = load_data.player_equipped;
            Inventory.player = load_data.player_inventory;
            Inventory.key_items = load_data.key_items_inventory;
            Inventory.files = load_data.files_inventory;
            Inventory.chest = load_data.chest_inventory;

            ObjectDictionaries.zombie_dictionary = load_data.zombie_dictionary;
            ObjectDictionaries.basilisk_dictionary = load_data.basilisk_dictionary;
            ObjectDictionaries.item_dictionary = load_data.item_dictionary;

            // Loaded quests absent from quest_list are skipped. A matching quest has its whole
            // subquest dictionary replaced, e.g. a saved {inspect fallen guard: true} replaces the
            // current flags for intro_quest.
            foreach(KeyValuePair<QuestManager.QuestName, Dictionary<string, bool>> pair in load_data.quests_completion)
            {
                if(QuestManager.quest_list.ContainsKey(pair.Key))
                {
                    QuestManager.quest_list[pair.Key].subquest_list = pair.Value;
                }
            }

            // Runs last so that the loaded scene's ObjectPersistenceManager.Awake finds its scene
            // name in the restored dictionaries and applies the saved enemy and item state.
            SceneManager.LoadScene(load_data.current_scene);
            return;
        }
        catch(Exception e)
        {
            Debug.LogError("Could not read file! Exception: " + e);
            return;
        }  
    }
}
