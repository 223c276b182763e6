using UnityEngine;

/// <summary>
/// OnRenderImage needs a Camera on the same object.
/// </summary>
[RequireComponent(typeof(Camera))]
public class FilmGrainEffect : MonoBehaviour
{
    public Material filmGrainMaterial;
    [Range(0f, 1f)] public float grainIntensity = 0.5f;
    [Range(1f, 10f)] public float grainSize = 2f;
    [Range(0f, 1f)] public float vignetteIntensity = 0.5f;
    [Range(0f, 1f)] public float vignetteRadius = 0.5f;

    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        if (filmGrainMaterial != null)
        {
            // Update shader properties based on the parameters
            filmGrainMaterial.SetFloat("_GrainIntensity", grainIntensity);
            filmGrainMaterial.SetFloat("_GrainSize", grainSize);
            filmGrainMaterial.SetFloat("_VignetteIntensity", vignetteIntensity);
            filmGrainMaterial.SetFloat("_VignetteRadius", vignetteRadius);

            // Apply the film grain post-processing effect
            Graphics.Blit(source, destination, filmGrainMaterial);
        }
        else
        {
            // If the material is not set, just blit the source to the destination without any modifications
            Graphics.Blit(source, destination);
        }
    }
}
