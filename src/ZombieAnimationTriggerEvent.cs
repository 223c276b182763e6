/*
 * Relays animation events from a zombie's animated child to whatever state its parent
 * ZombieManager's state machine currently holds, and moves the parent by the Animator's root
 * motion.
 */
using UnityEngine;

public class ZombieAnimationTriggerEvent : MonoBehaviour
{
    public enum AnimationTriggerType {
        IdleTransition,
        ToggleDodgeOn,
        ToggleDodgeOff,
        SeekTransition,
        DamageAoeOn,
        DamageAoeOff,
        Bite,
        BiteKill,
        Death,
        BumpColliderON,
        BumpColliderOFF,
        SoundEffect,
        GroundedToggle,
        Lunge,
        None
    }

    private ZombieManager zombie;
    private Animator animator;
    private CapsuleCollider zombie_cc;

    private void Awake()
    {
        zombie_cc = GetComponentInParent<CapsuleCollider>();
        zombie = GetComponentInParent<ZombieManager>();
        animator = GetComponent<Animator>();
    }

    public void AnimationTriggerEvent(AnimationTriggerType trigger_type)
    {
        zombie.state_machine.current_state.AnimationTriggerEvent(trigger_type);
    }

    /// <summary>
    /// Implementing OnAnimatorMove stops Unity applying root motion itself, so each frame's
    /// deltaPosition is added to the parent zombie's transform.
    /// </summary>
    private void OnAnimatorMove()
    {
        Vector3 animator_position = animator.deltaPosition;
        zombie.transform.position += animator_position;
    }
}
