/// <summary>
/// An item of the game data. type: 1 consumable (potion, beer), 2 equipment, 3 resource.
/// Its stat properties (inherited) are the equipment bonuses; life is also the heal of a potion.
/// </summary>
public class Item : ObjectWithCaract
{
    public int item_id;
    public string name;
    public int type;
    public Place place;
    public SubCategory subCategory;
    public int lvl_req = 1;
    public int price;
    public bool twoHandedWeapon;
    public bool isHeroic;
    public bool isEnchanted;
    public bool isPirate;
    public bool isSuperPotion;
    public bool applyDrunk;
    public bool ignoreLevel;
    public bool canSell = true;
    public bool availableInShop = true;
    public float expBonus;
    public int goldBonus;

    public bool isAvailableInShop()
    {
        return availableInShop;
    }

    public int getSellPrice()
    {
        return price / 2;
    }

    public string getSpriteName()
    {
        return "sprites/items/item_" + item_id;
    }
}
