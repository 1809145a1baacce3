/// <summary>
/// Equipment slot of an item. The main weapon is held in the right hand: RIGHT_HAND and WEAPON are the same slot.
/// </summary>
public enum Place
{
    UNDEFINED = 0,
    WEAPON = 1,
    RIGHT_HAND = 1,
    LEFT_HAND = 2,
    HEAD = 3,
    BODY = 4,
    HANDS = 5,
    FEET = 6,
    NECK = 7,
    RING = 8
}
