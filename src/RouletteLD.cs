/*
 * Supplies the weighted outcome table for a roulette bet level. getRouletteRateFor maps levels 0,
 * 1 and 2 to their own builder and returns null for any other level; each builder returns a new
 * list, so a caller may change it freely. The three tables currently hold the same weights, which
 * sum to 100 to match RouletteMain.Bet's 1 to 100 dice, and the list order sets which dice values
 * each outcome covers.
 */
using UnityEngine;
using System.Collections.Generic;

public class RouletteLD
{
    public static List<RouletteRate> getRouletteRateFor(int betLevel)
    {
        Debug.Log("get roulette rates for betLevel : " + betLevel);
        switch (betLevel)
        {
            case 0:
                return getRateForBetLevel0();
            case 1:
                return getRateForBetLevel1();
            case 2:
                return getRateForBetLevel2();
        }
        return null;
    }

    public static List<RouletteRate> getRateForBetLevel0()
    {
        // Order matters: Bet walks these cumulatively, so NOTHING takes dice 1 to 20 and SKIN only
        // the final value 100.
        return new List<RouletteRate>()
        {
            new RouletteRate(RouletteResultType.NOTHING,20),
            new RouletteRate(RouletteResultType.GOLD,15),
            new RouletteRate(RouletteResultType.BLUEPRINTS,10),
            new RouletteRate(RouletteResultType.RESOURCES,15),
            new RouletteRate(RouletteResultType.ITEM,15),
            new RouletteRate(RouletteResultType.PIRATE_ITEM,15),
            new RouletteRate(RouletteResultType.FIGHT,9),
            new RouletteRate(RouletteResultType.SKIN,1)
        };
    }

    public static List<RouletteRate> getRateForBetLevel1()
    {
        return new List<RouletteRate>()
        {
            new RouletteRate(RouletteResultType.NOTHING,20),
            new RouletteRate(RouletteResultType.GOLD,15),
            new RouletteRate(RouletteResultType.BLUEPRINTS,10),
            new RouletteRate(RouletteResultType.RESOURCES,15),
            new RouletteRate(RouletteResultType.ITEM,15),
            new RouletteRate(RouletteResultType.PIRATE_ITEM,15),
            new RouletteRate(RouletteResultType.FIGHT,9),
            new RouletteRate(RouletteResultType.SKIN,1)
        };
    }

    public static List<RouletteRate> getRateForBetLevel2()
    {
        return new List<RouletteRate>()
        {
            new RouletteRate(RouletteResultType.NOTHING,20),
            new RouletteRate(RouletteResultType.GOLD,15),
            new RouletteRate(RouletteResultType.BLUEPRINTS,10),
            new RouletteRate(RouletteResultType.RESOURCES,15),
            new RouletteRate(RouletteResultType.ITEM,15),
            new RouletteRate(RouletteResultType.PIRATE_ITEM,15),
            new RouletteRate(RouletteResultType.FIGHT,9),
            new RouletteRate(RouletteResultType.SKIN,1)
        };
    }
}

/// <summary>
/// One outcome and its weight, in points out of the table's total of 100.
/// </summary>
public class RouletteRate
{
    public RouletteResultType type;
    public int rate;

    public RouletteRate(RouletteResultType type, int rate)
    {
        this.type = type;
        this.rate = rate;
    }
}
