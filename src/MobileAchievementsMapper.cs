/*
 * Translates a game statistic name into achievement identifiers for Android and iOS, plus helpers
 * that say how each achievement is reported. Each lookup is a chain of independent comparisons
 * rather than else-if, so one statistic can collect several identifiers in one list. On Android,
 * isIncremental tells the caller how to report a statistic's identifiers. On iOS, the returned
 * identifiers carry a "DR_" prefix and are the keys getMaxNumberForAchievement accepts, so the two
 * iOS methods are used one after the other. No state is kept between calls.
 */
using UnityEngine;
using System.Collections.Generic;
using utils;

public class MobileAchievementsMapper
{
    #region Android achievements conversion
    /// <summary>
    /// Returns every Android identifier tied to gameStat, and a tiered statistic adds one entry per
    /// tier. gameStat must not be null, since Equals is called on it directly.
    /// </summary>
    public static List<string> getAndroidAchievementIdForGameStat(string gameStat)
    {
        List<string> res = new List<string>();

        if (gameStat.Equals("DUNGEON_FINISHED"))
        {
            res.Add("CgkI6p6mn-IHEAIQAQ");
            res.Add("CgkI6p6mn-IHEAIQAw");
            res.Add("CgkI6p6mn-IHEAIQBQ");
        }
        if (gameStat.Equals("SCOUT_EXPERT"))
        {
            res.Add("CgkI6p6mn-IHEAIQDA");//50
        }
        if (gameStat.Equals("CRAFT"))
        {
            res.Add("CgkI6p6mn-IHEAIQCQ");
            res.Add("CgkI6p6mn-IHEAIQCg");
            res.Add("CgkI6p6mn-IHEAIQCw");
        }
        if (gameStat.Equals("CRAFT_POTION"))
        {
            res.Add("CgkI6p6mn-IHEAIQDQ");
        }
        if (gameStat.Equals("SECONDARY_EVENT_INSPECTED"))
        {
            res.Add("CgkI6p6mn-IHEAIQBg");
            res.Add("CgkI6p6mn-IHEAIQBw");
            res.Add("CgkI6p6mn-IHEAIQCA");
        }
        if (gameStat.Equals("TRAP_DETECTION"))
        {
            res.Add("CgkI6p6mn-IHEAIQDw");//25
        }
        if (gameStat.Equals("FINISH_A_FULL_MANOR"))
        {
        }
        if (gameStat.Equals("HEROES_UNLOCKED"))
        {
            res.Add("CgkI6p6mn-IHEAIQEQ");//10
        }
        if (gameStat.Equals("HEROES_LEVEL_10"))
        {
            res.Add("CgkI6p6mn-IHEAIQEw");
        }
        if (gameStat.Equals("CURRENT_QUEST"))
        {
            res.Add("CgkI6p6mn-IHEAIQFA");//69
        }
        if (gameStat.Equals("WIN_ARENA_MATCH"))
        {
            res.Add("CgkI6p6mn-IHEAIQFw");//20
        }
        if (gameStat.Equals("GAMBLING"))
        {
            res.Add("CgkI6p6mn-IHEAIQFQ");//30
        }
        if (gameStat.Equals("GOLD"))
        {
            res.Add("CgkI6p6mn-IHEAIQFg");//10000
        }
        if (gameStat.Equals("LEAGUE"))
        {
            res.Add("CgkI6p6mn-IHEAIQGA");//1
        }
        if (gameStat.Equals("HEROIC_QUEST"))
        {
            res.Add("CgkI6p6mn-IHEAIQGQ");
        }
        if (gameStat.Equals("BEAT_MELINDA"))
        {
            res.Add("CgkI6p6mn-IHEAIQGg");
        }
        if (gameStat.Equals("BUILD_VAMPIRIC_DAGGER"))
        {
            res.Add("CgkI6p6mn-IHEAIQGw");
        }

        // No block added anything, as for a name not listed here; the message is logged and the
        // empty list is still returned.
        if (res.Count == 0)
        {
            DebugUtils.displayMessage("Game stats not managed ",gameStat);
        }
        return res;
    }

