/*
 * Runs the camera image through a scanline material each frame. The intensity and both frequencies
 * are passed to it as shader floats before the blit.
 */
using UnityEngine;

public class ScanlinePostProcess : MonoBehaviour
{
    public Material scanlineMaterial;
    [Range(0f, 1f)] public float scanlineIntensity = 0.5f;
    [Range(1f, 1000f)] public float horizontalFrequency = 100f;
    [Range(1f, 1000f)] public float verticalFrequency = 100f;

    void OnRenderImage(RenderTexture src, RenderTexture dest)
    {
        if (scanlineMaterial != null)
        {
            scanlineMaterial.SetFloat("_ScanlineIntensity", scanlineIntensity);
            scanlineMaterial.SetFloat("_HorizontalFrequency", horizontalFrequency);
            scanlineMaterial.SetFloat("_VerticalFrequency", verticalFrequency);

            Graphics.Blit(src, dest, scanlineMaterial);
        }
        else
        {
            // Without a material the image is copied unchanged, so the camera output still reaches
            // the destination.
            Graphics.Blit(src, dest);
        }
    }
}
