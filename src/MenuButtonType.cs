/// Type of the button on the main menu
public enum MenuButtonType
{
    /// <summary>
    /// OTHER is 0, the default value; inserting members renumbers later ones.
    /// </summary>
    OTHER,

    CAMPAIGN_BUTTON,

    ARENA_BUTTON,

    SHOP_BUTTON,

    WORKSHOP_BUTTON,

    MY_DUNGEONS_BUTTON,

    TAVERN_BUTTON,

    INFINITE_DUNGEON_BUTTON,

    SETTINGS_BUTTON,

    SKIN_BUTTON
}
