/*
 * A hit-reaction state that freezes the zombie's NavMeshAgent and plays one of several stun clips,
 * then returns to seek on the IdleTransition animation event. The clip depends on a random roll,
 * on whether the player aims low, and on the shotgun_used flag that ZombieManager sets before
 * switching here. ExitState clears shotgun_used and kneel_down so each stun starts fresh.
 */
using UnityEngine;
using UnityEngine.AI;

public class ZombieStunState : ZombieState
{
    public bool left_shoulder_pushback;
    public bool shotgun_used;
    public bool kneel_down;
    private PlayerManager player;

    public ZombieStunState(ZombieManager zombie, ZombieStateMachine zombie_state_machine) : base(zombie, zombie_state_machine)
    {
        // Random starting side: rolls 0 to 50 give true and 51 to 99 false; after that it
        // alternates with each shoulder stun.
        left_shoulder_pushback = Random.Range(0, 100) > 50 ? false : true;
        shotgun_used = false;
        kneel_down = false;
        player = null;
    }

    public override void AnimationTriggerEvent(ZombieAnimationTriggerEvent.AnimationTriggerType trigger_type)
    {
        if (trigger_type == ZombieAnimationTriggerEvent.AnimationTriggerType.IdleTransition)
        {
            zombie.state_machine.ChangeState(zombie.seek_state);
        }
    }

    public override void EnterState()
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerManager>();

        float transition_time = 0.0f;
        int torso_animation_hash;

        // This is the hits to the torso of the zombie.
        int rand_torso_hit = Random.Range(0, 4);

        switch (rand_torso_hit)
        {
            case 0:
                torso_animation_hash = Animator.StringToHash("abdomen front stun");
                break;
            case 1:
                torso_animation_hash = Animator.StringToHash("left shoulder front stun");
                break;
            case 2:
                torso_animation_hash = Animator.StringToHash("right shoulder front stun");
                break;
            default:
                torso_animation_hash = Animator.StringToHash("abdomen front stun");
                break;
        }

        // Recomputed from the current aim, replacing any value set before the state change; an
        // AimDirection of 1.0 selects the knee collapse regardless of the roll.
        kneel_down = player.AimDirection() == 1.0f ? true : false;

        // Forward knockdown.
        if (kneel_down)
        {
            torso_animation_hash = Animator.StringToHash("right knee collapse stun");
        }

        // Shoulder shock.
        if (rand_torso_hit == 1 || rand_torso_hit == 2)
        {
            if (!kneel_down)
            {
                // For shoulder rolls the side comes from left_shoulder_pushback, not the roll;
                // roll 2 with the flag true still plays the left shoulder clip.
                torso_animation_hash = left_shoulder_pushback ? Animator.StringToHash("left shoulder front stun") : Animator.StringToHash("right shoulder front stun");
                left_shoulder_pushback = !left_shoulder_pushback;
            }
        }

        if (shotgun_used == true && !kneel_down)
        {
            // Shotgun hits play a shoulder clip unless kneeling. If the roll was also 1 or 2, the
            // flag flips twice, so the opposite side of the one just chosen plays.
            torso_animation_hash = left_shoulder_pushback ? Animator.StringToHash("left shoulder front stun") : Animator.StringToHash("right shoulder front stun");
            left_shoulder_pushback = !left_shoulder_pushback;
        }

        zombie.animator_object.CrossFadeInFixedTime(torso_animation_hash, transition_time);

        zombie.GetComponent<NavMeshAgent>().speed = 0.0f;
        // Zeroing velocity as well as speed stops the agent at once instead of letting it slow
        // down.
        zombie.GetComponent<NavMeshAgent>().velocity = Vector3.zero;

        zombie.GetComponentInChildren<ZombieBumpTrigger>().ToggleCollider(true);

        // Only shoulder clips snap the zombie to face the player; abdomen and knee clips keep its
        // current heading.
        if (torso_animation_hash == Animator.StringToHash("left shoulder front stun") || torso_animation_hash == Animator.StringToHash("right shoulder front stun"))
        {
            zombie.transform.rotation = SharedObjectFunc.GetRotationToTarget(zombie.transform, player.transform);
        }

        GameObject audio_object = GameObject.FindGameObjectWithTag("AudioManager");
        EnemyAudioBank enemy_audio_bank = audio_object.GetComponent<EnemyAudioBank>();
    }

    public override void ExitState()
    {
        shotgun_used = false;
        kneel_down = false;
        zombie.GetComponentInChildren<ZombieBumpTrigger>().ToggleCollider(false);
    }

    public override void FrameUpdate()
    {
        base.FrameUpdate();
    }
}
