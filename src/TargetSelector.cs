using System.Collections.Generic;
using UnityEngine;

namespace fight
{
    /// <summary>
    /// Gamepad cursor on the fight grid: slot p is on row p / 2, in the front column when p is
    /// even. direction ±1 moves right/left, ±2 down/up; the answer is the position of the nearest
    /// target that way, or -1.
    /// </summary>
    public class TargetSelector
    {
        // monsters stand on the right: their front column is the left one
        public static int getNextTarget(int currentPosition, int direction, List<GameObject> targetList)
        {
            return find(currentPosition, direction, targetList, 1);
        }

        // heroes stand on the left: their front column is the right one
        public static int getNextCharacterTarget(int currentPosition, int direction, List<GameObject> targetList)
        {
            return find(currentPosition, direction, targetList, -1);
        }

        static int find(int currentPosition, int direction, List<GameObject> targetList, int rightIsBack)
        {
            int row = currentPosition / 2, column = currentPosition % 2;
            int best = -1, bestDistance = int.MaxValue;
            foreach (GameObject go in targetList)
            {
                int position = go.GetComponent<Fighter>().position;
                int dRow = position / 2 - row, dColumn = (position % 2 - column) * rightIsBack;
                int along = direction == 1 ? dColumn : direction == -1 ? -dColumn : direction == 2 ? dRow : -dRow;
                int across = (direction == 1 || direction == -1) ? Mathf.Abs(dRow) : Mathf.Abs(dColumn);
                if (along <= 0)
                {
                    continue;
                }
                int distance = along * 10 + across;
                if (distance < bestDistance)
                {
                    bestDistance = distance;
                    best = position;
                }
            }
            return best;
        }
    }
}
