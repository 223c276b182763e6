/*
 * An attack state that plays the melee animation, with the hitbox opened and closed by DamageAoeOn
 * and DamageAoeOff animation events, and takes a flat 35 health from a player caught in it,
 * sending that player to stun or death. IdleTransition ends the attack by returning to seek. The
 * player is looked up once in the constructor, which runs in ZombieManager.Awake, so a
 * Player-tagged object with a PlayerManager must exist by then.
 */
using UnityEngine;

public class ZombieMeleeState : ZombieState
{
    private PlayerManager player;
    // Checks to see if the player's collider is in the melee hitbox.
    private ZombieAttackAOETrigger attack_area_trigger;

    /// <summary>
    /// Set when the hitbox closes and cleared on each entry.
    /// </summary>
    public bool can_bump;

    public ZombieMeleeState(ZombieManager zombie, ZombieStateMachine zombie_state_machine) : base(zombie, zombie_state_machine)
    {
        attack_area_trigger = zombie.GetComponentInChildren<ZombieAttackAOETrigger>();
        GameObject player_object = GameObject.FindGameObjectWithTag("Player");
        player = player_object.GetComponent<PlayerManager>();
    }

    public override void AnimationTriggerEvent(ZombieAnimationTriggerEvent.AnimationTriggerType trigger_type)
    {
        if (trigger_type == ZombieAnimationTriggerEvent.AnimationTriggerType.IdleTransition)
        {
            zombie.state_machine.ChangeState(zombie.seek_state);
        }
        if (trigger_type == ZombieAnimationTriggerEvent.AnimationTriggerType.DamageAoeOn)
        {
            attack_area_trigger.ToggleCollider(true);
        }
        if (trigger_type == ZombieAnimationTriggerEvent.AnimationTriggerType.DamageAoeOff)
        {
            attack_area_trigger.ToggleCollider(false);
            can_bump = true;
            zombie.GetComponent<CapsuleCollider>().enabled = false;
        }
    }

    public override void EnterState()
    {
        // The hitbox starts closed on entry, so damage begins only at the DamageAoeOn event.
        attack_area_trigger.ToggleCollider(false);
        zombie.GetComponentInChildren<ZombieBumpTrigger>().ToggleCollider(true);

        // The body collider is re-enabled only while the player is not in the bitten state.
        if (player.state_machine.current_player_state != player.bitten_state)
        {
            zombie.GetComponent<CapsuleCollider>().enabled = true;
        }

        int melee_hash = Animator.StringToHash("zombie melee");
        zombie.animator_object.CrossFadeInFixedTime(melee_hash, 0.1f, 0, 0.0f, 0.0f);
        can_bump = false;
    }

    public override void ExitState()
    {
        zombie.GetComponentInChildren<ZombieBumpTrigger>().ToggleCollider(false);
        zombie.GetComponent<CapsuleCollider>().enabled = false;
        attack_area_trigger.ToggleCollider(false);
    }

    public override void FrameUpdate()
    {
        if ((player.current_health > 0 && !player.i_frames) && attack_area_trigger.player_in_range == true)
        {
            // Example: 100 health becomes 65 and the player is stunned; 30 would become -5 and
            // send the player to the death state.
            player.current_health = player.current_health - 35;

            if (player.current_health > 0)
            {
                player.state_machine.ChangeState(player.stun_state);
            }
            else
            {
                player.state_machine.ChangeState(player.death_state);
            }
        }
    }

    private void FacePlayer()
    {
        Vector3 direction = GetDirection(zombie.transform, player.transform);

        Quaternion lookRotation = Quaternion.LookRotation(new Vector3(direction.x, 0.0f, direction.z));

        zombie.transform.rotation = lookRotation;
    }

    private Vector3 GetDirection(Transform target, Transform destination)
    {
        return destination.position - target.position;
    }
}
