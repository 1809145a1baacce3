/// <summary>
/// Repairs of old or damaged saves, run at start-up.
/// </summary>
public class DataCorrector
{
    public static void checkMaximumBuildingLevel()
    {
        BuilderInformations builder = PlayerModel.Instance.builderInformations;
        // The level is clamped to the range 1 to MAX. Example: 7 becomes 5 and 0 becomes 1, while
        // 3 stays 3 and is not saved again.
        int level = System.Math.Max(1, System.Math.Min(builder.buildingLevel, BuilderInformations.getMaxBuildingLevel()));
        if (level != builder.buildingLevel)
        {
            builder.buildingLevel = level;
            builder.Save();
        }
    }

    // the help read moved from the player to the settings
    public static void migrateReadHelp()
    {
        Player player = PlayerModel.Instance.player;
        Settings settings = PlayerModel.Instance.settings;
        // The settings list is created even when there is nothing to migrate, so later code can
        // use it.
        if (settings.helpReadList == null)
        {
            settings.helpReadList = new System.Collections.Generic.List<string>();
        }
        // A null player list means the help was already migrated, because the end of this method
        // sets it to null.
        if (player.helpReadList == null)
        {
            return;
        }
        foreach (string help in player.helpReadList)
        {
            // The Contains check keeps the list free of duplicate entries.
            if (!settings.helpReadList.Contains(help))
            {
                settings.helpReadList.Add(help);
            }
        }
        player.helpReadList = null;
        settings.Save();
        player.Save();
    }

    // drops unknown items and empty stacks
    public static void CheckValidityOfInventory()
    {
        Inventory inventory = PlayerModel.Instance.inventory;
        // RemoveAll returns how many stacks it dropped, such as a stack of 0 or an id unknown to
        // GameModel, and the inventory is saved only when that count is above zero.
        if (inventory.itemList.RemoveAll(i => i == null || i.number <= 0 || GameModel.Instance.getItem(i.itemId) == null) > 0)
        {
            inventory.Save();
        }
    }
}
