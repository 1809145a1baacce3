/*
 * Drives the shop scene. It registers itself on PlayerModel so that gambling buttons can reach its
 * result modal, then builds the buy list, the sell inventory and the gambling buttons. Three
 * selectable grids are cycled with the bumpers: index 0 is the player's inventory to sell, 1 the
 * shop's items to buy and 2 gambling. refreshActiveGrid swaps the visible containers and the
 * action label to match. Buying and selling go through ShopService, after which the displayed
 * lists are rebuilt and the witch line is replaced at random.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Linq;
using InControl;

public class ShopMain : SceneWithBack {

	public SpriteImageCaching imageCaching;
	public GameObject details;
	public GameObject inventoryPanel;
	public InventoryContainer inventoryContainer;
	public GameObject itemToSellContainer;
	public GameObject shopContainer;
	public GameObject gamblingContainer;
	public GameObject infoContainer;
	public List<ItemObject> itemsInShop;
	public List<Item> itemsInShopList;
	public List<GamblingButton> gamblingButtonList;
	public List<GamblingButtonBlueprint> gamblingButtonBlueprintList;

	public GamblingResultModal gamblingResultModal;

	public GameObject sellConfirmation;
	public GameObject sellMultipleItemModal;

	public MenuButton ShopButton;
	public MenuButton gamblingButton;

	public Text inventoryText;
	public Image inventoryImage;

	public List<GridWithSelectableElements> selectableGridList;
	public int currentSelectedCursor = 0;

	public GameObject skinsButton;

	private float goldDisplay;

	public static GameObject draggedItem;

	public Item itemSelected;

	public I18NText witchText;

	public Text buttonText;

	public GameObject emptyText;

	// Use this for initialization
	public void Start () {
		PlayerModel.Instance.currentScene = "ShopScene";
		// Must be set before any gambling button fires, since bet reaches the result modal through
		// this reference.
		PlayerModel.Instance.shopMain = this;
		imageCaching = new SpriteImageCaching ();

		itemsInShopList = ShopService.GetItemInShop();
		// Deferred by 0.1 seconds through Invoke, so the buy list is built after this Start has
		// finished.
		refreshItemsToSellWithDelay ();
		goldDisplay = PlayerModel.Instance.player.gold;
		this.refreshInventory ();
		refreshGamblingButtons ();
		AudioSource audioSource = GetComponent<AudioSource> ();
		audioSource.enabled = PlayerModel.Instance.settings.soundEnable;
		// The skins button is shown only when there is no gamepad and the platform is not a
		// console.
		skinsButton.SetActive (!DevUtils.hasAGamePad () && !DevUtils.isConsole ());
		showItems ();

		if (DevUtils.isMobile()) {
			this.adaptShopForMobile ();
		} else {
			this.setShopDefaultPosition ();
		}

		this.buttonText.text = Strings.Get ("BUY_SELL");

		// Runs last, so grid activation and labels reflect the current cursor at startup.
		this.refreshActiveGrid ();
	}

	void Update () {
		// goldDisplay moves one unit per frame toward the real gold, so a gain of 60 takes 60
		// frames to catch up.
		if ((int)this.goldDisplay != PlayerModel.Instance.player.gold) {
			if (PlayerModel.Instance.player.gold > (int)this.goldDisplay) {
				this.goldDisplay += 1;
			} else {
				this.goldDisplay -= 1;
			}
		}

		// Forces a full garbage collection once every 60 frames.
		if (Time.frameCount % 60 == 0) {
			System.GC.Collect();
		}
	}

	private void LateUpdate(){
		base.LateUpdate ();

		// Bumper input is ignored while a focused popup is open, so the grid cannot change behind
		// a modal.
		if (RaycastDetector.isAnyPopupWithFocusOpened()) {
			return;
		}

		if (PlayerBindings.Instance.bindings.leftBumper.WasPressed){
			this.previousGrid();
		}
		if (PlayerBindings.Instance.bindings.rightBumper.WasPressed){
			this.nextGrid();
		}
	}

	public void adaptShopForMobile(){
		this.infoContainer.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0, 0);
		this.gamblingResultModal.GetComponent<RectTransform> ().localScale = new Vector2 (1.3f, 1.3f);
		this.gamblingResultModal.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0, 0);
		this.sellConfirmation.GetComponent<RectTransform> ().localScale = new Vector2 (1.3f, 1.3f);
		this.sellConfirmation.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0, 0);
		this.sellMultipleItemModal.GetComponent<RectTransform> ().localScale = new Vector2 (1.3f, 1.3f);
		this.sellMultipleItemModal.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0, 0);
	}

	public void setShopDefaultPosition(){
		this.infoContainer.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0, 25);
		this.gamblingResultModal.GetComponent<RectTransform> ().localScale = new Vector2 (1f, 1f);
		this.gamblingResultModal.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0, 25);
		this.sellConfirmation.GetComponent<RectTransform> ().localScale = new Vector2 (1, 1);
		this.sellConfirmation.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0, 25);
		this.sellMultipleItemModal.GetComponent<RectTransform> ().localScale = new Vector2 (1, 1);
		this.sellMultipleItemModal.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0, 25);
	}

	public void nextGrid(){
		this.currentSelectedCursor ++;
		// Wraps past the last grid back to 0; previousGrid wraps from 0 to the last index.
		if (this.currentSelectedCursor >= this.selectableGridList.Count) {
			this.currentSelectedCursor = 0;
		}
		this.refreshActiveGrid ();
		this.refreshInventory ();
	}

	public void previousGrid(){
		this.currentSelectedCursor --;
		if (this.currentSelectedCursor < 0) {
			this.currentSelectedCursor = this.selectableGridList.Count - 1;
		}
		this.refreshActiveGrid ();
		this.refreshInventory ();
	}

	public void refreshActiveGrid(){

		DevUtils.closeAllTooltips ();

		int index = 0;
		foreach (GridWithSelectableElements grid in this.selectableGridList){
			// Only the grid at the cursor is marked active. Every grid is refreshed, so the
			// previous one also updates its selection display.
			grid.isActive = index == this.currentSelectedCursor;
			grid.refreshSelectedElement ();
			index ++;
		}

		if (this.currentSelectedCursor == 0) {
			showItems ();
			this.buttonText.text = Strings.Get ("SELL");
		}

		if (this.currentSelectedCursor == 1) {
			showItems ();
			this.buttonText.text = Strings.Get ("BUY");
		}

		if (this.currentSelectedCursor == 2) {
			showGambling ();
			this.buttonText.text = Strings.Get ("CONFIRM");
		}

		// On console all three sections are first dimmed or unselected, then only the one at the
		// cursor is highlighted.
		if (DevUtils.isConsole ()) {
			this.inventoryText.color = new Color (0.5f, 0.5f, 0.5f, 0.8f);
			this.inventoryImage.color = new Color (0.5f, 0.5f, 0.5f, 0.8f);
			this.ShopButton.SetAsUnselected ();
			this.gamblingButton.SetAsUnselected ();
			switch(this.currentSelectedCursor){
			case 0:
				this.inventoryText.color = new Color (1, 1, 1, 1);
				this.inventoryImage.color = new Color (1, 1, 1, 1);
				break;
			case 1:
				this.ShopButton.SetAsSelected ();
				break;
			case 2:
				this.gamblingButton.SetAsSelected ();
				break;
			}
		}

	}

	public void showItems(){
		this.shopContainer.SetActive (true);
		this.gamblingContainer.SetActive (false);
		if (DevUtils.hasAGamePad ()) {
			// With a gamepad, the buy grid's element count and selection are reloaded each time it
			// is shown.
			this.selectableGridList.ElementAt (1).reloadNumberOfElements ();
			this.selectableGridList.ElementAt (1).refreshSelectedElement ();
		}
	}

	public void showGambling(){
		if (DevUtils.hasAGamePad ()) {
			this.selectableGridList.ElementAt (2).reloadNumberOfElements ();
			this.selectableGridList.ElementAt (2).refreshSelectedElement ();
		}
		// Leaving the buy view clears every buy selection, so no item stays marked while gambling
		// is shown.
		this.unselectAllItemToBuy ();
		this.shopContainer.SetActive (false);
		this.gamblingContainer.SetActive (true);
	}

	public void refreshGamblingButtons(){
		int currentTheme = PlayerModel.Instance.player.getCurrentTheme ();
		// Only categories 0 to 2 are loaded, one per button, so both lists need at least three
		// entries; all of them use the player's current theme.
		for(int category = 0; category < 3; category ++){
			this.gamblingButtonList.ElementAt (category).LoadButtonForPrice (category, currentTheme);
		}

		for(int category = 0; category < 3; category ++){
			this.gamblingButtonBlueprintList.ElementAt (category).LoadButtonForPrice (category, currentTheme);
		}
	}

	public void refreshInventory(){
		// Fixes the inventory grid to five columns before rebuilding it for selling.
		this.inventoryContainer.NB_COL = 5;
		this.inventoryContainer.initialized (inventoryPanel, true, true, ItemInScene.SHOP_SELL);
		if (DevUtils.hasAGamePad ()) {
			this.inventoryContainer.gridWithSelectableElements.reloadNumberOfElements ();
			this.inventoryContainer.gridWithSelectableElements.refreshSelectedElement ();
		}
	}

	public void refreshItemsToSellWithDelay(){
		Invoke ("refreshItemsToSell", 0.1f);
	}

	/// <summary>
	/// Rebuilds the buy list by reusing the container's children by index. A prefab is created only
	/// when there are fewer children than items, and children past the end of the list are hidden.
	/// The container stays hidden during the rebuild and is shown afterwards.
	/// </summary>
	private void refreshItemsToSell(){
		this.itemToSellContainer.gameObject.SetActive (false);

        // itemsInShop.Count caps how many slots are filled, so shop items beyond it are not shown.
        for (int index = 0; index < this.itemsInShop.Count; index++)
        {
            if (index < this.itemsInShopList.Count)
            {
                GameObject item = null;

                if (index < this.itemToSellContainer.transform.childCount) {
                    item = this.itemToSellContainer.transform.GetChild (index).gameObject;

                } else {

                    item = (GameObject)Instantiate (Resources.Load ("prefabs/ItemObject"));
                    item.GetComponent<ItemObject> ().tag = "itemToBuy";
                }
                if (!item.activeSelf) {
                    item.SetActive (true);
                }
                item.GetComponent<ItemObject> ().itemInSceneType = ItemInScene.SHOP_BUY;
                item.GetComponent<ItemObject> ().loadItem (this.itemsInShopList [index]);
                item.GetComponent<ItemObject> ().initialParent = this.itemToSellContainer.transform;
				item.transform.SetParent (this.itemToSellContainer.transform);
				item.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
				item.transform.localPosition = new Vector3 (0.0f, 0.0f, 0.0f);
				if (DevUtils.isMobile()) {
					item.GetComponent<ItemObject> ().itemDetail = this.inventoryContainer.mobileGlobalItemDetail;
				}
			}else{
				if (index < this.itemToSellContainer.transform.childCount) {
                        this.itemToSellContainer.transform.GetChild(index).gameObject.SetActive(false);
				}
			}
		}

        // The empty message appears only when the shop has no items left.
        emptyText.SetActive(itemsInShopList.Count == 0);

        this.itemToSellContainer.gameObject.SetActive (true);
	}

	public void unselectAllItemToBuy(){
		for (int i = 0; i <  this.itemsInShop.Count; i ++) {
			this.itemsInShop [i].isSelected = false;
		}
	}

	public void buySelectedItem(Item item){
		if (ShopService.canPlayerBuyItem(item)) {
			SoundHelper.Instance.play ("coins");
			ShopService.buyItem(item);

			// The bought item leaves the shop list before the delayed rebuild, so its slot is
			// hidden or reused.
			itemsInShopList.Remove(item);
			this.refreshItemsToSellWithDelay ();
			this.inventoryContainer.reload();

			// Integer Random.Range excludes 7, giving keys SHOP_TEXT_BUY_1 to SHOP_TEXT_BUY_6.
			int dialoguesNbr = Random.Range(1, 7);
			witchText.key = "SHOP_TEXT_BUY_" + dialoguesNbr;
			witchText.reloadText();
		} else {
			// When a purchase fails with a gamepad, hide is called on every shop item object
			// before the notice, and then the lists are rebuilt.
			if (DevUtils.hasAGamePad ()) {
				foreach (ItemObject itemObject in this.itemsInShop) {
					itemObject.hide ();
				}
			}
			this.displayInformation (Strings.Get ("NOT_ENOUGHT_GOLD"), 3f);
			this.refreshItemsToSellWithDelay ();
			this.inventoryContainer.reload();
		}
	}

	public void sellSelectedItem(Item item, int numberOfItem = 1){
        Debug.Log("numberOfItem : " + numberOfItem);
		if (ShopService.canPlayerSellItem(item)) {
			SoundHelper.Instance.play ("coins");
			// Counts above 1 go through the multiple-item sale; nothing happens when ShopService
			// refuses the sale.
			if (numberOfItem > 1) {
				ShopService.sellMultipleItem (item, numberOfItem);
			} else {
				ShopService.sellItem (item);
			}
			this.inventoryContainer.reload();

			int dialoguesNbr = Random.Range(1, 7);
			witchText.key = "SHOP_TEXT_SELL_" + dialoguesNbr;
			witchText.reloadText ();
		}
	}

	public void confirmBeforeSellingItem(Item item, int numberOfItem = 1){
		this.itemSelected = item;
		// Items with canSell false only open the confirmation modal. Sellable stacks open the
		// quantity modal unless it is already open, and single items are sold at once.
		if (!item.canSell) {
			sellConfirmation.gameObject.SetActive (true);
		} else {
			if (numberOfItem > 1) {
				if (!sellMultipleItemModal.activeInHierarchy) {
					sellMultipleItemModal.GetComponent<SellMultipleItemModal> ().LoadModal (item, numberOfItem);
				}
			} else {
				this.sellSelectedItem (item);
			}
		}
	}

	public void changeWitchText(string action){
		switch (action){
		case "BUY":
			break;
		}
	}

	public void displayInformation(string information, float delay){
		// Delegates to the InfoContainer, passing the message with the given delay.
		this.infoContainer.GetComponent<InfoContainer> ().showInfoDuring (information, delay);
	}
}
