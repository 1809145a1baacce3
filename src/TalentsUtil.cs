/*
 * Talent rules: each method reads a fighter's TalentLevel list, skips entries at level 0, looks up
 * the Talent definition via GameModel.Instance.getTalentWithId, and filters by spell, skill,
 * effect or special-bonus string. Some methods add up level-scaled values over every matching
 * talent. Others return from the first match in list order, so list order decides the result when
 * several talents match. Each method has its own default when nothing matches: 0, 1, 100, -1 or
 * false. Callers must use the default of the method they call.
 */
using System.Collections.Generic;
using UnityEngine;

public class TalentsUtil
{
    public TalentsUtil()
    {
    }

    /// <summary>
    /// Sums the named field over all active talents tied to spellId, each scaled by its level, and
    /// truncates toward zero at the end. Example: spellDmg 1.5 at level 2 plus 2.0 at level 1 gives
    /// 3 + 2 = 5.
    /// </summary>
    public static int getBonusInTalentForSpell(string bonus, List<TalentLevel> talentList, int spellId)
    {
        float total = 0f;
        foreach (TalentLevel talentLevel in talentList)
        {
            if (talentLevel.level == 0)
            {
                continue;
            }
            Talent talentWithId = GameModel.Instance.getTalentWithId(talentLevel.talentId);
            if (talentWithId.spellId != spellId)
            {
                continue;
            }
            bool managed = false;
            float talentBonus = 0f;
            // The checks are independent ifs rather than else-ifs, but each compares bonus to a
            // different literal, so at most one adds per talent.
            if (bonus.Equals("spellDmg"))
            {
                managed = true;
                talentBonus += talentWithId.spellDmg;
            }
            if (bonus.Equals("spellLifeCost"))
            {
                managed = true;
                talentBonus += talentWithId.spellLifeCost;
            }
            if (bonus.Equals("spellManaCost"))
            {
                managed = true;
                talentBonus += talentWithId.spellManaCost;
            }
            if (bonus.Equals("spellStaminaCost"))
            {
                managed = true;
                talentBonus += talentWithId.spellStaminaCost;
            }
            if (bonus.Equals("manaBurst"))
            {
                managed = true;
                talentBonus += talentWithId.manaBurst;
            }
            if (bonus.Equals("staminaBurst"))
            {
                managed = true;
                talentBonus += talentWithId.staminaBurst;
            }
            if (bonus.Equals("spellPourcentEffect"))
            {
                managed = true;
                talentBonus += talentWithId.spellEffectPourcent;
            }
            if (bonus.Equals("effectOnCastPourcentChance"))
            {
                managed = true;
                talentBonus += talentWithId.effectOnCastPourcentChance;
            }
            if (bonus.Equals("spellEffectLevel"))
            {
                managed = true;
                talentBonus += talentWithId.spellEffectLevel;
            }
            if (bonus.Equals("spellBounce"))
            {
                managed = true;
                talentBonus += talentWithId.spellBounce;
            }
            if (bonus.Equals("spellCritChanceBonus"))
            {
                managed = true;
                talentBonus += talentWithId.spellCritChanceBonus;
            }
            if (bonus.Equals("spellCritChanceMultiplicator"))
            {
                managed = true;
                talentBonus += talentWithId.spellCritChanceMultiplicator;
            }
            if (bonus.Equals("spellHealPourcent"))
            {
                managed = true;
                talentBonus += talentWithId.spellHealPourcent;
            }
            // An unrecognised bonus logs once per matching talent and adds 0, so the total still
            // returns, only without that talent's share.
            if (!managed)
            {
                Debug.LogError(string.Concat("ERROR: bonus ", bonus, " isn't managed in getBonusInTalentForSpell"));
            }
            total += talentBonus * talentLevel.level;
        }
        // The cast truncates fractional totals, so 4.9 becomes 4 and -0.5 becomes 0.
        return (int)total;
    }

    public static int getEffectLevelBonus(List<TalentLevel> talentList, int effectId)
    {
        foreach (TalentLevel talentLevel in talentList)
        {
            if (talentLevel.level == 0)
            {
                continue;
            }
            Talent talentWithId = GameModel.Instance.getTalentWithId(talentLevel.talentId);
            // The first check excludes effect ids of zero or less, so an effectId of 0 can never
            // match.
            if (talentWithId.effectIdIncreasedOnAllSpell <= 0 || talentWithId.effectIdIncreasedOnAllSpell != effectId)
            {
                continue;
            }
            // Returns only the first matching talent's level-scaled increase. Later talents
            // boosting the same effect are not added.
            return talentWithId.increaseEffectLevelOnAllSpells * talentLevel.level;
        }
        return 0;
    }

