// Stand-in for the Sony NP toolkit (Sony.NP.Trophies): trophies awarded are kept in memory and logged.
using System.Collections.Generic;
using UnityEngine;

namespace Sony.NP
{
    public static class Trophies
    {
        public static readonly HashSet<int> awarded = new HashSet<int>();

        public static void AwardTrophy(int trophyId)
        {
            if (trophyId < 0) Debug.LogError("[PS4] invalid trophy id " + trophyId);
            else if (awarded.Add(trophyId)) Debug.Log("[PS4] trophy awarded: " + trophyId);
        }
    }
}
