using System.Collections.Generic;

/// <summary>
/// The player's items, one stack per item id. Saved as inventory.json.
/// </summary>
public class Inventory : LocalDataObject
{
    public string STORAGE_FILE = "inventory.json";
    public List<ItemInventory> itemList = new List<ItemInventory>();

    public ItemInventory getItemInventory(int itemId)
    {
        return itemList.Find(i => i.itemId == itemId);
    }
}
