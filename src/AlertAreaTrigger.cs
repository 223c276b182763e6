/*
 * Tracks whether a Player-tagged collider is inside this trigger volume, setting the flag on entry
 * and clearing it on exit.
 */
using UnityEngine;

public class AlertAreaTrigger : MonoBehaviour
{
	public bool player_in_range;

	private void OnTriggerEnter(Collider other)
	{
		if(other.CompareTag("Player"))
		{
			player_in_range = true;
		}
	}

	private void OnTriggerExit(Collider other)
	{
		if(other.CompareTag("Player"))
		{
			player_in_range = false;
		}
	}
}
