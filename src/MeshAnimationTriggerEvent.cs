/*
 * Relays this Animator's events to the player found by tag at wake-up. Trigger events go to the
 * player's current state, and root motion moves the player's character controller.
 */
using UnityEngine;

public class MeshAnimationTriggerEvent : MonoBehaviour
{
    private GameObject player;
    private PlayerManager player_manager;

    private Animator animator;

    public enum AnimationTriggerType
    {
        PlayerAimLoopTransition,
        CanMove,
        CanAttackBuffer,
        CannotAttackBuffer,
        CanAttackAtFrame,
        CanQuickShoot,
        CannotQuickShoot,
        IdleTransition,
        ShootEnemy,
        Bite,
        Footstep1,
        Footstep2,
        CanAction,
        sound_effect
    }

    private void Awake()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        player_manager = player.GetComponent<PlayerManager>();

        animator = GetComponent<Animator>();
    }

    public void AnimationTriggerEvent(AnimationTriggerType trigger_type)
    {
        player_manager.state_machine.current_player_state.AnimationTriggerEvent(trigger_type);
    }

    /// <summary>
    /// Defining this method hands root motion to the script, so the animator's per-frame position
    /// change moves the player's controller instead of this mesh.
    /// </summary>
    private void OnAnimatorMove()
    {
        Vector3 movement = animator.deltaPosition;

        player_manager.character_controller.Move(movement);
    }
}
