using UnityEngine;

/// <summary>
/// Screen with a way back: B (or Escape) calls the screen's Back while no popup has the focus.
/// Screens declare their own Back, so it is reached by name.
/// </summary>
public class SceneWithBack : GenericScene {

    public bool isBackEnabled = true;

    public new void LateUpdate() {
        base.LateUpdate();
        if (isBackEnabled && PlayerBindings.Instance.bindings.B.WasPressed && !RaycastDetector.isAnyPopupWithFocusOpened()) {
            SendMessage("Back");
        }
    }

    public void Back() {
        SceneTransition.LoadScene(PlayerModel.Instance.shouldBackToCampaign ? "CampaignScene" : "MenuScene");
    }
}
