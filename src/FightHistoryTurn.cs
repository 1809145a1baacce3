using System.Collections.Generic;

/// <summary>
/// One line of the fight's history: a cast with what it did to each target, or a fighter blocked
/// by an effect or resisting one.
/// </summary>
public class FightHistoryTurn
{
    public string launcherName;
    public string spellName;
    public string effectName;
    public bool isBlocked;
    public List<string> targetLines = new List<string>();

    // the fighter passes its turn under the effect, or resisted it
    public FightHistoryTurn(Fighter fighter, Effect effect)
    {
        launcherName = fighter.getName();
        effectName = effect != null ? effect.name : "";
        isBlocked = effect != null && fighter.getEffectManager().getEffectWhichBlocksTurn() != null
            && fighter.getEffectManager().getEffectWhichBlocksTurn().effectId == effect.effectId;
        UnityEngine.Debug.Log(getText());
    }

    public FightHistoryTurn(Fighter launcher, Spell spell)
    {
        launcherName = launcher.getName();
        spellName = spell.name;
    }

    public void addTarget(Fighter target, int result, bool crit, bool parried, bool blocked)
    {
        targetLines.Add(target.getName() + " " + (result < 0 ? "+" + (-result) : "-" + result) + (crit ? " critical" : "") + (parried ? " parried" : "") + (blocked ? " blocked" : ""));
    }

    public void addEffect(Fighter target, Effect effect)
    {
        targetLines.Add(target.getName() + " : " + effect.name);
    }

    public void addResisted(Fighter target, Effect effect)
    {
        targetLines.Add(target.getName() + " resists " + effect.name);
    }

    public string getText()
    {
        if (spellName == null)
        {
            return launcherName + (isBlocked ? " is blocked by " : " resists ") + effectName;
        }
        return launcherName + " : " + spellName + (targetLines.Count > 0 ? " -> " + string.Join(", ", targetLines) : "");
    }
}
