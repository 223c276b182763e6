/*
 * Base class for zombie states: it keeps the owning ZombieManager and state machine and offers
 * empty virtual hooks, so a subclass overrides only the ones it needs.
 */
using UnityEngine;

public class ZombieState
{
    protected ZombieManager zombie;
    protected ZombieStateMachine zombie_state_machine;

    public ZombieState(ZombieManager zombie, ZombieStateMachine zombie_state_machine)
    {
        this.zombie = zombie;
        this.zombie_state_machine = zombie_state_machine;
    }

    public virtual void EnterState()
    {

    }

    public virtual void ExitState()
    {

    }

    public virtual void FrameUpdate()
    {

    }

    public virtual void PhysicsUpdate()
    {

    }


    //Animator  relevant.
    public virtual void AnimationTriggerEvent(ZombieAnimationTriggerEvent.AnimationTriggerType trigger_type)
    {

    }
}
