/// <summary>
/// A stack of one item in the inventory.
/// </summary>
public class ItemInventory
{
    public int itemId;
    public int number;

    public ItemInventory()
    {
    }

    public ItemInventory(int itemId, int number)
    {
        this.itemId = itemId;
        this.number = number;
    }
}
