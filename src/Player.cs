using System;
using System.Collections.Generic;

/// <summary>
/// The player's progress (gold, quests, profile, skins, ...). Saved as player.json.
/// </summary>
public class Player : LocalDataObject
{
    public string STORAGE_FILE = "player.json";

    public int gold;
    // quest to play now (0-based; 69 = epilogue)
    public int currentQuestNumber;
    public List<QuestFinished> questFinishedList = new List<QuestFinished>();
    public List<string> dialogAlreadyViewed = new List<string>();
    public bool animationForFlagHasBeenPlayed;
    public bool animationForSecondaryFlagHasBeenPlayed;
    // best floor of the endless dungeon
    public int floorAchieved;
    public OnlineProfile onlineProfile;
    public string email;
    // themes bought
    public List<int> themeUnlockedList = new List<int>();
    public bool pirateThemeUnlocked;
    public SkinManager skinManager = new SkinManager();
    // legacy currency, turned into blueprints (item 1058) at start-up
    public int architectContract;
    // a copy that must check its licence counts as hacked until the licence server allows it
    public bool isOnHackedVersion = DevUtils.NEED_CHECK_LICENCE;
    public DateTime lastSaveDatetime = DateTime.Now;
    // the shop has a new stock the player has not seen
    public bool needRefreshShop;
    // item ids for sale (null = not drawn yet)
    public List<int> shopItemList;
    public List<string> iconUnlockedList = new List<string>();
    // help read before it moved to the settings
    public List<string> helpReadList;
    public List<ConsoleAchievementProgression> achievementProgressionList = new List<ConsoleAchievementProgression>();

    public SkinManager GetSkinManager()
    {
        return skinManager;
    }

    // act of the current quest: 1 to 4
    public int getCurrentTheme()
    {
        return getThemeOfQuest(currentQuestNumber);
    }

    public static int getThemeOfQuest(int questNumber)
    {
        int end = 0;
        for (int theme = 1; theme < 4; theme++)
        {
            end += DRUtils.getNumberOfQuestPerTheme(theme);
            if (questNumber < end)
            {
                return theme;
            }
        }
        return 4;
    }

    // level of the items found at that quest: 2 per act (1-2, 3-4, 5-6, 7-9)
    public int getItemLevel(int questNumber)
    {
        int theme = getThemeOfQuest(questNumber);
        int start = 0;
        for (int t = 1; t < theme; t++)
        {
            start += DRUtils.getNumberOfQuestPerTheme(t);
        }
        int progress = Math.Max(0, questNumber - start) * 2 / DRUtils.getNumberOfQuestPerTheme(theme);
        return 2 * theme - 1 + progress;
    }

    // the quests of the first two acts are finished (demo builds)
    public void preloadWithQuests()
    {
        int demoQuests = DRUtils.getNumberOfQuestPerTheme(1) + DRUtils.getNumberOfQuestPerTheme(2);
        for (int i = 0; i < demoQuests; i++)
        {
            if (questFinishedList.Find(q => q.questId == i) == null)
            {
                QuestFinished questFinished = new QuestFinished();
                questFinished.questId = i;
                questFinished.pourcentAchieved = 100;
                questFinishedList.Add(questFinished);
            }
        }
        currentQuestNumber = Math.Max(currentQuestNumber, demoQuests);
    }

    public int GetProgressionOfAchievement(string achievement)
    {
        ConsoleAchievementProgression progression = achievementProgressionList.Find(a => a.achievement == achievement);
        return progression == null ? 0 : progression.progression;
    }

    public ConsoleAchievementProgression GetAchievementProgression(string achievement)
    {
        ConsoleAchievementProgression progression = achievementProgressionList.Find(a => a.achievement == achievement);
        if (progression == null)
        {
            progression = new ConsoleAchievementProgression();
            progression.achievement = achievement;
            achievementProgressionList.Add(progression);
        }
        return progression;
    }
}
