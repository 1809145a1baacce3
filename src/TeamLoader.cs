using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Draws the faces of the current team in its slots, in team order; slots beyond the team hide.
/// </summary>
public class TeamLoader : MonoBehaviour
{
    public List<Image> faceList;

    public void loadTeam()
    {
        List<Warrior> warriorList = PlayerModel.Instance.team.warriorList;
        for (int i = 0; i < faceList.Count; i++)
        {
            faceList[i].gameObject.SetActive(i < warriorList.Count);
            if (i < warriorList.Count)
            {
                faceList[i].sprite = SpriteCacheGetter.GetSpriteCache().GetSprite(warriorList[i].getFaceName());
                Debug.Log("team face " + i + " : " + warriorList[i].getFaceName());
            }
        }
    }
}
