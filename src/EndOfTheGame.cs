using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// The individual epilogues: once shown, it tells the epilogue of each hero of the team in turn;
/// next() goes on and the last one closes it.
/// </summary>
public class EndOfTheGame : MonoBehaviour
{
    public Text epilogueText;
    public Image characterImage;
    List<Warrior> warriorList = new List<Warrior>();
    int index;

    void OnEnable()
    {
        warriorList = new List<Warrior>(PlayerModel.Instance.team.warriorList);
        index = -1;
        next();
    }

    public void next()
    {
        index++;
        if (index >= warriorList.Count)
        {
            gameObject.SetActive(false);
            return;
        }
        Warrior warrior = warriorList[index];
        epilogueText.text = Strings.Get("EPILOGUE_CHAR_" + warrior.classeId);
        characterImage.sprite = SpriteCacheGetter.GetSpriteCache().GetSprite(warrior.getFaceName());
        Debug.Log("epilogue of char_" + warrior.classeId);
    }
}
