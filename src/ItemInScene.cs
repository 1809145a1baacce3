/// <summary>
/// Where an item slot is shown, which decides what its action does.
/// </summary>
public enum ItemInScene
{
    EQUIP,
    UNEQUIP,
    SHOP_BUY,
    SHOP_SELL,
    POTIONS,
    DROP_INFO,
    CRAFT
}
