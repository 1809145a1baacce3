using System.Collections.Generic;

/// <summary>
/// A spell (data/spells.json; its index is its spellId). target is the target code, seen from the
/// launcher: 0 enemies on one line, 1 one enemy, 2 enemy front line (back line when empty), 3 one
/// reachable enemy, 4 every enemy slot, 5 one ally, 6 all allies, 7 allies of the front line,
/// 9 self, 10 one ally of all. damage and heal add to the launcher's damage (magicDamage when
/// magical); the effect lands with effectPourcent chance. A potion spell heals by the potion used.
/// </summary>
public class Spell
{
    public int spellId;
    public string name;
    public int target;
    public int damage;
    public int heal;
    public bool magical;
    public int lifeCost;
    public int manaCost;
    public int staminaCost;
    public int effectId;
    public int effectLevel = 1;
    public int effectPourcent = 100;
    public int bounce;
    public bool additionnalTarget;
    public bool channeling;
    public bool isFormSwitching;
    public bool passive;
    public bool potion;
    public bool cleanse;
    public int summonMonsterId;
    public int transformMonsterId;
    public int projectile = -1;

    public int getSpellTarget(ObjectWithCaract launcher)
    {
        int newTarget = launcher == null ? -1 : TalentsUtil.getNewSpellTarget(launcher, spellId);
        return newTarget != -1 ? newTarget : target;
    }

    public TargetType getTargetType()
    {
        switch (target)
        {
            case 1: case 3: case 5: case 9: case 10:
                return TargetType.SINGLE_TARGET;
        }
        return TargetType.MULTI_TARGET;
    }

    public bool isSingleTarget()
    {
        return getTargetType() == TargetType.SINGLE_TARGET;
    }

    public bool isBuffSpell()
    {
        return target >= 5;
    }

    public bool isHeal()
    {
        return heal > 0 || potion;
    }

    public DamageType getDamageType()
    {
        return magical ? DamageType.MAGICAL : DamageType.PHYSICAL;
    }

    public int getNumberOfBounce(ObjectWithCaract launcher)
    {
        return bounce + TalentsUtil.getBonusInTalentForSpell("spellBounce", launcher.talentLevelList, spellId);
    }

    public bool canBounce(ObjectWithCaract launcher)
    {
        return getNumberOfBounce(launcher) > 0;
    }

    public bool canHitAdditionnalTarget(ObjectWithCaract launcher)
    {
        return additionnalTarget;
    }

    public int getLifeCost(ObjectWithCaract launcher)
    {
        return System.Math.Max(0, lifeCost + TalentsUtil.getBonusInTalentForSpell("spellLifeCost", launcher.talentLevelList, spellId));
    }

    public int getManaCost(ObjectWithCaract launcher)
    {
        return System.Math.Max(0, manaCost + TalentsUtil.getBonusInTalentForSpell("spellManaCost", launcher.talentLevelList, spellId));
    }

    public int getStaminaCost(ObjectWithCaract launcher)
    {
        return System.Math.Max(0, staminaCost + TalentsUtil.getBonusInTalentForSpell("spellStaminaCost", launcher.talentLevelList, spellId));
    }

    // the launcher has what the spell costs, and keeps at least 1 life
    public bool canBeLaunchedBy(ObjectWithCaract launcher)
    {
        int cost = getLifeCost(launcher);
        return (cost == 0 || launcher.life > cost) && launcher.mana >= getManaCost(launcher) && launcher.stamina >= getStaminaCost(launcher);
    }
}
