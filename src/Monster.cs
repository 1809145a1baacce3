using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// A monster (data/monsters.json, the template) or one in a fight (a copy made by createInstance,
/// with its own effects). Its stats are the inherited ones; spellList holds its spell ids, the
/// passive ones giving their effect to the other monsters of the fight.
/// </summary>
public class Monster : ObjectWithCaract
{
    public int monsterId;
    public string name;
    public int theme;
    public int threat;
    public bool isBoss;
    public bool isObstacle;
    public int exp;
    public int gold;
    public List<int> spellList = new List<int>();
    public List<int> resistanceList = new List<int>();
    public List<Drop> dropList = new List<Drop>();
    public EffectManager effectManager;

    public Monster createInstance()
    {
        Monster monster = (Monster)MemberwiseClone();
        monster.talentLevelList = new List<TalentLevel>();
        if (monster.maxLife == 0) monster.maxLife = life;
        if (monster.maxMana == 0) monster.maxMana = mana;
        if (monster.maxStamina == 0) monster.maxStamina = stamina;
        monster.life = monster.maxLife;
        monster.mana = monster.maxMana;
        monster.stamina = monster.maxStamina;
        monster.effectManager = new EffectManager(new List<int>(resistanceList), monster.talentLevelList);
        monster.effectManager.onChange = monster.refreshStats;
        return monster;
    }

    // bosses never sleep nor get stunned
    public bool canApplyEffect(Effect effect)
    {
        return !resistanceList.Contains(effect.effectId) && !(isBoss && effect.blockTurn);
    }

    // the template's stats plus the active effects (the pools keep their values)
    public void refreshStats()
    {
        Monster template = GameModel.Instance.getMonster(monsterId);
        foreach (PropertyInfo prop in typeof(ObjectWithCaract).GetProperties())
        {
            if (template != null && !StatsCalculator.isFiltered(prop.Name, true))
            {
                prop.SetValue(this, prop.GetValue(template, null), null);
            }
        }
        StatsCalculator.addEffectStatsToFighter(this, effectManager.effectAppliedList);
    }

    public List<Spell> getSpells()
    {
        List<Spell> spells = new List<Spell>();
        foreach (int spellId in spellList)
        {
            if (spellId >= 0 && spellId < GameModel.Instance.spellList.Count) spells.Add(GameModel.Instance.spellList[spellId]);
        }
        return spells;
    }
}
