/*
 * Keeps the player locked onto the current target while aim is held, turning toward it each frame.
 * It then picks idle, shoot or reload from the inputs. The checks run in order, so releasing aim
 * beats a reload press, and a shot needs both can_attack and attack_buffer.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerAimLoopState : PlayerState
{
    public PlayerAimLoopState(PlayerManager player, PlayerStateMachine player_state_machine) : base(player, player_state_machine)
    {
    
    }

    public override void AnimationTriggerEvent(MeshAnimationTriggerEvent.AnimationTriggerType trigger_type)
    {
    }

    public override void EnterState()
    {
        int state_hash_id = Animator.StringToHash("player aim loop blend");
        var state_normalized_start_time = 0.1f;
        // The second argument of CrossFadeInFixedTime is the cross-fade duration in seconds.
        player.animator_object.CrossFadeInFixedTime(state_hash_id, state_normalized_start_time);
    }

    public override void ExitState()
    {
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

        // With read_input off, both inputs read as 0, and the zero aim sends the player back to
        // idle.
        var aim_input = player.read_input ? player.input.CharacterControls.AimEnemy.ReadValue<float>() : 0;
        var reload_input = player.read_input ? player.input.CharacterControls.Reload.ReadValue<float>() : 0;

        if (aim_input == 0)
        {
            player_state_machine.ChangeState(player.idle_state);
        }
        else if (reload_input == 0)
        {
            if (player.can_attack && player.attack_buffer)
            {
                player.state_machine.ChangeState(player.shoot_state);
            }
        }
        else
        {
            // In this state a held reload input alone is enough to switch to reload.
            player.state_machine.ChangeState(player.reload_state);
        }
    }
}
