/*
 * Shows the invitation container always on mobile, and on other platforms only when social
 * networks are not restricted.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using com.ootii.Cameras;
using ES2;
using LitJson;
using UnityEngine.UI;

//Hide Facebook button if you cant access
public class FriendInvitationContainer : MonoBehaviour {
    public GameObject facebookInvitationContainer;

    public void Start() {
        facebookInvitationContainer.gameObject.SetActive(DevUtils.isMobile() || !DevUtils.IS_SOCIAL_NETWORK_RESTRICTED);
    }
}
