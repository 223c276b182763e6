/*
 * Keeps enemies and items in each scene consistent across visits, using the scene-name-keyed
 * arrays in ObjectDictionaries. On Awake, a scene seen before gets its saved state applied to the
 * live zombies, basilisks and items, while a new scene only has its starting state recorded.
 * RecordObjects later overwrites that stored state with live values and also copies the player's
 * stats into PlayerPersistentData; FileManager calls it right before saving. Enemies are matched
 * by instance_index and items by world position, so both must stay stable between visits.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Cinemachine;

public class ObjectPersistenceManager : MonoBehaviour
{   
    public void Awake()
    {
        Scene current_scene = SceneManager.GetActiveScene();
        string scene_name = current_scene.name;

        // Tag lookup returns only active objects. An object carrying both manager components is
        // counted as a zombie only, because of the else-if below.
        GameObject[] all_enemies = GameObject.FindGameObjectsWithTag("Enemy");

        List<ZombieManager> zombie_managers = new List<ZombieManager>();
        List<BasiliskManager> basilisk_managers = new List<BasiliskManager>();
        GameObject[] all_items = GameObject.FindGameObjectsWithTag("Item");
        foreach(GameObject enemy in all_enemies)
        {
            if(enemy.GetComponent<ZombieManager>() != null)
            {
                zombie_managers.Add(enemy.GetComponent<ZombieManager>()); 
            }
            else if(enemy.GetComponent<BasiliskManager>() != null)
            {
                basilisk_managers.Add(enemy.GetComponent<BasiliskManager>());
            }
        }

        if(zombie_managers.Count > 0)
        {
            // A stored entry means the scene was visited or loaded before, so its state is
            // applied. Otherwise the current objects are recorded as the starting state.
            if(ObjectDictionaries.zombie_dictionary.ContainsKey(scene_name))
            {
                foreach(ZombieData zd in ObjectDictionaries.zombie_dictionary[scene_name])
                {
                    // Every stored entry is compared with every live zombie, so the cost grows
                    // with their product. Entries with no live match change nothing.
                    foreach(ZombieManager zm in zombie_managers)
                    {
                        if(zm.instance_index == zd.instance_index)
                        {   
                            // first_spawn is restored even for a zombie about to be destroyed. An
                            // hp of 0 or below marks it dead: a stored hp of -5 removes the
                            // object, while 40 sets current_health to 40 and restores its sleep
                            // flag.
                            zm.first_spawn = zd.first_spawn;
                            if(zd.hp <= 0)
                            {
                                Destroy(zm.gameObject);
                            }
                            else
                            {
                                zm.current_health = zd.hp;
                                zm.is_asleep = zd.is_asleep;
                            }
                        }
                    }
                }    
            }
            else
            {
                // First visit: one entry per live zombie, in tag lookup order.
                ZombieData[] zombie_data = new ZombieData[zombie_managers.Count];
                for(int i = 0; i < zombie_managers.Count; i++)
                {   
                    zombie_data[i] = new ZombieData(zombie_managers[i].instance_index, zombie_managers[i].current_health, zombie_managers[i].is_asleep, zombie_managers[i].first_spawn);
                }
                // Add cannot collide here because the ContainsKey check above failed.
                ObjectDictionaries.zombie_dictionary.Add(scene_name, zombie_data);
            }
        }

        if(basilisk_managers.Count > 0)
        {
            if(ObjectDictionaries.basilisk_dictionary.ContainsKey(scene_name))
            {
                foreach(BasiliskData bd in ObjectDictionaries.basilisk_dictionary[scene_name])
                {
                    foreach(BasiliskManager bm in basilisk_managers)
                    {
                        if(bm.instance_index == bd.instance_index)
                        {   
                            // Same rule as for zombies: hp at or below 0 destroys the object,
                            // otherwise health and sleep state are restored. Basilisks have no
                            // first_spawn flag.
                            if(bd.hp <= 0)
                            {
                                Destroy(bm.gameObject);
                            }
                            else
                            {
                                bm.current_health = bd.hp;
                                bm.is_asleep = bd.is_asleep;
                            }
                        }
                    }
                }    
            }
            else
            {
                BasiliskData[] basilisk_data = new BasiliskData[basilisk_managers.Count];
                for(int i = 0; i < basilisk_managers.Count; i++)
                {   
                    basilisk_data[i] = new BasiliskData(basilisk_managers[i].instance_index, basilisk_managers[i].current_health, basilisk_managers[i].is_asleep);
                }
                ObjectDictionaries.basilisk_dictionary.Add(scene_name, basilisk_data);
            }
        }

        // Items are matched by comparing each live item's position with each saved position using
        // Unity's Vector3 equality, which tolerates only a tiny difference. An item placed
        // elsewhere therefore no longer matches its entry.
        if(all_items.Length > 0)
        {
            ItemManager item_manager_from_source = null;
            ItemManager item_manager = null;
            if(ObjectDictionaries.item_dictionary.ContainsKey(scene_name))
            {
                
                foreach(GameObject item in all_items)
                {
                    foreach(ItemData item_data in ObjectDictionaries.item_dictionary[scene_name])
                    {
                        // Null entries in the stored array are skipped.
                        if(item_data != null)
                        {
                            item_manager = item.GetComponent<ItemManager>();
                            if(item_manager.transform.position == item_data.obj_position.ToVector3())
                            {
                                // Items with no matching position keep whatever state the scene
                                // gave them.
                                item_manager.EnableItem(item_data.is_active);
                            }
                        }
                    }
                }
                return;  
            }
            else
            {
                // First visit: record each item's position and is_active flag.
                ItemData[] item_data = new ItemData[all_items.Length];
                for(int i = 0; i < all_items.Length; i++)
                {   
                    item_manager_from_source = all_items[i].GetComponent<ItemManager>();
                    item_data[i] = new ItemData(new SerializableVector3(item_manager_from_source.transform.position), item_manager_from_source.is_active);
                }
                ObjectDictionaries.item_dictionary.Add(scene_name, item_data);
            }
        }
    }

    /// <summary>
    /// Unlike Awake, this never changes scene objects; it only reads them into the static stores.
    /// </summary>
    public void RecordObjects()
    {
        Scene current_scene = SceneManager.GetActiveScene();
        string scene_name = current_scene.name;
        GameObject[] all_enemies = GameObject.FindGameObjectsWithTag("Enemy");
        List<ZombieManager> zombie_managers = new List<ZombieManager>();
        List<BasiliskManager> basilisk_managers = new List<BasiliskManager>();
        GameObject[] all_items = GameObject.FindGameObjectsWithTag("Item");
        PlayerManager player = null;

        foreach(GameObject enemy in all_enemies)
        {
            if(enemy.GetComponent<ZombieManager>() != null)
            {
                zombie_managers.Add(enemy.GetComponent<ZombieManager>()); 
            }
            else if(enemy.GetComponent<BasiliskManager>() != null)
            {
                basilisk_managers.Add(enemy.GetComponent<BasiliskManager>());
            }
        }
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerManager>();
        // Copies the player's stats into PlayerPersistentData so they are current for anything
        // that reads them after this call.
        if(player != null)
        {
            PlayerPersistentData.player_hp = player.current_health;
            PlayerPersistentData.crit_countdown = player.crit_countdown;
            PlayerPersistentData.infection = player.infection;
            PlayerPersistentData.adrenaline = player.adrenaline;
            PlayerPersistentData.can_random_crit = player.can_random_crit; 
        }

        if(zombie_managers.Count > 0)
        {
            // Stored entries are replaced in place by matching instance_index. Zombies destroyed
            // earlier are no longer found, so their entries keep an hp of 0 or below and they stay
            // dead on the next visit. A live zombie without a stored entry is not added.
            if(ObjectDictionaries.zombie_dictionary.ContainsKey(scene_name))
            {
                foreach(ZombieManager zm in zombie_managers)
                {
                    for(int i = 0; i < ObjectDictionaries.zombie_dictionary[scene_name].Length; i++)
                    {
                        if(zm.instance_index == ObjectDictionaries.zombie_dictionary[scene_name][i].instance_index)
                        {
                            ObjectDictionaries.zombie_dictionary[scene_name][i] = new ZombieData(zm.instance_index, zm.current_health, zm.is_asleep, zm.first_spawn);
                        }
                    }
                }
            }
            else
            {
                ZombieData[] zombie_data = new ZombieData[zombie_managers.Count];
                for(int i = 0; i < zombie_managers.Count; i++)
                {   
                    zombie_data[i] = new ZombieData(zombie_managers[i].instance_index, zombie_managers[i].current_health, zombie_managers[i].is_asleep, zombie_managers[i].first_spawn);
                }
                // Indexer assignment, unlike the Add used in Awake, would also overwrite an
                // existing key.
                ObjectDictionaries.zombie_dictionary[scene_name] = zombie_data;
            }
        }

        if(basilisk_managers.Count > 0)
        {
            // Same in-place update as for zombies, keyed by instance_index.
            if(ObjectDictionaries.basilisk_dictionary.ContainsKey(scene_name))
            {
                foreach(BasiliskManager bm in basilisk_managers)
                {
                    for(int i = 0; i < ObjectDictionaries.basilisk_dictionary[scene_name].Length; i++)
                    {
                        if(bm.instance_index == ObjectDictionaries.basilisk_dictionary[scene_name][i].instance_index)
                        {
                            ObjectDictionaries.basilisk_dictionary[scene_name][i] = new BasiliskData(bm.instance_index, bm.current_health, bm.is_asleep);
                        }
                    }
                }
            }
            else
            {
                BasiliskData[] basilisk_data = new BasiliskData[basilisk_managers.Count];
                for(int i = 0; i < basilisk_managers.Count; i++)
                {   
                    basilisk_data[i] = new BasiliskData(basilisk_managers[i].instance_index, basilisk_managers[i].current_health, basilisk_managers[i].is_asleep);
                }
                ObjectDictionaries.basilisk_dictionary[scene_name] = basilisk_data;
            }
        }

        if(all_items.Length > 0)
        {
            ItemManager item_manager = null;
            // Items are rebuilt rather than updated: this scene's stored array is replaced by a
            // fresh one holding only the items the tag lookup returns now.
            ItemData[] item_data = new ItemData[all_items.Length];
            for(int i = 0; i < all_items.Length; i++)
            {   
                item_manager = all_items[i].GetComponent<ItemManager>();
                item_data[i] = new ItemData(new SerializableVector3(item_manager.transform.position), item_manager.is_active);
            }

            if(ObjectDictionaries.item_dictionary.ContainsKey(scene_name))
            {
                ObjectDictionaries.item_dictionary[scene_name] = item_data;    
            }
            else
            {
                Debug.Log("Added item dictionary key");
                ObjectDictionaries.item_dictionary.Add(scene_name, item_data);
            }
        }
    }
}
