/*
 * Plays a bump or stun reaction, raises infection, and returns to idle on the IdleTransition
 * trigger.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerBumpState : PlayerState
{
    /// <summary>
    /// Chooses the clip on entry: false plays the forward bump and true plays the stun clip.
    /// Callers set it before entering, and ExitState clears it so the next bump defaults to
    /// forward.
    /// </summary>
    public bool bump_back;

    public PlayerBumpState(PlayerManager player, PlayerStateMachine player_state_machine) : base(player, player_state_machine)
    {
        bump_back = false;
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
            int state_hash_id = !bump_back ? Animator.StringToHash("player bump forward") : Animator.StringToHash("player stun 01");
            var state_normalized_start_time = 0.15f;
            player.animator_object.CrossFadeInFixedTime(state_hash_id, state_normalized_start_time);
        }

        // Infection stays within 0–100; for example, 95 plus a bump of 10 gives 100.
        player.infection = Mathf.Clamp(player.infection + player.data.infection_bump, 0f, 100f);
    }

    public override void ExitState()
    {
        bump_back = false;
    }

    public override void FrameUpdate()
    {
        base.FrameUpdate();
    }
}
