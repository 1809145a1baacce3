/*
 * Decides whether the cloud copy of the game save should replace the local one, and pushes the
 * local state to the cloud. On Android it loads a named snapshot through Google Play Saved Games
 * and settles snapshot conflicts itself; on iOS it fetches the Game Center saves and loads the one
 * with the same name. Both paths turn the JSON into a CloudSave and pass it to
 * CheckIfCloudSaveBetter, which prefers more warriors and, on a tie, the later lastSaveDatetime.
 * The static fields are shared state that hold saving back until a load has been attempted.
 */
using System.Linq;
using UnityEngine;
using System;
using SA.Common.Pattern;
using SA.Common.Models;
using LitJson;

public class MobileCloudManager {

	/// <summary>
	/// Set by LoadFromCloud once a load is started, not when it finishes. Both save methods return
	/// early while it is false.
	/// </summary>
	public static bool triedToLoadFromCloud = false;

	public static Action afterCloudCallback = null;
	/// <summary>
	/// Warrior count of the last cloud save examined. It stays 0 until one is read, and while it is
	/// 0 the smaller-team guard in SaveInCloudAndroid is off.
	/// </summary>
	public static int numberOfCharactersInCloud = 0;
	//android loading methods

	public static void LoadFromCloud()
	{
		Debug.LogError("Cloud: Load from cloud");
		if (DevUtils.isAndroid ()) {
			LoadDRSnapshot ();	
		} else {
			CheckIfWeNeedToLoadInCloudIOS();
		}

		// The flag is set right after the asynchronous request is issued, so a save can pass this
		// check before the cloud data has arrived.
		triedToLoadFromCloud=true;
	}

	public static void CheckIfCloudSaveBetter(CloudSave cloudSave)
	{
		Debug.Log("Cloud: number of warriors in Cloud : " + cloudSave.team.warriorList.Count + " number in team : " + PlayerModel.Instance.team.warriorList.Count);
		// Recorded before the enabled check below, so the count guards Android saves even when
		// this cloud save is not applied.
		numberOfCharactersInCloud = cloudSave.team.warriorList.Count;

		// The cloud save is ignored only when cloud is off in all three places: the build
		// constant, the local settings and the cloud save's own settings.
		if(!DevUtils.CLOUD_ENABLED_ON_MOBILE && !PlayerModel.Instance.settings.isCloudEnableOnMobile && !cloudSave.settings.isCloudEnableOnMobile)
		{
			Debug.LogError("Cloud: not enable on mobile");
			// Example: local 1 against cloud 3 offers to enable cloud, but local 2 against cloud 3
			// does not. The prompt also needs a splash screen to be present.
			if(PlayerModel.Instance.team.warriorList.Count == 1 && cloudSave.team.warriorList.Count>1)
			{
				if(PlayerModel.Instance.splashMain != null)
				{
					Debug.Log("We have a cloud save, but cloud not enable, propose to enable it");
					PlayerModel.Instance.splashMain.ShowConfirmDialogForCloudSave(cloudSave);

				}
			}
			return;
		}

		// Warrior count decides first: local 2 against cloud 4 loads the cloud, and local 4
		// against cloud 2 keeps local. The timestamp only decides on equal counts, and an equal
		// timestamp keeps local.
		if (PlayerModel.Instance.team.warriorList.Count < cloudSave.team.warriorList.Count) {
			Debug.Log ("Cloud: more char in cloud, load it !!!");
			LoadFromCloud (cloudSave);
		} else if (PlayerModel.Instance.team.warriorList.Count > cloudSave.team.warriorList.Count) {
			Debug.Log ("Cloud: less char in cloud, don't load it");
		} else {
			if (PlayerModel.Instance.player.lastSaveDatetime.Ticks >= cloudSave.player.lastSaveDatetime.Ticks) {
				Debug.Log ("Cloud: save in cloud older, don't do anything: current " + PlayerModel.Instance.player.lastSaveDatetime + " / cloud = " + cloudSave.player.lastSaveDatetime);
			} else {
				LoadFromCloud (cloudSave);
			}
		}
	}

	public static void LoadFromCloud(CloudSave cloudSave)
	{
		Debug.Log("Cloud: replace local datas by cloud datas");
		PlayerModel.Instance.LoadFromCloudSave(cloudSave);
	}

	public static void InvokeCallback()
	{
		if (afterCloudCallback != null) {
			// The async-load wait flag is cleared only when a continuation is set, and before it
			// runs.
			PlayerModel.Instance.waitingAsyncLoad=false;
			afterCloudCallback.Invoke ();
		}
	}

	public static void LoadDRSnapshot(){
		Debug.Log("Cloud: LoadDRSnapshot android ");
		GooglePlaySavedGamesManager.ActionGameSaveLoaded += ActionGameSaveLoaded;
		GooglePlaySavedGamesManager.ActionConflict += ActionGameLoadedConflict;
		// The result arrives in ActionGameSaveLoaded, or in ActionGameLoadedConflict when the
		// service reports two versions.
		Singleton<GooglePlaySavedGamesManager>.Instance.LoadSpanshotByName(DevUtils.DR_CLOUD_SAVE_NAME);
	
	}

