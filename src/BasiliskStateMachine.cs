/*
 * Holds the current basilisk state and switches states exit-then-enter. Initialize must come
 * first, since ChangeState exits the current state, even when it re-enters the same one.
 */
using UnityEngine;

public class BasiliskStateMachine
{
	public	BasiliskState		current_basilisk_state	{ get; set; }

	public	void Initialize(BasiliskState starting_state)
	{
		current_basilisk_state = starting_state;
		current_basilisk_state.EnterState();
	}

	public	void ChangeState(BasiliskState new_state)
	{
		current_basilisk_state.ExitState();
		current_basilisk_state = new_state;
		current_basilisk_state.EnterState();
	}
}
