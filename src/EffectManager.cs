/*
 * Holds one bearer's active effects as entries built from the game's effect definitions, merges
 * repeated applications, counts their turns down and applies their damage and heal per turn.
 * Adding, removing and expiring entries calls changed(), except removeEffect with refresh false
 * and calls that find nothing to remove. Definitions are found by id through getEffect, and the
 * entries held here are found through getAppliedEffect. Resistances are only reported by
 * canApplyEffect; addEffect itself does not check them.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The effects on a hero or a monster, with their turns left, and the effects it resists. Saved
/// with the hero (team.json), so it keeps no reference to its fighter: onChange (set by the fight
/// slot) recomputes the bearer's stats when the effects change.
/// </summary>
public class EffectManager
{
    /// <summary>
    /// Entries are made by effect.copy(level) in addEffect; because addEffect renews an existing id
    /// instead of adding it again, it keeps at most one entry per effectId.
    /// </summary>
    public List<Effect> effectAppliedList = new List<Effect>();
    /// <summary>
    /// Effect ids the bearer resists; only canApplyEffect reads it.
    /// </summary>
    public List<int> resistanceList = new List<int>();
    public string eventKey;
    /// <summary>
    /// While null, changed() does nothing, so effect changes outside a fight slot recompute no
    /// stats.
    /// </summary>
    internal System.Action onChange;

    public EffectManager()
    {
    }

    public EffectManager(List<int> resistanceList, List<TalentLevel> talentLevelList)
    {
        // A null list becomes an empty one, so canApplyEffect can call Contains without a null
        // check.
        this.resistanceList = resistanceList != null ? resistanceList : new List<int>();
    }

    public static Effect getEffect(int effectId)
    {
        // Find returns null when no definition has this id; addEffect then returns without change.
        return GameModel.Instance.effectList.Find(e => e.effectId == effectId);
    }

    void changed()
    {
        if (onChange != null) onChange();
    }

    public bool canApplyEffect(int effectId)
    {
        return !resistanceList.Contains(effectId);
    }

    public void addEffect(int effectId)
    {
        addEffect(getEffect(effectId), 1);
    }

    public void addEffect(int effectId, int level)
    {
        addEffect(getEffect(effectId), level);
    }

    // an effect already there is renewed, at the higher level of the two
    public void addEffect(Effect effect, int level)
    {
        // A null effect or an id of 0 or below is ignored, and no change is signalled.
        if (effect == null || effect.effectId <= 0)
        {
            return;
        }
        Effect applied = getAppliedEffect(effect.effectId);
        if (applied != null)
        {
            // Example: an entry at level 2 renewed at level 1 stays at level 2, and its turnLeft
            // goes back to its full duration.
            applied.level = Mathf.Max(applied.level, level);
            applied.turnLeft = applied.duration;
        }
        else
        {
            // The entry comes from effect.copy(level), not from the definition object in
            // GameModel.
            effectAppliedList.Add(effect.copy(level));
        }
        changed();
    }

    public Effect getAppliedEffect(int effectId)
    {
        return effectAppliedList.Find(e => e.effectId == effectId);
    }

    public void removeEffect(int effectId)
    {
        removeEffect(effectId, true);
    }

    public void removeEffect(int effectId, bool refresh)
    {
        // RemoveAll drops every entry with this id; changed() runs only if at least one went and
        // refresh is true.
        if (effectAppliedList.RemoveAll(e => e.effectId == effectId) > 0 && refresh)
        {
            changed();
        }
    }

    public bool hasEffect(int effectId)
    {
        return getAppliedEffect(effectId) != null;
    }

    public bool hasAFormEffectOnHim()
    {
        return effectAppliedList.Exists(e => e.formEffect);
    }

    public void removeAll()
    {
        effectAppliedList.Clear();
        changed();
    }

    // auras given by other monsters (see MonsterInFight.addEffectFromPassiveSpell)
    public void removeAuras()
    {
        // Entries with a negative auraFromPosition are the bearer's own and stay.
        if (effectAppliedList.RemoveAll(e => e.auraFromPosition >= 0) > 0)
        {
            changed();
        }
    }

    public void removeDebuffs()
    {
        if (effectAppliedList.RemoveAll(e => e.isDebuff) > 0)
        {
            changed();
        }
    }

    public int getNumberOfEffectWhichNeedAnimations()
    {
        // Sizes the delay before the next turn in displayAllEffectOnFighter, at 0.75 s per
        // animated effect.
        return effectAppliedList.FindAll(e => e.needAnimation()).Count;
    }

    /// <summary>
    /// Damage and heal over time at the start of the bearer's turn. When they kill it, the turn is
    /// moved on here, as playTurn then returns without doing it.
    /// </summary>
    public void displayAllEffectOnFighter(Fighter fighter)
    {
        ObjectWithCaract caract = fighter.getFighter();
        // FindAll builds a separate list, so the loop enumerates a snapshot of the animated
        // effects; once the bearer is dead the remaining effects are skipped.
        foreach (Effect effect in effectAppliedList.FindAll(e => e.needAnimation()))
        {
            if (caract.life <= 0)
            {
                break;
            }
            if (effect.damagePerTurn > 0)
            {
                // Scales with the entry's level, e.g. damagePerTurn 5 at level 3 deals 15.
                int damage = effect.damagePerTurn * effect.level;
                caract.getDamaged(damage);
                fighter.prepareDisplayDamageAndEffect(damage);
                fighter.getHittedWithDelay(DamageType.MAGICAL);
                Debug.Log(fighter.getName() + " takes " + damage + " from " + effect.name + " (life " + caract.life + "/" + caract.maxLife + ")");
            }
            if (effect.healPerTurn > 0)
            {
                int heal = effect.healPerTurn * effect.level;
                caract.getHealed(heal);
                // Passed negative so the text shows it as a heal ("+").
                fighter.prepareDisplayDamageAndEffect(-heal);
                Debug.Log(fighter.getName() + " heals " + heal + " from " + effect.name + " (life " + caract.life + "/" + caract.maxLife + ")");
            }
        }
        fighter.refreshSliders();
        if (caract.life <= 0)
        {
            Debug.Log(fighter.getName() + " dies from its effects");
            // Example: two animated effects give a delay of 1.5 s before the next turn is forced.
            FightModel.Instance.fightMain.forceNextTurnWithDelay(0.75f * getNumberOfEffectWhichNeedAnimations());
        }
    }

    public Effect getEffectWhichBlocksTurn()
    {
        // With several blocking effects, the first one in list order is returned.
        return effectAppliedList.Find(e => e.blockTurn);
    }

    // permanent effects (duration 0) stay
    public void decreaseTurnNumber()
    {
        bool removed = false;
        // ToArray lets entries be removed from the list inside the loop without breaking the
        // enumeration.
        foreach (Effect effect in effectAppliedList.ToArray())
        {
            if (effect.duration <= 0)
            {
                continue;
            }
            effect.turnLeft--;
            // Example: an entry with turnLeft 1 reaches 0 here and is removed in this same call.
            if (effect.turnLeft <= 0)
            {
                effectAppliedList.Remove(effect);
                removed = true;
            }
        }
        if (removed)
        {
            changed();
        }
    }

    public int getNumberOfDebuff()
    {
        return effectAppliedList.FindAll(e => e.isDebuff).Count;
    }

    public bool isInDefendPosition()
    {
        return effectAppliedList.Exists(e => e.defend);
    }
}