    public static int getAddEffectOnSpell(List<TalentLevel> talentList, int spellId)
    {
        foreach (TalentLevel talentLevel in talentList)
        {
            if (talentLevel.level == 0)
            {
                continue;
            }
            Talent talentWithId = GameModel.Instance.getTalentWithId(talentLevel.talentId);
            // A spellNewEffect of 0 means no added effect, and that talent is skipped.
            if (talentWithId.spellId != spellId || talentWithId.spellNewEffect == 0)
            {
                continue;
            }
            return talentWithId.spellNewEffect;
        }
        return 0;
    }

    public static int getEffectOnCastForSpell(ObjectWithCaract fighter, int spellId)
    {
        foreach (TalentLevel talentLevel in fighter.talentLevelList)
        {
            if (talentLevel.level == 0)
            {
                continue;
            }
            Talent talentWithId = GameModel.Instance.getTalentWithId(talentLevel.talentId);
            // Talents with no effectOnCast are skipped. This filter matches the one in the next
            // two methods, so all three read the same talent.
            if (talentWithId.spellId != spellId || talentWithId.effectOnCast == 0)
            {
                continue;
            }
            return talentWithId.effectOnCast;
        }
        return 0;
    }

    public static int getEffectLevelOnCastForSpell(ObjectWithCaract fighter, int spellId)
    {
        foreach (TalentLevel talentLevel in fighter.talentLevelList)
        {
            if (talentLevel.level == 0)
            {
                continue;
            }
            Talent talentWithId = GameModel.Instance.getTalentWithId(talentLevel.talentId);
            if (talentWithId.spellId != spellId || talentWithId.effectOnCast == 0)
            {
                continue;
            }
            // The level for the on-cast effect reuses spellEffectLevel scaled by level. A talent
            // with spellEffectLevel 0 yields 0 here.
            return talentWithId.spellEffectLevel * talentLevel.level;
        }
        return 0;
    }

    public static int getEffectOnCastPourcentChanceForSpell(ObjectWithCaract fighter, int spellId)
    {
        foreach (TalentLevel talentLevel in fighter.talentLevelList)
        {
            if (talentLevel.level == 0)
            {
                continue;
            }
            Talent talentWithId = GameModel.Instance.getTalentWithId(talentLevel.talentId);
            if (talentWithId.spellId != spellId || talentWithId.effectOnCast == 0)
            {
                continue;
            }
            return talentWithId.effectOnCastPourcentChance * talentLevel.level;
        }
        // With no on-cast talent the chance defaults to 100, not 0.
        return 100;
    }

    public static int getManaRegenWhenCastSpell(List<TalentLevel> talentList, int spellId)
    {
        int total = 0;
        foreach (TalentLevel talentLevel in talentList)
        {
            if (talentLevel.level == 0)
            {
                continue;
            }
            Talent talentWithId = GameModel.Instance.getTalentWithId(talentLevel.talentId);
            if (talentWithId.spellId != spellId || talentWithId.healManaOnCast == 0f)
            {
                continue;
            }
            // Each talent's regen is truncated before summing. Two talents of 1.5 at level 1 give
            // 1 + 1 = 2, not 3.
            total += (int)(talentWithId.healManaOnCast * talentLevel.level);
        }
        return total;
    }

    public static int getNewSpellTarget(ObjectWithCaract fighter, int spellId)
    {
        foreach (TalentLevel talentLevel in fighter.talentLevelList)
        {
            if (talentLevel.level == 0)
            {
                continue;
            }
            Talent talentWithId = GameModel.Instance.getTalentWithId(talentLevel.talentId);
            // -1 marks no target override. It is also the value returned when nothing matches.
            if (talentWithId.spellId != spellId || talentWithId.newSpellTargetType == -1)
            {
                continue;
            }
            return talentWithId.newSpellTargetType;
        }
        return -1;
    }

    /// <summary>
    /// Same level-scaled sum as the spell version, filtered by skillId. An unrecognised bonus name
    /// adds 0 with no log, so a misspelt key silently returns 0.
    /// </summary>
    public static int getBonusInTalentForSkill(string bonus, List<TalentLevel> talentList, int skillId)
    {
        float total = 0f;
        foreach (TalentLevel talentLevel in talentList)
        {
            if (talentLevel.level == 0)
            {
                continue;
            }
            Talent talentWithId = GameModel.Instance.getTalentWithId(talentLevel.talentId);
            if (talentWithId.skillId != skillId)
            {
                continue;
            }
            float talentBonus = 0f;
            if (bonus.Equals("skillLife"))
            {
                talentBonus = talentBonus + talentWithId.skillLife;
            }
            if (bonus.Equals("skillMana"))
            {
                talentBonus = talentBonus + talentWithId.skillMana;
            }
            if (bonus.Equals("skillStamina"))
            {
                talentBonus = talentBonus + talentWithId.skillStamina;
            }
            if (bonus.Equals("skillMinMonster"))
            {
                talentBonus = talentBonus + talentWithId.skillMinMonster;
            }
            if (bonus.Equals("skillMaxMonster"))
            {
                talentBonus = talentBonus + talentWithId.skillMaxMonster;
            }
            total += talentBonus * talentLevel.level;
        }
        return (int)total;
    }

