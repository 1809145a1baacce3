using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The loss window: a shade darkens the fight, and its button leaves the dungeon.
/// </summary>
public class GameOverWindow : MonoBehaviour
{
    public Image shade;

    public void beginShading()
    {
        Debug.Log("game over");
        StartCoroutine(shading());
    }

    IEnumerator shading()
    {
        for (int i = 0; i <= 10; i++)
        {
            shade.color = new Color(0, 0, 0, 0.08f * i);
            yield return new WaitForSeconds(0.1f);
        }
    }

    public void exit()
    {
        FightModel.Instance.fightMain.exitDungeon();
    }
}
