/*
 * Plays the stun clip and grants i-frames on entry, and returns to idle on the IdleTransition
 * trigger. On exit it sets read_input back to true, so the next state reads input.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerStunState : PlayerState
{
    public PlayerStunState(PlayerManager player, PlayerStateMachine player_state_machine) : base(player, player_state_machine)
    {
    
    }

    public override void AnimationTriggerEvent(MeshAnimationTriggerEvent.AnimationTriggerType trigger_type)
    {
        if (trigger_type == MeshAnimationTriggerEvent.AnimationTriggerType.IdleTransition)
        {
             player.state_machine.ChangeState(player.idle_state);
        }
    }

    public override void EnterState()
    {
        if (player.animator_object != null)
        {
            int state_hash_id = Animator.StringToHash("player stun 00");
            // Zero duration cuts straight to the stun clip with no blend.
            var state_normalized_start_time = 0.0f;
            player.animator_object.CrossFadeInFixedTime(state_hash_id, state_normalized_start_time);
        }

        player.ActivateIFrames();
    }

    public override void ExitState()
    {
        player.read_input = true;
    }

    public override void FrameUpdate()
    {
        base.FrameUpdate();
    }
}
