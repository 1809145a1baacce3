using UnityEngine;

/// <summary>
/// Object shown under the UI overlay: the game's pointer dispatch calls these mouse handlers on it; by
/// default they do nothing.
/// </summary>
public class ObjectInOverlay : MonoBehaviour {

    protected void Start() {
    }

    public virtual void OnMouseOver() {
    }

    public virtual void OnMouseExit() {
    }

    public virtual void OnMouseUp() {
    }

    public virtual void OnRightClick() {
    }
}
