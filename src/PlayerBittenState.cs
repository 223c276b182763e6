/*
 * Runs the zombie grab. Entry plays the grab clip and grants i-frames, a Bite trigger switches to
 * the bite clip, and an IdleTransition trigger returns to idle. If the grabbing zombie's health
 * reaches zero first, the player goes to the bump state instead.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerBittenState : PlayerState
{
    public PlayerBittenState(PlayerManager player, PlayerStateMachine player_state_machine) : base(player, player_state_machine)
    {
    
    }

    public override void AnimationTriggerEvent(MeshAnimationTriggerEvent.AnimationTriggerType trigger_type)
    {
        if (trigger_type == MeshAnimationTriggerEvent.AnimationTriggerType.IdleTransition)
        {
             player.state_machine.ChangeState(player.idle_state);
        }

        if (trigger_type == MeshAnimationTriggerEvent.AnimationTriggerType.Bite)
        {
            if (player.animator_object != null)
            {
                int state_hash_id = Animator.StringToHash("player zombie grab bite");
                var state_normalized_start_time = 0.1f;
                player.animator_object.CrossFadeInFixedTime(state_hash_id, state_normalized_start_time);
            }
        }
    }

    public override void EnterState()
    {
        if (player.animator_object != null)
        {
            int state_hash_id = Animator.StringToHash("player zombie grab start");
            var state_normalized_start_time = 0.1f;
            player.animator_object.CrossFadeInFixedTime(state_hash_id, state_normalized_start_time);
        }

        player.ActivateIFrames();
    }

    public override void ExitState()
    {
        base.ExitState();
    }

    public override void FrameUpdate()
    {
        // Only checked while an assailant is set; with none, the player stays here until the
        // IdleTransition trigger.
        if (player.zombie_assailant != null && player.zombie_assailant.current_health <= 0)
        {
            // Set before ChangeState because the bump state's EnterState reads it to play the stun
            // clip instead of the forward bump.
            player.bump_state.bump_back = true;
            player.state_machine.ChangeState(player.bump_state);
        }
    }
}
