/*
 * Tracks whether the Player is inside this sphere trigger, setting the flag on entry and clearing
 * it on exit.
 */
using UnityEngine;

public class ZombieARTrigger : MonoBehaviour
{
    public bool player_in_range { get; set; }

    private void Awake()
    {
        player_in_range = false;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            player_in_range = true;
        }
    }

	private void OnTriggerExit(Collider other)
	{
        if (other.CompareTag("Player"))
        {
            player_in_range = false;
        }
    }

    public void ToggleCollider(bool _toggle)
    {
        GetComponent<SphereCollider>().enabled = _toggle;
        // Disabling the sphere forces the flag false; enabling it leaves the flag as it is until
        // the next enter or exit.
        player_in_range = !_toggle ? _toggle : player_in_range;
    }
}
