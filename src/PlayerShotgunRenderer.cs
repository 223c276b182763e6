/*
 * Caches this object's Renderer in Awake, then shows or hides it through ToggleRenderer.
 */
using UnityEngine;

public class PlayerShotgunRenderer : MonoBehaviour
{
    Renderer mesh_renderer;
    void Awake()
    {
        mesh_renderer = GetComponent<Renderer>();
    }

    public void ToggleRenderer(bool toggle)
    {
        mesh_renderer.enabled = toggle;
    }
    
}
