using System.Collections.Generic;

/// <summary>
/// A monster group (data/groups.json or generated): its monsters by slot, whether beating it gives
/// the dungeon's heroic key, and its dialog.
/// </summary>
public class Group
{
    public List<MonsterInPosition> monsterInPositionList = new List<MonsterInPosition>();
    public bool hasHeroicKey;
    public Dialog dialog;

    public bool hasABoss()
    {
        foreach (MonsterInPosition monsterInPosition in monsterInPositionList)
        {
            Monster monster = GameModel.Instance.getMonster(monsterInPosition.monsterId);
            if (monster != null && monster.isBoss)
            {
                return true;
            }
        }
        return false;
    }

    public void removeMonsterAtPos(int pos)
    {
        monsterInPositionList.RemoveAll(m => m.pos == pos);
    }
}
