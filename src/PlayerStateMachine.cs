/// <summary>
/// Holds the player's active state. ChangeState exits the old state before entering the new one,
/// and Initialize must run first so there is a state to exit.
/// </summary>
public class PlayerStateMachine
{
    public PlayerState current_player_state { get; set; }


    public void Initialize(PlayerState starting_state)
    {
        current_player_state = starting_state;
        current_player_state.EnterState();
    }

    public void ChangeState(PlayerState new_state)
    {
        current_player_state.ExitState();
        current_player_state = new_state;
        current_player_state.EnterState();
    }
}
