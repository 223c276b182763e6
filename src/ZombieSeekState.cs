/*
 * A chase state that each frame steers the zombie's NavMeshAgent toward the player, turns the
 * zombie along its velocity, and switches to the lunge state once the player enters the ar
 * trigger. On entry it restores walk speed, starts the walk animation and enables the bump and ar
 * triggers. For group_alert zombies it also wakes or alerts every Enemy-tagged zombie that uses
 * group_alert and shares its group number.
 */
using UnityEngine;
using UnityEngine.AI;

public class ZombieSeekState : ZombieState
{
    private NavMeshAgent nav_mesh_agent;
    private PlayerManager player;
    private ZombieARTrigger ar_trigger;


    /// <summary>
    /// A reference to the player's Transform, not a snapshot, so reading its position each frame
    /// follows the player.
    /// </summary>
    Transform destination;


    public ZombieSeekState(ZombieManager zombie, ZombieStateMachine zombie_state_machine) : base(zombie, zombie_state_machine)
    {
        ar_trigger = zombie.GetComponentInChildren<ZombieARTrigger>();
        nav_mesh_agent = zombie.GetComponent<NavMeshAgent>();
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerManager>();
    }

    public override void AnimationTriggerEvent(ZombieAnimationTriggerEvent.AnimationTriggerType trigger_type)
    {
        if (trigger_type == ZombieAnimationTriggerEvent.AnimationTriggerType.SoundEffect)
        {
            GameObject audio_object = GameObject.FindGameObjectWithTag("AudioManager");
            EnemyAudioBank enemy_audio_bank = audio_object.GetComponent<EnemyAudioBank>();
        }

    }

    public override void EnterState()
    {
        destination = player.transform;

        // Restores movement after states such as lunge and stun set the agent speed to 0.
        nav_mesh_agent.speed = zombie.walk_speed;

        int st_walk_hash = Animator.StringToHash("zombie walk");
        zombie.animator_object.CrossFadeInFixedTime(st_walk_hash, 0.2f);

        zombie.GetComponentInChildren<ZombieBumpTrigger>().ToggleCollider(true);
        ar_trigger.ToggleCollider(true);

        if (zombie.primary_behavior == ZombieManager.behavior.group_alert || zombie.secondary_behavior == ZombieManager.behavior.group_alert)
        {
            // The search also returns this zombie; it is already in seek, so neither branch below
            // changes it.
            GameObject[] other_zombies = GameObject.FindGameObjectsWithTag("Enemy");

            if (other_zombies.Length > 0)
            {
                ZombieManager linked_zombie = null;

                foreach (GameObject zombie_obj in other_zombies)
                {
                    linked_zombie = zombie_obj.GetComponent<ZombieManager>();

                    if ((linked_zombie.primary_behavior == ZombieManager.behavior.group_alert || linked_zombie.secondary_behavior == ZombieManager.behavior.group_alert) && linked_zombie.group == zombie.group)
                    {
                        // Sleeping zombies go through get-up instead of straight to seek. An idle
                        // one is switched to seek, which runs this same EnterState and spreads the
                        // alert; zombies already out of idle are skipped, so the cascade stops.
                        if (linked_zombie.is_asleep)
                        {
                            if (linked_zombie.state_machine.current_state == linked_zombie.sleep_state)
                            {
                                linked_zombie.state_machine.ChangeState(linked_zombie.get_up_state);
                            }
                        } else if (linked_zombie.state_machine.current_state == linked_zombie.idle_state)
                        {
                            linked_zombie.state_machine.ChangeState(linked_zombie.seek_state);
                        }
                    }

                }
            }
        }
    }

    public override void ExitState()
    {
        zombie.GetComponentInChildren<ZombieBumpTrigger>().ToggleCollider(false);
        ar_trigger.ToggleCollider(false);
    }

    public override void FrameUpdate()
    {
        // The destination is refreshed every frame so the agent follows a moving player.
        nav_mesh_agent.destination = destination.position;

        if((player.current_health > 0 && !player.i_frames) && ar_trigger.player_in_range == true)
        {
            // Roll 0 to 99: values under 45 (a 45% chance) queue one follow-up lunge; either way
            // the zombie enters the lunge state.
            int lunge_rand_roll = Random.Range(0, 100);

            if (lunge_rand_roll < 45)
            {
                Debug.Log("RNG Lunge: " + lunge_rand_roll.ToString());
                zombie.lunge_state.lunge_number = 1;
            }

            zombie.state_machine.ChangeState(zombie.lunge_state);
        }

        // A squared speed above 0.01 (speed above 0.1) avoids turning toward a near-zero velocity
        // vector.
        if (nav_mesh_agent.velocity.sqrMagnitude > 0.01f)
        {
            Vector3 direction = nav_mesh_agent.velocity.normalized;
            SharedObjectFunc.RotateTransform(zombie.transform, Quaternion.LookRotation(direction), 3.0f);
        }

    }
}
