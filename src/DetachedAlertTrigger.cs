/*
 * Alerts the listed zombies and basilisks when the player enters, optionally only once the player
 * holds the required key items. Idle zombies start seeking, sleeping ones get up only if
 * wake_up_zombie is set, and living, enabled basilisks switch to chase.
 */
using System.Collections.Generic;
using UnityEngine;

public class DetachedAlertTrigger : MonoBehaviour
{
	public bool needs_items;
	public ItemDatabase.item[] input_items = new ItemDatabase.item[1];

	public bool wake_up_zombie;

	public List<ZombieManager> zombies;
	public List<BasiliskManager> basilisk;

	private bool is_active;

	private void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag("Player"))
		{
			if (needs_items)
			{
				// Counts name matches between required and held items; for required {A, B} with A
				// and B held, the count is 2, which equals the length and activates the trigger.
				var i = 0;
                for (int j = 0; j < input_items.Length; j++)
                {
					for (int h = 0; h < Inventory.key_items.Length; h++)
					{
						if(ItemDatabase.item_dictionary[input_items[j]] == Inventory.key_items[h].name)
						{
							i++;
						}
					}
                }

				if(i == input_items.Length)
				{
					// Once set, is_active stays true, so later entries pass even without the
					// items.
					is_active = true;
				}
			}

			if (needs_items && !is_active)
				return;

			foreach (var zombie in zombies)
			{
				if(zombie != null && zombie.gameObject.activeInHierarchy && zombie.current_health > 0 && zombie.enabled)
				{
					if (zombie.state_machine.current_state == zombie.idle_state)
					{
						zombie.state_machine.ChangeState(zombie.seek_state);
					}
					else if (wake_up_zombie && zombie.state_machine.current_state == zombie.sleep_state)
					{
						zombie.state_machine.ChangeState(zombie.get_up_state);
					}
				}
			}

			foreach (var basi in basilisk)
			{
				if(basi != null && basi.current_health > 0 && basi.enabled)
				{
					// ChangeState runs even if the basilisk is already chasing, which re-enters
					// the chase state.
					basi.state_machine.ChangeState(basi.chase_state);
				}
			}
		}
	}
}
