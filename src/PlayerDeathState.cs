/*
 * Plays the death clip on entry. This state makes no transition of its own, so the player stays in
 * it unless other code changes state.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerDeathState : PlayerState
{
    public PlayerDeathState(PlayerManager player, PlayerStateMachine player_state_machine) : base(player, player_state_machine)
    {
    
    }

    public override void AnimationTriggerEvent(MeshAnimationTriggerEvent.AnimationTriggerType trigger_type)
    {
        base.AnimationTriggerEvent(trigger_type);
    }

    public override void EnterState()
    {
        if (player.animator_object != null)
        {
            int state_hash_id = Animator.StringToHash("player death 00");
            // A duration of zero cuts straight to the death clip with no blend.
            var state_normalized_start_time = 0.0f;
            player.animator_object.CrossFadeInFixedTime(state_hash_id, state_normalized_start_time);
        }
    }

    public override void ExitState()
    {

    }

    public override void FrameUpdate()
    {
        base.FrameUpdate();
    }
}
