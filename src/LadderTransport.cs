/*
 * Moves the player to a paired ladder's position whenever the POIManager on the same object raises
 * its poi_event, and can then deactivate both ladders. Start subscribes the handler and OnDisable
 * removes it, so it is unsubscribed whenever this object is disabled, including by its own
 * ladder_disabler branch.
 */
using UnityEngine;

public class LadderTransport : MonoBehaviour
{
    public GameObject corresponding_ladder;
    public GameObject player;
    public bool ladder_disabler;

    private POIManager point_of_interest_manager;

    private void Start()
    {
        point_of_interest_manager = GetComponent<POIManager>();
        
        // Without a POIManager nothing subscribes, so the teleport runs only if
        // TeleportPlayerLocation is called directly.
        if(point_of_interest_manager != null)
        {
            point_of_interest_manager.poi_event += TeleportPlayerLocation;
        }
    }

    public void TeleportPlayerLocation()
    {
        // The CharacterController is switched off around the position write because while enabled
        // it can override a directly assigned transform position.
        CharacterController char_controller = player.GetComponent<CharacterController>();

        // Disable the CharacterController
        char_controller.enabled = false;

        player.transform.position = corresponding_ladder.transform.position;

        // Enable the CharacterController
        char_controller.enabled = true;

        Debug.Log("Found item: " + player.transform.position.ToString());

        if (ladder_disabler == true)
        {
            if (corresponding_ladder != null)
            {
                corresponding_ladder.SetActive(false);
            }
            this.gameObject.SetActive(false);
        }
    }

    private void OnDisable()
    {
        if (point_of_interest_manager != null)
        {
            point_of_interest_manager.poi_event -= TeleportPlayerLocation;
        }
    }
}
