/*
 * Forwards button presses to the parent HelpWindow and plays a click sound on page moves. At start
 * it disables the previous button when there is no previous window.
 */
using UnityEngine;
using UnityEngine.UI;

public class HelpWindowButton : MonoBehaviour {

	public GameObject paginatorContainer;
	public Text paginator;
	public Image blur;
	public GameObject previousButton;
	public GameObject nextButton;
	public GameObject passButton;

    void Start () {

        if (GetComponentInParent<HelpWindow>().previousWindow == null)
        {
            // This finds the button by child path, not through the previousButton field, so those
            // child names must not change.
            transform.Find("paginatorContainer").Find("previousButton").GetComponent<Button>().interactable = false;
        }

	}
		

	/// <summary>
	/// Each of the three buttons must carry a TutoButton component.
	/// </summary>
	public void setNotInOverlay(bool notInOverlay){
		previousButton.GetComponent<TutoButton> ().notInOverlay = notInOverlay;
		nextButton.GetComponent<TutoButton> ().notInOverlay = notInOverlay;
		passButton.GetComponent<TutoButton> ().notInOverlay = notInOverlay;
	}

	public void OnMouseUp(){
		Debug.Log ("on mouse up");
		Next();
	}

	public void Next(){
        SoundHelper.Instance.play("button_click");
        GetComponentInParent<HelpWindow> ().next ();
	}

	public void Previous(){
        SoundHelper.Instance.play("button_click");
        GetComponentInParent<HelpWindow> ().previous ();
	}

	public void Close(){
		GetComponentInParent<HelpWindow> ().close ();
	}


}
