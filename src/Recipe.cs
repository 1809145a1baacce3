using System.Collections.Generic;

/// <summary>
/// A crafting recipe: the resources it takes and the item it makes.
/// </summary>
public class Recipe
{
    public int id;
    public int crafterId;
    // crafter level needed
    public int levelRequired = 1;
    // crafter experience won
    public int exp;
    public ItemInventory craftResult;
    public List<ItemInventory> ingredientList = new List<ItemInventory>();
}
