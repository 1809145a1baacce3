using System.Linq;

/// <summary>
/// Rules on the player's progress.
/// </summary>
public class PlayerService
{
    public static void addGold(int gold)
    {
        PlayerModel.Instance.player.gold += gold;
        PlayerModel.Instance.saveAll();
    }

    public static int getCurrentQuestId()
    {
        return PlayerModel.Instance.player.currentQuestNumber;
    }

    // quests up to the current one are open; a quest after an optional one opens with it
    public static bool canAccessQuest(Quest quest)
    {
        int current = getCurrentQuestId();
        return quest.number <= current || (quest.previousQuestIsOptional && quest.number - 1 <= current);
    }

    // null when the quest was never finished
    public static QuestFinished getQuestFinishedInformation(int questNumber)
    {
        return PlayerModel.Instance.player.questFinishedList.FirstOrDefault(q => q.questId == questNumber);
    }

    public static bool hasCharacter(int classeId)
    {
        return TeamService.GetWarriorOfClass(classeId) != null;
    }

    // a profile icon for each act reached
    public static void checkUnlockedIcons()
    {
        Player player = PlayerModel.Instance.player;
        bool changed = false;
        for (int theme = 1; theme <= player.getCurrentTheme(); theme++)
        {
            if (!player.iconUnlockedList.Contains("icon" + theme))
            {
                player.iconUnlockedList.Add("icon" + theme);
                changed = true;
            }
        }
        if (changed)
        {
            player.Save();
        }
    }
}
