/// <summary>
/// Kinds of achievement; numbering starts at 1, so the default value zero matches no member.
/// </summary>
public enum AchievementType
{
    DUNGEON_FINISHED = 1,
    USE_SCOUT,
    CRAFT,
    END_DUNGEON_3_STARS,
    CRAFT_POTION
}
