/// <summary>
/// Kind of loot a shop gamble can give.
/// </summary>
public enum GamblingType
{
    POTION_LEVEL_1,
    POTION_LEVEL_2,
    POTION_LEVEL_3,
    BEER,
    WEAPON,
    ARMOR,
    HEROIC_ITEM,
    SUPER_POTION,
    RESOURCE,
    ENCHANTED
}
