/*
 * Fills the window from a Quest and the player's progress, then starts the quest. launchQuest
 * stores the quest in DungeonService and DungeonModel, then loads the scene for its kind.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The quest window of the world map: name, theme, result of the selected quest, and its launch:
/// a manor opens its floors, the endless dungeon its floors, any other quest its dungeon.
/// </summary>
public class QuestDetailWindow : MonoBehaviour
{
    public Text questNameText;
    public Text questNumberText;
    public Text resultText;
    public Image themeImage;
    public Button launchButton;
    public Quest quest;

    public void loadForQuest(Quest quest)
    {
        this.quest = quest;
        questNameText.text = Strings.Get(quest.getNameKey());
        questNumberText.text = Strings.Get("QUEST") + " " + quest.number;
        // The path uses the theme number twice; for example, theme 3 gives
        // sprites/fight/themes/theme_3/theme_3_background.
        themeImage.sprite = Resources.Load<Sprite>("sprites/fight/themes/theme_" + quest.dungeon.theme + "/theme_" + quest.dungeon.theme + "_background");
        QuestFinished questFinished = PlayerService.getQuestFinishedInformation(quest.number);
        // Empty when the quest is unfinished; a finished manor shows its percentage, so 40 gives
        // "40%", and any other quest shows the QUEST_DONE text.
        resultText.text = questFinished == null ? "" : (quest.isManor() ? questFinished.pourcentAchieved + "%" : Strings.Get("QUEST_DONE"));
        launchButton.interactable = PlayerService.canAccessQuest(quest);
        Debug.Log("quest " + quest.number + " selected, theme " + quest.dungeon.theme + (questFinished != null ? ", finished" : ""));
    }

    public void launchQuest()
    {
        // Does nothing before a quest is loaded, and checks again the access rule that set the
        // button.
        if (quest == null || !PlayerService.canAccessQuest(quest))
        {
            return;
        }
        DungeonService.currentQuestId = quest.number;
        DungeonModel.Instance.currentQuest = quest;
        // The endless flag is tested before the manor check, so a quest with both opens the
        // endless dungeon.
        if (quest.isInfiniteDungeon)
        {
            DungeonModel.Instance.dungeon = quest.dungeon;
            SceneTransition.LoadScene("InfiniteDungeonScene");
        }
        else if (quest.isManor())
        {
            DungeonModel.Instance.manorSelected = quest;
            SceneTransition.LoadScene("ManorScene");
        }
        else
        {
            // Only a plain quest gets a dungeon instance created; the endless dungeon is given the
            // quest's dungeon directly.
            DungeonModel.Instance.createDungeonInstance(quest.dungeon);
            SceneTransition.LoadScene("ExplorationScene");
        }
    }
}
