/*
 * Binds a fight slot to a monster. initialize copies the monster's template through
 * createInstance, so each slot has its own pools and EffectManager, places it at the group
 * position, and can add it to FightModel's turn list. The fighter overrides read through that copy
 * and fall back to emptyEffectManager or the GameObject's name while the slot is empty. Passive
 * spells push their effects onto the other living monsters of the list they are given.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A monster's fight slot: the monster (a copy of its template, null when the slot is empty),
/// the auras its passive spells give the other monsters, and camouflage.
/// </summary>
public class MonsterInFight : Fighter
{
    public Monster monster;
    public int monsterId;
    public List<int> listOfMonsterWhichProtectHim = new List<int>();

    // addToTurnList: the monster plays (a slot already in the turn order stays once)
    public void initialize(MonsterInPosition monsterInPosition, bool addToTurnList)
    {
        Monster template = GameModel.Instance.getMonster(monsterInPosition.monsterId);
        // An id missing from the monster data returns before any change, so the slot keeps
        // whatever monster it held before.
        if (template == null)
        {
            Debug.LogError("unknown monster " + monsterInPosition.monsterId);
            return;
        }
        numberSlots(FightModel.Instance.fightMain.monsterObjectList);
        // A fresh copy on each call: life, mana and stamina start full, and effects from an
        // earlier fight are dropped with the old EffectManager.
        monster = template.createInstance();
        monsterId = monster.monsterId;
        position = monsterInPosition.pos;
        hasPlayedThisTurn = false;
        spellChanneling = 0;
        isDiscovered = true;
        gameObject.SetActive(true);
        fighterImage.enabled = true;
        fighterImage.sprite = SpriteCacheGetter.GetSpriteCache().GetSprite("sprites/monsters/monster_" + monsterId);
        animator.SetBool("dead", false);
        refreshSliders();
        // The Contains check keeps a slot that is initialized again from appearing twice in the
        // turn order.
        if (addToTurnList && !FightModel.Instance.turnList.Contains(this))
        {
            FightModel.Instance.turnList.Add(this);
        }
        Debug.Log(getName() + " in slot " + position + " (life " + monster.life + ")");
    }

    public override ObjectWithCaract getFighter()
    {
        return monster;
    }

    public override bool isAMonster()
    {
        return true;
    }

    public override bool isAnObstacle()
    {
        return monster != null && monster.isObstacle;
    }

    public override EffectManager getEffectManager()
    {
        return monster != null ? monster.effectManager : emptyEffectManager;
    }

    public override string getFaceName()
    {
        return "sprites/monsters/monster_" + monsterId + "_face";
    }

    public override string getName()
    {
        // For slot 2 this gives the Strings.Get text of the name followed by "#2", which tells
        // identical monsters apart.
        return monster != null ? Strings.Get(monster.name) + "#" + position : name;
    }

    public override void refreshStats()
    {
        if (monster != null) monster.refreshStats();
    }

    public void removeAllEffectFromAnotherMonster()
    {
        getEffectManager().removeAuras();
    }

    // the effects of this monster's passive spells go on the other living monsters
    public void addEffectFromPassiveSpell(List<MonsterInFight> monsterInFightList)
    {
        if (!isAlive())
        {
            return;
        }
        foreach (Spell spell in monster.getSpells())
        {
            Effect effect = EffectManager.getEffect(spell.effectId);
            if (!spell.passive || effect == null)
            {
                continue;
            }
            foreach (MonsterInFight other in monsterInFightList)
            {
                // Skips itself, dead monsters, monsters that resist the effect or are bosses
                // facing a turn-blocking effect, and any monster already carrying the effect. So
                // when two monsters share the same aura, it is applied once, by whichever monster
                // ran first.
                if (other == this || !other.isAlive() || !other.monster.canApplyEffect(effect) || other.getEffectManager().hasEffect(effect.effectId))
                {
                    continue;
                }
                other.getEffectManager().addEffect(effect, spell.effectLevel);
                // Records the giver's slot on the applied effect, tying the aura to the monster
                // that provides it.
                other.getEffectManager().getAppliedEffect(effect.effectId).auraFromPosition = position;
            }
        }
    }

    public void setAsUndiscovered()
    {
        isDiscovered = false;
        fighterImage.enabled = false;
    }
}
