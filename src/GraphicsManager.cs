/*
 * Turns this object each frame to face the main camera cached at wake-up, like a billboard.
 */
using UnityEngine;

public class GraphicsManager : MonoBehaviour
{
    private Camera main_camera;

    private void Awake()
    {
        main_camera = Camera.main;
    }

    private void Update()
    {
        if (main_camera != null)
        {
            transform.LookAt(main_camera.transform);
        }
    }
}
