// Stand-in for part of Unity (UnityEngine cameras, immediate-mode GUI, renderers, meshes,
// materials and audio), written from this project's callers. Nothing is drawn and nothing is heard:
// the host shows the GUI labels of each frame as text.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        /// <summary>
        /// The first enabled camera on an active object tagged MainCamera.
        /// </summary>
        public static Camera main => Host.Live<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));

        /// <summary>
        /// Perspective projection with the screen's aspect; z is the distance in front of the
        /// camera.
        /// </summary>
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float half_height = MathF.Tan(fieldOfView * Mathf.Deg2Rad / 2) * local.z;
            float half_width = half_height * Screen.width / Screen.height;
            return new Vector3(0.5f + local.x / (2 * half_width), 0.5f + local.y / (2 * half_height), local.z);
        }
    }

    public static class Screen
    {
        public static int width => 1920;
        public static int height => 1080;
    }

    public enum TextAnchor
    {
        MiddleLeft,
        MiddleCenter
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public int fontSize;
        public TextAnchor alignment;
        public GUIStyleState normal = new GUIStyleState();
    }

    public static class GUI
    {
        /// <summary>
        /// Keeps the text and its colour for the host to show.
        /// </summary>
        public static void Label(Rect position, string text, GUIStyle style)
        {
            Host.labels.Add((text, style.normal.textColor));
        }
    }

    public class Material : Object
    {
        private Dictionary<string, float> floats = new Dictionary<string, float>();

        public void SetFloat(string name, float value)
        {
            floats[name] = value;
        }

        public float GetFloat(string name) => floats.TryGetValue(name, out float value) ? value : 0f;
    }

    public class Renderer : Component
    {
        private Material[] slots = { new Material() };

        public bool enabled { get; set; } = true;

        public Material material => slots.FirstOrDefault();

        /// <summary>
        /// A copy each way: editing the returned array changes nothing until it is assigned back.
        /// </summary>
        public Material[] materials
        {
            get => (Material[])slots.Clone();
            set => slots = (Material[])value.Clone();
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public Color[] colors = new Color[0];
    }

    public class MeshFilter : Component
    {
        public Mesh mesh = new Mesh();
    }

    public class RenderTexture : Object
    {
    }

    public static class Graphics
    {
        /// <summary>
        /// There is no renderer, so no image is copied.
        /// </summary>
        public static void Blit(RenderTexture source, RenderTexture dest, Material mat = null)
        {
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;

        /// <summary>
        /// There is no audio device, so nothing is heard.
        /// </summary>
        public void Play()
        {
        }
    }
}
