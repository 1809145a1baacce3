/*
 * Implements the platform-services interface for web and DRM-free builds, backed by PlayFab for
 * login, statistics and user data. RefreshAndCheckStatut logs in once with the id from
 * UUIDGenerator.GetUniqueID. Its success handler stores the PlayFab id and then reads all user
 * data into PlayerModel. SaveInCloud and ReadFromFile exchange two user-data keys, "player" and
 * "team", serialized with LitJson. The stat, item and social methods answer at once with fixed or
 * empty values instead of calling a service.
 */
using System;
using System.Collections.Generic;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;

public class WebPlatformServices : IPlatformServices {
    /// <summary>
    /// Empty until a login succeeds. RefreshAndCheckStatut treats a non-empty value as already
    /// logged in, and ReadFromFile sends it as the player to read, so reads belong after
    /// OnLoginSuccess.
    /// </summary>
    string playFabId = string.Empty;

    public WebPlatformServices()
    {
    }

    public string GetPlatformName() {
        // DevUtils.IS_DRM_FREE changes only the reported name; every other method here behaves the
        // same in both builds.
        if (DevUtils.IS_DRM_FREE)
        {
            return "DRM FREE";
        }
        return "WEB";
    }

    public bool hasBoughtTheGame() {
        // The web build reports the game as bought in every case, so no purchase check is made.
        return true;
    }

    public void openTheReviewWindow()
    {
        // Opens a fixed store review page in the default browser through Unity; nothing comes back
        // to the game.
        Application.OpenURL("https://store.steampowered.com/recommended/recommendgame/429620");
    }

    public void RefreshAndCheckStatut() {
        // Once OnLoginSuccess has stored an id, later calls return here without any network
        // request.
        if (playFabId != null && !string.Empty.Equals(playFabId))
        {
            return;
        }
        // The title id is set before the login call because PlayFabClientAPI requests are
        // addressed to that title.
        PlayFabSettings.TitleId = "YOUR_TITLE_ID"; // Please change this value to your own titleId from PlayFab Game Manager
        Debug.Log("let's logging");

        // CreateAccount = true lets the first login with a new custom id create the PlayFab
        // account, so a fresh install needs no separate sign-up.
        var request = new LoginWithCustomIDRequest { 
                CustomId = UUIDGenerator.GetUniqueID(), CreateAccount = true };
        // The login is asynchronous: "end logging" prints before either handler runs, and the
        // method returns before playFabId is set.
        PlayFabClientAPI.LoginWithCustomID(request, OnLoginSuccess, OnLoginFailure);
        Debug.Log("end logging");
    }

    private void OnLoginSuccess(LoginResult result)
    {
        Debug.Log("Congratulations, you made your first successful API call!");
        playFabId = result.PlayFabId;
        // Loading starts only after the id is stored, because ReadFromFile puts playFabId into its
        // request.
        ReadFromFile("all", new StorageCallback(null, null));
    }

    private void OnLoginFailure(PlayFabError error)
    {
        Debug.LogWarning("Something went wrong with your first API call.  :(");
        Debug.LogError("Here's some debug information:");
        // Failure only logs the report; playFabId stays empty, so the next RefreshAndCheckStatut
        // call tries to log in again.
        Debug.LogError(error.GenerateErrorReport());
    }


    public void GetPlayerInfos(PlayerInfosCallback callback)
    {
        PlayerInfos playerInfos = new PlayerInfos();
        // Integer Random.Range excludes the upper bound, so the suffix runs from 28472 to 948273,
        // for example "Anyonmous#500000"; the name is not stored, so each call can give a
        // different one.
        playerInfos.name = "Anyonmous#"+UnityEngine.Random.Range(28472,948274);
        playerInfos.platformId = UUIDGenerator.GetUniqueID();
        playerInfos.platformSprite = null;
        // The callback runs synchronously, before GetPlayerInfos returns.
        callback.success(playerInfos);
    }


