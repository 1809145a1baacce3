/// <summary>
/// An item equipped on a hero at a place (itemId 0 = empty slot).
/// </summary>
public class ItemOnChar
{
    public int itemId;
    public Place place;

    public ItemOnChar()
    {
    }

    public ItemOnChar(int itemId, Place place)
    {
        this.itemId = itemId;
        this.place = place;
    }
}
