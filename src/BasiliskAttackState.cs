/*
 * Runs the basilisk's leap attack. On entry the nav agent's speed is set to zero, a target is
 * fixed 5 units past the player and the hit zone is enabled. Each FrameUpdate raises the model
 * along a half sine arc, moves the agent toward that target and applies damage once per latched
 * hit. Past 135 degrees the hit zone closes, at 180 the state hands over to wait, and ExitState
 * puts the model back at its starting height.
 */
using UnityEngine;
using UnityEngine.AI;

public class BasiliskAttackState : BasiliskState
{
	private NavMeshAgent nav_mesh_agent;
	private Transform basilisk_model;
	private PlayerManager player;
	private BasiliskAttackAOETrigger attack_aoe_trigger;

	private float starting_y_position;
	private float y_offset;

	public float jump_degree;
	private float jump_time;
	private float lunge_speed;

	private Vector3 overshoot_target;
	public 	Vector3 target_direction;

    public BasiliskAttackState(BasiliskManager basilisk, BasiliskStateMachine basilisk_state_machine) : base(basilisk, basilisk_state_machine)
	{
        nav_mesh_agent = basilisk.GetComponent<NavMeshAgent>();
		player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerManager>();
		attack_aoe_trigger = basilisk.GetComponentInChildren<BasiliskAttackAOETrigger>();
		basilisk_model = basilisk.transform.Find("BasiliskModel");
		y_offset = 1.0f;
		jump_time = 1.0f;
    }

    public override void AnimationTriggerEvent(BasiliskAnimationTriggerEvent.AnimationTriggerType trigger_type)
    {
        base.AnimationTriggerEvent(trigger_type);
    }

    public override void EnterState()
	{
		starting_y_position = basilisk_model.transform.position.y;
		nav_mesh_agent.speed = 0.0f;
		jump_degree = 0.0f;
		lunge_speed = 4.0f;

		target_direction = SharedObjectFunc.GetDirectionToTarget(basilisk.transform, player.transform);
		// Aiming 5 units beyond the player along target_direction makes the lunge carry through
		// the player's position instead of stopping on it.
		overshoot_target = player.transform.position + ((target_direction.normalized) * 5.0f);

		attack_aoe_trigger.ToggleCollider(true);
	}

	public override void ExitState()
	{
		basilisk_model.transform.position = new Vector3(basilisk_model.transform.position.x, starting_y_position, basilisk_model.transform.position.z);

		jump_degree = 0.0f;
		
		attack_aoe_trigger.ToggleCollider(false);
	}


	public override void FrameUpdate()
	{

		// Height is sin(jump_degree) times y_offset: 0 at 0 degrees, 1.0 at 90, and 0 again at
		// 180.
		float y = Mathf.Sin(jump_degree * Mathf.Deg2Rad) * y_offset;
		basilisk_model.transform.position = new Vector3(basilisk_model.transform.position.x, starting_y_position + y, basilisk_model.transform.position.z);

		// The leap advances 180 / jump_time degrees per second. With jump_time 1.0 at 60 fps that
		// is 3 degrees per frame, so the leap lasts about one second.
		var x = 180 / jump_time * Time.deltaTime;
		jump_degree = Mathf.Clamp(jump_degree + x, 0.0f, 180.0f);
		
		if(jump_degree >= 135)
        {
			attack_aoe_trigger.ToggleCollider(false);
		}

		if (jump_degree >= 180.0f)
		{
			basilisk.state_machine.ChangeState(basilisk.wait_state);

		}


		nav_mesh_agent.Move(((overshoot_target - basilisk.transform.position).normalized) * lunge_speed * Time.deltaTime);

		if(attack_aoe_trigger.player_in_range)
		{
			if (player.current_health > 0 && !player.i_frames)
				player.Damage(30, 12, "stun");

			// Clearing the latch keeps one entry into the hit zone from dealing damage every
			// frame.
			attack_aoe_trigger.player_in_range = false;
		}
	}
}
