/// <summary>
/// Which menus the player's progress opens: the shop once quest 1 is done, the workshop once
/// quest 2 is done, the dungeon builder and arena once the first act (10 quests) is done.
/// </summary>
public class MenuService
{
    public static bool canAccessShop()
    {
        return PlayerService.getCurrentQuestId() >= 2;
    }

    public static bool canAccessWorkshop()
    {
        return PlayerService.getCurrentQuestId() >= 3;
    }

    public static bool canAccessMyDungeons()
    {
        return PlayerService.getCurrentQuestId() >= DRUtils.getNumberOfQuestPerTheme(1);
    }

    public static bool isButtonAccessible(MenuButtonType type)
    {
        switch (type)
        {
            case MenuButtonType.SHOP_BUTTON:
                return canAccessShop();
            case MenuButtonType.WORKSHOP_BUTTON:
                return canAccessWorkshop();
            case MenuButtonType.MY_DUNGEONS_BUTTON:
            case MenuButtonType.ARENA_BUTTON:
                return canAccessMyDungeons() && !DevUtils.IS_NETWORK_RESTRICTED;
            case MenuButtonType.INFINITE_DUNGEON_BUTTON:
                return DevUtils.isInfiniteDungeonEnabled && PlayerService.getCurrentQuestId() > DRUtils.getNumberOfQuestPerTheme(1);
        }
        return true;
    }
}
