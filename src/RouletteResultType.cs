/// <summary>
/// Prize kinds of the roulette, in the order of the wheel's sectors.
/// </summary>
public enum RouletteResultType
{
    NOTHING,
    GOLD,
    BLUEPRINTS,
    RESOURCES,
    ITEM,
    PIRATE_ITEM,
    FIGHT,
    SKIN
}