	static void ActionGameSaveLoaded (GP_SpanshotLoadResult res ) {
		if (res.IsSucceeded) { 
			Debug.Log ("Cloud: load json : " + res.Snapshot.stringData);
			try
			{
				var cloudSave = JsonMapper.ToObject<CloudSave>(res.Snapshot.stringData);
				CheckIfCloudSaveBetter(cloudSave);
				InvokeCallback();
			}
			catch(Exception e)
			{
				// A JSON that does not map to CloudSave ends here. The callback is still invoked,
				// so the continuation does not wait on a bad cloud save.
				Debug.LogError("Cloud: Exception : " + e);
				InvokeCallback();
			}
		} else {
			// A failed load is taken to mean no save exists, so the local state is pushed as the
			// first snapshot.
			Debug.LogError("no cloud save available, we create one");
			SaveInCloudAndroid();
			InvokeCallback();
		}
	}

	

	/// <summary>
	/// Chooses which of two snapshots survives, in the same order as CheckIfCloudSaveBetter. A side
	/// with no data or no warrior list loses, then the larger warrior count wins, then the later
	/// save time wins. Ties, and any exception while parsing or comparing, go to the conflicting
	/// snapshot.
	/// </summary>
	static void ActionGameLoadedConflict (GP_SnapshotConflict res) {
		if(res.Snapshot == null || res.Snapshot.stringData == null)
		{
			res.Resolve(res.ConflictingSnapshot);
			return;
		}
		if(res.ConflictingSnapshot == null || res.ConflictingSnapshot.stringData == null)
		{
			res.Resolve(res.Snapshot);
			return;
		}
		try{
		var cloudSave = JsonMapper.ToObject<CloudSave>(res.Snapshot.stringData);
		var cloudSaveConflict = JsonMapper.ToObject<CloudSave>(res.ConflictingSnapshot.stringData);

			
		if(cloudSave == null || cloudSave.team == null || cloudSave.team.warriorList == null)
		{
			res.Resolve(res.ConflictingSnapshot);
			return;
		}
		if(cloudSaveConflict == null || cloudSaveConflict.team == null || cloudSaveConflict.team.warriorList == null)
		{
			res.Resolve(res.Snapshot);
			return;
		}
		if(cloudSave.team.warriorList.Count > cloudSaveConflict.team.warriorList.Count)
		{
			res.Resolve(res.Snapshot);
			return;
		}
		if(cloudSave.team.warriorList.Count == cloudSaveConflict.team.warriorList.Count)
		{
			// Example: both sides hold 3 warriors, so the snapshot is kept only if it was saved
			// strictly later. A null player throws, and the catch below resolves to the
			// conflicting snapshot.
			if(cloudSave.player.lastSaveDatetime.Ticks > cloudSaveConflict.player.lastSaveDatetime.Ticks)
			{
				res.Resolve(res.Snapshot);
				return;
			}
		}
		}catch(Exception){
			Debug.LogError("one cloud save missing lastSaveDatetime");
		}
		res.Resolve(res.ConflictingSnapshot);
	}
	//android saving methods
	public static void SaveInCloudAndroid()
	{
		// Refusing to save before a load has been attempted keeps local state from overwriting the
		// cloud before the two are compared.
		if(!triedToLoadFromCloud)
		{
			return;
		}
		// Example: the cloud last held 5 warriors and local has 3, so the save is skipped. With 5
		// or more local warriors, or no cloud count seen yet, it goes ahead.
		if(numberOfCharactersInCloud > 0 && PlayerModel.Instance.team.warriorList.Count<numberOfCharactersInCloud)
		{
			Debug.LogError("Cloud: Don't save before trying load !");
			return;
		}
		DateTime datetime = PlayerModel.Instance.player.lastSaveDatetime;
		Debug.Log ("Cloud: New  Game Save Requested, Creating new save..");
		var fileName = DevUtils.DR_CLOUD_SAVE_NAME;
		var description = "Modified data at: " + datetime.ToString ("MM/dd/yyyy H:mm:ss");
		int nTheme = PlayerModel.Instance.player.getCurrentTheme();
		// The cover image is built by copying the pixels in the theme 1 background sprite's region
		// of its texture into a new texture the size of the sprite.
		var spr = Resources.Load<Sprite> ("sprites/fight/themes/theme_1/theme_1_background");
		var texture = new Texture2D ((int)spr.rect.width, (int)spr.rect.height);
		var pix = spr.texture.GetPixels ((int)spr.textureRect.x, 
			(int)spr.textureRect.y, 
			(int)spr.textureRect.width, 
			(int)spr.textureRect.height);
		texture.SetPixels (pix);
		texture.Apply ();

		GooglePlaySavedGamesManager.ActionGameSaveResult += ActionGameSaveResult;
		// The outcome comes back in ActionGameSaveResult.
		Singleton<GooglePlaySavedGamesManager>.Instance.CreateNewSnapshot(fileName, description, texture, JsonMapper.ToJson(GetSaveToPushInCloud()),0);
	}

