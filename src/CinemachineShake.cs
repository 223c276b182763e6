/*
 * Shakes the live Cinemachine virtual camera by setting its Perlin noise amplitude for a duration
 * and then zeroing it. Update recaches the noise component every frame, so ShakeCamera acts on
 * whichever camera is live when it is called.
 */
using Cinemachine;
using System.Collections;
using UnityEngine;

public class CinemachineShake : MonoBehaviour
{
    private CinemachineBrain cinemachine_brain;
    private CinemachineBasicMultiChannelPerlin noise_component;

    private void Start()
    {
        cinemachine_brain = Camera.main.GetComponent<CinemachineBrain>();
    }

    private void Update()
    {
        if (cinemachine_brain != null)
            if (cinemachine_brain.ActiveVirtualCamera != null)
            {
                var cinemachine_cam = cinemachine_brain.ActiveVirtualCamera as CinemachineVirtualCamera;
                if (cinemachine_cam != null)
                    noise_component = cinemachine_cam.GetCinemachineComponent<CinemachineBasicMultiChannelPerlin>();
            }
    }

    public void ShakeCamera(float amplitude, float duration)
    {
        if (noise_component != null)
            StartCoroutine(Shake(amplitude, duration));
    }

    private IEnumerator Shake(float amplitude, float duration)
    {
        noise_component.m_AmplitudeGain = amplitude;
        yield return new WaitForSeconds(duration);
        // The reset writes to whichever component is cached when the wait ends. One shake's reset
        // also cuts short any later shake that is still running.
        noise_component.m_AmplitudeGain = 0;
    }
}
