/*
 * Puts a zombie into its bump state when its character-controller collider enters, turns it toward
 * this object, and picks a random bump-back side.
 */
using UnityEngine;

public class OtherEnemyBumpTrigger : MonoBehaviour
{
	private void OnTriggerEnter(Collider other)
	{
		if(other.CompareTag("EnemyCharacterController"))
        {
			var zombie = other.GetComponentInParent<ZombieManager>();

			if(zombie != null)
			{
				if (zombie.state_machine.current_state != zombie.bump_state)
				{
					zombie.bump_state.bump_back = true;
					// The integer range gives 0-99; values 0 to 50 pick left (true), a 51% chance.
					zombie.bump_state.bump_back_left_dir = Random.Range(0, 100) > 50 ? false : true;
					zombie.state_machine.ChangeState(zombie.bump_state);
					zombie.transform.rotation = SharedObjectFunc.GetRotationToTarget(zombie.transform, transform);
				}
			}
		}
	}

	public void ToggleCollider(bool _toggle)
	{
		GetComponent<CapsuleCollider>().enabled = _toggle;
	}
}
