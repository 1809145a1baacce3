/*
 * Implements IPlatformServices for PS4: saving and loading go through the Sony SavedGame plugin,
 * achievements map to trophies, and player, friend, leaderboard, cloud and item calls return fixed
 * or empty results. RefreshAndCheckStatut must run first, since it attaches a
 * PlaystationSaveDelegate to the plugin events and initialises the plugin; loads then finish
 * asynchronously in that delegate. Save and load share one slot, built by GetSlotParam. Game stats
 * live in the player's achievement progression under a "DR_" prefix. Reaching the mapped maximum
 * awards the trophy at the achievement's position in the trophy list.
 */
using System;
using UnityEngine;
using System.Text;
using System.Collections.Generic;
using Sony.PS4.SavedGame;
using PlaystationIntegration;


public class PlaystationPlatformServices : IPlatformServices
{
	public PlaystationPlatformServices() {  }
    /// <summary>
    /// Relative to the app root supplied by GetIconPath and joined to it as a plain string.
    /// </summary>
    static string iconPathWithinUnity = "Media/StreamingAssets/SaveIcon.png";
    private PlaystationSaveDelegate psDelegate;

    public string GetPlatformName()
    {
        return "PS4";
    }

    public bool hasBoughtTheGame()
    {
        return true;
    }

    public void openTheReviewWindow()
    {
        Application.OpenURL("https://store.steampowered.com/recommended/recommendgame/429620");
    }

    public bool IsBusy()
    {
        return SaveLoad.IsBusy;
    }

    /// <summary>
    /// Must run before any load or save, or loaded data never reaches PlayerModel. Each call
    /// creates a new delegate and adds it alongside earlier ones, so calling twice makes every
    /// event handled twice.
    /// </summary>
    public void RefreshAndCheckStatut()
    {
        // subscribe
        psDelegate = new PlaystationSaveDelegate();

        //subscribe Main logging events:
        Main.OnLog += psDelegate.OnLog;
        Main.OnLogWarning += psDelegate.OnLogWarning;
        Main.OnLogError += psDelegate.OnLogError;

        // subscribe to events on SaveLoad
        SaveLoad.OnGameSaved += psDelegate.OnSavedGameSaved;
        SaveLoad.OnGameLoaded += psDelegate.OnSavedGameLoaded;
        SaveLoad.OnGameDeleted += psDelegate.OnSavedGameDeleted;
        SaveLoad.OnCanceled += psDelegate.OnSavedGameCanceled;
        SaveLoad.OnSaveError += psDelegate.OnSaveError;
        SaveLoad.OnLoadError += psDelegate.OnLoadError;
        SaveLoad.OnLoadNoData += psDelegate.OnLoadNoData;

        Main.Initialise();
    }

	/// <summary>
	/// Calls back synchronously with fixed placeholder player details and no sprite.
	/// </summary>
	public void GetPlayerInfos (PlayerInfosCallback callback)
    {
        PlayerInfos playerInfos = new PlayerInfos();
        playerInfos.name = "Demo";
        playerInfos.platformId = "Demo";
        playerInfos.platformSprite = null;

        callback.success(playerInfos);
    }

    public Sprite GetPlayerIcon(string platformId)
    {
        return null;
    }

    public void GetFriendList(PlayerFriendListCallback callback)
    {
        callback.success(new List<PlatformFriend>());
    }

    public void GetGameStat (string gameStat, GetGameStatCallback callback)
    {
        // Stats are looked up with a "DR_" prefix, e.g. "KILLS" reads the progression stored under
        // "DR_KILLS".
        callback.success(PlayerModel.Instance.player.GetProgressionOfAchievement("DR_" + gameStat));
    }

    public void SetGameStat (string gameStat, int value, SetGameStatCallback callback)
    {
        // The callback receives the new value before the trophy check runs.
        ConsoleAchievementProgression achivementProgression = PlayerModel.Instance.player.GetAchievementProgression("DR_" + gameStat);
        achivementProgression.progression = value;
        callback.success(achivementProgression.progression);
        CheckAchievementFinish(achivementProgression);
    }

    public void IncreaseGameState(string gameStat, int increment, SetGameStatCallback callback)
    {
        ConsoleAchievementProgression achivementProgression = PlayerModel.Instance.player.GetAchievementProgression("DR_" + gameStat);
        // Adds rather than overwrites; a negative increment lowers progression, and the check
        // below then awards nothing.
        achivementProgression.progression += increment;
        callback.success(achivementProgression.progression);
        CheckAchievementFinish(achivementProgression);
    }

