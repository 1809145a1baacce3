/*
 * Shows the hover object on pointer enter and hides it on pointer exit.
 */
using UnityEngine;

public class HoverNotInOverlay : MonoBehaviour
{
    public GameObject hover;

    // Use this for initialization
    void Start()
    {
    }

    public void OnMouseEnter()
    {
        hover.SetActive(true);
    }

    public void OnMouseExit()
    {
        hover.SetActive(false);
    }
}
