/*
 * Holds the basilisk in place for two seconds while it turns toward the player, then starts the
 * chase. The timer is reset on both entry and exit, so each visit waits the full time.
 */
using UnityEngine;

public class BasiliskWaitState : BasiliskState
{
    private PlayerManager player;
    private MonoBehaviour mono;

    private float chase_timer;

    public BasiliskWaitState(BasiliskManager basilisk, BasiliskStateMachine basilisk_state_machine) : base(basilisk, basilisk_state_machine)
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerManager>();
    }

    public override void AnimationTriggerEvent(BasiliskAnimationTriggerEvent.AnimationTriggerType trigger_type)
    {
        base.AnimationTriggerEvent(trigger_type);
    }

    public override void EnterState()
    {
        chase_timer = 2;
    }

    public override void ExitState()
    {
        chase_timer = 2;
    }

    public override void FrameUpdate()
    {
        if (chase_timer > 0)
        {
            chase_timer -= Time.deltaTime;
        }
        else
        {
            ChaseTarget();
        }

        Quaternion target_angles = SharedObjectFunc.GetRotationToTarget(basilisk.transform, player.transform);

        SharedObjectFunc.RotateTransform(basilisk.transform, target_angles, 5);
    }

    /// <summary>
    /// The running flag has to be set on the chase state before ChangeState, because the chase
    /// state reads it when it is entered.
    /// </summary>
    private void ChaseTarget()
    {
        if (player.state_machine.current_player_state == player.move_state)
        {
            basilisk.chase_state.player_is_running = true;
        }

        basilisk.state_machine.ChangeState(basilisk.chase_state);
    }
}
