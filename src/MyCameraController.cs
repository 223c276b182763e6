/*
 * Orbits the camera around the Torso-tagged object with the right stick, pulling in when solid
 * geometry blocks the view. Each Update casts from the target toward the camera to choose the
 * distance, accumulates yaw and pitch, and places the camera behind the target along that
 * rotation.
 */
using Cinemachine;
using System.Collections;
using UnityEngine;

public class MyCameraController : MonoBehaviour
{
    private CinemachineBrain cinemachine_brain;

    private Transform 	follow_target;
    private PlayerInput input;

    public	float		max_cam_distance 	= 3.0f;
    private float		current_cam_distance;
    private float		camera_rotation_speed;
    private float 		y_rotation;
    private float 		x_rotation;

    private float 		activate_cm_brain_timer = 0.15f;

    private void Awake()
    {
        // Created in Awake because OnEnable, which enables its actions, runs after Awake and
        // before Start.
        input = new PlayerInput();
    }

    private void Start()
    {
        cinemachine_brain = GetComponent<CinemachineBrain>();
        StartCoroutine(StartTimer(activate_cm_brain_timer));
        follow_target = GameObject.FindGameObjectWithTag("Torso").transform;
        current_cam_distance = max_cam_distance;
        camera_rotation_speed = 185.0f;
    }

    private void Update()
    {
        RaycastHit hit;
        Vector3 camera = Camera.main.transform.position;
        Vector3 focus = follow_target.position;

        int mask = 1 << LayerMask.NameToLayer("SolidGeometry");

        current_cam_distance = max_cam_distance;
        // A wall 1.2 units from the target along the ray puts the camera at 1.2 instead of 3.
        if (Physics.Raycast(focus, camera - focus, out hit, max_cam_distance, mask))
            current_cam_distance = hit.distance;

        Vector2 rightstick_direction = input.CharacterControls.RSMove.ReadValue<Vector2>();

        // At full stick the view turns 185 degrees per second, so half a second of full input
        // turns it 92.5 degrees.
        y_rotation += rightstick_direction.x * (Time.deltaTime * camera_rotation_speed);
        x_rotation -= rightstick_direction.y * (Time.deltaTime * camera_rotation_speed);
        // Pitch stays between 60 degrees up and 70 degrees down; yaw is unbounded.
        x_rotation = Mathf.Clamp(x_rotation, -60, 70);

        Quaternion rotation = Quaternion.Euler(x_rotation, y_rotation, 0);

        transform.position = follow_target.position - (rotation * new Vector3(0.0f, 0.0f, current_cam_distance));
        transform.rotation = rotation;
    }

    private void OnEnable()
    {
        input.CharacterControls.Enable();
    }

    private void OnDisable()
    {
        input.CharacterControls.Disable();
    }

    IEnumerator StartTimer(float duration)
    {
        yield return new WaitForSeconds(duration);
        EnableCinemachineBrain();
    }

    private void EnableCinemachineBrain()
    {
    }
}
