/*
 * Plays the weapon-raise blend, turns toward the current target each frame, and decides whether to
 * leave for idle, shoot, reload or the aim loop. Animation triggers drive two steps:
 * CanAttackAtFrame allows shooting from that frame on, and PlayerAimLoopTransition hands over to
 * the aim loop. state_attack_ready is cleared on exit, so each new raise must reach its trigger
 * again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerAimStartState : PlayerState
{
    /// <summary>
    /// Set only by the CanAttackAtFrame trigger, so a shot from this state waits for it even when
    /// attack_buffer is already set.
    /// </summary>
    bool state_attack_ready;
    InventoryManager inventory_manager;
    public PlayerAimStartState(PlayerManager player, PlayerStateMachine player_state_machine) : base(player, player_state_machine)
    {
        inventory_manager = null;
    }

    public override void AnimationTriggerEvent(MeshAnimationTriggerEvent.AnimationTriggerType trigger_type)
    {
        if (trigger_type == MeshAnimationTriggerEvent.AnimationTriggerType.CanAttackAtFrame)
        {
            state_attack_ready = true;
        }

        // The raise clip ends by handing over to the aim loop.
        if (trigger_type == MeshAnimationTriggerEvent.AnimationTriggerType.PlayerAimLoopTransition)
        {
            player_state_machine.ChangeState(player.aim_loop_state);
        }

    }

    public override void EnterState()
    {
        // Looked up on every entry from the object tagged Meta. The reload check below also tests
        // it for null.
        inventory_manager = GameObject.FindGameObjectWithTag("Meta").GetComponent<InventoryManager>();

        if (player.animator_object != null)
        {
            int state_hash_id = Animator.StringToHash("player aim blend");
            var state_normalized_start_time = 0.1f;
            player.animator_object.CrossFadeInFixedTime(state_hash_id, state_normalized_start_time);
        }
    }

    public override void ExitState()
    {
        state_attack_ready = false;
    }

    public override void FrameUpdate()
    {   
        player.angle = SharedPlayerFunc.TargetLock
        (player.transform,
         player.current_target,
         player.target_rotation,
         player.angle,
         player.data.turn_speed);

        SharedPlayerFunc.RotatePlayer
        (player.transform,
         player.target_rotation,
         player.angle,
         player.data.turn_speed);

        var aim_input = player.read_input ? player.input.CharacterControls.AimEnemy.ReadValue<float>() : 0;
        var reload_input = player.read_input ? player.input.CharacterControls.Reload.ReadValue<float>() : 0;
 
        // Order matters here. Releasing aim wins first. A held reload input then blocks shooting,
        // and reload starts only if the clip is below its size and at least one spare round of the
        // matching ammo is left.
        if (aim_input == 0)
        {
             player_state_machine.ChangeState(player.idle_state);
        }
        else if (reload_input == 0)
        {
            if (player.can_attack && player.attack_buffer && state_attack_ready)
            {
                player.state_machine.ChangeState(player.shoot_state);
            }
        }
        else if ((Inventory.equipped.clip < Inventory.equipped.clip_size) && inventory_manager != null && inventory_manager.GetAmmoCount(Inventory.equipped.corresponding_ammo) > 0)
        {
            player.state_machine.ChangeState(player.reload_state);
        }
    }
}
