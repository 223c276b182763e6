/*
 * An attack state that plays the lunge animation, turns the zombie toward the player every frame,
 * and turns a player caught in the attack hitbox into a bite. Animation events drive its timeline:
 * DamageAoeOn and DamageAoeOff open and close the hitbox, Lunge re-enters this same state while
 * lunge_number is above zero, and SeekTransition returns to seeking. A bite raises the player's
 * infection, puts the player into the bitten state and the zombie into the grab state, and records
 * this zombie as the player's assailant.
 */
using UnityEngine;

public class ZombieLungeState : ZombieState
{
    private PlayerManager player;

    // Checks to see if the player's collider is in the lunge hitbox.
    private ZombieAttackAOETrigger attack_area_trigger;

    /// <summary>
    /// Set when the hitbox closes and cleared on each entry into the state.
    /// </summary>
    public bool can_bump;

    // Helper variable to check how many times to lunge.
    public int lunge_number;

    public ZombieLungeState(ZombieManager zombie, ZombieStateMachine zombie_state_machine) : base(zombie, zombie_state_machine)
    {
        attack_area_trigger = zombie.GetComponentInChildren<ZombieAttackAOETrigger>();
        lunge_number = 0;
    }

    public override void AnimationTriggerEvent(ZombieAnimationTriggerEvent.AnimationTriggerType trigger_type)
    {
        if (trigger_type == ZombieAnimationTriggerEvent.AnimationTriggerType.SeekTransition)
        {
            zombie.state_machine.ChangeState(zombie.seek_state);
            // Reset after the change so a later lunge starts with no extra lunges queued.
            lunge_number = 0;
        }

        if (trigger_type == ZombieAnimationTriggerEvent.AnimationTriggerType.DamageAoeOn)
        {
            attack_area_trigger.ToggleCollider(true);
        }

        // Chains another lunge: changing to the current state runs ExitState and then EnterState
        // again, restarting the animation and hitbox setup. With lunge_number set to 1 by the seek
        // state, one extra lunge plays and the count drops to 0.
        if (trigger_type == ZombieAnimationTriggerEvent.AnimationTriggerType.Lunge && lunge_number > 0)
        {
            lunge_number--;
            zombie.state_machine.ChangeState(zombie.lunge_state);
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
        // The hitbox starts closed on every entry, so damage is possible only after the
        // DamageAoeOn event.
        attack_area_trigger.ToggleCollider(false);
        zombie.GetComponentInChildren<ZombieBumpTrigger>().ToggleCollider(true);

        GameObject player_object = GameObject.FindGameObjectWithTag("Player");
        player = player_object.GetComponent<PlayerManager>();

        // The body collider is re-enabled only while the player is not already in the bitten
        // state.
        if (player.state_machine.current_player_state != player.bitten_state)
        {
            zombie.GetComponent<CapsuleCollider>().enabled = true;
        }

        int lunge_hash = Animator.StringToHash("zombie lunge");
        // Blends over 0.1 seconds on layer 0 with a zero time offset, so a chained lunge restarts
        // the clip from its beginning.
        zombie.animator_object.CrossFadeInFixedTime(lunge_hash, 0.1f, 0, 0.0f, 0.0f);

        // Speed 0 halts agent pathing; movement during the lunge comes from the root motion
        // applied by ZombieAnimationTriggerEvent.
        zombie.GetComponent<UnityEngine.AI.NavMeshAgent>().speed = 0.0f;
        can_bump = false;

        GameObject audio_object = GameObject.FindGameObjectWithTag("AudioManager");
        EnemyAudioBank enemy_audio_bank = audio_object.GetComponent<EnemyAudioBank>();
    }

    public override void ExitState()
    {
        zombie.GetComponentInChildren<ZombieBumpTrigger>().ToggleCollider(false);
        zombie.GetComponent<CapsuleCollider>().enabled = false;
        attack_area_trigger.ToggleCollider(false);
    }

    public override void FrameUpdate()
    {
        // Bites only a player who is alive, not in i_frames, and reported in range by the attack
        // trigger.
        if((player.current_health > 0 && !player.i_frames) && attack_area_trigger.player_in_range == true) {

            // Melee variable used for calculations.
            float melee = 1.0f;

            // If player has adrenaline, don't do as much damage.
            melee = player.adrenaline > 0 ? 0.5f : melee;

            // Multiplier if player has high infected.
            melee = player.infection >= 100.0f ? melee * player.data.infection_damage_multiplier : melee;

            // Difference between bite and bump.
            if (player.state_machine.current_player_state == player.bump_state)
            {
                // A player in the bump state gains infection_bite minus infection_bump; with bite
                // 20 and bump 5 the player gains 15, clamped to 0 to 100.
                player.infection = Mathf.Clamp(player.infection + (player.data.infection_bite - player.data.infection_bump), 0.0f, 100.0f);
            } else
            {
                player.infection = Mathf.Clamp(player.infection + player.data.infection_bite, 0.0f, 100.0f);
            }

            if (player.current_health > 0)
            {
                // The player changes first, then the zombie; the zombie's change runs this state's
                // ExitState, closing the hitbox and body collider.
                player.state_machine.ChangeState(player.bitten_state);
                zombie.state_machine.ChangeState(zombie.grab_state);
            }
            else
            {
                player.state_machine.ChangeState(player.death_state);
            }

            // Set after both state changes, so the bitten and grab states' EnterState run before
            // zombie_assailant points at this zombie.
            player.zombie_assailant = this.zombie;
        }

        FacePlayer();
    }

    private void FacePlayer()
    {
        Vector3 direction = GetDirection(zombie.transform, player.transform);
        // Zeroing the vertical component keeps the zombie upright, turning it only about the Y
        // axis.
        Quaternion lookRotation = Quaternion.LookRotation(new Vector3(direction.x, 0.0f, direction.z));
        zombie.transform.rotation = lookRotation;
    }

    private Vector3 GetDirection(Transform target, Transform destination)
    {
        // An unnormalised vector from target to destination; LookRotation needs only its
        // direction.
        return destination.position - target.position;
    }
}
