/*
 * Turns a fixed camera toward the player's CameraTrack child each LateUpdate, clamping the look
 * angles and easing toward them. Using LateUpdate lets it aim after the player has moved that
 * frame.
 */
using UnityEngine;

public class FixedCameraConstraints : MonoBehaviour
{
    private GameObject 	player;
    private Transform 	cam_focus;
	
    public  float 		lerp_speed 		= 0.3f;

    public  bool 		follow_player 	= true;
    public  float 		min_x_rotation 	= -360;
	public  float 		max_x_rotation	= 360;
	public  float 		min_y_rotation 	= -360;
	public  float 		max_y_rotation	= 360;

    private float 		current_x_rotation;
	private	float 		current_y_rotation;


    private void Awake()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        cam_focus = player.transform.Find("CameraTrack");
    }

    private void Start()
	{
		Vector3 rotation = transform.eulerAngles;
		current_x_rotation = rotation.x;
		current_y_rotation = rotation.y;
	}

    private void LateUpdate()
    {
        if (player == null || !follow_player)
            return;

        // eulerAngles lies in 0 to 360, so a slight upward pitch of 10 degrees arrives as 350; the
        // min and max limits are compared against that range.
        var rotation = Quaternion.LookRotation(cam_focus.position - transform.position).eulerAngles;
        
        current_x_rotation = rotation.x;
        current_y_rotation = rotation.y;

        // 'Linear Look-At' clamping between min and max
        current_x_rotation = Mathf.Clamp(current_x_rotation, min_x_rotation, max_x_rotation);
		current_y_rotation = Mathf.Clamp(current_y_rotation, min_y_rotation, max_y_rotation);

        // lerp_speed is a per-frame fraction: 0.3 closes 30% of the remaining angle each frame, so
        // the ease is faster at higher frame rates.
        Quaternion final_look_rot = Quaternion.Slerp(transform.rotation, Quaternion.Euler(current_x_rotation, current_y_rotation, 0.0f), lerp_speed);
		transform.rotation = final_look_rot;
    }
}
