/*
 * Drives the basilisk toward the player with a NavMeshAgent each frame and hands off to the attack
 * state once it is close enough. Whether it runs or walks comes in through the public
 * player_is_running flag, which the wait state may set before the change. EnterState turns that
 * flag into an agent speed, FrameUpdate can only raise it to running, and ExitState stops the
 * agent and clears the flag for the next chase.
 */
using UnityEngine;
using UnityEngine.AI;

public class BasiliskChaseState : BasiliskState
{
    private PlayerManager player;
    private NavMeshAgent nav_mesh_agent;
    /// <summary>
    /// Holds the player's Transform, not a copied position, so reading it each frame follows the
    /// player as they move.
    /// </summary>
    private Transform destination;

    public bool player_is_running;

    public BasiliskChaseState(BasiliskManager basilisk, BasiliskStateMachine basilisk_state_machine) : base(basilisk, basilisk_state_machine)
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerManager>();
        nav_mesh_agent = basilisk.GetComponent<NavMeshAgent>();
        player_is_running = false;
    }

    public override void AnimationTriggerEvent(BasiliskAnimationTriggerEvent.AnimationTriggerType trigger_type)
    {
        base.AnimationTriggerEvent(trigger_type);
    }

    public override void EnterState()
    {
        destination = player.transform;

        if (player_is_running)
        {
            nav_mesh_agent.speed = basilisk.run_speed;
        }
        else
        {
            nav_mesh_agent.speed = basilisk.walk_speed;
        }
    }

    public override void ExitState()
    {
        nav_mesh_agent.speed = 0;
        player_is_running = false;
    }

    public override void FrameUpdate()
    {
        nav_mesh_agent.destination = destination.position;

        // Once the player is seen in move_state, the chase switches to running and stays that way
        // until ExitState.
        if (player.state_machine.current_player_state == player.move_state)
        {
            player_is_running = true;
        }

        if (player_is_running)
        {
            nav_mesh_agent.speed = basilisk.run_speed;
        }

        // Turning only above 0.1 units per second keeps LookRotation away from a near-zero
        // velocity while the agent is stopped.
        if (nav_mesh_agent.velocity.sqrMagnitude > 0.01f)
        {
            Vector3 new_dir = nav_mesh_agent.velocity.normalized;
            SharedObjectFunc.RotateTransform(basilisk.transform, Quaternion.LookRotation(new_dir), 3);
        }

        // A running chase closes to 2 units before attacking; a walking one attacks from 3.
        float distance_to_attack = player_is_running ? 2 : 3;

        if (Vector3.Distance(basilisk.transform.position, player.transform.position) < distance_to_attack)
        {
            basilisk.state_machine.ChangeState(basilisk.attack_state);
        }
    }
}
