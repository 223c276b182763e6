/*
 * When the player walks into a zombie's bump collider and the zombie isn't already bumping, sends
 * the zombie to its bump state with a direction taken from their yaw difference, and may bump the
 * player too.
 */
using UnityEngine;

public class ZombieBumpTrigger : MonoBehaviour
{
	private ZombieManager zombie;

    private void Awake()
    {
        zombie = GetComponentInParent<ZombieManager>();
    }

    private void OnTriggerEnter(Collider other)
	{
		if(other.CompareTag("Player") && zombie.state_machine.current_state != zombie.bump_state)
		{
			var player = other.GetComponent<PlayerManager>();
			// Shortest yaw difference; within 30 degrees means both face the same way, which makes
			// the zombie bump back. A wrapped pair such as 350 and 5 is 15 apart.
			float z_rot_compar = Mathf.DeltaAngle(player.transform.rotation.eulerAngles.y, transform.rotation.eulerAngles.y);
			// True only while the player is both invulnerable and bitten; it forces a bump back
			// and overrides a lunge's can_bump.
			bool player_iframe = player.i_frames && player.state_machine.current_player_state == player.bitten_state;

			zombie.bump_state.bump_back = Mathf.Abs(z_rot_compar) < 30.0f || player_iframe ? true : false;
			// DeltaAngle returns the trigger's yaw minus the player's: player 10 and trigger 40
			// give 30, which picks right; zero or negative picks left.
			zombie.bump_state.bump_back_left_dir = z_rot_compar > 0.0f ? false : true;
			
			if(zombie.state_machine.current_state == zombie.lunge_state)
            {
				if (zombie.lunge_state.can_bump || player_iframe)
					zombie.state_machine.ChangeState(zombie.bump_state);
            }
            else
            {
				zombie.state_machine.ChangeState(zombie.bump_state);
			}

			// The player is bumped only if not already bumped, not invulnerable, not bitten, out
			// of adrenaline and still alive.
			if (player.state_machine.current_player_state != player.bump_state && !player.i_frames && player.state_machine.current_player_state != player.bitten_state && player.adrenaline <= 0 && player.current_health > 0)
			{
				player.state_machine.ChangeState(player.bump_state);
			}
		}
	}

	public void ToggleCollider(bool _toggle)
    {
		GetComponent<CapsuleCollider>().enabled = _toggle;
    }
}
