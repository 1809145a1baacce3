/*
 * MonoBehaviour whose public LoadSkinScene method can be bound to a UI button's click event.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class SkinSceneButton : MonoBehaviour {
    void Start() {
    }

    void Update() {

    }

    public void LoadSkinScene() {
    }
}
