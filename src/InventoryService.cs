/// <summary>
/// Changes to the player's inventory; each change is saved.
/// </summary>
public class InventoryService
{
    public static void AddItem(int itemId)
    {
        AddNumberOfItem(itemId, 1);
    }

    /// <summary>
    /// The number is added as given, so a new stack starts at that number. Every call saves the
    /// whole player model.
    /// </summary>
    public static void AddNumberOfItem(int itemId, int number)
    {
        Inventory inventory = PlayerModel.Instance.inventory;
        ItemInventory itemInventory = inventory.getItemInventory(itemId);
        if (itemInventory == null)
        {
            inventory.itemList.Add(new ItemInventory(itemId, number));
        }
        else
        {
            itemInventory.number += number;
        }
        PlayerModel.Instance.saveAll();
    }

    public static int GetNumberOfItem(int itemId)
    {
        ItemInventory itemInventory = PlayerModel.Instance.inventory.getItemInventory(itemId);
        // An item with no stack counts as 0.
        return itemInventory == null ? 0 : itemInventory.number;
    }

    // removes up to that number; an emptied stack leaves the inventory
    public static void RemoveNumberOfItem(int itemId, int number)
    {
        Inventory inventory = PlayerModel.Instance.inventory;
        ItemInventory itemInventory = inventory.getItemInventory(itemId);
        // An unknown id returns without saving.
        if (itemInventory == null)
        {
            return;
        }
        itemInventory.number -= number;
        // For example, a stack of 3 minus 5 reaches -2, and the stack is removed.
        if (itemInventory.number <= 0)
        {
            inventory.itemList.Remove(itemInventory);
        }
        PlayerModel.Instance.saveAll();
    }

    public static void RemoveItem(int itemId)
    {
        RemoveNumberOfItem(itemId, 1);
    }

    // the inventory of the demo builds: a few of every resource and potion
    public static void fakeInventory()
    {
        // Every stack is cleared first, equipment included. Then each consumable and resource of
        // the game data gets 10.
        PlayerModel.Instance.inventory.itemList.Clear();
        foreach (Item item in GameModel.Instance.getAllItems())
        {
            if (item.type == 1 || item.type == 3)
            {
                PlayerModel.Instance.inventory.itemList.Add(new ItemInventory(item.item_id, 10));
            }
        }
        PlayerModel.Instance.saveAll();
    }
}
