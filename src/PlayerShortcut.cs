using System;
using UnityEngine;

/// <summary>
/// A key binding of the settings: key1, or the combination key1 + key2 (key2 None for a single key).
/// </summary>
[Serializable]
public class PlayerShortcut {

    public ShortcutAction action;
    public KeyCode key1;
    public KeyCode key2 = KeyCode.None;
}
