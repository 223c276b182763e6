/*
 * Replaces every material slot on this object's Renderer with armless_material, and does nothing
 * when either is missing.
 */
using UnityEngine;

public class ChangeZombieMaterial : MonoBehaviour
{
    public Material armless_material;

    public void ChangeMaterial()
    {
        Renderer renderer = GetComponent<Renderer>();

        if (renderer != null && armless_material != null)
        {
            Material[] materials = renderer.materials;

            for (int i = 0; i < materials.Length; i++)
            {
                materials[i] = armless_material;
            }

            // Renderer.materials hands back an array copy, so the edited array has to be assigned
            // back to take effect.
            renderer.materials = materials;
        }
    }
}
