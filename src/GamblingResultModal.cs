/*
 * Shows the item won by a gambling draw. Callers set item, call refreshItem and then activate the
 * object; dismissModal hides it again.
 */
using UnityEngine;
using UnityEngine.UI;
using InControl;

public class GamblingResultModal : InfoContainer {

	public GameObject title;
	public GameObject itemImage;
	public GameObject itemName;
	public Item item;
	public bool refreshed;

	// Use this for initialization
	void Start () {
		base.Start ();
		// Adds one to the z scale only; x and y are unchanged.
		this.transform.localScale = this.transform.localScale + (Vector3.forward);
		this.title.GetComponent<Text> ().text = Strings.Get ("GAMBLING_RESULT");
	}

	// Update is called once per frame
	void Update () {
		base.Update ();
	}

	public void refreshItem(){
		// The flag is set even when item is null, in which case the image and name keep their
		// previous content.
		refreshed = true;
		if (this.item != null) {

			this.itemImage.GetComponent<Image> ().sprite = SpriteCacheGetter.GetSpriteCache ().GetSprite (item.getSpriteName ());
			this.itemName.GetComponent<Text> ().text = Strings.Get (item.name);
			if (!item.isEnchanted) {
				this.itemName.GetComponent<TextWithColorTheme> ().themeColor = TextThemeColor.DARK_YELLOW_TEXT;
			} else {
				this.itemName.GetComponent<TextWithColorTheme> ().themeColor = TextThemeColor.BLUE_TEXT;
			}
		}
	}

	public void dismissModal(){
		this.gameObject.SetActive (false);
	}
}
