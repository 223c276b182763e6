/*
 * Trigger volume that makes a fixed Cinemachine camera live while the player is inside. On entry
 * it picks the brain's default blend, raises fixed_cam's priority, locks player rotation, toggles
 * the listed camera objects and can hide one mesh. On exit it lowers the priority, applies the
 * leave lists and can re-show a mesh.
 */
using Cinemachine;
using UnityEngine;

public class CamSwitcher : MonoBehaviour
{
    private PlayerManager player;

    public float smooth_transition_time = 2.0f;

    public CinemachineVirtualCamera fixed_cam;

    public CinemachineVirtualCamera smooth_cam_transitions;

    public GameObject[] enable_cameras_on_enter = new GameObject[1];
    public GameObject[] enable_cameras_on_leave = new GameObject[1];
    public GameObject[] disable_cameras_on_enter = new GameObject[1];
    public GameObject[] disable_cameras_on_leave = new GameObject[1];
    private CinemachineBrain cinemachine_brain;

    public GameObject disable_mesh_on_enter;
    public GameObject enable_mesh_on_leave;

    private void Awake()
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerManager>();
        cinemachine_brain = Camera.main.GetComponent<CinemachineBrain>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // The default is an instant cut; only when smooth_cam_transitions is the live camera
            // does the switch blend linearly over smooth_transition_time seconds.
            cinemachine_brain.m_DefaultBlend.m_Style = CinemachineBlendDefinition.Style.Cut;
            if (cinemachine_brain != null)
                if (cinemachine_brain.ActiveVirtualCamera != null)
                    if (cinemachine_brain.ActiveVirtualCamera as CinemachineVirtualCamera == smooth_cam_transitions)
                    {
                        cinemachine_brain.m_DefaultBlend.m_Style = CinemachineBlendDefinition.Style.Linear;
                        cinemachine_brain.m_DefaultBlend.m_Time = smooth_transition_time;
                    }

            player.lock_rotation = true;
            // Priority is 1 on entry and 0 on exit, so this camera only wins over active virtual
            // cameras whose priority is below 1.
            fixed_cam.Priority = 1;
            // Null slots are skipped, so the default one-element arrays may be left empty.
            for (int i = 0; i < enable_cameras_on_enter.Length; i++)
                if (enable_cameras_on_enter[i] != null)
                    enable_cameras_on_enter[i].SetActive(true);
            for (int i = 0; i < disable_cameras_on_enter.Length; i++)
                if (disable_cameras_on_enter[i] != null)
                    disable_cameras_on_enter[i].SetActive(false);
            
            // Only the renderer is switched off, so the object still collides and runs its
            // scripts.
            if(disable_mesh_on_enter != null)
                disable_mesh_on_enter.GetComponent<Renderer>().enabled = false;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // Dropping to 0 lets the brain pick the highest-priority active camera again.
            fixed_cam.Priority = 0;
            for (int i = 0; i < enable_cameras_on_leave.Length; i++)
                if (enable_cameras_on_leave[i] != null)
                    enable_cameras_on_leave[i].SetActive(true);
            for (int i = 0; i < disable_cameras_on_leave.Length; i++)
                if (disable_cameras_on_leave[i] != null)
                    disable_cameras_on_leave[i].SetActive(false);

            if (enable_mesh_on_leave != null)
                enable_mesh_on_leave.GetComponent<Renderer>().enabled = true;
        }
    }
}
