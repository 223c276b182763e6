/*
 * Plays a backward dodge with i-frames and returns to idle on the IdleTransition trigger.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerDodgeState : PlayerState
{
    public PlayerDodgeState(PlayerManager player, PlayerStateMachine player_state_machine) : base(player, player_state_machine)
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
            int state_hash_id = Animator.StringToHash("player dodge backwards");
            var state_normalized_start_time = .1f;
            // The last argument selects animator layer 0 for the cross-fade.
            player.animator_object.CrossFadeInFixedTime(state_hash_id, state_normalized_start_time, 0);
        }

        player.ActivateIFrames();
    }

    public override void ExitState()
    {
        // Sets read_input back to true, so the state that follows reads input again.
        player.read_input = true;
    }

    public override void FrameUpdate()
    {
        base.FrameUpdate();
    }
}
