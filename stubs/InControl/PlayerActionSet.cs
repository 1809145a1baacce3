// Stand-in for the InControl input library (PlayerActionSet, PlayerAction, PlayerTwoAxisAction, Key, InputControlType): bindings read UnityEngine.Input's keys and joystick buttons.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace InControl
{
    public abstract class OneAxisInputControl
    {
        public abstract bool IsPressed { get; }
        public abstract bool WasPressed { get; }
        public abstract bool WasReleased { get; }
    }

    /// <summary>An action is held while one of its bound keys is held, or, with a pad attached, one of its pad buttons.</summary>
    public class PlayerAction : OneAxisInputControl
    {
        public readonly string Name;
        public readonly PlayerActionSet Owner;
        readonly List<KeyCode> keys = new List<KeyCode>();
        readonly List<InputControlType> controls = new List<InputControlType>();

        public PlayerAction(string name, PlayerActionSet owner) { Name = name; Owner = owner; }

        public void AddDefaultBinding(params Key[] keyBinding)
        {
            foreach (Key k in keyBinding) keys.Add((KeyCode)Enum.Parse(typeof(KeyCode), k.ToString()));
        }
        public void AddDefaultBinding(InputControlType control) { controls.Add(control); }

        // An attached pad's buttons are Unity's joystick buttons, in the common layout: Action1-4, the bumpers, Back, Start.
        static readonly InputControlType[] padButtons = { InputControlType.Action1, InputControlType.Action2, InputControlType.Action3,
            InputControlType.Action4, InputControlType.LeftBumper, InputControlType.RightBumper, InputControlType.Back, InputControlType.Start };
        bool Any(Func<KeyCode, bool> key)
        {
            // Only the eight buttons above can press a pad binding in this stub; stick, D-pad,
            // trigger, Select and Menu bindings never do, while InControl reads them all from the
            // active device. Unity numbers joystick buttons per controller model, so RightBumper
            // (index 5) reads JoystickButton5 on any pad, where InControl maps each known pad
            // through a device profile.
            return keys.Exists(k => key(k)) || InputManager.Devices.Count > 0
                && controls.Exists(c => Array.IndexOf(padButtons, c) >= 0 && key(KeyCode.JoystickButton0 + Array.IndexOf(padButtons, c)));
        }

        public override bool IsPressed { get { return Any(Input.GetKey); } }
        public override bool WasPressed { get { return Any(Input.GetKeyDown); } }
        public override bool WasReleased { get { return Any(Input.GetKeyUp); } }
    }

    public class PlayerTwoAxisAction
    {
        public readonly OneAxisInputControl Left, Right, Down, Up;
        internal PlayerTwoAxisAction(PlayerAction negativeX, PlayerAction positiveX, PlayerAction negativeY, PlayerAction positiveY)
        {
            Left = negativeX; Right = positiveX; Down = negativeY; Up = positiveY;
        }
        public float X { get { return (Right.IsPressed ? 1f : 0f) - (Left.IsPressed ? 1f : 0f); } }
        public float Y { get { return (Up.IsPressed ? 1f : 0f) - (Down.IsPressed ? 1f : 0f); } }
    }

    public abstract class PlayerActionSet
    {
        public readonly List<PlayerAction> Actions = new List<PlayerAction>();

        protected PlayerAction CreatePlayerAction(string name)
        {
            var action = new PlayerAction(name, this);
            Actions.Add(action);
            return action;
        }
        protected PlayerTwoAxisAction CreateTwoAxisPlayerAction(PlayerAction negativeXAction, PlayerAction positiveXAction, PlayerAction negativeYAction, PlayerAction positiveYAction)
        {
            return new PlayerTwoAxisAction(negativeXAction, positiveXAction, negativeYAction, positiveYAction);
        }
    }

    /// <summary>Keyboard keys; each name is the UnityEngine.KeyCode of the same name.</summary>
    public enum Key
    {
        None, Space, Return, Escape, Tab, Backspace, Delete, UpArrow, DownArrow, LeftArrow, RightArrow,
        LeftShift, RightShift, LeftControl, RightControl, LeftAlt, RightAlt,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9
    }

    public enum InputControlType
    {
        None, LeftStickUp, LeftStickDown, LeftStickLeft, LeftStickRight, RightStickUp, RightStickDown, RightStickLeft, RightStickRight,
        DPadUp, DPadDown, DPadLeft, DPadRight, LeftTrigger, RightTrigger, LeftBumper, RightBumper,
        Action1, Action2, Action3, Action4, Start, Select, Back, Menu
    }
}
