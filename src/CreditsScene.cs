/*
 * Credits scene whose Back returns to a scene stored in the player model if one is pending, else
 * uses the default back behavior.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CreditsScene : SceneWithBack
{

    public GameObject publisherContainer;

    // Use this for initialization
    void Start()
    {
        // The publisher block shows only on mobile builds that are not DRM free.
        if (!DevUtils.isMobile() || DevUtils.IS_DRM_FREE)
        {
            publisherContainer.SetActive(false);
        }
    }

    public new void Back()
    {
        if (PlayerModel.Instance.viewToReachAfterConfiguration != null && !PlayerModel.Instance.viewToReachAfterConfiguration.Equals(SceneManager.GetActiveScene().name))
        {
            Debug.Log("we need back to : " + PlayerModel.Instance.viewToReachAfterConfiguration);
            SceneTransition.LoadScene(PlayerModel.Instance.viewToReachAfterConfiguration);
            // Cleared so a later Back falls through to the base behavior.
            PlayerModel.Instance.viewToReachAfterConfiguration = null;
        }
        else
        {
            base.Back();
        }
    }
}