    /// <summary>
    /// Returns false only for BEAT_MELINDA and BUILD_VAMPIRIC_DAGGER; any other value, including
    /// names the Android mapping does not know, counts as incremental.
    /// </summary>
    public static bool isIncremental(string gameStat)
    {
        if (gameStat.Equals("BEAT_MELINDA"))
        {
            return false;
        }
        if (gameStat.Equals("BUILD_VAMPIRIC_DAGGER"))
        {
            return false;
        }
        return true;
    }
    #endregion

    #region iOS achievemnts conversion
    /// <summary>
    /// Tier identifiers come first and "DR_" plus gameStat is always appended last, so the list is
    /// never empty. For example "CRAFT" yields DR_CRAFT_2, DR_CRAFT_3, DR_CRAFT, and an unknown
    /// name yields only its prefixed form.
    /// </summary>
    public static List<string> getiOSAchievementIdForGameStat(string gameStat)
    {
        List<string> res = new List<string>();

        if (gameStat.Equals("DUNGEON_FINISHED"))
        {
            res.Add("DR_DUNGEON_FINISHED_2");
            res.Add("DR_DUNGEON_FINISHED_3");
        }
 
        if (gameStat.Equals("SECONDARY_EVENT_INSPECTED"))
        {
            res.Add("DR_SECONDARY_EVENT_INSPECTED_2");
            res.Add("DR_SECONDARY_EVENT_INSPECTED_3");
        }
        if (gameStat.Equals("CRAFT"))
        {
            res.Add("DR_CRAFT_2");
            res.Add("DR_CRAFT_3");
        }
        // SECONDARY_EVENT_INSPECTED matches this block and the earlier one, so it ends with six
        // entries: two DR_ tiers, three INSPECT ones, then DR_SECONDARY_EVENT_INSPECTED.
        if (gameStat.Equals("SECONDARY_EVENT_INSPECTED"))
        {
            res.Add("INSPECT_10");
            res.Add("INSPECT_25");
            res.Add("INSPECT_100");
        }
      
        res.Add("DR_" + gameStat);
        return res;
    }

    /// <summary>
    /// Expects an identifier already carrying the "DR_" prefix, as built by
    /// getiOSAchievementIdForGameStat; passing "CRAFT" falls through to 1 while "DR_CRAFT" returns
    /// 5.
    /// </summary>
    public static int getMaxNumberForAchievement(string gameStat)
    {
        if (gameStat.Equals("DR_DUNGEON_FINISHED"))
        {
            return 10;
        }
        if (gameStat.Equals("DR_DUNGEON_FINISHED_2"))
        {
            return 25;
        }
        if (gameStat.Equals("DR_DUNGEON_FINISHED_3"))
        {
            return 100;
        }
        if (gameStat.Equals("DR_SCOUT_EXPERT"))
        {
            return 50;
        }
        if (gameStat.Equals("DR_SECONDARY_EVENT_INSPECTED"))
        {
            return 10;
        }
        if (gameStat.Equals("DR_SECONDARY_EVENT_INSPECTED_2"))
        {
            return 25;
        }
        if (gameStat.Equals("DR_SECONDARY_EVENT_INSPECTED_3"))
        {
            return 100;
        }
        if (gameStat.Equals("DR_CRAFT"))
        {
            return 5;
        }
        if (gameStat.Equals("DR_CRAFT_2"))
        {
            return 20;
        }
        if (gameStat.Equals("DR_CRAFT_3"))
        {
            return 100;
        }
        if (gameStat.Equals("DR_BAIT_SKILL_USED"))
        {
            return 25;
        }
        if (gameStat.Equals("DR_TRAP_DETECTION"))
        {
            return 25;
        }
        if (gameStat.Equals("DR_HEROES_UNLOCKED"))
        {
            return 10;
        }
        if (gameStat.Equals("DR_HEROES_LEVEL_10"))
        {
            return 10;
        }
        if (gameStat.Equals("DR_CURRENT_QUEST"))
        {
            return 69;
        }
        if (gameStat.Equals("DR_WIN_ARENA_MATCH"))
        {
            return 20;
        }
        if (gameStat.Equals("DR_GAMBLING"))
        {
            return 30;
        }
        if (gameStat.Equals("DR_GOLD"))
        {
            return 10000;
        }
        if (gameStat.Equals("DR_HEROIC_QUEST"))
        {
            return 58;
        }
        // Fallback for every identifier not listed, including the INSPECT ones and names such as
        // DR_LEAGUE.
        return 1;
    }
}
#endregion
