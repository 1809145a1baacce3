/*
 * Works like the gold gambling button but pays with units of item 1058 from the inventory. Prices
 * come from the blueprint table, and GamblingUtils.bet is called with true so that it uses the
 * blueprint rate list.
 */
using UnityEngine;
using System.Linq;
using UnityEngine.UI;

public class GamblingButtonBlueprint : CustomButton {

	public Text priceText;

	private int category;
	private int price;
	private int theme = 1;

	// Update is called once per frame
	public void LateUpdate () {
		base.LateUpdate ();
		// Enabled only while the inventory holds at least the price in item 1058, checked every
		// frame.
		this.GetComponent<Button> ().interactable = InventoryService.GetNumberOfItem(1058) >= this.price;
	}

	public void LoadButtonForPrice(int category, int theme){
		this.category = category;
		this.theme = theme;
		this.price = GamblingUtils.getPriceBlueprintForCategoryAndTheme (category, theme);
		Debug.Log ("blueprint price : " + price + " for cat : " + category + " and theme " + theme);
		priceText.text = price.ToString ();
		this.GetComponent<Button> ().interactable = InventoryService.GetNumberOfItem(1058) >= this.price;
	}

	public void betBlueprint(){
		if (InventoryService.GetNumberOfItem(1058) < this.price) {
			return;
		}

		Debug.Log ("bet blueprint " + price + " to get cat = " + category);
		int lootItemId = GamblingUtils.bet (this.category, this.theme, true);
		InventoryService.RemoveNumberOfItem (1058, this.price);
		// The bottom bar is reloaded right after the removal, so its count matches the new
		// inventory total.
		PlayerModel.Instance.menusInstance.bottomBar.loadBlueprints ();

		//On ajoute l'item dans l'inventaire
		InventoryService.AddItem(lootItemId);
		Item item = GameModel.Instance.getItem(lootItemId);
		Debug.Log ("item from blueprint gambling : " + item.name);
		// The result modal is filled and refreshed before it is activated, so it opens already
		// showing the won item.
		PlayerModel.Instance.shopMain.gamblingResultModal.item = item;
		PlayerModel.Instance.shopMain.gamblingResultModal.refreshItem ();
		PlayerModel.Instance.shopMain.gamblingResultModal.gameObject.SetActive (true);
	}
}
