/*
 * Keeps the basilisk still until it notices the player, then moves it to the wait state; leaving
 * the state marks it as no longer asleep.
 */
using UnityEngine;

public class BasiliskIdleState : BasiliskState
{
    private PlayerManager player;
    private AlertAreaTrigger alert_area_trigger;

    public BasiliskIdleState(BasiliskManager basilisk, BasiliskStateMachine basilisk_state_machine) : base(basilisk, basilisk_state_machine)
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerManager>();
        alert_area_trigger = basilisk.GetComponentInChildren<AlertAreaTrigger>();
    }

    public override void AnimationTriggerEvent(BasiliskAnimationTriggerEvent.AnimationTriggerType trigger_type)
    {
        base.AnimationTriggerEvent(trigger_type);
    }

    public override void EnterState()
    {
        base.EnterState();
    }

    public override void ExitState()
    {
        basilisk.is_asleep = false;
    }

    public override void FrameUpdate()
    {
        if (player == null)
        {
            return;
        }

        float distance_to_player = Vector3.Distance(basilisk.transform.position, player.transform.position);

        // Either the child alert trigger reports the player, or the player is within 5 units and
        // moving faster than their walk speed. For example, at 4 units a walking player is ignored
        // and a running one wakes it.
        if (alert_area_trigger.player_in_range || (distance_to_player < 5f && player.move_speed > player.data.walk_speed))
        {
            basilisk.state_machine.ChangeState(basilisk.wait_state);
        }
    }
}
