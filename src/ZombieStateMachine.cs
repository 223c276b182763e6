/*
 * Holds a zombie's current state. Initialize must run before ChangeState, which calls ExitState on
 * the old state before EnterState on the new one.
 */
using UnityEngine;

public class ZombieStateMachine
{

    public ZombieState current_state { get; set; }

    public void Initialize(ZombieState starting_state)
    {
        current_state = starting_state;
        current_state.EnterState();
    }

    public void ChangeState(ZombieState new_state)
    {
        current_state.ExitState();
        current_state = new_state;
        current_state.EnterState();
    }
}
