/// <summary>
/// Plain record of one ranked game's player, result, rewards, dungeon and team.
/// </summary>
public class RankedHistory {

    public RankedHistory()
    {

    }

    public string playerName;

	public string iconName;

	public int result;

    public int score;

    public int gold;

    public int star;

	public string dungeon;

	public Team team;
}
