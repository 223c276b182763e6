/*
 * Caches the object's Renderer on Awake so ToggleRenderer can show or hide it.
 */
using UnityEngine;

public class PlayerHandgunRenderer : MonoBehaviour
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
