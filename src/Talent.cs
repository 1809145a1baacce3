using System.Collections.Generic;

/// <summary>
/// A talent of the talent tree. Its stat properties (inherited) are bonuses per talent level;
/// the other fields are bonuses on a spell (spellId) or a skill (skillId), per talent level.
/// </summary>
public class Talent : ObjectWithCaract
{
    public int id;
    public string name;
    public int classeId;
    public int nbLevel = 1;
    public List<int> talentRequiredList = new List<int>();
    public TalentCondition condition = TalentCondition.NONE;

    // spell bonuses (-1 = no spell; for autoCritOnEffectId -1 = every spell)
    public int spellId = -1;
    public float spellDmg;
    public float spellLifeCost;
    public float spellManaCost;
    public float spellStaminaCost;
    public float manaBurst;
    public float staminaBurst;
    public float spellEffectPourcent;
    public int effectOnCastPourcentChance;
    public int spellEffectLevel;
    public float spellBounce;
    public float spellCritChanceBonus;
    public float spellCritChanceMultiplicator;
    public float spellHealPourcent;
    public int spellNewEffect;
    public int effectOnCast;
    public float healManaOnCast;
    public int newSpellTargetType = -1;
    public int effectIdIncreasedOnAllSpell;
    public int increaseEffectLevelOnAllSpells;
    public int autoCritOnEffectId;

    // skill bonuses (-1 = no skill)
    public int skillId = -1;
    public bool skillUnlock;
    public float skillLife;
    public float skillMana;
    public float skillStamina;
    public float skillMinMonster;
    public float skillMaxMonster;
    public int skillEffectBonusOnLaunch;
    public int skillEffectLevelOnLaunch;

    // special bonuses used by the fight (e.g. "IMPROVE_LULLABY")
    public string specialBonus;
    public int specialBonusChance;
    public int specialBonusValue;

    public int addImmunity;
    public int effectOnKill;
    public int effectLevelOnKill;
    public float pourcentEffectOnKill;
    public int effectWhenFightWithEvent;
}
