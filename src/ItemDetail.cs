/*
 * Fills the tooltip from one item each time loadForItem runs. The stat lines come from reflection
 * over ObjectWithCaract's public properties. The price shows only in the shop. clean empties every
 * field and drops the item.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tooltip of an item: name (blue when enchanted), image, level, the stats it gives and, in the shop, the
/// price to buy or the sell price.
/// </summary>
public class ItemDetail : MonoBehaviour {

    public Text itemName;
    public Image itemImage;
    public Text levelText;
    public Text statsText;
    public Text priceText;
    public Item item;

    public void loadForItem(Item item, ItemInScene where, ItemObject source) {
        this.item = item;
        itemName.text = Strings.Get(item.name);
        // The colour theme is set only when the name text has a TextWithColorTheme component.
        if (itemName.GetComponent<TextWithColorTheme>() != null) {
            itemName.GetComponent<TextWithColorTheme>().themeColor = item.isEnchanted ? TextThemeColor.BLUE_TEXT : TextThemeColor.DARK_YELLOW_TEXT;
        }
        itemImage.sprite = SpriteCacheGetter.GetSpriteCache().GetSprite(item.getSpriteName());
        levelText.text = Strings.Get("LEVEL") + " " + item.lvl_req;
        string stats = "";
        foreach (PropertyInfo property in typeof(ObjectWithCaract).GetProperties()) {
            // Only int properties with a non-zero value are listed, by their property name rather
            // than a localised string; a value of 5 gives "name +5".
            if (property.PropertyType == typeof(int) && (int)property.GetValue(item) != 0) {
                stats += property.Name + " +" + property.GetValue(item) + "\n";
            }
        }
        statsText.text = stats.TrimEnd('\n');
        priceText.gameObject.SetActive(where == ItemInScene.SHOP_BUY || where == ItemInScene.SHOP_SELL);
        // The text is set even when hidden. Buying shows the full price; anything else shows the
        // sell price, half by integer division, so 25 gives 12.
        priceText.text = "" + (where == ItemInScene.SHOP_BUY ? item.price : item.getSellPrice());
    }

    public void clean() {
        item = null;
        itemName.text = "";
        itemImage.sprite = null;
        levelText.text = "";
        statsText.text = "";
        priceText.text = "";
    }
}