     public Sprite GetPlayerIcon(string platformId) {
        return null;
    }

    public void GetFriendList(PlayerFriendListCallback callback) {
        callback.success(new List<PlatformFriend>());
    }

    /// <summary>
    /// The stat methods call success at once with 0 and send nothing to PlayFab.
    /// </summary>
    public void GetGameStat(string gameStat, GetGameStatCallback callback) {
        callback.success(0);
    }

    public void SetGameStat(string gameStat, int value, SetGameStatCallback callback) {
        callback.success(0);
    }

    public void IncreaseGameState(string gameStat, int increment, SetGameStatCallback callback) {
        callback.success(0);
    }

    public void SubmitScore(string leaderboard, int highScore) {
        Debug.Log("submit score : "+highScore);
        List<StatisticUpdate> UserStatistics = new List<StatisticUpdate>();
        // The score goes to the PlayFab statistic "Endless Dungeon" with Version 0.
        StatisticUpdate newCount = new StatisticUpdate { StatisticName = "Endless Dungeon", Value = highScore, Version = 0 };
        UserStatistics.Add(newCount);


    
        var request = new UpdatePlayerStatisticsRequest { Statistics = UserStatistics };
        // Both outcomes are only logged and the caller gets no result; on error the PlayFabError
        // is serialized with LitJson for the log.
        PlayFabClientAPI.UpdatePlayerStatistics(request,
            (UpdatePlayerStatisticsResult result) =>
            {
                Debug.Log("Successfully updated user stats");
            },
            (PlayFabError error) =>
            {
                Debug.Log("Got error setting user stats ");
                Debug.Log(LitJson.JsonMapper.ToJson(error));
            });
  

    }

    public void ShowLeaderboard(string leaderboard) {
    }

    public string LoadFromCloud(string fileName) {
        
        return string.Empty;
    }

    public void SaveInCloud(string data, string fileName) {
        // The data argument is replaced: "player" always holds MobileCloudManager's light cloud
        // save and "team" only the team and bench, the two keys ReadFromFile looks for.
        data = LitJson.JsonMapper.ToJson(MobileCloudManager.GetLightCloud());
        string jsonTeamModel = LitJson.JsonMapper.ToJson(MobileCloudManager.GetOnlyTeamAndBench());
        var request = new UpdateUserDataRequest {
            Data = new Dictionary<string, string> {
                {"player", data},
                {"team", jsonTeamModel}
            }
        };
        // Both keys are written in one request; failure is only logged, with fileName in the
        // message.
        PlayFabClientAPI.UpdateUserData(request,
            (UpdateUserDataResult result) =>
            {
                Debug.Log("Successfully updated user data");
            },
            (PlayFabError error) =>
            {
                Debug.Log("Got error setting user datasave "+fileName);
                Debug.Log(LitJson.JsonMapper.ToJson(error));
            });
    }



