/*
 * Owns one basilisk's health, stun bookkeeping and state objects. Awake builds the state machine
 * and every state, Start chooses idle or patrol as the first state, and Update ticks whichever
 * state is current. Damage is the entry point for hits: it can alert the basilisk, scales damage
 * by weapon, and sends the basilisk to knockdown when it is stunned or out of health.
 */
using UnityEngine;

public class BasiliskManager : MonoBehaviour
{
	public	int					instance_index;
	public	bool				is_asleep;

	public	int					current_health	= 300;

    public	float				walk_speed		= 0.5f;
	public	float				patrol_speed	= 1.0f;
	public	float				run_speed 		= 2.0f;

	public	float 				stun_counter 	{ get; set; }
	public	float 				stun_threshold 	{ get; set; } = 3.0f;

	private	PlayerManager		player;

	// States
	public	BasiliskStateMachine		state_machine				{ get; set; }
	public	BasiliskIdleState			idle_state					{ get; set; }
	public	BasiliskChaseState			chase_state					{ get; set; }
	public	BasiliskWaitState			wait_state					{ get; set; }
	public	BasiliskAttackState			attack_state				{ get; set; }
	public	BasiliskKnockdownState		knockdown_state				{ get; set; }
	public	BasiliskPatrolState			patrol_state				{ get; set; }

	private void Awake()
    {
		state_machine		= new BasiliskStateMachine();
		idle_state			= new BasiliskIdleState(this, state_machine);
		chase_state			= new BasiliskChaseState(this, state_machine);
		wait_state			= new BasiliskWaitState(this, state_machine);
		attack_state		= new BasiliskAttackState(this, state_machine);
		knockdown_state 	= new BasiliskKnockdownState(this, state_machine);
		patrol_state		= new BasiliskPatrolState(this, state_machine);
	}

    private void Start()
    {
		player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerManager>();
        
		if(is_asleep)
			state_machine.Initialize(idle_state);
		else
			state_machine.Initialize(patrol_state);

		// Truncation gives a whole-number threshold from 1 to 9; with a threshold of 3, the third
		// counted hit stuns.
		stun_threshold = (int)Random.Range(1.5f, 9.0f);
	}

	private void Update()
	{
		state_machine.current_basilisk_state.FrameUpdate();
	}

	public void Damage(int damage_amount, string weapon)
	{
		if(state_machine.current_basilisk_state == idle_state)
        {
			state_machine.ChangeState(wait_state);
        }

		if (state_machine.current_basilisk_state == chase_state)
		{
			chase_state.player_is_running = true;
		}

		bool stunned = false;

		stun_counter++;

		// Hits that land between 65 and 135 degrees of the leap, around its peak, always stun.
		if (state_machine.current_basilisk_state == attack_state && attack_state.jump_degree >= 65 && attack_state.jump_degree <= 135)
		{
			stunned = true;
		}

		if (weapon == ItemDatabase.item_dictionary[ItemDatabase.item.handgun])
		{
			// Handgun: a stunning mid-leap hit does 1.5 times damage (20 becomes 30); otherwise
			// integer division halves it (21 becomes 10).
			damage_amount = stunned ? (int)(damage_amount * 1.5) : damage_amount / 2;

			bool crit = player != null ? player.crit_countdown <= 0 ? true : false : false;
			int roll_for_crit = Random.Range(0, 100);

			// A roll of 0 or 1 out of 0-99 is a 2% chance when random crits are allowed. A crit
			// zeroes health, so the subtraction below ends in knockdown.
			if((roll_for_crit < 2 && player.can_random_crit) || crit)
            {
				if (roll_for_crit < 2)
					Debug.Log("RNG Critical Shot %: " + roll_for_crit);

				current_health = 0;
			}
		}
		if (weapon == ItemDatabase.item_dictionary[ItemDatabase.item.shotgun])
		{
			damage_amount = (int)(damage_amount * 1.5f);
			stunned = true;
		}

		if (stun_counter >= stun_threshold)
		{
			stunned = true;
		}

		current_health -= damage_amount;
		if (current_health > 0)
		{
			if (stunned)
			{
				state_machine.ChangeState(knockdown_state);
				// Later thresholds come from a narrower range, 1 to 6 after truncation.
				stun_threshold = (int)Random.Range(1.0f, 6.0f);
				stun_counter = 0;
				return;
			}
		} else
		{
			state_machine.ChangeState(knockdown_state);
		}
	}
}
