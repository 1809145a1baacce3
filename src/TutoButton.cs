/// <summary>
/// Button of a help window: notInOverlay when the help is shown outside the UI overlay, where clicks come
/// through OnMouseUp; in the overlay the UI click alone counts.
/// </summary>
public class TutoButton : DRButton {

    public bool notInOverlay;

    public new void OnMouseUp() {
        if (notInOverlay) {
            base.OnMouseUp();
        }
    }
}
