using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lines of the fight grid: slots 0, 2, 4 are the front line (nearer the centre), 1, 3, 5 the
/// back line; slot 2k+1 stands behind slot 2k.
/// </summary>
public class TargetingUtil
{
    public static bool isFrontLinePosition(int position)
    {
        return position % 2 == 0;
    }

    public static bool isBackLinePosition(int position)
    {
        return position % 2 == 1;
    }

    public static List<GameObject> getPossibleTargetWithFrontCalculation(CharInFight launcher, List<GameObject> monsterObjectList)
    {
        return getReachableTargets(monsterObjectList);
    }

    // the living fighters of the list but those of the back line with a living one in front
    public static List<GameObject> getReachableTargets(List<GameObject> objectList)
    {
        List<GameObject> result = new List<GameObject>();
        foreach (GameObject go in objectList)
        {
            Fighter fighter = go.GetComponent<Fighter>();
            if (!go.activeSelf || !fighter.isAlive())
            {
                continue;
            }
            bool protectedByFront = false;
            if (isBackLinePosition(fighter.position))
            {
                foreach (GameObject other in objectList)
                {
                    Fighter front = other.GetComponent<Fighter>();
                    protectedByFront |= other.activeSelf && front.isAlive() && front.position == fighter.position - 1;
                }
            }
            if (!protectedByFront) result.Add(go);
        }
        return result;
    }
}
