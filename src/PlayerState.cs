/// <summary>
/// Base for player states. Each holds the player manager and its state machine, and every hook is
/// an empty virtual method that subclasses override as needed.
/// </summary>
public class PlayerState
{
    protected PlayerManager player;
    protected PlayerStateMachine player_state_machine;

    public PlayerState(PlayerManager player, PlayerStateMachine player_state_machine)
    {
        this.player = player;
        this.player_state_machine = player_state_machine;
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

    public virtual void AnimationTriggerEvent(MeshAnimationTriggerEvent.AnimationTriggerType trigger_type)
    {

    }
}
