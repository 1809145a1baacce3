using System;
using System.IO;
using LitJson;
using UnityEngine;

/// <summary>
/// The player's state (progress, heroes, items, settings, ...) and its saves: one JSON file per part
/// in Application.persistentDataPath, plus backup.json (all parts) while the player has more than one
/// hero. Also holds the screens that are open.
/// </summary>
public class PlayerModel
{
    public const string BACKUP_FILE = "backup.json";

    internal static PlayerModel instance;

    public Player player = new Player();
    public Team team = new Team();
    public Team bench = new Team("bench.json");
    public Inventory inventory = new Inventory();
    public Settings settings;
    public Workshop workshop = new Workshop();
    public BuilderInformations builderInformations = new BuilderInformations();
    public DungeonInProgress dungeonInProgress = new DungeonInProgress();

    public string currentScene;
    public bool SAVE_CORRUPTED;
    public bool waitingAsyncLoad;
    public bool dungeonLoaded;
    public Action delegateAfterLoad;
    public bool shouldBackToCampaign;
    public string viewToReachAfterConfiguration;
    public bool menuCollapse;

    // screens, set by each screen when it starts
    public SplashMain splashMain;
    public ShopMain shopMain;
    public RouletteMain rouletteScene;
    public CampaignMain campaignMain;
    public InfiniteDungeonMain infiniteDungeonMain;
    public ManorMain manorMain;
    public SkinMain skinScene;
    public EquipmentMain equipmentMain;
    public CraftMain craftMain;
    public DungeonCreationMain dungeonCreationMain;
    public MenusInstance menusInstance;

    // the model starts with the save on disk, or a new game
    public static PlayerModel Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new PlayerModel();
                instance.settings = new Settings();
                try
                {
                    instance.LoadLocal();
                }
                catch (Exception e)
                {
                    Debug.LogError("can't load the local save : " + e.Message);
                }
            }
            return instance;
        }
    }

    // the local save, then on mobile the cloud save; only the Android answers call the splash back
    // (MobileCloudManager.InvokeCallback), so only Android waits for it
    public void Load()
    {
        LoadLocal();
        if (DevUtils.isMobile())
        {
            waitingAsyncLoad = DevUtils.isAndroid();
            MobileCloudManager.LoadFromCloud();
        }
    }

    // reads the local save (an exception when a part can't be read); no save starts a new game
    void LoadLocal()
    {
        if (!File.Exists(LocalDataObject.GetPath("player.json")))
        {
            Debug.Log("no local save, new game");
            FirstInitialization();
            return;
        }
        player = LocalDataObject.LoadObject<Player>("player.json") ?? new Player();
        team = LocalDataObject.LoadObject<Team>("team.json") ?? NewTeam();
        bench = LocalDataObject.LoadObject<Team>("bench.json") ?? new Team("bench.json");
        inventory = LocalDataObject.LoadObject<Inventory>("inventory.json") ?? new Inventory();
        settings = LocalDataObject.LoadObject<Settings>("settings.json") ?? settings ?? new Settings();
        workshop = LocalDataObject.LoadObject<Workshop>("workshop.json") ?? new Workshop();
        builderInformations = LocalDataObject.LoadObject<BuilderInformations>("builder.json") ?? new BuilderInformations();
        dungeonInProgress = LocalDataObject.LoadObject<DungeonInProgress>("dungeonInProgress.json") ?? new DungeonInProgress();
        Debug.Log("local save loaded : " + team.warriorList.Count + " hero(es), " + player.gold + " gold");
    }

    // the PS4 save is read by the platform; after runs once it is loaded
    public void LoadOnPS4(Action after)
    {
        delegateAfterLoad = after;
        waitingAsyncLoad = true;
        // no PS4 save yet (a first start): the local game goes on
        Sony.PS4.SavedGame.SaveLoad.OnLoadNoData += msg => { waitingAsyncLoad = false; after(); };
        PlatformIntegrationManager.Instance.platformService.ReadFromFile(DevUtils.DR_CLOUD_SAVE_NAME, null);
    }

    // a new game: one hero, a little gold and two potions; the settings are kept
    public void FirstInitialization()
    {
        player = new Player();
        player.gold = 200;
        team = NewTeam();
        bench = new Team("bench.json");
        inventory = new Inventory();
        inventory.itemList.Add(new ItemInventory(1, 2));
        if (settings == null)
        {
            settings = new Settings();
        }
        workshop = new Workshop();
        builderInformations = new BuilderInformations();
        dungeonInProgress = new DungeonInProgress();
        saveAll();
    }

    static Team NewTeam()
    {
        Team newTeam = new Team();
        newTeam.warriorList.Add(TeamService.newWarrior(0, 1, 1));
        return newTeam;
    }

    public void saveAll()
    {
        player.lastSaveDatetime = DateTime.Now;
        player.Save();
        team.Save();
        bench.Save();
        inventory.Save();
        settings.Save();
        workshop.Save();
        builderInformations.Save();
        dungeonInProgress.Save();
        if (team.warriorList.Count + bench.warriorList.Count > 1)
        {
            File.WriteAllText(LocalDataObject.GetPath(BACKUP_FILE), JsonMapper.ToJson(GetCloudSave()));
        }
        // the platform's copy: PS4 save data, the web player's PlayFab data, the mobile cloud save
        if (DevUtils.isPS4() && !Application.isEditor) PlaystationPlatformServices.SaveAll();
        else if (DevUtils.isWeb()) PlatformIntegrationManager.Instance.platformService.SaveInCloud(null, DevUtils.DR_CLOUD_SAVE_NAME);
        else if (DevUtils.isAndroid()) MobileCloudManager.SaveInCloudAndroid();
        else if (DevUtils.isIOS()) MobileCloudManager.SaveOnIOS();
    }

    // a backup that can be read, with a player and at least one hero
    public bool isBackupValid()
    {
        try
        {
            CloudSave backup = ReadBackup();
            return backup != null && backup.player != null && backup.team != null && backup.team.warriorList.Count > 0;
        }
        catch (Exception)
        {
            return false;
        }
    }

    public void LoadFromBackup()
    {
        Debug.Log("load the backup");
        CloudSave backup = ReadBackup();
        if (backup == null)
        {
            throw new FileNotFoundException("no backup");
        }
        LoadFromCloudSave(backup);
    }

    static CloudSave ReadBackup()
    {
        string path = LocalDataObject.GetPath(BACKUP_FILE);
        return File.Exists(path) ? JsonMapper.ToObject<CloudSave>(File.ReadAllText(path)) : null;
    }

    public CloudSave GetCloudSave()
    {
        return new CloudSave(player, team, bench, inventory, settings, workshop, builderInformations, dungeonInProgress);
    }

    // takes the parts the save holds and saves them locally
    public void LoadFromCloudSave(CloudSave cloudSave)
    {
        if (cloudSave.player != null) player = cloudSave.player;
        if (cloudSave.team != null) team = cloudSave.team;
        if (cloudSave.bench != null) bench = cloudSave.bench;
        if (cloudSave.inventory != null) inventory = cloudSave.inventory;
        if (cloudSave.settings != null) settings = cloudSave.settings;
        if (cloudSave.workshop != null) workshop = cloudSave.workshop;
        if (cloudSave.builderInformations != null) builderInformations = cloudSave.builderInformations;
        if (cloudSave.dungeonInProgress != null) dungeonInProgress = cloudSave.dungeonInProgress;
        team.STORAGE_FILE = "team.json";
        bench.STORAGE_FILE = "bench.json";
        saveAll();
    }
}
