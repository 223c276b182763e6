/*
 * Chooses and plays a death animation for the zombie, then shuts off its physics when the
 * animation says to. EnterState picks the clip from the equipped weapon, the distance to the
 * player and the public hit flags set by the caller before the change. It also turns off the bump
 * trigger and the character controller and stops the agent. AnimationTriggerEvent later disables
 * the NavMeshAgent and every child collider on Death, toggles the bump collider as the animation
 * asks, and plays the floor-hit sound.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Animations.Rigging;

public class ZombieDeathState : ZombieState
{
    private PlayerManager player;

    /// <summary>
    /// These flags are read in EnterState and never cleared by this class, so a value set for one
    /// death stays set afterward.
    /// </summary>
    public bool critical_hit;
    public bool legshot;
    public bool headshot;
    public bool cool_knockback;

    public ZombieDeathState(ZombieManager zombie, ZombieStateMachine zombie_state_machine) : base(zombie, zombie_state_machine)
    {
        player = null;

        critical_hit = false;
        legshot = false;
        headshot = false;
        cool_knockback = false;
    }

    public override void AnimationTriggerEvent(ZombieAnimationTriggerEvent.AnimationTriggerType trigger_type)
    {
        if (trigger_type == ZombieAnimationTriggerEvent.AnimationTriggerType.Death)
        {
            zombie.GetComponent<NavMeshAgent>().enabled = false;

            foreach (Collider collider in zombie.GetComponentsInChildren<Collider>())
            {
                collider.enabled = false;
            }
        }

        if (trigger_type == ZombieAnimationTriggerEvent.AnimationTriggerType.BumpColliderON)
        {
            zombie.GetComponentInChildren<OtherEnemyBumpTrigger>().ToggleCollider(true);
        }

        if (trigger_type == ZombieAnimationTriggerEvent.AnimationTriggerType.BumpColliderOFF)
        {
            zombie.GetComponentInChildren<OtherEnemyBumpTrigger>().ToggleCollider(false);
        }

        if (trigger_type == ZombieAnimationTriggerEvent.AnimationTriggerType.SoundEffect)
        {
            EnemyAudioBank audio_bank_object = UnityEngine.GameObject.FindGameObjectWithTag("AudioManager").GetComponent<EnemyAudioBank>();
            zombie.audio_source.clip = audio_bank_object.body_floor_hit;
            zombie.audio_source.Play();
        }
    }

    public override void EnterState()
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerManager>();

        zombie.GetComponentInChildren<OtherEnemyBumpTrigger>().ToggleCollider(false);
        zombie.GetComponentInChildren<CharacterController>().enabled = false;
        
        int death_animation_hash;
        float transition_time = 0f;

        // With no player the distance falls back to 0, which counts as the closest range in the
        // distance tests below.
        float dist = player != null ? Vector3.Distance(player.transform.position, zombie.transform.position) : 0f;

        // Reference range for the weapon tests. The shotgun's close blast reaches 3.1 units; for
        // the magnum, half of it is 1.55 and 1.1 times it is 3.41.
        float scaled_dist = 3.1f;

        if (Inventory.equipped.name == ItemDatabase.item_dictionary[ItemDatabase.item.shotgun])
        {
            zombie.transform.rotation = SharedObjectFunc.GetRotationToTarget(zombie.transform, player.transform);
            
            // Shotgun order of priority is headshot, then legshot, then distance. For example, a
            // body hit at 2 units plays "torso front shotgun blast" and one at 5 units plays
            // "torso front spin collapse". The zombie is first turned to face the player.
            if (headshot)
            {
                death_animation_hash = UnityEngine.Animator.StringToHash("basic fall back root");
            }
            else if (legshot)
            {
                death_animation_hash = UnityEngine.Animator.StringToHash("right leg front knockdown");
            }
            else if (dist <= scaled_dist)
            {
                death_animation_hash = UnityEngine.Animator.StringToHash("torso front shotgun blast");
            }
            else
            {
                death_animation_hash = UnityEngine.Animator.StringToHash("torso front spin collapse");
            }
        }
        else if (Inventory.equipped.name == ItemDatabase.item_dictionary[ItemDatabase.item.magnum])
        {
            if (legshot)
            {
                zombie.transform.rotation = SharedObjectFunc.GetRotationToTarget(zombie.transform, player.transform);
                death_animation_hash = UnityEngine.Animator.StringToHash("right leg front knockdown");
            }
            else
            {
                float half_dist = scaled_dist / 2;

                // Magnum example: a body hit at 1.2 units falls back, one at 3 units spins and
                // collapses, and one at 4 units crumples without being turned toward the player. A
                // headshot falls back at any range.
                if (dist <= half_dist || headshot)
                {
                    zombie.transform.rotation = SharedObjectFunc.GetRotationToTarget(zombie.transform, player.transform);
                    death_animation_hash = UnityEngine.Animator.StringToHash("basic fall back root");
                }
                else if (dist <= scaled_dist * 1.1f)
                {
                    zombie.transform.rotation = SharedObjectFunc.GetRotationToTarget(zombie.transform, player.transform);
                    death_animation_hash = UnityEngine.Animator.StringToHash("torso front spin collapse");
                }
                else
                {
                    death_animation_hash = UnityEngine.Animator.StringToHash("headshot standing crumple");
                }
            }
        }
        else if (zombie.grounded)
        {
            // With other weapons, a zombie already on the ground plays the face-up death with a
            // 0.2 s blend instead of the standing choices.
            death_animation_hash = UnityEngine.Animator.StringToHash("grounded death face up");
            transition_time = 0.2f;
        }
        else
        {
            // A critical hit counts as a headshot unless it was also a legshot.
            if (headshot || (critical_hit && !legshot))
            {
                death_animation_hash = UnityEngine.Animator.StringToHash("headshot standing crumple");
            }
            else if (legshot)
            {
                death_animation_hash = UnityEngine.Animator.StringToHash("right leg front knockdown");
            }
            else
            {
                int die_hash = UnityEngine.Random.Range(0, 2);

                switch (die_hash)
                {
                    case 0:
                        death_animation_hash = UnityEngine.Animator.StringToHash("torso front spin collapse");
                        break;
                    case 1:
                        death_animation_hash = UnityEngine.Animator.StringToHash("headshot fall on knees");
                        break;
                    default:
                        death_animation_hash = UnityEngine.Animator.StringToHash("headshot front fall backwards");
                        break;
                }
            }

            // cool_knockback overrides every standing choice above, but not the grounded case or
            // the weapon branches.
            if (cool_knockback)
            {
                death_animation_hash = UnityEngine.Animator.StringToHash("torso front spin collapse");
            }
        }

        zombie.animator_object.CrossFadeInFixedTime(death_animation_hash, transition_time);

        NavMeshAgent nav_mesh_agent = zombie.GetComponent<NavMeshAgent>();
        nav_mesh_agent.speed = 0;
    }

    public override void ExitState()
    {
    }

    public override void FrameUpdate()
    {
        base.FrameUpdate();
    }
}
