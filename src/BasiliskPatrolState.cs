/*
 * Walks the basilisk around a looping set of patrol points found by tag, and moves it to the wait
 * state when the player comes near. If there is no patrol point manager, or its list is empty or
 * its first entry is null, the basilisk instead walks straight at the player at walk speed. This
 * check is repeated every frame. The alert test is the same one the idle state uses.
 */
using UnityEngine;
using UnityEngine.AI;

public class BasiliskPatrolState : BasiliskState
{
    private NavMeshAgent nav_mesh_agent;
    private PatrolPointManager patrol_point_manager;
    private PlayerManager player;
    private AlertAreaTrigger alert_area_trigger;

    private Vector3 destination;
    private int patrol_point_index;

    public BasiliskPatrolState(BasiliskManager basilisk, BasiliskStateMachine basilisk_state_machine) : base(basilisk, basilisk_state_machine)
    {
        nav_mesh_agent = basilisk.GetComponent<NavMeshAgent>();

        if (GameObject.FindGameObjectWithTag("PatrolPoints") != null)
        {
            patrol_point_manager = GameObject.FindGameObjectWithTag("PatrolPoints").GetComponent<PatrolPointManager>();
        }

        player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerManager>();
        alert_area_trigger = basilisk.GetComponentInChildren<AlertAreaTrigger>();
        patrol_point_index = 0;
    }

    public override void AnimationTriggerEvent(BasiliskAnimationTriggerEvent.AnimationTriggerType trigger_type)
    {
        base.AnimationTriggerEvent(trigger_type);
    }

    public override void EnterState()
    {
        if (patrol_point_manager == null || patrol_point_manager.patrol_points.Count == 0 || patrol_point_manager.patrol_points[0] == null)
        {
            destination = player.transform.position;
            nav_mesh_agent.speed = basilisk.walk_speed;
            return;
        }

        // Each entry into the state restarts the loop at the first point.
        patrol_point_index = 0;
        destination = patrol_point_manager.patrol_points[0].transform.position;
        nav_mesh_agent.speed = basilisk.patrol_speed;
    }

    public override void ExitState()
    {
        nav_mesh_agent.speed = 0;
    }

    public override void FrameUpdate()
    {
        if (player == null)
        {
            return;
        }

        if (patrol_point_manager == null || patrol_point_manager.patrol_points.Count == 0 || patrol_point_manager.patrol_points[0] == null)
        {
            destination = player.transform.position;
        }
        else if (Vector3.Distance(basilisk.transform.position, destination) < 1.1f)
        {
            patrol_point_index = patrol_point_index + 1 > patrol_point_manager.patrol_points.Count - 1 ? 0 : patrol_point_index + 1;
            destination = patrol_point_manager.patrol_points[patrol_point_index].transform.position;
        }

        // The destination is written every frame, so in the fallback case the agent keeps
        // following the player's latest position.
        nav_mesh_agent.destination = destination;

        float distance_to_player = Vector3.Distance(basilisk.transform.position, player.transform.position);

        if (alert_area_trigger.player_in_range || (distance_to_player < 5f && player.move_speed > player.data.walk_speed))
        {
            basilisk.state_machine.ChangeState(basilisk.wait_state);
        }
    }
}
