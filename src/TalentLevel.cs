/// <summary>
/// Level a hero has in one talent (0 = not learnt).
/// </summary>
public class TalentLevel
{
    public int talentId;
    public int level;

    public TalentLevel()
    {
    }

    public TalentLevel(int talentId, int level)
    {
        this.talentId = talentId;
        this.level = level;
    }
}
