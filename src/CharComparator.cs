using System.Collections.Generic;

/// <summary>
/// Turn order: the faster first; on a tie heroes before monsters, then by slot.
/// </summary>
public class CharComparator : IComparer<Fighter>
{
    public int Compare(Fighter a, Fighter b)
    {
        int speedA = a.getFighter() != null ? a.getFighter().speed : int.MinValue;
        int speedB = b.getFighter() != null ? b.getFighter().speed : int.MinValue;
        if (speedA != speedB) return speedB.CompareTo(speedA);
        if (a.isAMonster() != b.isAMonster()) return a.isAMonster() ? 1 : -1;
        return a.position.CompareTo(b.position);
    }
}
