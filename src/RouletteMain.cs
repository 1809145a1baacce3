/*
 * Drives the roulette scene. Start registers the scene on PlayerModel, sets how many bet levels
 * the current theme unlocks and prepares that many buttons with their prices. Bet takes the price
 * from the player's gold, saves the level in the static selectedBetLevel, rolls a dice against
 * RouletteLD's weights and starts the spin; RouletteAnimation then calls ShowResult, which turns
 * the stored type and level into a reward, a pirate fight or a skin. RouletteResultModal.ReSpin
 * reads the static level and the registered scene to roll again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class RouletteMain : SceneWithBack
{
    /// <summary>
    /// Indexed by bet level; it needs at least as many prices as available levels, which Start
    /// checks and only logs.
    /// </summary>
    public List<int> betPriceList;
    public RouletteAnimation rouletteAnimation;
    public GameObject infoContainer;
    /// <summary>
    /// RefreshGamblingButtons unlocks and loads the first numberOfAvailableBetLevel buttons by
    /// index, so the list must hold that many; further buttons are left as they are.
    /// </summary>
    public List<RouletteButton> rouletteButtonList;
    public RouletteResultModal rouletteResultModal;
    public GameObject nothingResultModal;

    /// <summary>
    /// Set by Bet and read by ShowResult after the spin, so the two must run in that order for the
    /// result to match the roll.
    /// </summary>
    private RouletteResultType selectedType;

    /// <summary>
    /// Static so RouletteResultModal can respin at the same level; ShowResult and
    /// ThemeCorrespondingToSelectedBetLevel also read it.
    /// </summary>
    public static int selectedBetLevel;

    /// <summary>
    /// Start lowers this for themes 1 to 3 (to 1, 1 and 2); theme 4 and any other theme keep all 3
    /// levels.
    /// </summary>
    private int numberOfAvailableBetLevel = 3;

	// Use this for initialization
	void Start ()
    {
        // Registering the scene lets ReSpin call back into it through PlayerModel.
        PlayerModel.Instance.currentScene = "RouletteScene";
        PlayerModel.Instance.rouletteScene = this;
        // The menu music is restarted only when a different kind is playing and a MusicHelper
        // exists.
        if (!MusicManager.doesCurrentMusicIsType(MusicType.MENU) &&
            MusicHelper.Instance != null)
        {
            MusicHelper.Instance.playWithLoop(MusicManager.generateMusic(MusicType.MENU));
        }

        //chek the numberOfAvailableBetLevel by checking the current Theme
        switch (PlayerModel.Instance.player.getCurrentTheme())
        {
            //Add only one Buton when < theme 3
            case 1:
                this.numberOfAvailableBetLevel = 1;
                break;
            case 2:
                this.numberOfAvailableBetLevel = 1;
                break;
            //add two butons at theme 3
            case 3:
                this.numberOfAvailableBetLevel = 2;
                break;
            //add three butons at theme 4
            case 4:
                this.numberOfAvailableBetLevel = 3;
                break;
        }

        //Check if the number of button can match the actual betPriceList
        //log an error if not
        if (this.betPriceList.Count < this.numberOfAvailableBetLevel)
        {
            // Only logged; the buttons are still refreshed afterwards.
            Debug.LogError("Incorrect betPriceList value");
        }

        //Refresh the 3 gambling button
        this.RefreshGamblingButtons();
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Unlock and load 3 buttons or less if not available
    /// </summary>
    public void RefreshGamblingButtons()
    {
        //Initialize the buttton available
        for (int i = 0; i < this.numberOfAvailableBetLevel; i++)
        {
            //Need to unlock the buton
            this.rouletteButtonList.ElementAt(i).isLocked = false;
            
            //Load The button to teh right betTime
            this.rouletteButtonList.ElementAt(i).LoadButtonForPrice(GetBetPrice(i), i);
        }
    }

    /// <summary>
    /// Shows text in the scene's info container for the given delay; used here to report a failed
    /// dungeon build.
    /// </summary>
    public void DisplayInformation(string information, float delay)
    {
        this.infoContainer.GetComponent<InfoContainer>().showInfoDuring(information, delay);
    }

    /// <summary>
    /// Get the price for the given betLevel
    /// </summary>
    /// <param name="betLevel"></param>
    /// <returns></returns>
    public int GetBetPrice(int betLevel)
    {
        // -1 marks no match; the loop takes betPriceList[betLevel] only for levels below
        // numberOfAvailableBetLevel. Example: with 2 levels available, level 2 finds nothing and
        // gets 9999.
        int price = -1;

        //Check the right price for the given betLevel
        for (int i = 0; i < this.numberOfAvailableBetLevel; i++)
        {
            if (betLevel == i)
            {
                price = this.betPriceList[i];
            }
        }

        //Not Supposed to go here, all betLevel should be supported
        if (price == -1)
        {
            Debug.LogError("Bet level not supported");
            return 9999;
        }

        return price;
    }

    //Bet
    public void Bet(int price, int betLevel = 0)
    {
        Debug.Log("price : " + price + " / betLevel : " + betLevel);
        // Gold is taken before the roll; ReSpin passes 0, so a respin costs nothing.
        PlayerModel.Instance.player.gold -= price;

        //Get Rate For The Betlevel
        List<RouletteRate> rateList = RouletteLD.getRouletteRateFor(betLevel);

        //Save the level selected
        selectedBetLevel = betLevel;

        // Range with int arguments excludes the upper bound, so the dice runs from 1 to 100, which
        // is 100 values.
        int diceValue = UnityEngine.Random.Range(1, 101);
        // Running sum of the weights; with RouletteLD's tables it reaches 100 at the last entry,
        // so every dice value from 1 to 100 finds a type.
        int totalRate = 0;

        // Walks the cumulative rates: with 20, 15, 10... a dice of 1 to 20 gives NOTHING, 21 to 35
        // gives GOLD, 36 to 45 gives BLUEPRINTS. If none matches, selectedType keeps its previous
        // value.
        foreach (var rate in rateList)
        {
            totalRate += rate.rate;

            if (diceValue <= totalRate)
            {
                Debug.Log("Type selected : " + rate.type + " with a chance of "+ rate.rate + "% dice value = "+ diceValue);
                this.selectedType = rate.type;
                break;
            }
        }

        this.rouletteAnimation.Spin(this.selectedType);
    }

    //Function call by RouletteAnimation after completing the Spin
    //Manage the modal opening depending of the Result type
    public void ShowResult()
    {
        // Each outcome scales with the saved bet level; a level outside 0 to 2 leaves every
        // amount, level and character at 0.
        switch (this.selectedType)
        {
            case RouletteResultType.NOTHING:
                int nothingGoldValue = 0;
                switch (selectedBetLevel)
                {
                    case 0:
                        nothingGoldValue = 10;
                        break;

                    case 1:
                        nothingGoldValue = 150;
                        break;

                    case 2:
                        nothingGoldValue = 1000;
                        break;
                }
                // The modal is shown before the gold is added; NOTHING still pays 10, 150 or 1000
                // gold by level.
                this.ShowGoldResult(nothingGoldValue);
                PlayerService.addGold(nothingGoldValue);
                break;

            case RouletteResultType.GOLD:
                int goldValue = 0;
                switch (selectedBetLevel)
                {
                    case 0:
                        goldValue = 150;
                        break;

                    case 1:
                        goldValue = 600;
                        break;

                    case 2:
                        goldValue = 2200;
                        break;
                }
                this.ShowGoldResult(goldValue);
                PlayerService.addGold(goldValue);
                break;

            case RouletteResultType.BLUEPRINTS:
                int NumberOfBlueprint = 0;
                switch (selectedBetLevel)
                {
                    case 0:
                        NumberOfBlueprint = 5;
                        break;

                    case 1:
                        NumberOfBlueprint = 15;
                        break;

                    case 2:
                        NumberOfBlueprint = 30;
                        break;
                }
                this.ShowBlueprintResult(NumberOfBlueprint);
                // The same item id 1058 is used by ShowBlueprintResult for the drop shown, so the
                // two must stay in step.
                InventoryService.AddNumberOfItem(1058, NumberOfBlueprint);
                break;

            // Resource and item rewards pick from a level range: the minimum is the first level of
            // the bet's theme, the maximum the player's item level at a quest number. Level 0 caps
            // at the end of theme 2, level 2 at the current quest, and level 1 at the current
            // quest while in theme 3, else at the end of theme 3.
            case RouletteResultType.RESOURCES:
                int NumberOfResource = 0;
                int minLevelResource = 0;
                int maxLevelResource = 0;
                switch (selectedBetLevel)
                {
                    case 0:
                        NumberOfResource = 2;
                        minLevelResource = GamblingUtils.getLevelMinForTheme(1);
                        maxLevelResource = PlayerModel.Instance.player.getItemLevel(DRUtils.getNumberOfQuestPerTheme(1) + DRUtils.getNumberOfQuestPerTheme(2));
                        break;

                    case 1:
                        NumberOfResource = 5;
                        minLevelResource = GamblingUtils.getLevelMinForTheme(3);
                        if (PlayerModel.Instance.player.getCurrentTheme() == 3)
                        {
                            maxLevelResource = PlayerModel.Instance.player.getItemLevel(PlayerModel.Instance.player.currentQuestNumber);
                        } else
                        {
                            maxLevelResource = PlayerModel.Instance.player.getItemLevel(DRUtils.getNumberOfQuestPerTheme(1) + DRUtils.getNumberOfQuestPerTheme(2) + DRUtils.getNumberOfQuestPerTheme(3));
                        }
                        break;

                    case 2:
                        NumberOfResource = 5;
                        minLevelResource = GamblingUtils.getLevelMinForTheme(4);
                        maxLevelResource = PlayerModel.Instance.player.getItemLevel(PlayerModel.Instance.player.currentQuestNumber);
                        break;

                    default:
                        break;
                }
                this.ShowAndAddResourcesResult(NumberOfResource, minLevelResource, maxLevelResource);
                break;

            // Uses the same level range rules as RESOURCES, but grants a single non-heroic item.
            case RouletteResultType.ITEM:
                int minLevelItem = 0;
                int maxLevelItem = 0;
                switch (selectedBetLevel)
                {
                    case 0:
                        minLevelItem = GamblingUtils.getLevelMinForTheme(1);
                        maxLevelItem = PlayerModel.Instance.player.getItemLevel(DRUtils.getNumberOfQuestPerTheme(1) + DRUtils.getNumberOfQuestPerTheme(2));
                        break;

                    case 1:
                        minLevelItem = GamblingUtils.getLevelMinForTheme(3);
                        if (PlayerModel.Instance.player.getCurrentTheme() == 3)
                        {
                            maxLevelItem = PlayerModel.Instance.player.getItemLevel(PlayerModel.Instance.player.currentQuestNumber);
                        }
                        else
                        {
                            maxLevelItem = PlayerModel.Instance.player.getItemLevel(DRUtils.getNumberOfQuestPerTheme(1) + DRUtils.getNumberOfQuestPerTheme(2) + DRUtils.getNumberOfQuestPerTheme(3));
                        }
                        break;

                    case 2:
                        minLevelItem = GamblingUtils.getLevelMinForTheme(4);
                        maxLevelItem = PlayerModel.Instance.player.getItemLevel(PlayerModel.Instance.player.currentQuestNumber);
                        break;

                    default:
                        break;
                }
                this.ShowAndAddItemResult(minLevelItem, maxLevelItem);
                break;

            case RouletteResultType.PIRATE_ITEM:
                this.ShowAndAddPirateItemResult();
                break;

            // Both values go to SetUpAndLaunchPirateDungeon, the first as its monster parameter
            // and the second as its max threat. The threat is twice a quest count: the current
            // quest id, or, once the player is past the bet's theme, the total quests up to it.
            // Example: at level 0 with current quest id 7 and theme 2, the threat is 14.
            case RouletteResultType.FIGHT:
                int monsterThreat = 0;
                int mazeThreat = 0;
                switch (selectedBetLevel)
                {
                    case 0:
                        monsterThreat = -2;
                        if (PlayerModel.Instance.player.getCurrentTheme() > 2)
                        {
                            mazeThreat = (DRUtils.getNumberOfQuestPerTheme(1) + DRUtils.getNumberOfQuestPerTheme(2)) * 2;
                        } else
                        {
                            mazeThreat = PlayerService.getCurrentQuestId() * 2;
                        }
                        break;

                    case 1:
                        monsterThreat = -3;
                        if (PlayerModel.Instance.player.getCurrentTheme() > 3)
                        {
                            mazeThreat = (DRUtils.getNumberOfQuestPerTheme(1) + DRUtils.getNumberOfQuestPerTheme(2) + DRUtils.getNumberOfQuestPerTheme(3)) * 2;
                        } else
                        {
                            mazeThreat = PlayerService.getCurrentQuestId() * 2;
                        }
                        break;

                    case 2:
                        monsterThreat = -4;
                        mazeThreat = PlayerService.getCurrentQuestId() * 2;
                        break;

                    default:
                        break;
                }
                this.SetUpAndLaunchPirateDungeon(monsterThreat, mazeThreat);
                break;

            // Levels 0, 1 and 2 map to character indexes 0, 2 and 4, which GetProductId and the
            // modal's sprite path both use.
            case RouletteResultType.SKIN:
                int character = 0;
                switch (selectedBetLevel)
                {
                    case 0:
                        character = 0;
                        break;

                    case 1:
                        character = 2;
                        break;

                    case 2:
                        character = 4;
                        break;

                    default:
                        break;
                }
                this.UnlockAndShowSkinResult(character);
                break;

            default:
                break;
        }
    }

    public void ShowGoldResult(int goldValue)
    {
        this.rouletteResultModal.ShowGold(goldValue);
        this.rouletteResultModal.gameObject.SetActive(true);
    }

    /// <summary>
    /// Only displays the drop; ShowResult adds the blueprints to the inventory itself, unlike the
    /// resource and item methods, which add their own.
    /// </summary>
    public void ShowBlueprintResult(int BlueprintNumber)
    {
        Drop drop = new Drop(1058, BlueprintNumber);

        List<Drop> dropList = new List<Drop>();
        dropList.Add(drop);

        this.rouletteResultModal.ShowDrops(dropList);
        this.rouletteResultModal.gameObject.SetActive(true);
    }

    public void ShowAndAddResourcesResult(int resourceNumber, int minLevel, int maxLevel)
    {
        // The random resource id is chosen once and used both for the displayed drop and the
        // inventory grant, so they always agree.
        int selectedResource = GamblingUtils.selectResource(minLevel, maxLevel);

        Drop drop = new Drop(selectedResource, resourceNumber);

        List<Drop> dropList = new List<Drop>();
        dropList.Add(drop);

        this.rouletteResultModal.ShowDrops(dropList);
        this.rouletteResultModal.gameObject.SetActive(true);
        InventoryService.AddNumberOfItem(selectedResource, resourceNumber);
    }

    public void ShowAndAddItemResult(int minLevel, int maxLevel)
    {
        int selectedItem = GamblingUtils.selectNonHeroicItem(minLevel, maxLevel);

        Drop drop = new Drop(selectedItem, 1);

        List<Drop> dropList = new List<Drop>();
        dropList.Add(drop);

        this.rouletteResultModal.ShowDrops(dropList);
        this.rouletteResultModal.gameObject.SetActive(true);
        InventoryService.AddItem(selectedItem);
    }

    public void ShowAndAddPirateItemResult()
    {
        int selectedItem = GamblingUtils.selectPirateItem();

        Drop drop = new Drop(selectedItem, 1);

        List<Drop> dropList = new List<Drop>();
        dropList.Add(drop);

        this.rouletteResultModal.ShowDrops(dropList);
        this.rouletteResultModal.gameObject.SetActive(true);
        InventoryService.AddItem(selectedItem);
    }

    /// <summary>
    /// Builds a small pirate dungeon (one building level, five rooms, one trap) and enters it.
    /// Validation is repeated after the retry loop because the loop can also stop on the try limit
    /// with an invalid dungeon, in which case an error is shown and the scene stays.
    /// </summary>
    public void SetUpAndLaunchPirateDungeon(int selectedMonsterTheme, int maxThreat)
    {
        Debug.Log("Set up pirate dungeon with selectedMonsterTheme : " + selectedMonsterTheme + " and maxThreat : "+ maxThreat);

        ManorLevel manorLevel = new ManorLevel();
        manorLevel.buildingLevel = 1;
        manorLevel.maxRooms = 5;
        manorLevel.maxThreat = maxThreat;
        manorLevel.maxTrap = 1;

        DungeonGenerator dungeonGenerator = new DungeonGenerator(manorLevel, selectedMonsterTheme, 1);

        Dungeon newDungeon = dungeonGenerator.GeneratePirateDungeon();
        newDungeon.trapLevel = 1;

        int tries = 0;

        // Generation is random, so it is retried up to MAX_DUNGEON_CREATION_TRIES more times,
        // which makes at most 4 attempts in all. Each retry gets trap level 1 too.
        while (!DungeonValidator.isDungeonValid(newDungeon, false) && tries < MAX_DUNGEON_CREATION_TRIES)
        {
            newDungeon = dungeonGenerator.GeneratePirateDungeon();
            newDungeon.trapLevel = 1;
            tries++;
        }
        Debug.Log("Dungeon valid in " + tries + " tries");

        // The theme is set after the retry loop, so the loop's checks see the generator's theme
        // while the final check sees theme 5.
        newDungeon.theme = 5;

        Debug.Log("launch with theme : " + newDungeon.theme);

        if (DungeonValidator.isDungeonValid(newDungeon, false) == false)
        {
            Debug.LogError("Can't create it");
            DisplayInformation(Strings.Get("TECHNICAL_ERROR"), 0.1f);
            return;
        }

        // The instance is created and its type set before the scene change, so both are in place
        // before ExplorationScene loads.
        DungeonModel.Instance.createDungeonInstance(newDungeon);

        DungeonModel.Instance.dungeonType = DungeonType.PIRATE;

        SceneTransition.LoadScene("ExplorationScene");
    }

    /// <summary>
    /// A new skin is unlocked and shown. An owned skin shows the theme result instead when the
    /// pirate theme is already unlocked; otherwise the skin is shown as already owned, which has
    /// the modal store ReSpin for after it is hidden.
    /// </summary>
    public void UnlockAndShowSkinResult(int character)
    {
        string productID = this.GetProductId(character);

        Debug.Log("productID : " + productID);

        bool alreadyUnlockedSkin = PlayerModel.Instance.player.GetSkinManager().HasUnlockSkin(productID);
        Debug.Log("alreadyUnlockedSkin : " + alreadyUnlockedSkin);

        if (!alreadyUnlockedSkin) {
            PlayerModel.Instance.player.GetSkinManager().UnlockSkin(productID);
        } else
        {
            if (PlayerModel.Instance.player.pirateThemeUnlocked) {
                this.rouletteResultModal.ShowTheme();
                this.rouletteResultModal.gameObject.SetActive(true);
                return;
            }
        }

        this.rouletteResultModal.ShowSkin(character, alreadyUnlockedSkin);
        this.rouletteResultModal.gameObject.SetActive(true);
    }

    public string GetProductId(int character)
    {
        Warrior w = new Warrior();
        w.classeId = character;
        // The id is the lower-cased class name of a Warrior with that classeId, followed by
        // _skin_3.
        return w.getClasse().name.ToLower()+"_skin_3";
    }

    /// <summary>
    /// Maps the saved bet level to a theme: level 0 gives theme 1 while the current quest id is
    /// below theme 1's quest count and theme 2 after it; levels 1 and 2 give themes 3 and 4; any
    /// other level logs an error and returns -1.
    /// </summary>
    public int ThemeCorrespondingToSelectedBetLevel()
    {
        switch (selectedBetLevel)
        {
            case 0:
                if (PlayerService.getCurrentQuestId() < DRUtils.getNumberOfQuestPerTheme(1))
                {
                    return 1;
                }
                else return 2;
            case 1:
                return 3;
            case 2:
                return 4;
        }
        Debug.LogError("BET LEVEL NOT SUPPORTED");
        return -1;
    }

    static int MAX_DUNGEON_CREATION_TRIES = 3;
}
