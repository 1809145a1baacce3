/// <summary>
/// Progression of one platform achievement ("DR_" + stat) kept in the player's save.
/// </summary>
public class ConsoleAchievementProgression
{
    public string achievement;
    public int progression;

    public ConsoleAchievementProgression()
    {
    }

    public ConsoleAchievementProgression(string achievement)
    {
        this.achievement = achievement;
    }
}
