/*
 * Sphere hit zone for the basilisk's leap that is disabled from Awake and latches player_in_range
 * when the Player enters; the flag stays set until other code clears it or the sphere is disabled.
 */
using UnityEngine;

public class BasiliskAttackAOETrigger : MonoBehaviour
{
	public bool player_in_range { get; set; }

	private void Awake()
	{
		ToggleCollider(false);
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag("Player"))
		{
			player_in_range = true;
		}
	}

	public void ToggleCollider(bool _toggle)
	{
		GetComponent<SphereCollider>().enabled = _toggle;
		player_in_range = !_toggle ? _toggle : player_in_range;
	}
}