	static void ActionGameSaveResult (GP_SpanshotLoadResult result) {

		// Unsubscribing first means each subscription made by SaveInCloudAndroid handles only one
		// result.
		GooglePlaySavedGamesManager.ActionGameSaveResult -= ActionGameSaveResult;
		Debug.Log ("Cloud: ActionGameSaveResult: " + result.Message);
		if (result.IsSucceeded) { 
			Debug.Log ("Cloud: Games Saved: " + result.Snapshot.meta.Title);
		} else {
			Debug.Log ("Cloud: Games Save Failed");
		}
	}

	/// <summary>
	/// The cloud comparisons read the team's warrior list and the player's lastSaveDatetime from
	/// the save built here.
	/// </summary>
	public static CloudSave GetSaveToPushInCloud()
	{
		var cloudSave = new CloudSave (PlayerModel.Instance.player, 
			PlayerModel.Instance.team, 
			PlayerModel.Instance.bench, 
			PlayerModel.Instance.inventory, 
			PlayerModel.Instance.settings,
			PlayerModel.Instance.workshop,
			PlayerModel.Instance.builderInformations,
			PlayerModel.Instance.dungeonInProgress);
		return cloudSave;
	}

	/// <summary>
	/// Leaves team, bench and the dungeon in progress null, and marks the save as light.
	/// </summary>
	public static CloudSave GetLightCloud()
	{
		CloudSave cloudSave = new CloudSave (PlayerModel.Instance.player, 
			null, 
			null,
			PlayerModel.Instance.inventory, 
			PlayerModel.Instance.settings,
			PlayerModel.Instance.workshop,
			PlayerModel.Instance.builderInformations,
			null);
		cloudSave.light=true;
		return cloudSave;
	}

	/// <summary>
	/// The counterpart of GetLightCloud: it keeps only team and bench, and is also marked light.
	/// </summary>
	public static CloudSave GetOnlyTeamAndBench()
	{
		CloudSave cloudSave = new CloudSave (null, 
			PlayerModel.Instance.team, 
			PlayerModel.Instance.bench,
			null, 
			null,
			null,
			null,
			null);
		cloudSave.light=true;
		return cloudSave;
	}

	void HandleActionSavesResolved (GK_SavesResolveResult res) {
		if (res.IsSucceeded) { 
			Debug.Log ("Resolved loaded");
		} else {
			Debug.Log ("Failed: " + res.Error.ToString ());
		}

	}

//IOS loading methods
	public static void CheckIfWeNeedToLoadInCloudIOS()
	{
		Debug.Log("CheckIfWeNeedToLoadInCloudIOS");
		if (!GameCenterManager.IsInitialized) {
			Debug.LogError("GameCenter not initialized !");
			return;
		}
		ISN_GameSaves.ActionSavesFetched += HandleActionSavesFetched;
		Singleton<ISN_GameSaves>.Instance.FetchSavedGames();
	}


	static void HandleActionSavesFetched (GK_FetchResult res) {
		if (res.IsSucceeded) { 
			Debug.Log ("Cloud: " + res.SavedGames.Count + " saves loaded.");
			if (res.SavedGames.Count > 0) {
				foreach (GK_SavedGame savedGame in res.SavedGames) {
					Debug.Log ("Cloud: Selected game : " + savedGame.Name);
					// Only saves with the shared save name are loaded; any other is logged and
					// left alone. If several saves match, each is loaded and compared in turn.
					if(savedGame.Name.Equals(DevUtils.DR_CLOUD_SAVE_NAME))
					{
						Debug.Log("save found, load datas");
						savedGame.ActionDataLoaded += ActionDataLoaded;
						savedGame.LoadData();
					}
					else
					{
						Debug.Log("unselectable : " + savedGame.Name + " delete it ?");
					}
				}
			}
		} else {
			Debug.Log ("Cloud: HandleActionSavesFetched Failed: " + res.Error.Message);
		}
	}

	static void ActionDataLoaded (GK_SaveDataLoaded saveDataLoaded ) {
		// Game Center returns the save as raw bytes, which are decoded as UTF-8 before JSON
		// mapping.
		var stringData = System.Text.Encoding.UTF8.GetString (saveDataLoaded.SavedGame.Data);
		Debug.Log ("Cloud: ActionDataLoaded / success json = " + stringData	);
		var cloudSave = JsonMapper.ToObject<CloudSave>(stringData);
		CheckIfCloudSaveBetter(cloudSave);
		saveDataLoaded.SavedGame.ActionDataLoaded -= ActionDataLoaded;
	}
	//ios saving methods
	public static void SaveOnIOS()
	{
		if (!GameCenterManager.IsInitialized) {
			Debug.LogError("GameCenter not initialized !");
			return;
		}
		if(!triedToLoadFromCloud)
		{
			Debug.LogError("Cloud: Don't save before trying load !");
			return;
		}
		// Unlike Android, the iOS save goes through the platform service and does not check the
		// cloud warrior count.
		string json = JsonMapper.ToJson(GetSaveToPushInCloud());

		PlatformIntegrationManager.Instance.platformService.SaveInCloud(json, DevUtils.DR_CLOUD_SAVE_NAME);
	}
	
}