    private void CheckAchievementFinish(ConsoleAchievementProgression achivementProgression)
    {
        // Runs on every set or increase, so once progression is at or above the maximum each later
        // update awards again. For example, with a max of 10, progression going 10 then 11 calls
        // AwardTrophy twice.
        if(achivementProgression.progression >= AchievementsMapper.getMaxNumberForAchievement(achivementProgression.achievement))
        {
            // The trophy id is the achievement's position in the PS4 trophy list; if the
            // achievement is absent, IndexOf gives -1 and that value is passed on unchanged.
            int trophy_id = AchievementsMapper.GetPS4TrophiesList().IndexOf(achivementProgression.achievement);
            Debug.Log("unlock trophy at index : " + trophy_id);
            Sony.NP.Trophies.AwardTrophy(trophy_id);
        }
    }

	public void SubmitScore (string leaderboard, int highScore)
	{}

	public void ShowLeaderboard(string leaderboard)
    {}

	// CLOUD
	public string LoadFromCloud(string fileName)
    {
        return string.Empty;
    }

	public void SaveInCloud(string data, string fileName) { }

    /// <summary>
    /// Result is "/app0/" plus the relative path: "/app0/Media/StreamingAssets/SaveIcon.png".
    /// </summary>
    static string GetIconPath()
    {
        string iconPath = string.Empty;
        if (string.IsNullOrEmpty(iconPath))
        {
            // THIS IS NOT REALLY THE ROOT PATH OF THE DEVICE (IO.Path won't work)
            iconPath = "/app0/";
        }
        return iconPath + iconPathWithinUnity;
    }

    /// <summary>
    /// Shared by load and save so both address the same "drsave" directory; user 0 and a null title
    /// id are passed as they are.
    /// </summary>
    public static SaveLoad.SavedGameSlotParams GetSlotParam()
    {
        SaveLoad.SavedGameSlotParams slotParams = new SaveLoad.SavedGameSlotParams();
        string saveTitle = "Dungeon Rushers - game save";
        slotParams.userId = 0;
        slotParams.titleId = null;
        slotParams.dirName = "drsave";
        slotParams.title = saveTitle;
        slotParams.newTitle = string.Empty;
        slotParams.subTitle = string.Empty;
        slotParams.detail = "Your save in Dungeon Rushers";

        slotParams.iconPath = GetIconPath();

        // Requests a two-button system dialog when there is not enough space to save.
        slotParams.noSpaceSysMsg = SaveLoad.DialogSysmsgType.TwoButtons;

        return slotParams;
    }

    /// <summary>
    /// Only starts an asynchronous load and returns an empty string at once. The filename and
    /// callback are ignored; the data arrives later through
    /// PlaystationSaveDelegate.OnSavedGameLoaded.
    /// </summary>
    public string ReadFromFile (string filename, StorageCallback storageCallback)
    {
        SaveLoad.LoadGame(GetSlotParam(), false);
        return string.Empty;
    }

	/// <summary>
	/// Ignores the passed JSON and file name and saves the whole current player model instead.
	/// </summary>
	public void SaveInFile (string json, string fileName, StorageCallback storageCallback)
	{
        SaveAll();
    }

    public static void SaveAll()
    {
        // Serialises PlayerModel's cloud save to JSON, then to UTF-8 bytes, the form
        // OnSavedGameLoaded decodes.
        var bytes = Encoding.UTF8.GetBytes(LitJson.JsonMapper.ToJson(PlayerModel.Instance.GetCloudSave()));
        SaveLoad.SaveGame(bytes, GetSlotParam(), false);
    }

	// PUBLISHER CONTENT

	public void CreateItem (CreateItemCallback callback)
    {}

	public void UpdateItem (UpdateItemCallback callback, ulong itemId, string patchNotes, string content, string preview,
      		string title, string description, List<string> tagList, string language)
    {}

	public void QueryItems (UpdateItemCallback callback)
    { }

	public List<ulong> GetItemsSubscribed()
    {
        return new List<ulong>();
	}

	public InstallInfos GetInstallInfosForItem (ulong itemId)
    {
        return new InstallInfos();
	}

	public void VoteForItem (ulong itemId, bool voteUp)
    {  }

	public void GetVoteForItem (ulong itemId, GetUserVoteCallback callback)
    {}

	public void InvitePeopleOnFacebook ()
	{ }

    public bool IsScreenshotAvailableOnSocialNetwork(SocialNetworkType socialNetwork)
    {
        return false;
    }

	/// <summary>
	/// Only logs the network name; nothing is shared.
	/// </summary>
	public void ShareOnSocialNetwork (SocialNetworkType socialNetwork, string text, string url, Texture2D texture)
	{
        Debug.Log("demo share on : " + socialNetwork.ToString());
    }
}
