// Stand-in for parts of Unity's Cinemachine and Animation Rigging packages, written from this
// project's callers. The brain picks the live virtual camera but does not move the camera, and the
// aim constraint holds its weight without posing a rig.
using System.Linq;
using UnityEngine;

namespace Cinemachine
{
    public struct CinemachineBlendDefinition
    {
        public enum Style
        {
            Cut,
            Linear
        }

        public Style m_Style;
        public float m_Time;
    }

    public class CinemachineVirtualCamera : MonoBehaviour
    {
        public int Priority;

        public T GetCinemachineComponent<T>() => GetComponent<T>();
    }

    public class CinemachineBasicMultiChannelPerlin : MonoBehaviour
    {
        public float m_AmplitudeGain;
    }

    public class CinemachineBrain : MonoBehaviour
    {
        public CinemachineBlendDefinition m_DefaultBlend;

        /// <summary>
        /// The enabled virtual camera on an active object with the highest Priority.
        /// </summary>
        public CinemachineVirtualCamera ActiveVirtualCamera => Host.Live<CinemachineVirtualCamera>().Where(c => c.enabled).OrderByDescending(c => c.Priority).FirstOrDefault();
    }
}

namespace UnityEngine.Animations.Rigging
{
    public class MultiAimConstraint : MonoBehaviour
    {
        public float weight;
    }
}
