using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Modifier keys: a shortcut whose first key is one of them is a combination with a second key.
/// </summary>
public class Shortcut {

    public static List<KeyCode> CTRL_KEYS = new List<KeyCode> {
        KeyCode.LeftShift, KeyCode.RightShift,
        KeyCode.LeftControl, KeyCode.RightControl,
        KeyCode.LeftAlt, KeyCode.RightAlt,
        KeyCode.LeftCommand, KeyCode.RightCommand
    };
}
