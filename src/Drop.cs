/// <summary>
/// Items won: an item id and a number; pourcent is the chance (0-100) that a monster drops it.
/// </summary>
public class Drop
{
    public int itemId;
    public int number = 1;
    public int pourcent = 100;

    public Drop()
    {
    }

    public Drop(int itemId, int number)
    {
        this.itemId = itemId;
        this.number = number;
    }
}
