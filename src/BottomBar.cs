/*
 * Drives the bottom menu bar. Start picks which buttons and trigger hints to show for the scene
 * and platform, then fills the blueprint and friend counters, and LateUpdate refreshes the gold
 * counter every frame. With a gamepad in the campaign scene, a trigger press calls focus, which
 * lets left and right move selectedIndex through buttonSelectorList. While focused, A fires the
 * matching button through activateSelection and B calls unfocus. focus, unfocus, selectNext and
 * selectPrevious each change selectedIndex and then call refreshSelection, which leaves only the
 * selector at that index visible. On consoles the triggers load the shop and craft scenes directly
 * and never focus the bar.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using UnityEngine.SceneManagement;
using LitJson;

public class BottomBar : TeamLoader {
    public bool isCampaignScene = false;
    public Text goldText;
    public Text friendText;
    public Text blueprintsText;
    public GameObject profileContainer;
    public Button shopButton;
    public Button workshopButton;
    public Button arenaButton;
    public Button mydungeonButton;
    public GameObject shopRefreshed;
    public GameObject blur;
    public GameObject buttonLT;
    public GameObject buttonRT;
    public GameObject AToConfirm;
    public GameObject BToLeave;
    public List<GameObject> buttonSelectorList;
    /// <summary>
    /// isFocused gates gamepad navigation in LateUpdate, and a selectedIndex of -1 means no
    /// selector is shown.
    /// </summary>
    bool isFocused = false;
    int selectedIndex = -1;

    protected FriendListService friendListService;

    private void Start() {
        loadTeam();
        bool inCampaignScene = SceneManager.GetActiveScene().name == "CampaignScene";
        bool isMenu = SceneManager.GetActiveScene().name == "MenuScene";

        // The profile panel starts open only in MenuScene; load later overrides this from
        // PlayerModel.Instance.menuCollapse.
        profileContainer.GetComponent<Animator>().SetBool("isClosed", !isMenu);

        shopButton.gameObject.SetActive(inCampaignScene && !DevUtils.isMobile());
        workshopButton.gameObject.SetActive(inCampaignScene && !DevUtils.isMobile());
        if (DevUtils.isConsole()) {
            // Positions are read before workshopButton moves. The LT hint takes the workshop's old
            // slot, RT takes the arena slot and the workshop shifts into the dungeon slot.
            // Reordering these lines would copy positions that have already moved.
            buttonLT.transform.position = workshopButton.transform.position;
            buttonRT.transform.position = arenaButton.transform.position;
            workshopButton.transform.position = mydungeonButton.transform.position;
        }

        // Arena and dungeon buttons show only in the campaign scene, on platforms that are neither
        // mobile nor console.
        arenaButton.gameObject.SetActive(inCampaignScene && !DevUtils.isMobile() && !DevUtils.isConsole());
        mydungeonButton.gameObject.SetActive(inCampaignScene && !DevUtils.isMobile() && !DevUtils.isConsole());

        buttonLT.SetActive(inCampaignScene && !DevUtils.isMobile());
        buttonRT.SetActive(inCampaignScene && !DevUtils.isMobile());

        if (DevUtils.IS_NETWORK_RESTRICTED) {
            this.arenaButton.gameObject.GetComponent<MenuButton>().isLocked = true;
            this.mydungeonButton.gameObject.GetComponent<MenuButton>().isLocked = true;

            // Drops the selectors at indices 2 and 3, which activateSelection maps to the dungeon
            // and arena buttons, so navigation wraps over the first two only.
            this.buttonSelectorList.RemoveRange(2, 2);
        }
        else {
            this.arenaButton.gameObject.GetComponent<MenuButton>().isLocked = false;
            this.mydungeonButton.gameObject.GetComponent<MenuButton>().isLocked = false;
        }


        // The refresh marker shows only in the campaign scene when the player's shop needs
        // refreshing, and even then only if MenuService allows shop access.
        if (inCampaignScene && PlayerModel.Instance.player.needRefreshShop) {
            shopRefreshed.gameObject.SetActive(MenuService.canAccessShop());
            shopRefreshed.GetComponent<Image>().enabled = true;
        }
        else {
            shopRefreshed.gameObject.SetActive(false);
            shopRefreshed.GetComponent<Image>().enabled = false;
        }

        loadBlueprints();

        refreshSelection();

        //No friend service in demo or screenshot mode
        if (DevUtils.IS_DEMO || DevUtils.IS_SCREENSHOT) { return; }

        // A cached friend list is used directly. Otherwise a request starts only when the online
        // profile is saved online, and its callbacks fill friendText. With neither, friendText
        // keeps its current value.
        if (OnlineModel.Instance.GetFriendListInCache() != null) {
            friendText.text = OnlineModel.Instance.GetNumberOfFriends().ToString();
        }
        else {
            if (PlayerModel.Instance.player.onlineProfile != null && PlayerModel.Instance.player.onlineProfile.savedOnline) {
                this.friendListService = new FriendListService(loadFriendListSuccess, loadFriendListFail, OnlineModel.Instance.GetPlatformIdList());
                this.friendListService.Start();
            }
        }

    }

    private void Update() {

    }

    /// <summary>
    /// Handles gamepad input only in CampaignScene, with a gamepad, and when no other focused popup
    /// is open.
    /// </summary>
    private void LateUpdate() {
        //Refresh UI
        goldText.text = "" + PlayerModel.Instance.player.gold;

        // Focus Player profile and inventory
        if (!SceneManager.GetActiveScene().name.Equals("CampaignScene") || !DevUtils.hasAGamePad() || RaycastDetector.isAnyPopupWithFocusOpened(this.gameObject)) { return; }

        if (DevUtils.hasAGamePad()) {
            // On consoles the triggers act as shortcuts, each loading its scene only when
            // MenuService allows that button.
            if (DevUtils.isConsole()) {
                if (PlayerBindings.Instance.bindings.leftTrigger.WasPressed && MenuService.isButtonAccessible(MenuButtonType.SHOP_BUTTON)) {
                    SceneManager.LoadScene("ShopScene");
                }
                else if (PlayerBindings.Instance.bindings.rightTrigger.WasPressed && MenuService.isButtonAccessible(MenuButtonType.WORKSHOP_BUTTON)) {
                    SceneManager.LoadScene("CraftScene");
                }
                return;
            }

            // While unfocused, LT focuses the first selector and RT the last. The return keeps
            // that same press from also being read as navigation.
            if (!isFocused) {
                if (PlayerBindings.Instance.bindings.leftTrigger.WasPressed) {
                    focus(0);
                }
                else if (PlayerBindings.Instance.bindings.rightTrigger.WasPressed) {
                    focus(buttonSelectorList.Count - 1);
                }
                return;
            }

            //Unfocus
            if (PlayerBindings.Instance.bindings.B.WasPressed) {
                RaycastDetector.addSecInTimer(0.2);
                unfocus();
            }

            //Navigate inside bottom bar
            if (PlayerBindings.Instance.bindings.move.Right.WasPressed) {
                selectNext();
            }
            if (PlayerBindings.Instance.bindings.move.Left.WasPressed) {
                selectPrevious();
            }


            if (PlayerBindings.Instance.bindings.A.WasPressed) {
                activateSelection();
            }
        }
    }

    public void loadBlueprints() {
        // Shows the inventory count of item 1058. Call it again after the inventory changes to
        // update the counter.
        blueprintsText.text = "" + InventoryService.GetNumberOfItem(1058);
    }

    /// <summary>
    /// Start derives its campaign check from the active scene name, not from this field.
    /// </summary>
    public void load(bool isCampaignScene) {
        this.isCampaignScene = isCampaignScene;
        profileContainer.gameObject.SetActive(true);
        profileContainer.GetComponent<Animator>().SetBool("isClosed", PlayerModel.Instance.menuCollapse);
        this.refreshSelection();
    }

    public void collapse() {
        profileContainer.GetComponent<Animator>().SetTrigger("close");
    }

    public void extend() {
        profileContainer.GetComponent<Animator>().SetTrigger("open");
    }

    public void loadFriendListSuccess() {
        // Parses the JSON response with LitJson and caches it in OnlineModel, so a later Start
        // skips the request.
        FriendListObjects friendListObject = JsonMapper.ToObject<FriendListObjects>(friendListService.response);
        OnlineModel.Instance.SaveFriendListInCache(friendListObject);
        friendText.text = OnlineModel.Instance.GetNumberOfFriends().ToString();
    }

    public void loadFriendListFail() {
        // Nothing is cached on failure, so the next Start requests the list again.
        friendText.text = "0";
    }

    public void focus(int index) {
        this.isFocused = true;
        selectedIndex = index;
        // The tag marks the bar as a focused popup; unfocus restores Untagged.
        this.gameObject.tag = "PopupWindowWithFocus";
        blur.SetActive(true);
        AToConfirm.SetActive(true);
        BToLeave.SetActive(true);
        // Trigger hints hide while focused, because triggers only focus the bar from the unfocused
        // state.
        buttonLT.SetActive(false);
        buttonRT.SetActive(false);
        refreshSelection();
    }

    public void unfocus() {
        this.isFocused = false;
        selectedIndex = -1;
        this.gameObject.tag = "Untagged";
        blur.SetActive(false);
        AToConfirm.SetActive(false);
        BToLeave.SetActive(false);
        buttonLT.SetActive(true);
        buttonRT.SetActive(true);
        refreshSelection();
    }

    public void refreshSelection() {
        for (int i = 0; i < buttonSelectorList.Count; i++) {
            if (i == selectedIndex) {
                buttonSelectorList[i].SetActive(true);
            }
            else {
                buttonSelectorList[i].SetActive(false);
            }
            // Without a gamepad every selector is hidden, whatever selectedIndex holds.
            if (!DevUtils.hasAGamePad()) {
                buttonSelectorList[i].SetActive(false);
            }
        }
    }

    public void selectPrevious() {
        // Wraps from 0, or from -1, to the last selector: with 4 selectors, 0 becomes 3.
        selectedIndex--;
        if (selectedIndex < 0) {
            selectedIndex = buttonSelectorList.Count - 1;
        }

        this.refreshSelection();
    }

    public void selectNext() {
        // Wraps past the end to 0: with 4 selectors, 3 becomes 0; with 2 left after network
        // restriction, 1 becomes 0.
        selectedIndex++;
        if (selectedIndex > buttonSelectorList.Count - 1) {
            selectedIndex = 0;
        }
        this.refreshSelection();
    }

    public void activateSelection() {
        // Indices follow buttonSelectorList order: 0 workshop, 1 shop, 2 dungeon, 3 arena. Any
        // other index, including -1, does nothing.
        if (selectedIndex == 0) {
            workshopButton.onClick.Invoke();
        }
        else if (selectedIndex == 1) {
            shopButton.onClick.Invoke();
        }
        else if (selectedIndex == 2) {
            mydungeonButton.onClick.Invoke();
        }
        else if (selectedIndex == 3) {
            arenaButton.onClick.Invoke();
        }
    }
}
