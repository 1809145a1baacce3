/*
 * applyWin sums the experience and gold of the beaten monsters and rolls their drops. It then pays
 * the dungeon team, clears the current room's monster group and the fight counters, saves, and
 * fills the window's texts and drop list. continueFight hands control back to FightMain, and
 * displayHeroicKey only shows the key object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The win window: the team gets the beaten monsters' experience and gold (with the heroes'
/// equipment bonuses) and their drops, the room is cleared, and all is saved. Continue leaves for
/// the exploration.
/// </summary>
public class WinWindow : MonoBehaviour
{
    public Text expText;
    public Text goldText;
    public DropContainer dropContainer;
    public GameObject heroicKey;

    public void applyWin(List<MonsterInPosition> monsterInPositionList)
    {
        int exp = 0, gold = 0;
        List<Drop> dropList = new List<Drop>();
        foreach (MonsterInPosition monsterInPosition in monsterInPositionList)
        {
            Monster monster = GameModel.Instance.getMonster(monsterInPosition.monsterId);
            // Monster ids GameModel doesn't know are skipped: no experience, gold or drops from
            // them.
            if (monster == null)
            {
                continue;
            }
            exp += monster.exp;
            gold += monster.gold;
            foreach (Drop drop in monster.dropList)
            {
                // With ints Random.Range gives 0 to 99, so a pourcent of 30 wins 30 rolls in 100,
                // 100 or more always wins, and 0 never does.
                if (Random.Range(0, 100) < drop.pourcent)
                {
                    // Drops of one item are merged: two monsters each dropping 2 of item 7 give
                    // one Drop of 4. A new Drop is stored, so adding numbers never changes a
                    // monster's own drop list.
                    Drop won = dropList.Find(d => d.itemId == drop.itemId);
                    if (won != null) won.number += drop.number;
                    else dropList.Add(new Drop(drop.itemId, drop.number));
                }
            }
        }
        int goldBonus = 0;
        foreach (Warrior warrior in DungeonModel.Instance.team.warriorList)
        {
            // Each hero gets the whole total, scaled by its own (1 + expBonus) and truncated to
            // int.
            warrior.winExp((int)(exp * (1 + warrior.expBonus)));
            goldBonus += warrior.goldBonus;
            // Effects with a positive duration end with the fight; those with duration 0 or less
            // stay.
            warrior.effectManager.effectAppliedList.RemoveAll(e => e.duration > 0);
        }
        // The heroes' goldBonus values add up to one percentage, with integer division: 150 gold
        // and bonuses 10 + 5 give 150 + 2250 / 100 = 172.
        gold += gold * goldBonus / 100;
        PlayerModel.Instance.player.gold += gold;
        foreach (Drop drop in dropList)
        {
            InventoryService.AddNumberOfItem(drop.itemId, drop.number);
        }
        DungeonModel.Instance.getCurrentRoom().group = null;
        FightModel.Instance.eventType = null;
        FightModel.Instance.damagePercentOnMonsterGroup = 0;
        FightModel.Instance.turnCycleNumber = 0;
        // Dungeon progress is saved only while a dungeon is in progress.
        if (PlayerModel.Instance.dungeonInProgress.dungeon != null)
        {
            PlayerModel.Instance.dungeonInProgress.fillWithDungeonModel(DungeonModel.Instance);
            PlayerModel.Instance.dungeonInProgress.Save();
        }
        PlayerModel.Instance.team.Save();
        PlayerModel.Instance.player.Save();
        PlayerModel.Instance.inventory.Save();

        // The gold shown includes the bonus, but the experience is the raw total before each
        // hero's expBonus.
        expText.text = "+" + exp;
        goldText.text = "+" + gold;
        dropContainer.loadDrops(dropList);
        Debug.Log("fight won : " + exp + " exp, " + gold + " gold, " + dropList.Count + " drops, gold now " + PlayerModel.Instance.player.gold);
    }

    public void displayHeroicKey()
    {
        heroicKey.SetActive(true);
    }

    // the continue button
    public void continueFight()
    {
        FightMain fightMain = FightModel.Instance.fightMain;
        fightMain.CleanScene();
        fightMain.finishFight();
    }
}
