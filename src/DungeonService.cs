/// <summary>
/// Quest-level dungeon state: the quest being played and its heroic key.
/// </summary>
public class DungeonService
{
    public static int currentQuestId;

    /// <summary>
    /// Records that the heroic key of the current quest was won and saves the player.
    /// </summary>
    public static void obtainHeroicKey()
    {
        DungeonModel.Instance.heroicKeyObtained = true;
        QuestFinished questFinished = PlayerService.getQuestFinishedInformation(currentQuestId);
        if (questFinished != null)
        {
            questFinished.heroicKeyObtained = true;
        }
        PlayerModel.Instance.player.Save();
    }
}