    public static int getEffectOnUsingSkill(List<TalentLevel> talentList, int skillId)
    {
        foreach (TalentLevel talentLevel in talentList)
        {
            if (talentLevel.level == 0)
            {
                continue;
            }
            Talent talentWithId = GameModel.Instance.getTalentWithId(talentLevel.talentId);
            // The same condition is used by getEffectLevelOnUsingSkill, so both methods pick the
            // same talent.
            if (talentWithId.skillId != skillId || talentWithId.skillEffectBonusOnLaunch == 0)
            {
                continue;
            }
            return talentWithId.skillEffectBonusOnLaunch;
        }
        return 0;
    }

    public static int getEffectLevelOnUsingSkill(List<TalentLevel> talentList, int skillId)
    {
        foreach (TalentLevel talentLevel in talentList)
        {
            if (talentLevel.level == 0)
            {
                continue;
            }
            Talent talentWithId = GameModel.Instance.getTalentWithId(talentLevel.talentId);
            if (talentWithId.skillId != skillId || talentWithId.skillEffectBonusOnLaunch == 0)
            {
                continue;
            }
            // A matching talent with no level set gives level 1 regardless of talent level. The
            // no-match default below is also 1, so callers can use the result directly as an
            // effect level.
            if (talentWithId.skillEffectLevelOnLaunch == 0)
            {
                return 1;
            }
            return talentWithId.skillEffectLevelOnLaunch * talentLevel.level;
        }
        return 1;
    }

    public static bool hasUnlockSkill(List<TalentLevel> talentList, int skillId)
    {
        foreach (TalentLevel talentLevel in talentList)
        {
            if (talentLevel.level == 0)
            {
                continue;
            }
            Talent talentWithId = GameModel.Instance.getTalentWithId(talentLevel.talentId);
            // A talent tied to the skill counts only if skillUnlock is set. The level must be
            // above 0, since level-0 entries are skipped above.
            if (talentWithId.skillId != skillId || !talentWithId.skillUnlock)
            {
                continue;
            }
            return true;
        }
        return false;
    }

    public static bool doesWarriorHasSpecialTalent(ObjectWithCaract warrior, string specialTalent)
    {
        return TalentsUtil.doesTalentListHasSpecialTalent(warrior.talentLevelList, specialTalent);
    }

    public static bool doesTalentListHasSpecialTalent(List<TalentLevel> talentLevelList, string specialTalent)
    {
        foreach (TalentLevel talentLevel in talentLevelList)
        {
            if (talentLevel.level == 0)
            {
                continue;
            }
            Talent talentWithId = GameModel.Instance.getTalentWithId(talentLevel.talentId);
            // Comparing from specialTalent means a talent with a null specialBonus just fails to
            // match. A null specialTalent throws instead.
            if (!specialTalent.Equals(talentWithId.specialBonus))
            {
                continue;
            }
            return true;
        }
        return false;
    }

    public static int getPourcentOfSpecialTalent(ObjectWithCaract warrior, string specialTalent)
    {
        foreach (TalentLevel talentLevel in warrior.talentLevelList)
        {
            if (talentLevel.level == 0)
            {
                continue;
            }
            Talent talentWithId = GameModel.Instance.getTalentWithId(talentLevel.talentId);
            if (!specialTalent.Equals(talentWithId.specialBonus))
            {
                continue;
            }
            // A chance of 0 on a matching talent means it always applies, so 100 is returned
            // whatever the level.
            if (talentWithId.specialBonusChance == 0)
            {
                return 100;
            }
            return talentWithId.specialBonusChance * talentLevel.level;
        }
        return 0;
    }

