/*
 * A rest state: on entry it marks the zombie grounded and starts the sleep animation, and each
 * frame it switches to the get-up state once the SleepAreaTrigger reports the player in range,
 * provided wake_near_player is set.
 */
using UnityEngine;
using UnityEngine.AI;

public class ZombieSleepState : ZombieState
{

    private SleepAreaTrigger sleep_area_trigger;

    public ZombieSleepState(ZombieManager zombie, ZombieStateMachine zombie_state_machine) : base(zombie, zombie_state_machine)
    {
        sleep_area_trigger = zombie.GetComponentInChildren<SleepAreaTrigger>();
    }

    public override void AnimationTriggerEvent(ZombieAnimationTriggerEvent.AnimationTriggerType trigger_type)
    {
        base.AnimationTriggerEvent(trigger_type);
    }

    public override void EnterState()
    {
        zombie.grounded = true;
        if(zombie.animator_object != null)
        {
            int sleep_hash = Animator.StringToHash("zombie sleep");
            // No blend and a one-second time offset, so the clip starts partway in instead of at
            // its first frame.
            zombie.animator_object.CrossFadeInFixedTime(sleep_hash, 0.0f, 0, 1.0f);
        }
    }

    public override void ExitState()
    {
        base.ExitState();
    }


    public override void FrameUpdate()
    {
        if(sleep_area_trigger.player_in_range && zombie.wake_near_player) {
            zombie.state_machine.ChangeState(zombie.get_up_state);
        }
    }
}
