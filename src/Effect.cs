/// <summary>
/// An effect (data/effects.json): a buff, a debuff, a form or a position effect. Its stat
/// properties (inherited) are bonuses per level; damagePerTurn and healPerTurn act at the start of
/// the bearer's turn, blockTurn makes it pass its turn, defend puts it in defend position. An
/// applied copy keeps its level, the turns left (duration 0 = permanent) and, for an aura given by
/// another monster, the giver's slot.
/// </summary>
public class Effect : ObjectWithCaract
{
    public int effectId;
    public string name;
    public int duration;
    public bool isBuff;
    public bool isDebuff;
    public bool blockTurn;
    public bool defend;
    public bool formEffect;
    public int damagePerTurn;
    public int healPerTurn;

    public int level = 1;
    public int turnLeft;
    public int auraFromPosition = -1;

    public Effect copy(int level)
    {
        Effect applied = (Effect)MemberwiseClone();
        applied.talentLevelList = new System.Collections.Generic.List<TalentLevel>();
        applied.level = level;
        applied.turnLeft = duration;
        applied.auraFromPosition = -1;
        return applied;
    }

    public bool needAnimation()
    {
        return damagePerTurn > 0 || healPerTurn > 0;
    }

    public string getSpriteName()
    {
        return "sprites/effects/effect_" + effectId;
    }

    public string getDescriptionText(int effectLevel, bool withDuration)
    {
        string text = Strings.Get(name + "_DESC");
        if (damagePerTurn > 0) text += " -" + damagePerTurn * effectLevel;
        if (healPerTurn > 0) text += " +" + healPerTurn * effectLevel;
        return withDuration ? text + " (" + getShortDurationText(effectLevel) + ")" : text;
    }

    public string getShortDurationText(int effectLevel)
    {
        return duration == 0 ? "-" : duration.ToString();
    }
}
