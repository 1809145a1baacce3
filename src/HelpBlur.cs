/*
 * Tints the attached UI Image with the shared blur colour at start.
 */
using UnityEngine;

public class HelpBlur : MonoBehaviour {

    void Start () {
		GetComponent<UnityEngine.UI.Image> ().color = ConstantsDR.blurColor;
	}

	void Update () {
	
	}

	public void OnMouseUp(){
		Debug.Log ("on mouse up");
	}
}
