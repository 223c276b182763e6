/*
 * Lives on the basilisk's animated child, passing animation events to the current basilisk state
 * and applying root motion to the parent BasiliskManager's transform.
 */
using UnityEngine;

public partial class BasiliskAnimationTriggerEvent : MonoBehaviour
{
	private	BasiliskManager		basilisk;
	private Animator			animator;
	private CapsuleCollider 	basilisk_cc;

	private void Awake()
	{
        basilisk_cc = GetComponentInParent<CapsuleCollider>();
		basilisk = GetComponentInParent<BasiliskManager>();
		animator = GetComponent<Animator>();
	}

	public void AnimationTriggerEvent(AnimationTriggerType trigger_type)
	{
		basilisk.state_machine.current_basilisk_state.AnimationTriggerEvent(trigger_type);
	}

	private void OnAnimatorMove()
	{
		Vector3 velocity = animator.deltaPosition;
		// Adding deltaPosition to the parent's position moves the whole basilisk with the
		// animation.
		basilisk.transform.position += velocity;
	}
}
