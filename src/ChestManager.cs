/*
 * Opens the in-game menu on its storage screen when the player, standing inside this object's
 * trigger, presses interact while facing it. The trigger callbacks keep the in-range flag, and a
 * short timer after Start turns on interaction. Update combines both with a facing check, then
 * hands control to the shared menu component.
 */
using UnityEngine;

public class ChestManager : MonoBehaviour
{
    bool player_in_range;
    PlayerManager player;
    InGameMenuManager menu;
    bool can_interact;

    // Start is called before the first frame update
    private void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerManager>();
        menu = GameObject.FindGameObjectWithTag("Meta").GetComponent<InGameMenuManager>();
        can_interact = false;
        // Interaction stays off for the first 0.3 seconds after Start.
        StartCoroutine(InteractTimer(0.3f));
    }

    // Update is called once per frame
    void Update()
    {
        if (player.PlayerInteractInputAlarmInProgress() && player_in_range)
        {
            float player_angle = player.transform.eulerAngles.y;
            // Yaw of the direction from the player to this object; with a player yaw of 350 and
            // this yaw at 10, DeltaAngle below gives 20.
            float door_angle = SharedObjectFunc.GetRotationToTarget(player.transform, this.transform).eulerAngles.y;

            // Compares the shortest angle between the yaws against the player's interact_angle.
            bool is_in_angle_range = Mathf.Abs(Mathf.DeltaAngle(player_angle, door_angle)) <= player.data.interact_angle;

            // Requiring a time scale of exactly 1 stops the storage screen from reopening while
            // the menu has the game paused.
            if (can_interact && is_in_angle_range && Time.timeScale == 1f)
            {
                menu.is_active = true;
                menu.selection = 0;
                menu.current_screen = InGameMenuManager.menu_screen.storage;
            }
        }

    }
    public void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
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

    System.Collections.IEnumerator InteractTimer(float timer)
    {
        yield return new WaitForSeconds(timer);
        can_interact = true;
    }
}
