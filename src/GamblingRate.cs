/// <summary>
/// Pairs a GamblingType with its integer weight in a rate table.
/// </summary>
public class GamblingRate
{
	public GamblingType type;
	public int rate;
	public GamblingRate (GamblingType type, int rate)
	{
		this.type = type;
		this.rate = rate;
	}
}
