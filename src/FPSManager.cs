/*
 * On Start, turns off vSync so that frame_rate, set as targetFrameRate, governs frame pacing.
 */
using UnityEngine;

public class FPSManager : MonoBehaviour
{
    [SerializeField] private int frame_rate = 24;

    void Start()
    {
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = frame_rate;
    }
}
