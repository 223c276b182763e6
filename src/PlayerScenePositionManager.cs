/*
 * Places the player at the door leading back to the scene they came from, then records the current
 * scene for the next transition.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerScenePositionManager : MonoBehaviour
{
    public List<DoorManager> door_list = new List<DoorManager>();
    public void SetPlayerPosition()
    {
        PlayerManager player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerManager>();
        Dictionary<SceneDataBase.game_scene, string> scenes = SceneDataBase.scene_dictionary;
        // With no doors or no player, placement is skipped, but previous_scene is still updated
        // below.
        if(door_list.Count > 0 && player != null)
        {
            foreach(DoorManager door in door_list)
            {
                // Picks the first door whose target scene name equals previous_scene. On the first
                // call previous_scene is null, so no door matches.
                if(scenes.ContainsKey(door.room_scene) && scenes[door.room_scene] == SceneDataBase.previous_scene)
                {
                    Quaternion target_rotation = door.gameObject.transform.rotation;
                    Vector3 target_direction = door.gameObject.transform.forward;
                    float target_distance_away = 0.5f;

                    // Half a unit in front of the door: a door at (2, 0, 4) facing +z puts the
                    // player at (2, 0, 4.5).
                    SerializableVector3 player_target_position = new SerializableVector3(door.gameObject.transform.position + target_direction * target_distance_away);

                    CharacterController controller = player.GetComponent<CharacterController>();

                    // An enabled CharacterController can override a direct position change, so it
                    // is switched off while the transform is set.
                    controller.enabled = false;
                    
                    player.transform.position = player_target_position.ToVector3();
                    player.transform.rotation = target_rotation;
                    player.target_rotation = target_rotation;
                    player.angle = target_rotation.eulerAngles.y;   
                    controller.enabled = true;
                    break;
                }
            }
        }
        SceneDataBase.previous_scene = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
    }
}
