/*
 * Loads the scene mapped to room_scene when the player, inside this door's trigger and facing it,
 * presses interact, and if set, only when every listed key item is held. The trigger callbacks
 * track range, and a 0.3 second timer after Start turns on use. Update runs the facing and key
 * checks, and GoToNextScene asks the persistence component to record objects before the load.
 * While the player is in range, OnGUI lists the names of the required key items.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DoorManager : MonoBehaviour
{
    public SceneDataBase.game_scene room_scene;
    PlayerManager player;
    public ItemDatabase.item[] key_item = new ItemDatabase.item[1];
    public bool needs_key_item;
    bool player_in_range;

    bool can_interact;

    public void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerManager>();
        player_in_range = false;
        can_interact = false;
        StartCoroutine(InteractTimer(0.3f));
    }

    void Update()
    {
        if (player.PlayerInteractInputAlarmInProgress() && player_in_range)
        {
            float player_angle = player.transform.eulerAngles.y;
            float door_angle = SharedObjectFunc.GetRotationToTarget(player.transform, this.transform).eulerAngles.y;

            bool is_in_angle_range = Mathf.Abs(Mathf.DeltaAngle(player_angle, door_angle)) <= player.data.interact_angle;

            // A room mapped to the literal string "null" never loads.
            if (can_interact && is_in_angle_range && Time.timeScale == 1f && SceneDataBase.scene_dictionary[room_scene] != "null")
            {
                if (!needs_key_item)
                {
                    GoToNextScene();
                    return;
                }

                // Counts matches of each required key name against the held key items; with two
                // keys listed and both held once, cond reaches 2, equals key_item.Length, and the
                // door opens.
                int cond = 0;
                for (int k = 0; k < key_item.Length; k++)
                {
                    for (int i = 0; i < Inventory.key_items.Length; i++)
                    {
                        if (ItemDatabase.item_dictionary[key_item[k]] == Inventory.key_items[i].name)
                        {
                            cond += 1;
                        }
                    }
                }

                if (cond == key_item.Length)
                {
                    GoToNextScene();
                }
            }
        }
    }

    private void OnGUI()
    {
        if(player_in_range)
        {

            GUIStyle style = new GUIStyle();
            style.fontSize = 30;
            style.alignment = TextAnchor.MiddleCenter;
            style.normal.textColor = Color.white;

            float x = Screen.width / 2;
            float y = Screen.height - Screen.height / 8;
            Rect textRect = new Rect(x, y, 300, 50);
            // Each required key name goes on its own line, 60 pixels below the previous one.
            for (int i = 0; i < key_item.Length; i++)
            {
                GUI.Label(textRect, ItemDatabase.item_dictionary[key_item[i]], style);
                textRect.y += style.fontSize * 2;
            }
        }

    }

    public void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Player"))
        {
            player_in_range = true;
        }
    }
    public void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            player_in_range = false;
        }
    }
    public void GoToNextScene()
    {
        // Object state is recorded before LoadScene replaces the current scene.
        GameObject.FindGameObjectWithTag("Meta").GetComponent<ObjectPersistenceManager>().RecordObjects();
        SceneManager.LoadScene(SceneDataBase.scene_dictionary[room_scene]);
    }

    System.Collections.IEnumerator InteractTimer(float timer)
    {
        yield return new WaitForSeconds(timer);
        can_interact = true;
    }
}
