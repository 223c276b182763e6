/*
 * Turns the player's head toward the nearest living zombie by moving a look target and easing a
 * MultiAimConstraint's weight. Each late update, it runs only while the player has no locked
 * target and is idle or moving. It scans the enemies collected at start and takes the closest
 * active one with health above zero within 2.5 units. Otherwise the weight eases back to zero.
 */
using UnityEngine;
using UnityEngine.Animations.Rigging;

public class PlayerHeadLook : MonoBehaviour
{
    private MultiAimConstraint mac;
    private GameObject[] zombies;

    public GameObject head_look;

    public PlayerManager player;

    private void Start()
    {
        mac = GetComponent<MultiAimConstraint>();
        // The enemy list is gathered once at start, so enemies created later are never considered.
        // Destroyed ones are skipped by the null check below.
        zombies = GameObject.FindGameObjectsWithTag("Enemy");
        player = transform.GetComponentInParent<PlayerManager>();
    }

    private void LateUpdate()
    {
        if (mac != null)
        {
            ZombieManager zombie_object = null;
            Vector3 closest_target = Vector3.zero;
            float inital_distance = Mathf.Infinity;
            float current_distance = Mathf.Infinity;
            float head_look_speed = .15f;
            bool zombies_in_range = false;

            if (player != null && player.current_target == null)
            {
                if (player.state_machine.current_player_state == player.move_state || player.state_machine.current_player_state == player.idle_state)
                {
                    for (int i = 0; i < zombies.Length; i++)
                    {
                        if (zombies[i] != null && zombies[i].activeInHierarchy)
                        {
                            current_distance = Vector3.Distance(transform.position, zombies[i].transform.position);
                            zombie_object = zombies[i].GetComponent<ZombieManager>();

                            if (zombie_object != null && zombie_object.current_health > 0 && current_distance <= 2.5f)
                            {
                                if (current_distance < inital_distance)
                                {
                                    if (head_look != null)
                                    {
                                        closest_target = zombies[i].transform.position;
                                        inital_distance = current_distance;
                                        zombies_in_range = true;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            if (zombies_in_range)
            {
                head_look.transform.position = closest_target;
                // Lerping by 0.15 closes 15 percent of the gap each frame: from weight 0 it goes
                // to 0.15, then 0.2775. The head turns in gradually, and how fast depends on frame
                // rate.
                mac.weight = Mathf.Lerp(mac.weight, 1, head_look_speed);
            }
            else
            {
                mac.weight = Mathf.Lerp(mac.weight, 0, head_look_speed);
            }
        }
    }
}
