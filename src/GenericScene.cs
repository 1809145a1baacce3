using UnityEngine;

/// <summary>
/// Base of the game's screens.
/// </summary>
public class GenericScene : MonoBehaviour {

    public void LateUpdate() {
    }
}
