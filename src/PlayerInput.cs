/*
 * Builds the game's input as two InputActionMaps wrapped by ActionMap. Its Button and Stick
 * helpers add named actions with their bindings, and each subclass constructor stores the actions
 * in public fields. Several keys are bound in both maps, such as space and w/a/s/d, so which
 * action responds depends on which map the caller has enabled.
 */
using UnityEngine.InputSystem;

/// <summary>
/// The game's input actions, in two maps that are switched on and off as a whole. Keys and buttons
/// follow the controls text in GUIManager; an action it does not name has a key of its own.
/// </summary>
public class PlayerInput
{
    /// <summary>
    /// Both maps are created together with PlayerInput; nothing here enables them, so callers must
    /// call Enable on the map they want.
    /// </summary>
    public CharacterControlsActions CharacterControls { get; } = new CharacterControlsActions();
    public MenuNavigationActions MenuNavigation { get; } = new MenuNavigationActions();

    public class ActionMap
    {
        private InputActionMap map = new InputActionMap("");

        /// <summary>
        /// The first binding goes to AddAction and the others are added one by one, so at least one
        /// binding must be passed, or bindings[0] throws.
        /// </summary>
        protected InputAction Button(string name, params string[] bindings)
        {
            InputAction action = map.AddAction(name, InputActionType.Button, bindings[0]);
            for (int i = 1; i < bindings.Length; i++)
                action.AddBinding(bindings[i]);
            return action;
        }

        /// <summary>
        /// A 2D value from a stick and four keys.
        /// </summary>
        protected InputAction Stick(string name, string stick, string up, string down, string left, string right)
        {
            // Holding w gives (0, 1) through the 2DVector composite, and the stick binding feeds
            // the same value action.
            InputAction action = map.AddAction(name, InputActionType.Value, stick);
            action.AddCompositeBinding("2DVector").With("Up", up).With("Down", down).With("Left", left).With("Right", right);
            return action;
        }

        public void Enable()
        {
            map.Enable();
        }

        public void Disable()
        {
            map.Disable();
        }
    }

    public class CharacterControlsActions : ActionMap
    {
        /// <summary>
        /// Interact and Shoot share space and the south button, so one press triggers both.
        /// </summary>
        public InputAction Move, Interact, ChangeTarget, AimEnemy, Shoot, Run, Reload, Up, Down, Left, Right, RSMove, ResetScene;

        public CharacterControlsActions()
        {
            Move = Stick("Move", "<Gamepad>/leftStick", "<Keyboard>/w", "<Keyboard>/s", "<Keyboard>/a", "<Keyboard>/d");
            Interact = Button("Interact", "<Keyboard>/space", "<Gamepad>/buttonSouth");
            ChangeTarget = Button("ChangeTarget", "<Keyboard>/k");
            AimEnemy = Button("AimEnemy", "<Keyboard>/j", "<Gamepad>/leftShoulder");
            Shoot = Button("Shoot", "<Keyboard>/space", "<Gamepad>/buttonSouth");
            Run = Button("Run", "<Keyboard>/leftShift", "<Gamepad>/rightShoulder");
            Reload = Button("Reload", "<Keyboard>/r", "<Gamepad>/buttonWest");
            Up = Button("Up", "<Keyboard>/upArrow");
            Down = Button("Down", "<Keyboard>/downArrow");
            Left = Button("Left", "<Keyboard>/leftArrow");
            Right = Button("Right", "<Keyboard>/rightArrow");
            // The right-stick value also has a keyboard form: t, g, f and h act as up, down, left
            // and right.
            RSMove = Stick("RSMove", "<Gamepad>/rightStick", "<Keyboard>/t", "<Keyboard>/g", "<Keyboard>/f", "<Keyboard>/h");
            ResetScene = Button("ResetScene", "<Keyboard>/p");
        }
    }

    public class MenuNavigationActions : ActionMap
    {
        public InputAction TempMenu, TempSave, TempLoad, Confirm, Cancel, TempCombine, TempStore, Up, Down, Left, Right, MenuCycleR, MenuCycleL;

        public MenuNavigationActions()
        {
            // TempMenu answers to tab, m or the north button.
            TempMenu = Button("TempMenu", "<Keyboard>/tab", "<Keyboard>/m", "<Gamepad>/buttonNorth");
            TempSave = Button("TempSave", "<Keyboard>/u", "<Gamepad>/rightTrigger");
            TempLoad = Button("TempLoad", "<Keyboard>/o", "<Gamepad>/leftTrigger");
            Confirm = Button("Confirm", "<Keyboard>/space", "<Keyboard>/enter", "<Gamepad>/buttonSouth");
            Cancel = Button("Cancel", "<Keyboard>/backspace", "<Keyboard>/escape", "<Gamepad>/buttonEast");
            TempCombine = Button("TempCombine", "<Keyboard>/c");
            TempStore = Button("TempStore", "<Keyboard>/v");
            // In this map w/a/s/d move the selection rather than the player, because Move lives
            // only in CharacterControls.
            Up = Button("Up", "<Keyboard>/w", "<Keyboard>/upArrow", "<Gamepad>/dpad/up");
            Down = Button("Down", "<Keyboard>/s", "<Keyboard>/downArrow", "<Gamepad>/dpad/down");
            Left = Button("Left", "<Keyboard>/a", "<Keyboard>/leftArrow", "<Gamepad>/dpad/left");
            Right = Button("Right", "<Keyboard>/d", "<Keyboard>/rightArrow", "<Gamepad>/dpad/right");
            MenuCycleR = Button("MenuCycleR", "<Keyboard>/e");
            MenuCycleL = Button("MenuCycleL", "<Keyboard>/q");
        }
    }
}
