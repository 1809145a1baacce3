/*
 * ApplySpell resolves a cast. power and talent give the raw amount, applyEffect adds effects to
 * each target, and onKill handles a hero's kill rewards. estimate reuses power without random
 * rolls to preview the outcome. lastTargetList is static and is replaced on every cast. The four
 * result lists belong to the caller and only get entries appended, so their indexes match
 * targetList only if they start empty. The potion panel and the fight history are reached through
 * FightModel.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The rule of a cast. The launcher pays the spell; then each target in turn takes damage (the
/// spell's damage + the launcher's damage or magicDamage + talents, a crit roll on critical, a
/// parry roll on parade or defend position halving it, a block roll on block stopping it, less
/// armor or magicArmor, at least 1), or a heal, and the spell's effects unless it resists them.
/// One entry per target goes to each result list (damage > 0, heal < 0).
/// </summary>
public class SpellManager
{
    // the fighters of the last cast, in the order of the result lists
    public static List<Fighter> lastTargetList = new List<Fighter>();

    /// <summary>
    /// Looks up this talent bonus for this spell's id in the launcher's talent levels.
    /// </summary>
    static int talent(string bonus, ObjectWithCaract launcher, Spell spell)
    {
        return TalentsUtil.getBonusInTalentForSpell(bonus, launcher.talentLevelList, spell.spellId);
    }

    static int power(Spell spell, ObjectWithCaract launcher)
    {
        if (spell.isHeal())
        {
            // Integer math: a spell heal of 20 and a magicDamage of 30 give 35, and a 20% talent
            // makes 35 + 7 = 42.
            int heal = spell.heal + launcher.magicDamage / 2;
            return heal + heal * talent("spellHealPourcent", launcher, spell) / 100;
        }
        // A non-heal spell with no base damage returns 0, so the launcher's own damage never turns
        // an effect-only spell into an attack.
        if (spell.damage <= 0)
        {
            return 0;
        }
        // Example: damage 10, physical, launcher damage 15, spellDmg talent 5 give 30.
        return spell.damage + (spell.magical ? launcher.magicDamage : launcher.damage) + talent("spellDmg", launcher, spell);
    }

    // what the spell would do to the target without crit, parry nor block (life bar preview)
    public static int estimate(Spell spell, ObjectWithCaract launcher, ObjectWithCaract target)
    {
        // A potion's heal depends on the potion picked in the panel, so the preview gives 0. With
        // no launcher there is nothing to compute.
        if (spell.potion || launcher == null)
        {
            return 0;
        }
        int value = power(spell, launcher);
        if (spell.isHeal()) return -value;
        // Armor can't reduce a hit below 1: a power of 30 against an armor of 40 shows 1. A power
        // of 0 stays 0.
        return value <= 0 ? 0 : Mathf.Max(1, value - (spell.magical ? target.magicArmor : target.armor));
    }

    public static void ApplySpell(Spell spell, Fighter launcher, List<Fighter> targetList, List<int> positionList, List<int> resultList, List<bool> isCriticalList, List<bool> isParadedList, List<bool> isBlockedList)
    {
        ObjectWithCaract caster = launcher.getFighter();
        // The cost is paid once per cast, before any target, even when every target is already
        // dead.
        caster.payCostOfSpell(spell);
        int manaRegen = TalentsUtil.getManaRegenWhenCastSpell(caster.talentLevelList, spell.spellId);
        // Mana gained from talents is capped at maxMana.
        if (manaRegen > 0) caster.mana = Mathf.Min(caster.maxMana, caster.mana + manaRegen);
        // The potion is looked up once for the whole cast, and consumed only after every target is
        // done.
        Item potion = spell.potion ? FightModel.Instance.fightMain.potionsPanel.getPotionToUse() : null;
        FightHistoryTurn history = new FightHistoryTurn(launcher, spell);
        // A copy, so later changes to the caller's list leave it unchanged.
        lastTargetList = new List<Fighter>(targetList);

        foreach (Fighter target in targetList)
        {
            ObjectWithCaract victim = target.getFighter();
            int result = 0;
            bool crit = false, parried = false, blocked = false;
            string effects = "";
            // A missing or dead target still adds an entry of 0 with no flags, which keeps every
            // list aligned with targetList.
            if (victim != null && victim.life > 0)
            {
                int value = power(spell, caster);
                // The roll is 0..99, so a critChance of 25 crits 25% of the time and a chance of
                // 100 or more always crits.
                int critChance = caster.critical + talent("spellCritChanceBonus", caster, spell);
                if (spell.potion)
                {
                    // The potion's life replaces power, and the else-if means a potion can never
                    // crit.
                    value = potion != null ? potion.life : 0;
                }
                else if (value > 0 && (Random.Range(0, 100) < critChance || (!spell.isHeal() && TalentsUtil.doesWarriorHasAutoCritOnTarget(caster, target, spell.spellId))))
                {
                    crit = true;
                    // With a multiplicator talent of 2 the factor is 170%, so 30 becomes 51.
                    value = value * (150 + 10 * talent("spellCritChanceMultiplicator", caster, spell)) / 100;
                }
                if (spell.isHeal())
                {
                    victim.getHealed(value);
                    result = -value;
                }
                else if (value > 0)
                {
                    if (!spell.magical)
                    {
                        // Only physical spells roll parry and block. Defend position always counts
                        // as a parry, and block is rolled only when the hit was not parried.
                        parried = target.getEffectManager().isInDefendPosition() || Random.Range(0, 100) < victim.parade;
                        blocked = !parried && Random.Range(0, 100) < victim.block;
                    }
                    if (parried) value = value / 2;
                    // Example: 51 parried becomes 25, and armor 10 leaves 15. A blocked hit gives
                    // 0, yet getDamaged and the mana and stamina burns still run.
                    result = blocked ? 0 : Mathf.Max(1, value - (spell.magical ? victim.magicArmor : victim.armor));
                    victim.getDamaged(result);
                    victim.burnMana(talent("manaBurst", caster, spell));
                    victim.burnStamina(talent("staminaBurst", caster, spell));
                    // Runs once for each target this cast kills.
                    if (victim.life <= 0) onKill(launcher);
                }
                // Cleanse runs even when this cast has just killed the target.
                if (spell.cleanse) target.getEffectManager().removeDebuffs();
                // Killed or blocked targets take no effects. The spell's effect and the
                // talent-added effect each roll on their own.
                if (victim.life > 0 && !blocked)
                {
                    effects += applyEffect(spell, spell.effectId, caster, target, history);
                    effects += applyEffect(spell, TalentsUtil.getAddEffectOnSpell(caster.talentLevelList, spell.spellId), caster, target, history);
                }
                target.refreshStats();
            }
            Debug.Log(launcher.getName() + " casts " + spell.name + " on " + target.getName() + " : " + (result < 0 ? "heal " + (-result) : "damage " + result)
                + (crit ? " critical" : "") + (parried ? " parried" : "") + (blocked ? " blocked" : "") + effects
                + (victim != null ? " (life " + victim.life + "/" + victim.maxLife + ")" : ""));
            // The history and the four lists get the same entry for each target, in target order.
            history.addTarget(target, result, crit, parried, blocked);
            resultList.Add(result);
            isCriticalList.Add(crit);
            isParadedList.Add(parried);
            isBlockedList.Add(blocked);
        }

        // The self effect from talents is rolled once per cast, after all targets.
        int effectOnCast = TalentsUtil.getEffectOnCastForSpell(caster, spell.spellId);
        if (effectOnCast > 0 && Random.Range(0, 100) < TalentsUtil.getEffectOnCastPourcentChanceForSpell(caster, spell.spellId))
        {
            // The effect level is at least 1.
            launcher.getEffectManager().addEffect(effectOnCast, Mathf.Max(1, TalentsUtil.getEffectLevelOnCastForSpell(caster, spell.spellId)));
        }
        launcher.refreshStats();
        if (potion != null)
        {
            FightModel.Instance.fightMain.potionsPanel.consumePotion(potion);
        }
        FightModel.Instance.historyTurnList.Add(history);
    }

    // what happened, for the log
    static string applyEffect(Spell spell, int effectId, ObjectWithCaract caster, Fighter target, FightHistoryTurn history)
    {
        Effect effect = EffectManager.getEffect(effectId);
        // An id of 0 or below means no effect. Chance example: effectPourcent 60 plus a talent of
        // 10 applies the effect when the 0..99 roll is below 70.
        if (effect == null || effectId <= 0 || Random.Range(0, 100) >= spell.effectPourcent + talent("spellPourcentEffect", caster, spell))
        {
            return "";
        }
        ObjectWithCaract victim = target.getFighter();
        // The effect is resisted when the target's effect manager refuses it, or when the monster
        // or warrior itself refuses it.
        bool resisted = !target.getEffectManager().canApplyEffect(effectId)
            || (victim is Monster && !((Monster)victim).canApplyEffect(effect))
            || (victim is Warrior && !((Warrior)victim).canApplyEffect(effect));
        if (resisted)
        {
            history.addResisted(target, effect);
            return ", resists " + effect.name;
        }
        // Level = the spell's effectLevel + the spell's talent bonus + the talent bonus for this
        // effect id.
        int level = spell.effectLevel + talent("spellEffectLevel", caster, spell) + TalentsUtil.getEffectLevelBonus(caster.talentLevelList, effectId);
        target.getEffectManager().addEffect(effect, level);
        history.addEffect(target, effect);
        return ", " + effect.name + " level " + level;
    }

    // heroes' talents and skills on a kill
    static void onKill(Fighter launcher)
    {
        // Only heroes gain kill rewards; a monster's kill changes nothing here.
        Warrior warrior = launcher.getFighter() as Warrior;
        if (warrior == null)
        {
            return;
        }
        if (warrior.hasHealOnKill())
        {
            // Heals a tenth of max life with integer division: a max life of 95 heals 9.
            warrior.getHealed(warrior.maxLife / 10);
        }
        int effectOnKill = warrior.getEffectOnKill();
        if (effectOnKill > 0 && Random.Range(0, 100) < warrior.getPourcentToGetEffectOnKill())
        {
            launcher.getEffectManager().addEffect(effectOnKill, Mathf.Max(1, warrior.getEffectLevelOnKill()));
        }
    }
}
