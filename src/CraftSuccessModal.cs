/*
 * Shows the result of a craft in a modal: Start sets the localized title, the first Update fills
 * the item picture and name from craftItem, and pressing the A binding hides the modal. The
 * refreshed flag makes that fill run once; clearing it after setting a new craftItem makes the
 * next frame redraw.
 */
using UnityEngine;
using UnityEngine.UI;

public class CraftSuccessModal : MonoBehaviour
{

    public GameObject craftSuccessModalTitle;
    public GameObject craftItemImage;
    public GameObject craftItemName;
    public Item craftItem;
    
    public bool refreshed;

    // Use this for initialization
    void Start()
    {
        // Adds 1 to the z scale, leaving x and y as set in the scene.
        transform.localScale = transform.localScale + Vector3.forward;
        craftSuccessModalTitle.GetComponent<Text>().text = Strings.Get("CRAFT_SUCCESS_TITLE");
    }

    // Update is called once per frame
    void Update()
    {
        if (!refreshed)
        {
            refreshCraftItem();
        }
        if (PlayerBindings.Instance.bindings.A.WasPressed)
        {
            dismissModal();
        }
    }

    public void refreshCraftItem()
    {
        refreshed = true;
        if (craftItem != null)
        {
            craftItemImage.GetComponent<Image>().sprite = SpriteCacheGetter.GetSpriteCache().GetSprite(craftItem.getSpriteName());
            craftItemName.GetComponent<Text>().text = Strings.Get(craftItem.name);
            // Enchanted items get blue name text, all others dark yellow.
            if (!craftItem.isEnchanted)
            {
                craftItemName.GetComponent<TextWithColorTheme>().themeColor = TextThemeColor.DARK_YELLOW_TEXT;
            }
            else
            {
                craftItemName.GetComponent<TextWithColorTheme>().themeColor = TextThemeColor.BLUE_TEXT;
            }
        }
        else
        {
            Debug.Log("Error itemI and item not defined");
        }
    }

    public void dismissModal()
    {
        gameObject.SetActive(false);
    }

}
