/*
 * Overlay element that shows its hover object while the pointer is over it and hides it on exit.
 * hoverEnabled gates only the showing, so a hover that is already shown still hides on exit.
 */
using UnityEngine;

public class Hover : ObjectInOverlay
{
    public GameObject hover;
    public bool hoverEnabled = true;

    // Use this for initialization
    void Start()
    {
        base.Start();
    }

    public override void OnMouseOver()
    {
        if (hoverEnabled && hover != null)
        {
            hover.SetActive(true);
        }
    }

    public override void OnMouseExit()
    {
        if (hover == null)
        {
            Debug.LogError(gameObject.name + " doesn't have hover");
            return;
        }
        hover.SetActive(false);
    }

    /// <summary>
    /// Overridden with empty bodies, so release and right click do nothing here.
    /// </summary>
    public override void OnMouseUp()
    {
    }

    public override void OnRightClick()
    {
    }
}
