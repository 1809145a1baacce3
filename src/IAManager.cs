/*
 * A monster's move is found in two passes: chooseSpell keeps the spells that chooseTargets can
 * aim, then picks one at random. playTurn asks chooseTargets again for the chosen spell and aims
 * at the first target. When no spell qualifies, the monster's turn is marked as played and the
 * fight is pushed to the next turn after one second.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A monster's turn: it heals or buffs a wounded ally when it can, else attacks; among the spells
/// it can pay that have targets, one is drawn, and the heroes' front line is hit before the back
/// line, the most wounded hero first.
/// </summary>
public class IAManager
{
    public static void playTurn(MonsterInFight monsterInFight, List<GameObject> monsterObjectList)
    {
        FightMain fightMain = FightModel.Instance.fightMain;
        Spell spell = chooseSpell(monsterInFight, monsterObjectList);
        // The chosen spell had at least one target when chooseSpell checked it, so targetList[0]
        // is read without a check.
        if (spell == null)
        {
            Debug.Log(monsterInFight.getName() + " has no spell to cast and waits");
            monsterInFight.hasPlayedThisTurn = true;
            fightMain.forceNextTurnWithDelay(1f);
            return;
        }
        List<GameObject> targetList = chooseTargets(monsterInFight, spell, monsterObjectList);
        Debug.Log(monsterInFight.getName() + " chooses " + spell.name + " on " + targetList[0].GetComponent<Fighter>().getName());
        // The last argument is the monsters' list for a buff spell and the heroes' list otherwise.
        fightMain.launchSpell(spell, targetList[0].GetComponent<Fighter>(), targetList, spell.getTargetType(),
            spell.isBuffSpell() ? monsterObjectList : fightMain.characterObjectList);
    }

    public static Spell chooseSpell(MonsterInFight monsterInFight, List<GameObject> monsterObjectList)
    {
        List<Spell> attacks = new List<Spell>();
        List<Spell> supports = new List<Spell>();
        foreach (Spell spell in monsterInFight.monster.getSpells())
        {
            // A spell is dropped when it is passive, when the monster cannot launch it, or when it
            // has no target at all.
            if (spell.passive || !spell.canBeLaunchedBy(monsterInFight.monster) || chooseTargets(monsterInFight, spell, monsterObjectList).Count == 0)
            {
                continue;
            }
            (spell.isBuffSpell() ? supports : attacks).Add(spell);
        }
        bool allyWounded = false;
        foreach (GameObject go in monsterObjectList)
        {
            Fighter fighter = go.GetComponent<Fighter>();
            // An ally counts as wounded below half life: 40/100 gives 80 < 100, so wounded; 50/100
            // gives 100 < 100, so not.
            allyWounded |= go.activeSelf && fighter.isAlive() && fighter.getFighter().life * 2 < fighter.getFighter().maxLife;
        }
        // Support spells win only when some ally is wounded or no attack is left. Random.Range
        // with ints excludes the upper bound, so every index of the list can be drawn.
        List<Spell> choice = supports.Count > 0 && (allyWounded || attacks.Count == 0) ? supports : attacks;
        return choice.Count > 0 ? choice[Random.Range(0, choice.Count)] : null;
    }

    // the targets of the spell seen from the monster (the first one is the one aimed at)
    public static List<GameObject> chooseTargets(MonsterInFight monsterInFight, Spell spell, List<GameObject> monsterObjectList)
    {
        List<GameObject> heroes = FightModel.Instance.fightMain.characterObjectList;
        List<GameObject> targets = new List<GameObject>();
        int code = spell.getSpellTarget(monsterInFight.monster);
        switch (code)
        {
            // Codes 0, 1 and 4 take any living hero. Code 2 takes the front line and falls back to
            // the back line when the front is empty. Code 3 takes the heroes that TargetingUtil
            // reports reachable.
            case 0:
            case 1:
            case 4:
                targets = living(heroes, -1);
                break;
            case 2:
                targets = living(heroes, 0);
                if (targets.Count == 0) targets = living(heroes, 1);
                break;
            case 3:
                targets = TargetingUtil.getReachableTargets(heroes);
                break;
            // Codes 5, 6 and 10 take any living monster, and code 7 only front-line monsters.
            case 5:
            case 6:
            case 10:
                targets = living(monsterObjectList, -1);
                break;
            case 7:
                targets = living(monsterObjectList, 0);
                break;
            // Any other code aims only at the monster itself and skips the sorting below.
            default:
                targets.Add(monsterInFight.gameObject);
                return targets;
        }
        // the most wounded first; front line first for an attack
        targets.Sort((a, b) => score(a, code < 5).CompareTo(score(b, code < 5)));
        // For code 0, only the targets on the same line as the best-scored one are kept.
        if (code == 0 && targets.Count > 0)
        {
            bool backLine = TargetingUtil.isBackLinePosition(targets[0].GetComponent<Fighter>().position);
            targets = targets.FindAll(go => TargetingUtil.isBackLinePosition(go.GetComponent<Fighter>().position) == backLine);
        }
        // A single-target spell keeps only its best-scored target.
        if (spell.getTargetType() == TargetType.SINGLE_TARGET && targets.Count > 1)
        {
            targets.RemoveRange(1, targets.Count - 1);
        }
        return targets;
    }

    // line: -1 any, 0 front, 1 back
    static List<GameObject> living(List<GameObject> objectList, int line)
    {
        return objectList.FindAll(go => go.activeSelf && go.GetComponent<Fighter>().isAlive() && !go.GetComponent<Fighter>().isAnObstacle()
            && (line == -1 || TargetingUtil.isBackLinePosition(go.GetComponent<Fighter>().position) == (line == 1)));
    }

    static float score(GameObject go, bool attack)
    {
        Fighter fighter = go.GetComponent<Fighter>();
        // Max(1, ...) keeps a zero maxLife from dividing by zero. For example, a front hero at
        // 80/100 scores 0.8 and a back hero at 10/100 scores 1.1, so the front hero comes first.
        float lifeRatio = (float)fighter.getFighter().life / Mathf.Max(1, fighter.getFighter().maxLife);
        return lifeRatio + (attack && TargetingUtil.isBackLinePosition(fighter.position) ? 1f : 0f);
    }
}
