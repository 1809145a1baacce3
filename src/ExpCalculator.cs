/// <summary>
/// Experience thresholds. getExpForLevel(n) is the total experience needed to leave level n
/// (100, 300, 600, ...); getExpForLevel(0) = 0. Crafters use half these amounts.
/// </summary>
public class ExpCalculator
{
    public const int MAX_LEVEL = 20;
    public const int MAX_CRAFT_LEVEL = 10;

    public static int getExpForLevel(int level)
    {
        return level <= 0 ? 0 : 50 * level * (level + 1);
    }

    public static int getCrafterExpForLevel(int level)
    {
        return level <= 0 ? 0 : 25 * level * (level + 1);
    }
}
