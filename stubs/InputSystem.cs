// Stand-in for part of Unity's Input System package (actions, bindings, keyboard and gamepad),
// written from this project's callers. The host sets the devices' state; once a frame the enabled
// actions compare their value with the last frame's and call their callbacks, in the order their
// controls changed.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.InputSystem
{
    public enum InputActionType
    {
        Value,
        Button
    }

    /// <summary>
    /// A button (value in x) or a stick; presses counts its presses, so that a release and a new
    /// press between two updates still count, and changed is when it last changed.
    /// </summary>
    public class InputControl
    {
        internal Vector2 value;
        internal int presses;
        internal int changed;
    }

    public class InputDevice
    {
        private Dictionary<string, InputControl> controls = new Dictionary<string, InputControl>();

        internal InputDevice(string names)
        {
            foreach (string name in names.Split(' '))
                controls[name] = new InputControl();
        }

        /// <summary>
        /// The control by its name, or null.
        /// </summary>
        public InputControl this[string path] => controls.TryGetValue(path, out InputControl control) ? control : null;
    }

    public class Keyboard : InputDevice
    {
        public static Keyboard current { get; } = new Keyboard();

        private Keyboard() : base("a b c d e f g h i j k l m n o p q r s t u v w x y z 0 1 2 3 4 5 6 7 8 9 space enter tab backquote "
            + "quote semicolon comma period slash backslash leftBracket rightBracket minus equals escape backspace leftShift rightShift "
            + "leftCtrl rightCtrl leftAlt rightAlt upArrow downArrow leftArrow rightArrow")
        {
        }
    }

    public class Gamepad : InputDevice
    {
        public static Gamepad current { get; } = new Gamepad();

        private Gamepad() : base("buttonSouth buttonEast buttonWest buttonNorth leftShoulder rightShoulder leftTrigger rightTrigger "
            + "start select leftStickPress rightStickPress dpad/up dpad/down dpad/left dpad/right leftStick rightStick")
        {
        }
    }

    public static class InputState
    {
        private static int changes;

        /// <summary>
        /// Sets a control's state: 1 or 0 for a button, a 2D value for a stick.
        /// </summary>
        public static void Change(InputControl control, Vector2 value)
        {
            if (control.value == Vector2.zero && value != Vector2.zero)
                control.presses++;
            if (control.value != value)
                control.changed = ++changes;
            control.value = value;
        }
    }

    public class InputActionMap
    {
        private List<InputAction> actions = new List<InputAction>();

        public InputActionMap(string name)
        {
        }

        public InputAction AddAction(string name, InputActionType type, string binding)
        {
            InputAction action = new InputAction(name, type);
            action.AddBinding(binding);
            actions.Add(action);
            return action;
        }

        public void Enable()
        {
            actions.ForEach(a => a.Enable());
        }

        public void Disable()
        {
            actions.ForEach(a => a.Disable());
        }
    }

    public class InputAction
    {
        internal static List<InputAction> enabled_actions = new List<InputAction>();
        private InputActionType type;
        private List<Func<Vector2>> bindings = new List<Func<Vector2>>();
        private List<InputControl> controls = new List<InputControl>();
        private Vector2 last_value;
        private int last_presses;

        public struct CallbackContext
        {
            internal Vector2 value;

            public T ReadValue<T>() => Read<T>(value);
        }

        public event Action<CallbackContext> started;
        public event Action<CallbackContext> performed;
        public event Action<CallbackContext> canceled;

        public InputAction(string name, InputActionType type)
        {
            this.type = type;
        }

        public bool enabled { get; private set; }

        internal int changed => controls.Max(c => c.changed);

        /// <summary>
        /// A path such as "&lt;Keyboard&gt;/space" or "&lt;Gamepad&gt;/leftStick".
        /// </summary>
        public void AddBinding(string path)
        {
            InputControl control = Control(path);
            controls.Add(control);
            bindings.Add(() => control.value);
        }

        public CompositeSyntax AddCompositeBinding(string composite) => new CompositeSyntax(this);

        /// <summary>
        /// A 2D vector from four buttons, normalized when diagonal.
        /// </summary>
        public class CompositeSyntax
        {
            private InputAction action;
            private Dictionary<string, InputControl> parts = new Dictionary<string, InputControl>();

            internal CompositeSyntax(InputAction action)
            {
                this.action = action;
                action.bindings.Add(() =>
                {
                    Vector2 v = new Vector2(Part("Right") - Part("Left"), Part("Up") - Part("Down"));
                    return v.magnitude > 1f ? v * (1f / v.magnitude) : v;
                });
            }

            private float Part(string part) => parts.TryGetValue(part, out InputControl control) ? control.value.x : 0f;

            public CompositeSyntax With(string name, string binding)
            {
                parts[name] = Control(binding);
                action.controls.Add(parts[name]);
                return this;
            }
        }

        private static InputControl Control(string path)
        {
            string[] parts = path.Split('/', 2);
            InputDevice device = parts[0] == "<Keyboard>" ? Keyboard.current : parts[0] == "<Gamepad>" ? Gamepad.current : null;
            return device?[parts[1]] ?? throw new ArgumentException("No control at " + path);
        }

        /// <summary>
        /// The strongest bound control; a disabled action reads its default.
        /// </summary>
        private Vector2 Current() => enabled ? bindings.Select(b => b()).OrderByDescending(v => v.magnitude).FirstOrDefault() : Vector2.zero;

        public T ReadValue<T>() => Read<T>(Current());

        private static T Read<T>(Vector2 value) => typeof(T) == typeof(Vector2) ? (T)(object)value : (T)(object)value.x;

        public void Enable()
        {
            if (!enabled)
                enabled_actions.Add(this);
            enabled = true;
        }

        /// <summary>
        /// Cancels the action when it is in progress.
        /// </summary>
        public void Disable()
        {
            enabled = false;
            enabled_actions.Remove(this);
            Compare();
        }

        /// <summary>
        /// Leaving the default value starts and performs the action, a value action performs
        /// again on each change, and returning to the default cancels it. A button released and
        /// pressed again since the last update is canceled and started again.
        /// </summary>
        internal void Compare()
        {
            Vector2 value = Current();
            Vector2 last = last_value;
            int presses = controls.Sum(c => c.presses);
            if (type == InputActionType.Button && last != Vector2.zero && value != Vector2.zero && presses != last_presses)
            {
                canceled?.Invoke(new CallbackContext());
                last = Vector2.zero;
            }
            last_value = value;
            last_presses = presses;
            CallbackContext context = new CallbackContext { value = value };
            if (last == Vector2.zero && value != Vector2.zero)
            {
                started?.Invoke(context);
                performed?.Invoke(context);
            }
            else if (last != Vector2.zero && value == Vector2.zero)
                canceled?.Invoke(context);
            else if (type == InputActionType.Value && last != value)
                performed?.Invoke(context);
        }
    }

    public static class InputSystem
    {
        /// <summary>
        /// Runs once a frame before any Update, the action whose control changed first first; an
        /// exception in a callback is logged, as in Unity.
        /// </summary>
        public static void Update()
        {
            foreach (InputAction action in InputAction.enabled_actions.OrderBy(a => a.changed).ToList())
            {
                try
                {
                    action.Compare();
                }
                catch (Exception e)
                {
                    Debug.LogError(e);
                }
            }
        }
    }
}
