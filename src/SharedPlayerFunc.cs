/*
 * Per-frame movement math for a player on a CharacterController. CalculateMagnitude turns stick
 * input into a strength, UpdatePlayerControllerAngle turns it into a camera-relative heading,
 * RotatePlayer slerps toward that heading, and MovePlayer advances along the facing with
 * acceleration and friction. Each returns its updated value for the caller to store and pass back
 * next frame.
 */
using UnityEngine;
using UnityEngine.InputSystem;


public static class SharedPlayerFunc
{
    public static float TargetLock(Transform player, GameObject current_target, Quaternion target_rotation, float angle, float turn_speed)
    {
        if (current_target != null)
        {
            // The incoming angle is replaced by the yaw toward the target, and the turn runs at
            // double speed.
            angle = SharedObjectFunc.GetRotationToTarget(player, current_target.transform).eulerAngles.y;
            float speed_mod = 2;
            RotatePlayer(player, target_rotation, angle, turn_speed * speed_mod);
        }
        return angle;
    }


    public static float CalculateMagnitude(Vector2 joystick_input)
    {
        float move_speed = 10;

        float move_speed_times_x = Mathf.Abs(joystick_input.x) * move_speed;
        float move_speed_times_y = Mathf.Abs(joystick_input.y) * move_speed;

        float magnitude = Mathf.Sqrt(move_speed_times_x * move_speed_times_x + move_speed_times_y * move_speed_times_y);

        // The move_speed factor cancels out, so this is the stick vector's length; for example,
        // input (0.6, 0.8) gives 1.
        return magnitude / move_speed;
    }

    public static float MovePlayer(Transform player, CharacterController player_cc, float magnitude, float vel, float move_speed, float acc, float fric)
    {
        if (magnitude > 0)
        {
            if (vel < move_speed)
                vel = (vel + acc * Time.deltaTime <= move_speed) ? vel + (acc * Time.deltaTime) : move_speed;
            else if (vel > move_speed)
                vel = (vel - fric * Time.deltaTime >= move_speed) ? vel - (fric * Time.deltaTime) : move_speed;
        }
        else
        {
            // With no input, friction works at twice its rate, and vel stops at 0 rather than
            // going negative.
            vel = (vel - (fric * 2 * Time.deltaTime) > 0) ? vel - (fric * 2 * Time.deltaTime) : 0;
        }

        Vector3 direction = player.forward;
        player_cc.Move(direction * vel * Time.deltaTime);

        return vel;
    }

    public static void RotatePlayer(Transform player, Quaternion target_rotation, float angle, float turn_speed)
    {
        // The passed target_rotation is overwritten from angle, so only angle decides the heading.
        target_rotation = Quaternion.Euler(0, angle, 0);
        player.rotation = Quaternion.Slerp(player.rotation, target_rotation, turn_speed * Time.deltaTime);
    }

    public static float UpdatePlayerControllerAngle(PlayerManager player, float angle, Vector2 joystick_input, Transform camera)
    {
        float previous_direction = player.joystick_direction;
        float previous_angle = angle;

        angle = Mathf.Atan2(joystick_input.x, joystick_input.y) * Mathf.Rad2Deg;
        player.joystick_direction = angle;

        if (angle < 0)
        {
            angle += 360;
        }

        float camera_y = camera.eulerAngles.y;
        if (camera_y < 0)
            camera_y += 360;

        // A stick swing of at least degree_lock_break degrees since the last frame releases the
        // rotation lock. The check compares the raw Atan2 values in the -180 to 180 range.
        if (Mathf.Abs(player.joystick_direction - previous_direction) >= player.degree_lock_break)
        {
            player.lock_rotation = false;
        }

        if (player.lock_rotation)
        {
            return previous_angle;
        }
        else
        {
            // Adding the camera yaw makes input camera-relative. For example, stick right (90)
            // with the camera at 300 gives 30.
            return (angle + camera_y) % 360;
        }
    }
}
