/*
 * Knocks the zombie down with one of three clips and hands it to the get-up state when the
 * animation sends None. The two public flags pick the clip on entry and are cleared on exit, so
 * each knockdown needs them set again. The GroundedToggle event marks the zombie as grounded,
 * which the death state reads, and SoundEffect plays the floor-hit sound.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Animations.Rigging;

public class ZombieKnockdownState : ZombieState
{
    private PlayerManager player;

    public bool kneeldown_knockdown;
    public bool shotgun_trip;

    public ZombieKnockdownState(ZombieManager zombie, ZombieStateMachine zombie_state_machine) : base(zombie, zombie_state_machine)
    {
        kneeldown_knockdown = false;
        shotgun_trip = false;
        player = null;
    }

    public override void AnimationTriggerEvent(ZombieAnimationTriggerEvent.AnimationTriggerType trigger_type)
    {
        if (trigger_type == ZombieAnimationTriggerEvent.AnimationTriggerType.None)
        {
            zombie.state_machine.ChangeState(zombie.get_up_state);
        }

        if (trigger_type == ZombieAnimationTriggerEvent.AnimationTriggerType.SoundEffect)
        {
            EnemyAudioBank audio_bank_object = UnityEngine.GameObject.FindGameObjectWithTag("AudioManager").GetComponent<EnemyAudioBank>();
            zombie.audio_source.clip = audio_bank_object.body_floor_hit;
            zombie.audio_source.Play();
        }

        if (trigger_type == ZombieAnimationTriggerEvent.AnimationTriggerType.GroundedToggle)
        {
            zombie.grounded = true;
        }
    }

    public override void EnterState()
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerManager>();

        float transition_time = 0.15f;
        // The default is a backward fall with a 0.15 s blend, used when neither flag is set; it
        // does not turn the zombie toward the player.
        int knockdown_anim_hash = UnityEngine.Animator.StringToHash("headshot front fall backwards");

        if (kneeldown_knockdown)
        {
            zombie.transform.rotation = SharedObjectFunc.GetRotationToTarget(zombie.transform, player.transform);

            knockdown_anim_hash = UnityEngine.Animator.StringToHash("headshot front on knee r");
            transition_time = 0f;
        }

        // This is tested after kneeldown_knockdown, so if both flags are set the leg knockdown
        // wins.
        if (shotgun_trip)
        {
            zombie.transform.rotation = SharedObjectFunc.GetRotationToTarget(zombie.transform, player.transform);

            knockdown_anim_hash = UnityEngine.Animator.StringToHash("right leg front knockdown");
            transition_time = 0f;
        }

        zombie.animator_object.CrossFadeInFixedTime(knockdown_anim_hash, transition_time);

        NavMeshAgent nav_mesh_agent = zombie.GetComponent<NavMeshAgent>();
        // Agent speed 0 keeps the NavMeshAgent from moving the zombie while it is down.
        nav_mesh_agent.speed = 0;
    }

    public override void ExitState()
    {
        kneeldown_knockdown = false;
        shotgun_trip = false;
    }

    public override void FrameUpdate()
    {
        base.FrameUpdate();
    }
}
