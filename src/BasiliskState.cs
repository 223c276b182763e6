using UnityEngine;

/// <summary>
/// Base for basilisk states; every hook does nothing by default, so subclasses override only what
/// they need.
/// </summary>
public class BasiliskState
{
    protected BasiliskManager basilisk;
    protected BasiliskStateMachine basilisk_state_machine;

    public BasiliskState(BasiliskManager basilisk, BasiliskStateMachine basilisk_state_machine)
    {
        this.basilisk = basilisk;
        this.basilisk_state_machine = basilisk_state_machine;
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

    /// <summary>
    /// Receives animation events forwarded by BasiliskAnimationTriggerEvent while this state is
    /// current.
    /// </summary>
    public virtual void AnimationTriggerEvent(BasiliskAnimationTriggerEvent.AnimationTriggerType trigger_type)
    {

    }
}