    /// <summary>
    /// Returns null at once; the data arrives later in the GetUserData handlers, which load it into
    /// PlayerModel and report through storageCallback. Keys = null asks for every key of the
    /// player.
    /// </summary>
    public string ReadFromFile(string filename, StorageCallback storageCallback) {

      var request = new GetUserDataRequest() {
        PlayFabId = playFabId,
        Keys = null
      };  
        
        PlayFabClientAPI.GetUserData(request, 
        (result) =>
        {
            Debug.Log("Got user data:");
            // With no stored data, the model keeps what PlayerModel loaded (the local save or a new
            // game) and the load is reported as done.
            if (result.Data == null || result.Data.Count == 0){
                Debug.Log("No user data available");
                storageCallback.success();
            }
            else{
                bool hasFindPlayer = false; // update from playfab
                bool hasFindTeam = false; // update from playfab

                // Each matching key is deserialized as a CloudSave and passed to
                // PlayerModel.LoadFromCloudSave; the two checks are independent, so a result
                // holding both keys runs both branches.
                foreach (var item in result.Data)
                {
                    Debug.Log("    " + item.Key + " == " + item.Value.Value);
                    if(item.Key.Equals("player")){
                        
                        CloudSave cloudSave = LitJson.JsonMapper.ToObject<CloudSave>(item.Value.Value);
                       
                        PlayerModel.Instance.LoadFromCloudSave(cloudSave);
                        hasFindPlayer = true;
                    }
                    if(item.Key.Equals("team")){
                        
                        CloudSave cloudSave = LitJson.JsonMapper.ToObject<CloudSave>(item.Value.Value);
                      
                        PlayerModel.Instance.LoadFromCloudSave(cloudSave);
                       

                        Debug.Log("number of char : "+PlayerModel.Instance.team.warriorList.Count);
                        
                        // A non-empty warrior list after loading "team" means a saved team was
                        // restored; a stored team with zero warriors leads to FirstInitialization
                        // instead.
                        if(PlayerModel.Instance.team.warriorList.Count>0){
                            Debug.Log("file exist !! read json");
                            PlayerModel.Instance.waitingAsyncLoad = true;
                        }
                        else {
                            Debug.Log("#### First init ###");
                            PlayerModel.Instance.FirstInitialization();
                            PlayerModel.Instance.waitingAsyncLoad = false;
                        }
                        PlayerModel.Instance.waitingAsyncLoad = false;
                        // When set, delegateAfterLoad runs after the team load and before
                        // storageCallback.success.
                        if(PlayerModel.Instance.delegateAfterLoad != null)
                            PlayerModel.Instance.delegateAfterLoad();

                        // success is called from the "team" branch; a result holding only "player"
                        // reaches FirstInitialization below with no success call.
                        storageCallback.success();
                        hasFindTeam = true;
                        
                    }

                }
                // If either key was absent, FirstInitialization runs after the loop, even after a
                // "player" save was loaded; with both keys present this block is skipped.
                if(!hasFindPlayer || !hasFindTeam)
                {
                    PlayerModel.Instance.FirstInitialization();
                    PlayerModel.Instance.waitingAsyncLoad = false;
                }
            }      
        },
        (error) =>
        {
            Debug.Log("Got error retrieving user data:");
            Debug.Log(error.ErrorMessage);
            // The error delegate is optional, so it is checked for null before the call.
            if (storageCallback.error != null)
                storageCallback.error();
        });

       return null;
    }
    
    public void SaveInFile(string json, string fileName, StorageCallback storageCallback) {
        string saveJSONcomplete =LitJson.JsonMapper.ToJson(PlayerModel.Instance.GetCloudSave()).ToString();
        
   
    
    }

    /// <summary>
    /// The item, vote and social methods below do nothing or return empty values, and the callbacks
    /// they receive are not called.
    /// </summary>
    public void CreateItem(CreateItemCallback callback) {
    }

    public void UpdateItem(UpdateItemCallback callback, ulong itemId, string patchNotes, string content, string preview, string title, string description, List<string> tagList, string language) {
    }

    public void QueryItems(UpdateItemCallback callback) {
    }

    public List<ulong> GetItemsSubscribed() {
        return new List<ulong>();
    }

    public InstallInfos GetInstallInfosForItem(ulong itemId) {
        return new InstallInfos();
    }

    public void VoteForItem(ulong itemId, bool voteUp) {
    }

    public void GetVoteForItem(ulong itemId, GetUserVoteCallback callback) {
    }

    public void InvitePeopleOnFacebook() {
    }

    /// <summary>
    /// No social network is reported as supporting screenshots.
    /// </summary>
    public bool IsScreenshotAvailableOnSocialNetwork(SocialNetworkType socialNetwork) {
        return false;
    }


    public void ShareOnSocialNetwork(SocialNetworkType socialNetwork, string text, string url, Texture2D texture) {
        // Sharing only logs the network name.
        Debug.Log("demo share on : "+socialNetwork);
        
    }

}
