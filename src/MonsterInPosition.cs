/// <summary>
/// A monster of a group at its fight slot (0 to 5; even slots are the front line).
/// </summary>
public class MonsterInPosition
{
    public int monsterId;
    public int pos;

    public MonsterInPosition()
    {
    }

    public MonsterInPosition(int monsterId, int pos)
    {
        this.monsterId = monsterId;
        this.pos = pos;
    }
}
