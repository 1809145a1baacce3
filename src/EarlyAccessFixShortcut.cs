/*
 * Both repairs read the loaded player model: one sends three stats to the platform service, the
 * other adds the missing locked spells to qualifying team heroes and saves the team only when one
 * was added.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// Repairs of saves made by the early-access versions.
/// </summary>
public class EarlyAccessFixShortcut
{
    // pushes to the platform the stats the save has already earned
    public static void UpdateAchievements()
    {
        PlayerModel model = PlayerModel.Instance;
        // Team and bench are joined, so both hero counts include benched heroes.
        var heroes = model.team.warriorList.Concat(model.bench.warriorList).ToList();
        SetStat("HEROES_UNLOCKED", heroes.Count);
        SetStat("HEROES_LEVEL_10", heroes.Count(w => w.level >= 10));
        SetStat("CURRENT_QUEST", model.player.currentQuestNumber);
    }

    static void SetStat(string stat, int value)
    {
        // The callbacks only log the returned value or the error message.
        PlatformIntegrationManager.Instance.platformService.SetGameStat(stat, value, new SetGameStatCallback(
            v => Debug.Log("stat " + stat + " : " + v),
            msg => Debug.Log("Error : " + msg)));
    }

    // heroes of the first two classes past level 1 have all their spells
    public static void checkUnlockedSpells()
    {
        bool changed = false;
        foreach (Warrior warrior in PlayerModel.Instance.team.warriorList)
        {
            // A missing list is created so Contains and Add below work; this alone does not count
            // as a change.
            if (warrior.unlockedSpell == null)
            {
                warrior.unlockedSpell = new System.Collections.Generic.List<int>();
            }
            if ((warrior.classeId == 0 || warrior.classeId == 1) && warrior.level >= 2)
            {
                foreach (int spellId in warrior.getClasse().initialLockedSpellList)
                {
                    if (!warrior.unlockedSpell.Contains(spellId))
                    {
                        warrior.unlockedSpell.Add(spellId);
                        changed = true;
                    }
                }
            }
        }
        if (changed)
        {
            PlayerModel.Instance.team.Save();
        }
    }
}
