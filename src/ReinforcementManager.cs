using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Monster spells that change the group: a transformation turns the launcher into another
/// monster in its slot, a summon brings a monster into the first empty (or dead) slot. The turn
/// order is sorted again, keeping the fighter who is playing at the current index.
/// </summary>
public class ReinforcementManager
{
    public static void applyTransformation(Spell spell, List<GameObject> monsterObjectList, MonsterInFight launcher)
    {
        FightMain fightMain = FightModel.Instance.fightMain;
        if (spell.transformMonsterId > 0)
        {
            Debug.Log(launcher.getName() + " transforms");
            launcher.initialize(new MonsterInPosition(spell.transformMonsterId, launcher.position), true);
            launcher.hasPlayedThisTurn = true;
        }
        if (spell.summonMonsterId > 0)
        {
            for (int i = 0; i < monsterObjectList.Count; i++)
            {
                MonsterInFight slot = monsterObjectList[i].GetComponent<MonsterInFight>();
                if (slot.monster == null || !slot.isAlive())
                {
                    slot.initialize(new MonsterInPosition(spell.summonMonsterId, i), true);
                    slot.hasPlayedThisTurn = true;
                    Debug.Log(launcher.getName() + " summons " + slot.getName());
                    break;
                }
            }
        }
        fightMain.refreshAllEffectsOnMonsters();
        fightMain.refreshTurnList();
        if (fightMain.launcher != null && FightModel.Instance.turnList.Contains(fightMain.launcher))
        {
            FightModel.Instance.currentTurnIndex = FightModel.Instance.turnList.IndexOf(fightMain.launcher);
        }
    }
}
