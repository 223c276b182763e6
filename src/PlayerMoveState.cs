/*
 * Moves the player from stick or key input, scales speed between walk and run, turns toward the
 * input direction relative to the main camera, and feeds a walk-run blend to the animator.
 * player.vel carries acceleration from frame to frame through MovePlayer and is reset to zero on
 * entry. player.magnitude is rescaled for run speed and then recomputed from input later in the
 * same update. Footstep sounds come from animation triggers.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerMoveState : PlayerState
{
    public PlayerMoveState(PlayerManager player, PlayerStateMachine player_state_machine) : base(player, player_state_machine)
    {
    }

    public override void AnimationTriggerEvent(MeshAnimationTriggerEvent.AnimationTriggerType trigger_type)
    {
        if (trigger_type == MeshAnimationTriggerEvent.AnimationTriggerType.sound_effect)
        {
            if (player.audio_source != null && player.audio_bank != null)
            {
                player.audio_source.clip = player.audio_bank.footsteps_sfx;

                // While that coroutine reference is set, later footstep triggers play nothing. The
                // coroutine is started with 0.25 as its argument.
                if (player.player_footstep_sfx_coroutine == null)
                {
                    player.player_footstep_sfx_coroutine = player.StartCoroutine(player.PreventAnimationTriggerCollsionSFX(0.25f));
                    player.audio_source.Play();
                }
            }
        }
    }

    public override void EnterState()
    {
        if (player.animator_object != null)
        {
            int state_hash_id = Animator.StringToHash("player move blend");
            var state_normalized_start_time = .2f;
            player.animator_object.SetFloat("aim_direction", 0.5f);
            player.animator_object.CrossFadeInFixedTime(state_hash_id, state_normalized_start_time);
        }

        // player move acceleration timer reset
        player.vel = 0;
    }

    public override void ExitState()
    {
    }

    public override void FrameUpdate()
    {
        float speed_interval;
        float endurance_run_speed_movement_abs = Mathf.Abs(player.data.run_speed - player.data.walk_speed);
        float endurance_run_speed_movement_check_abs = Mathf.Abs(player.data.run_speed - player.vel);
        // The blend value is 1 minus the gap between vel and run speed, taken as a share of the
        // walk-run gap. For example, with walk 2 and run 5, a vel of 3.5 gives 1 - 1.5/3 = 0.5,
        // and a vel of 5 gives 1.
        speed_interval = 1f - (endurance_run_speed_movement_check_abs / endurance_run_speed_movement_abs); 

        /*
            -Run speed cannot be achieved without holding run and pushing
             the left analogue past .5f magnitude; below that the player walks.
        */
        
        var run_input = player.read_input ? player.input.CharacterControls.Run.ReadValue<float>() : 0;

        // At or below half stick magnitude, or without run held, speed stays at walk speed.
        if (player.magnitude <= 0.5f || run_input == 0)
        {
             player.move_speed = player.data.walk_speed;
        }

        // scale speed between walk and run while holding run key
        else
        {  
            var actual_object_magnitude = 1.0f;
            var inactive_magnitude = 0.5f;
            // Maps magnitude from the 0.5–1 band onto 0–1. For example, 0.75 becomes (0.75 - 0.5)
            // / 0.5 = 0.5, so with walk 2 and run 5, move_speed is 2 + 3 × 0.5 = 3.5.
            player.magnitude = (player.magnitude - (actual_object_magnitude - inactive_magnitude)) / inactive_magnitude;
            
            player.move_speed = player.data.walk_speed + (endurance_run_speed_movement_abs * (player.magnitude));

            /*
                Check for burst; determines whether or not run speed or walk speed should be visually
                represented in the renderer blend states, even if they are being executed
            */
            if (endurance_run_speed_movement_check_abs > endurance_run_speed_movement_abs)
            {
                // When vel is further from run speed than walk speed is, the blend is forced to
                // walk. For example, vel 0 right after entry, with walk 2 and run 5, gives a gap
                // of 5 against 3.
                speed_interval = 0;
            }
        }

       if (player.animator_object != null)
        {
            player.animator_object.SetFloat("walk_run_transition", speed_interval);
        }

        // Reads the magnitude left by the previous update, or the rescaled value above, because it
        // is recomputed from input further down.
        if (player.magnitude == 0)
        {
             player_state_machine.ChangeState(player.idle_state);
        }

        // enter aiming action state
        var aim_input = player.read_input ? player.input.CharacterControls.AimEnemy.ReadValue<float>() : 0;
        if (aim_input > 0 && Inventory.equipped.name != ItemDatabase.item_dictionary[ItemDatabase.item.knife])
        {
            player_state_machine.ChangeState(player.aim_start_state);
        }

        Vector2 joystick_input = player.js_left_input;
        
        var rawInputDir = player.read_input ? new Vector2
        (player.input.CharacterControls.Right.ReadValue<float>() - player.input.CharacterControls.Left.ReadValue<float>(),
         player.input.CharacterControls.Up.ReadValue<float>() - player.input.CharacterControls.Down.ReadValue<float>()) : Vector2.zero;

        // The stronger of stick and keys wins; for example, a stick at 0.3 loses to a single key
        // press of length 1.
        Vector2 player_control_input = joystick_input.magnitude > rawInputDir.magnitude ? joystick_input : rawInputDir;

        player.magnitude = SharedPlayerFunc.CalculateMagnitude
        (player_control_input);
        
        // The angle only changes while there is input, so releasing the stick keeps the last
        // facing.
        player.angle = player.magnitude > 0 ? SharedPlayerFunc.UpdatePlayerControllerAngle
        (player, player.angle, player_control_input, Camera.main.transform) : player.angle;

        SharedPlayerFunc.RotatePlayer
        (player.transform,
         player.target_rotation,
         player.angle,
         player.data.turn_speed);

        player.vel = SharedPlayerFunc.MovePlayer
        (player.transform,
         player.character_controller,
         player.magnitude,
         player.vel,
         player.move_speed,
         player.data.acc,
         player.data.fric);
    }
}
