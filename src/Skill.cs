using System.Collections.Generic;

/// <summary>
/// A passive skill of a class: line effects, resistances, and a cost in life, mana or stamina.
/// </summary>
public class Skill
{
    public int id;
    public string name;
    // unlocked without a talent
    public bool unlockedByDefault;
    public bool positionChangePermaEffect;
    public int effectInFrontLine;
    public int effectInBackLine;
    public List<int> resistanceList = new List<int>();
    public int lifeCost;
    public int manaCost;
    public int staminaCost;

    public bool isSkillUnlocked(Warrior warrior)
    {
        return unlockedByDefault || TalentsUtil.hasUnlockSkill(warrior.talentLevelList, id);
    }

    public int getLifeCost(Warrior warrior)
    {
        return System.Math.Max(0, lifeCost + TalentsUtil.getBonusInTalentForSkill("skillLife", warrior.talentLevelList, id));
    }

    public int getManaCost(Warrior warrior)
    {
        return System.Math.Max(0, manaCost + TalentsUtil.getBonusInTalentForSkill("skillMana", warrior.talentLevelList, id));
    }

    public int getStaminaCost(Warrior warrior)
    {
        return System.Math.Max(0, staminaCost + TalentsUtil.getBonusInTalentForSkill("skillStamina", warrior.talentLevelList, id));
    }
}
