/*
 * Plays the get-up animation after a knockdown and sends the zombie back to seeking when the
 * animation reports it. It also enables the zombie bump trigger on the way out of the lying pose.
 * Entry marks the zombie as grounded until the animation's GroundedToggle clears it. A zombie with
 * no health goes straight to the death state, which then sees it as grounded and plays the face-up
 * death.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Animations.Rigging;

public class ZombieGetUpState : ZombieState
{
    public ZombieGetUpState(ZombieManager zombie, ZombieStateMachine zombie_state_machine) : base(zombie, zombie_state_machine)
    {
    }

    public override void AnimationTriggerEvent(ZombieAnimationTriggerEvent.AnimationTriggerType trigger_type)
    {
        if (trigger_type == ZombieAnimationTriggerEvent.AnimationTriggerType.SeekTransition)
        {
            zombie.state_machine.ChangeState(zombie.seek_state);
            // This runs after ChangeState, so if the change calls ExitState, which turns this
            // collider off, the collider is still left on.
            zombie.GetComponentInChildren<ZombieBumpTrigger>().ToggleCollider(true);
        }

        if (trigger_type == ZombieAnimationTriggerEvent.AnimationTriggerType.SoundEffect)
        {
            EnemyAudioBank audio_bank_object = UnityEngine.GameObject.FindGameObjectWithTag("AudioManager").GetComponent<EnemyAudioBank>();
            // Random.Range on ints excludes 100, so 51 of the 100 values pick footstep_1 and 49
            // pick footstep_2.
            zombie.audio_source.clip = UnityEngine.Random.Range(0, 100) <= 50 ? audio_bank_object.footstep_1 : audio_bank_object.footstep_2;
            zombie.audio_source.Play();
        }

        if (trigger_type == ZombieAnimationTriggerEvent.AnimationTriggerType.GroundedToggle)
        {
            zombie.grounded = false;
        }
    }

    public override void EnterState()
    {
        zombie.grounded = true;

        if (zombie.current_health <= 0)
        {
            zombie.state_machine.ChangeState(zombie.death_state);
            return;
        }

        int get_up_hash = UnityEngine.Animator.StringToHash("get up temp");
        float transition_time = 0.15f;
        
        zombie.animator_object.CrossFadeInFixedTime(get_up_hash, transition_time);

        NavMeshAgent nav_mesh_agent = zombie.GetComponent<NavMeshAgent>();
        nav_mesh_agent.speed = 0;
        zombie.is_asleep = false; // prevents the enemy from facing the player when they're flung up
    }

    public override void ExitState()
    {
        zombie.GetComponentInChildren<ZombieBumpTrigger>().ToggleCollider(false);
    }

    public override void FrameUpdate()
    {
        base.FrameUpdate();
    }
}
