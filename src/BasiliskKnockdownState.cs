/*
 * Plays a knockback hop: the basilisk's model child rises and falls along a half sine wave while
 * the NavMeshAgent slides the root along a fixed direction at a speed that fades each frame.
 * EnterState records the model's starting height and the direction, FrameUpdate advances the arc
 * and the movement, and ExitState puts the model back at its starting height. The state hands off
 * to the wait state when the arc ends, but only if the basilisk still has health.
 */
using UnityEngine;
using UnityEngine.AI;

public class BasiliskKnockdownState : BasiliskState
{
    private NavMeshAgent nav_mesh_agent;
    private Transform basilisk_model;
    private PlayerManager player;

    public Vector3 target_direction;

    private float starting_y_position;
    private float y_offset;
    private float jump_degree;
    private float jump_time;
    private float knockback_speed;

    public BasiliskKnockdownState(BasiliskManager basilisk, BasiliskStateMachine basilisk_state_machine) : base(basilisk, basilisk_state_machine)
    {
        nav_mesh_agent = basilisk.GetComponent<NavMeshAgent>();
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerManager>();

        basilisk_model = basilisk.transform.Find("BasiliskModel");

        y_offset = 1f;
        jump_time = 1f;
    }

    public override void AnimationTriggerEvent(BasiliskAnimationTriggerEvent.AnimationTriggerType trigger_type)
    {
        base.AnimationTriggerEvent(trigger_type);
    }

    public override void EnterState()
    {
        starting_y_position = basilisk_model.transform.position.y;
        nav_mesh_agent.speed = 0;
        jump_degree = 0f;
        knockback_speed = 6f;
        target_direction = SharedObjectFunc.GetDirectionToTarget(player.transform, basilisk.transform).normalized;
    }

    public override void ExitState()
    {
        basilisk_model.transform.position = new Vector3(basilisk_model.transform.position.x, starting_y_position, basilisk_model.transform.position.z);
        jump_degree = 0f;
    }

    public override void FrameUpdate()
    {
        float y_offset_position = Mathf.Sin(jump_degree * Mathf.Deg2Rad) * y_offset;
        basilisk_model.transform.position = new Vector3(basilisk_model.transform.position.x, starting_y_position + y_offset_position, basilisk_model.transform.position.z);

        // The arc covers 180 degrees in jump_time seconds; with jump_time 1 and y_offset 1, the
        // model is 1 unit up after 0.5 s and back down after 1 s.
        float new_jump_degree = (180f / jump_time) * Time.deltaTime;
        jump_degree = Mathf.Clamp(jump_degree + new_jump_degree, 0f, 180f);
        
        if (jump_degree >= 180f && basilisk.current_health > 0)
        {
            basilisk.state_machine.ChangeState(basilisk.wait_state);
        }

        nav_mesh_agent.Move(target_direction * knockback_speed * Time.deltaTime);
        // The decay is applied per frame rather than per second: 6, then 5.4, then 4.86, and so
        // on.
        knockback_speed = Mathf.Lerp(knockback_speed, 0f, 0.1f);
    }
}