    /// <summary>
    /// Walks the warriors in list order and returns the first match. The same 0-means-100 rule
    /// applies, and chances from other warriors are not added.
    /// </summary>
    public static int getPourcentOfSpecialTalentInTeam(List<Warrior> warriorList, string specialTalent)
    {
        foreach (Warrior warrior in warriorList)
        {
            foreach (TalentLevel talentLevel in warrior.talentLevelList)
            {
                if (talentLevel.level == 0)
                {
                    continue;
                }
                Talent talentWithId = GameModel.Instance.getTalentWithId(talentLevel.talentId);
                if (!specialTalent.Equals(talentWithId.specialBonus))
                {
                    continue;
                }
                if (talentWithId.specialBonusChance == 0)
                {
                    return 100;
                }
                return talentWithId.specialBonusChance * talentLevel.level;
            }
        }
        return 0;
    }

    public static int getBonusValueOfSpecialTalent(ObjectWithCaract warrior, string specialTalent)
    {
        foreach (TalentLevel talentLevel in warrior.talentLevelList)
        {
            if (talentLevel.level == 0)
            {
                continue;
            }
            Talent talentWithId = GameModel.Instance.getTalentWithId(talentLevel.talentId);
            if (!specialTalent.Equals(talentWithId.specialBonus))
            {
                continue;
            }
            return talentWithId.specialBonusValue * talentLevel.level;
        }
        return 0;
    }

    /// <summary>
    /// Unlike the percentage version, this adds every matching talent across all warriors. Example:
    /// two warriors each with value 5 at level 2 give 20.
    /// </summary>
    public static int getBonusValueOfSpecialTalentInTeam(List<Warrior> warriorList, string specialBonus)
    {
        int total = 0;
        foreach (Warrior warrior in warriorList)
        {
            foreach (TalentLevel talentLevel in warrior.talentLevelList)
            {
                if (talentLevel.level == 0)
                {
                    continue;
                }
                Talent talentWithId = GameModel.Instance.getTalentWithId(talentLevel.talentId);
                if (!specialBonus.Equals(talentWithId.specialBonus))
                {
                    continue;
                }
                total = total + talentWithId.specialBonusValue * talentLevel.level;
            }
        }
        return total;
    }

    public static bool doesWarriorHasAutoCritOnTarget(ObjectWithCaract fighter, Fighter target, int spellId)
    {
        foreach (TalentLevel talentLevel in fighter.talentLevelList)
        {
            if (talentLevel.level == 0)
            {
                continue;
            }
            Talent talentWithId = GameModel.Instance.getTalentWithId(talentLevel.talentId);
            // Because && binds tighter than ||, a talent spellId of -1 matches any spell. The
            // target must also currently have autoCritOnEffectId active.
            if (talentWithId.autoCritOnEffectId == 0 || spellId != talentWithId.spellId && talentWithId.spellId != -1 || !target.getEffectManager().hasEffect(talentWithId.autoCritOnEffectId))
            {
                continue;
            }
            return true;
        }
        return false;
    }

    public static bool doesWarriorRespectCondition(Warrior warrior, TalentCondition talentCondition)
    {
        // The weapon and left-hand item are looked up before the switch because several conditions
        // share them.
        Item currentWeapon = warrior.getCurrentWeapon();
        Item leftHandItem = null;
        ItemOnChar itemOnChar = warrior.GetItemAtPlace(Place.LEFT_HAND);
        if (itemOnChar != null)
        {
            leftHandItem = GameModel.Instance.getItem(itemOnChar.itemId);
        }
        switch (talentCondition)
        {
            case TalentCondition.HAS_A_BOW:
            {
                return warrior.hasEquippedABow();
            }
            case TalentCondition.HAS_A_TWO_HANDED_WEAPON:
            {
                if (currentWeapon == null)
                {
                    return false;
                }
                return currentWeapon.twoHandedWeapon;
            }
            case TalentCondition.HAS_A_SHIELD:
            {
                if (leftHandItem == null || leftHandItem.subCategory != SubCategory.shield)
                {
                    return false;
                }
                return true;
            }
            case TalentCondition.HAS_TWO_WEAPON:
            {
                if (currentWeapon == null || leftHandItem == null)
                {
                    return false;
                }
                // Two weapons means a main weapon plus a left-hand item whose own place is WEAPON.
                // A shield or mojo there does not count.
                return leftHandItem.place == Place.WEAPON;
            }
            case TalentCondition.HAS_A_SPEAR:
            {
                if (currentWeapon == null || currentWeapon.subCategory != SubCategory.spear)
                {
                    return false;
                }
                return true;
            }
            case TalentCondition.HAS_A_MOJO:
            {
                if (leftHandItem == null || leftHandItem.subCategory != SubCategory.mojo)
                {
                    return false;
                }
                return true;
            }
            case TalentCondition.NONE:
            {
                return true;
            }
        }
        // A condition with no case logs an error but returns true, so talents with unhandled
        // conditions still apply.
        Debug.LogError("talent condition not implemented : " + talentCondition);
        return true;
    }
}
