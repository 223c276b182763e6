/*
 * Keeps the player standing while turning them toward target_rotation, and starts moving or aiming
 * from input. Movement can come from the left stick or the four direction keys.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerIdleState : PlayerState
{
    public PlayerIdleState(PlayerManager player, PlayerStateMachine player_state_machine) : base(player, player_state_machine)
    {
    }

    public override void AnimationTriggerEvent(MeshAnimationTriggerEvent.AnimationTriggerType trigger_type)
    {
    }

    public override void EnterState()
    {
        if (player.animator_object != null)
        {
            int state_hash_id = Animator.StringToHash("player idle blend");
            var state_normalized_start_time = .2f;
            player.animator_object.CrossFadeInFixedTime(state_hash_id, state_normalized_start_time);
            // Resets the aim_direction parameter to 0.5 on each entry, so an earlier aim pose does
            // not stay in the blend.
            player.animator_object.SetFloat("aim_direction", 0.5f);
        }
    }

    public override void ExitState()
    {
    }

    public override void FrameUpdate()
    {
        // Aim and the movement keys read zero while input is disabled.
        var aim_input = player.read_input ? player.input.CharacterControls.AimEnemy.ReadValue<float>() : 0;
        // Right minus Left and Up minus Down give each axis a signed value; for example, holding
        // Right and Up gives (1, 1).
        var rawInputDir = player.read_input ? new Vector2
        (player.input.CharacterControls.Right.ReadValue<float>() - player.input.CharacterControls.Left.ReadValue<float>(),
         player.input.CharacterControls.Up.ReadValue<float>() - player.input.CharacterControls.Down.ReadValue<float>()) : Vector2.zero;

        // check for left stick or key input to start moving
        if (player.js_left_input != Vector2.zero || rawInputDir != Vector2.zero)
        {
            player_state_machine.ChangeState(player.move_state);
        }
        
        // enter aiming action state
        if (aim_input > 0 && (Inventory.equipped.name != "empty" && Inventory.equipped.name != ItemDatabase.item_dictionary[ItemDatabase.item.knife]))
        {
            player_state_machine.ChangeState(player.aim_start_state);
        }


        SharedPlayerFunc.RotatePlayer
        (player.transform,
         player.target_rotation,
         player.angle,
         player.data.turn_speed);
    }

    public override void PhysicsUpdate()
    {
        base.PhysicsUpdate();
    }
}
