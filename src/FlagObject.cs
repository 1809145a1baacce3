using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One quest flag on the world map. A click selects it alone and shows its quest in the quest
/// window; a finished quest shows its done mark and result.
/// </summary>
[RequireComponent(typeof(Animator))]
public class FlagObject : MonoBehaviour
{
    public bool selected;
    public Quest quest;
    public QuestFinished questFinished;
    public GameObject doneMark;
    public GameObject selectedMark;
    public Text resultText;

    void LateUpdate()
    {
        if (selectedMark.activeSelf != selected) selectedMark.SetActive(selected);
    }

    public void SetQuest(Quest quest)
    {
        this.quest = quest;
    }

    public void loadForQuestFinished(QuestFinished questFinished)
    {
        this.questFinished = questFinished;
        doneMark.SetActive(questFinished != null);
        resultText.text = questFinished != null && quest != null && quest.isManor() ? questFinished.pourcentAchieved + "%" : "";
        Debug.Log("flag of quest " + quest.number + (questFinished != null ? " done " + resultText.text : ""));
    }

    public void OnMouseDown()
    {
        PlayerModel.Instance.campaignMain.unselectAllFlag();
        selected = true;
        PlayerModel.Instance.campaignMain.loadQuestInfo(quest);
    }
}
