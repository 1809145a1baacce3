/*
 * Fills the turn bar from FightModel's turn list on each refreshTurnList call. The first fighters,
 * as many as there are face images, get their face sprite, white when alive and gray when dead.
 * Images left over are hidden. The text names every fighter, including those past the last image.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The turn bar: the faces of the fighters in turn order (the dead ones dimmed).
/// </summary>
public class TurnContainer : MonoBehaviour
{
    public List<Image> faceImageList = new List<Image>();
    public Text turnText;

    public void refreshTurnList()
    {
        List<Fighter> turnList = FightModel.Instance.turnList;
        List<string> names = new List<string>();
        for (int i = 0; i < turnList.Count; i++)
        {
            names.Add(turnList[i].getName());
            if (i < faceImageList.Count)
            {
                faceImageList[i].sprite = SpriteCacheGetter.GetSpriteCache().GetSprite(turnList[i].getFaceName());
                faceImageList[i].color = turnList[i].isAlive() ? Color.white : Color.gray;
                faceImageList[i].gameObject.SetActive(true);
            }
        }
        // Starts at the list's count: with 3 fighters and 5 images, images 3 and 4 hide; with more
        // fighters than images it does nothing.
        for (int i = turnList.Count; i < faceImageList.Count; i++)
        {
            faceImageList[i].gameObject.SetActive(false);
        }
        // Every name joined, e.g. "A > B > C".
        turnText.text = string.Join(" > ", names);
        Debug.Log("turn order : " + turnText.text);
    }
}
