using System.Collections.Generic;

/// <summary>
/// Console trophies: one per game stat, named "DR_" + stat; the trophy id is the position in the list.
/// </summary>
public class AchievementsMapper
{
    private static readonly List<string> PS4_TROPHIES = new List<string> {
        "DR_DUNGEON_FINISHED", "DR_SCOUT_EXPERT", "DR_CRAFT", "DR_CRAFT_POTION", "DR_SECONDARY_EVENT_INSPECTED",
        "DR_TRAP_DETECTION", "DR_FINISH_A_FULL_MANOR", "DR_HEROES_UNLOCKED", "DR_HEROES_LEVEL_10", "DR_CURRENT_QUEST",
        "DR_WIN_ARENA_MATCH", "DR_GAMBLING", "DR_GOLD", "DR_LEAGUE", "DR_HEROIC_QUEST", "DR_BEAT_MELINDA",
        "DR_BUILD_VAMPIRIC_DAGGER"
    };

    public static int getMaxNumberForAchievement(string achievement)
    {
        return MobileAchievementsMapper.getMaxNumberForAchievement(achievement);
    }

    public static List<string> GetPS4TrophiesList()
    {
        return PS4_TROPHIES;
    }
}
