/// <summary>
/// Crafting rules: a recipe needs its resources and the crafter's level.
/// </summary>
public class CraftService
{
    public static bool canCraft(Recipe recipe)
    {
        if (PlayerModel.Instance.workshop.getCrafterLevel(recipe.crafterId).level < recipe.levelRequired)
        {
            return false;
        }
        foreach (ItemInventory ingredient in recipe.ingredientList)
        {
            if (InventoryService.GetNumberOfItem(ingredient.itemId) < ingredient.number)
            {
                return false;
            }
        }
        return true;
    }

    // takes the resources, adds the result, gives the crafter its experience and saves;
    // returns the crafted item, null when the recipe can't be crafted
    public static Item craft(Recipe recipe)
    {
        if (!canCraft(recipe))
        {
            return null;
        }
        foreach (ItemInventory ingredient in recipe.ingredientList)
        {
            InventoryService.RemoveNumberOfItem(ingredient.itemId, ingredient.number);
        }
        InventoryService.AddNumberOfItem(recipe.craftResult.itemId, System.Math.Max(1, recipe.craftResult.number));
        PlayerModel.Instance.workshop.getCrafterLevel(recipe.crafterId).winExp(recipe.exp);
        PlayerModel.Instance.saveAll();
        return GameModel.Instance.getItem(recipe.craftResult.itemId);
    }
}
