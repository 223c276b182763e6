// Stand-in for part of Unity (UnityEngine's Animator and animation events), written from this
// project's callers. There are no clips: a controller lists each state's length, whether it loops
// and its events, and the Animator moves through them in time.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public class AnimationEvent
    {
        public float time { get; set; }
        public string function { get; set; }
        public string argument { get; set; }
    }

    public class AnimatorState
    {
        public float length { get; set; } = 1f;
        public bool loop { get; set; }
        public List<AnimationEvent> events { get; set; } = new List<AnimationEvent>();
    }

    public class RuntimeAnimatorController : Object
    {
        internal Dictionary<int, AnimatorState> states = new Dictionary<int, AnimatorState>();

        /// <summary>
        /// Reads a file of controllers: each name maps its state names to their data.
        /// </summary>
        public static Dictionary<string, RuntimeAnimatorController> Load(string path)
        {
            var data = JsonSerializer.Deserialize<Dictionary<string, Dictionary<string, AnimatorState>>>(File.ReadAllText(path));
            return data.ToDictionary(c => c.Key, c => new RuntimeAnimatorController
            {
                name = c.Key,
                states = c.Value.ToDictionary(s => Animator.StringToHash(s.Key), s => s.Value)
            });
        }
    }

    public struct AnimatorStateInfo
    {
        internal int hash;

        public bool IsName(string name) => hash == Animator.StringToHash(name);
    }

    public class Animator : Behaviour
    {
        private class Layer
        {
            public int hash;
            public float time;
            public int version;
            public float weight;
        }

        public RuntimeAnimatorController runtimeAnimatorController;
        public float speed = 1f;
        private Dictionary<int, Layer> layers = new Dictionary<int, Layer>();
        private Dictionary<string, float> floats = new Dictionary<string, float>();

        /// <summary>
        /// Always zero: without clips there is no root motion.
        /// </summary>
        public Vector3 deltaPosition => Vector3.zero;

        public static int StringToHash(string name)
        {
            uint hash = 2166136261;
            foreach (char c in name)
                hash = (hash ^ c) * 16777619;
            return (int)hash;
        }

        /// <summary>
        /// Switches at once, with no blend; fixedTimeOffset is the time in seconds to start at.
        /// </summary>
        public void CrossFadeInFixedTime(int stateHashName, float fixedTransitionDuration, int layer = -1, float fixedTimeOffset = 0f, float normalizedTransitionTime = 0f)
        {
            Layer current = GetLayer(layer);
            current.hash = stateHashName;
            current.time = fixedTimeOffset;
            current.version++;
        }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            int hash = StringToHash(stateName);
            CrossFadeInFixedTime(hash, 0f, layer, normalizedTime * (State(hash)?.length ?? 0f));
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { hash = GetLayer(layerIndex).hash };

        public void SetFloat(string name, float value)
        {
            floats[name] = value;
        }

        public float GetFloat(string name) => floats.TryGetValue(name, out float value) ? value : 0f;

        public void SetLayerWeight(int layerIndex, float weight)
        {
            GetLayer(layerIndex).weight = weight;
        }

        private Layer GetLayer(int index)
        {
            index = Math.Max(index, 0);
            if (!layers.ContainsKey(index))
                layers[index] = new Layer { weight = index == 0 ? 1f : 0f };
            return layers[index];
        }

        private AnimatorState State(int hash) => runtimeAnimatorController != null && runtimeAnimatorController.states.TryGetValue(hash, out AnimatorState state) ? state : null;

        /// <summary>
        /// Advances every layer's state by deltaTime x speed and calls the events whose time was
        /// crossed; an event that switches the layer's state ends the old state's events. Then
        /// OnAnimatorMove.
        /// </summary>
        internal void Advance()
        {
            if (!enabled)
                return;
            foreach (Layer layer in layers.Values.ToList())
            {
                AnimatorState state = State(layer.hash);
                if (state == null)
                    continue;
                int version = layer.version;
                float from = layer.time, to = from + Time.deltaTime * speed;
                while (true)
                {
                    foreach (AnimationEvent animation_event in state.events.Where(e => e.time > from && e.time <= Math.Min(to, state.length)).ToList())
                    {
                        Fire(animation_event);
                        if (layer.version != version || destroyed)
                            break;
                    }
                    if (layer.version != version || destroyed)
                        break;
                    if (!state.loop || to < state.length || state.length <= 0)
                    {
                        layer.time = state.loop ? to : Math.Min(to, state.length);
                        break;
                    }
                    from = 0;
                    to -= state.length;
                }
            }
            foreach (MonoBehaviour script in gameObject.components.OfType<MonoBehaviour>().ToList())
                Host.Send(script, "OnAnimatorMove");
        }

        /// <summary>
        /// Calls the event's function on the scripts of this object, its argument converted to the
        /// parameter's type.
        /// </summary>
        private void Fire(AnimationEvent animation_event)
        {
            foreach (MonoBehaviour script in gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                MethodInfo method = Host.FindMethod(script.GetType(), animation_event.function);
                Type type = method?.GetParameters().FirstOrDefault()?.ParameterType;
                if (method == null)
                    continue;
                if (type == null)
                    Host.Send(script, animation_event.function);
                else
                    Host.Send(script, animation_event.function, type.IsEnum ? Enum.Parse(type, animation_event.argument) : Convert.ChangeType(animation_event.argument, type, CultureInfo.InvariantCulture));
            }
        }
    }
}
