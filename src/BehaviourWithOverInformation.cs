/*
 * Exposes an overWindow object field and mouse event handlers whose bodies are empty.
 */
using UnityEngine;

public class BehaviourWithOverInformation : MonoBehaviour {
    public GameObject overWindow;

    public void OnMouseDown(){
    }

    public void OnMouseUp(){
    }

    public void OnMouseOver(){        
    }

    public void OnMouseExit(){
    }


}
