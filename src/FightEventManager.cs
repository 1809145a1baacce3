/*
 * Picks the fighters the crumbling ceiling will fall on. Every hero and monster slot first loses
 * its mark, then up to CRUMBLING_TARGETS distinct fighters are drawn at random among the living,
 * non-obstacle fighters in active slots, and marked.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Crumbling ceiling: at each new cycle the fighters marked in the cycle before are hit, and new
/// ones are marked.
/// </summary>
public class FightEventManager
{
    public const int CRUMBLING_TARGETS = 2;

    public static void chooseTheTargetsForCrumbling()
    {
        FightMain fightMain = FightModel.Instance.fightMain;
        List<Fighter> living = new List<Fighter>();
        List<GameObject> slots = new List<GameObject>(fightMain.characterObjectList);
        slots.AddRange(fightMain.monsterObjectList);
        foreach (GameObject go in slots)
        {
            Fighter fighter = go.GetComponent<Fighter>();
            fighter.targetedForCrumbling = false;
            fighter.crumblingMarker.SetActive(false);
            if (go.activeSelf && fighter.isAlive() && !fighter.isAnObstacle()) living.Add(fighter);
        }
        // With one eligible fighter only one is marked, and with none nothing is.
        for (int i = 0; i < CRUMBLING_TARGETS && living.Count > 0; i++)
        {
            Fighter chosen = living[Random.Range(0, living.Count)];
            // Removing the chosen fighter keeps it from being drawn twice; Random.Range excludes
            // living.Count.
            living.Remove(chosen);
            chosen.targetedForCrumbling = true;
            chosen.crumblingMarker.SetActive(true);
            Debug.Log("the ceiling will fall on " + chosen.getName());
        }
    }
}
