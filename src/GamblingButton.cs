/*
 * A shop button that trades gold for one gambling draw. LoadButtonForPrice fixes its category,
 * theme and price. LateUpdate keeps it enabled only while gold covers the price. bet rolls an
 * item, adds it to the inventory and shows it in the shop's result modal.
 */
using UnityEngine;
using System.Linq;
using UnityEngine.UI;

public class GamblingButton : CustomButton {

	public Text priceText;

	private int category;
	private int price;
	private int theme = 1;

	// Update is called once per frame
	public void LateUpdate () {
		base.LateUpdate ();
		// Re-checked every frame, so the button follows gold changes made after loading.
		this.GetComponent<Button> ().interactable = PlayerModel.Instance.player.gold >= this.price;
	}

	public void LoadButtonForPrice(int category, int theme){
		this.category = category;
		this.theme = theme;
		this.price = GamblingUtils.getPriceForCategoryAndTheme (category, theme);
		Debug.Log ("price : " + price + " for cat : " + category + " and theme " + theme);
		priceText.text = price.ToString ();
		this.GetComponent<Button> ().interactable = PlayerModel.Instance.player.gold >= this.price;
	}

	public void bet(){
		if (PlayerModel.Instance.player.gold < this.price) {
			return;
		}

		Debug.Log ("bet " + price + " to get cat = " + category);
		int lootItemId = GamblingUtils.bet (this.category, this.theme, false);
		// Gold is taken after the draw; the guard above keeps the balance at or above zero.
		PlayerModel.Instance.player.gold -= price;

		//On ajoute l'item dans l'inventaire
		InventoryService.AddItem(lootItemId);
		Item item = GameModel.Instance.getItem(lootItemId);
		Debug.Log ("item from gambling : " + item.name);
		PlayerModel.Instance.shopMain.gamblingResultModal.item = item;
		PlayerModel.Instance.shopMain.gamblingResultModal.refreshItem ();
		PlayerModel.Instance.shopMain.gamblingResultModal.gameObject.SetActive (true);
	}
}
