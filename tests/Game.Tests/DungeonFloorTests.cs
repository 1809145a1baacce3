/*
 * Checks the endless-dungeon and manor floor screens and the generator and validator behind them.
 * OpenEndless writes a save and starts the endless screen; OpenManor selects quest 11's flag on
 * the map and launches it to reach the manor screen. Loading an open floor shows the loader, fills
 * DungeonModel.Instance with a generated dungeon and then switches to ExplorationScene;
 * AssertWithin then checks the dungeon against limits. With every monster restricted, the tests
 * expect an error, the loader hidden and the screen kept. The last two tests call DungeonGenerator
 * and DungeonValidator directly.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class DungeonFloorTests
    {
        // best floor 3 (floors up to 14 open); current quest 30, in act 3
        static InfiniteDungeonMain OpenEndless()
        {
            TestGame.Start("InfiniteDungeonScene", dir => File.WriteAllText(Path.Combine(dir, "player.json"),
                "{\"currentQuestNumber\":30,\"floorAchieved\":3,\"onlineProfile\":{\"playerName\":\"Bob\"}}"));
            TestGame.Run("wait 1");
            return PlayerModel.Instance.infiniteDungeonMain;
        }

        // the manor of quest 11 (act 2) done to 40%, opened from its flag on the map
        static ManorMain OpenManor()
        {
            TestGame.Start("CampaignScene", dir => File.WriteAllText(Path.Combine(dir, "player.json"),
                "{\"currentQuestNumber\":12,\"questFinishedList\":[{\"questId\":11,\"pourcentAchieved\":40}],\"dialogAlreadyViewed\":[\"TEXT_Q1_AFTER_EXPLO_WITCH\",\"TEXT_Q2_AFTER_EXPLO_CRAFTING_1\",\"TEXT_AFTER_EXPLO_DUNGEON_CREATION_1\"]}"));
            TestGame.Run("wait 0.5");
            // The map's flags are children in quest order, so child 11 is quest 11's flag.
            // Selecting it lets launchQuest open its manor.
            PlayerModel.Instance.campaignMain.flagManager.questPrefabList.transform.GetChild(11).GetComponent<FlagObject>().OnMouseDown();
            TestGame.Run("call QuestDetailWindow.launchQuest", "wait 0.5");
            return PlayerModel.Instance.manorMain;
        }

        /// <summary>
        /// Bounds are inclusive. Only rooms holding a group are searched, so every placed monster
        /// must have a theme from 1 to maxTheme.
        /// </summary>
        static void AssertWithin(Dungeon d, int rooms, int threat, int traps, int maxTheme)
        {
            Assert.True(DungeonValidator.isDungeonValid(d));
            Assert.InRange(d.roomList.Count, 2, rooms);
            Assert.InRange(d.getThreat(), 1, threat);
            Assert.InRange(d.getNumberOfTraps(), 0, traps);
            Assert.All(d.roomList.Where(r => r.group != null).SelectMany(r => r.group.monsterInPositionList),
                m => Assert.InRange(GameModel.Instance.getMonster(m.monsterId).theme, 1, maxTheme));
        }

        [Fact]
        public void EndlessFloorsShowAndAnOpenFloorEntersItsGeneratedDungeon()
        {
            InfiniteDungeonMain screen = OpenEndless();
            Assert.Equal("Bob", screen.playerNameText.text);
            Assert.Equal("Floor 3", screen.floorAchievedText.text);
            List<InfiniteDungeonFloorLevel> rows = screen.infiniteDungeonFloorLevelList;
            // rows[i] is floor i + 1, as row 11 reads Floor 12.
            Assert.Equal(23, rows.Count);
            Assert.Equal("Floor 12", rows[11].floorText.text);
            Assert.Equal(3, rows[11].theme);
            // Best floor 3 opens floors up to 14: row 13 (floor 14) is open and row 14 (floor 15)
            // is locked.
            Assert.False(rows[13].isLocked);
            Assert.True(rows[14].isLocked);
            rows[11].loadLevel();
            // At 1.5 s the loader shows but exploration hasn't loaded; a second later it has, so
            // the scene switch comes between those two waits.
            TestGame.Run("wait 1.5");
            Assert.True(screen.loaderWindow.activeSelf);
            Assert.DoesNotContain("ExplorationScene", TestGame.Printed);
            TestGame.Run("wait 1");
            DungeonModel model = DungeonModel.Instance;
            Assert.Equal(DungeonType.INFINITE, model.dungeonType);
            Assert.Equal(12, model.infiniteDungeonLevel);
            Assert.Equal(3, model.dungeon.theme);
            // The test allows floor 12 up to 40 rooms, 129 threat and 6 traps, with monster themes
            // up to the floor's theme 3.
            AssertWithin(model.dungeon, 34 + 6, 45 + 84, 4 + 2, 3);
            Assert.Equal("ExplorationScene", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void ALockedEndlessFloorCantBeEnteredButTheSelectedOpenOneCan()
        {
            InfiniteDungeonMain screen = OpenEndless();
            List<InfiniteDungeonFloorLevel> rows = screen.infiniteDungeonFloorLevelList;
            Assert.True(rows[2].isSelected); // the best floor, selected on opening
            InfiniteDungeonFloorLevel locked = rows[14];
            Assert.True(locked.lockContainer.activeSelf);
            Assert.False(locked.enterButton.gameObject.activeSelf);
            // The menu counts from the other end: item Count - 1 - i selects row i. So 23 - 15 = 8
            // selects row 14 (locked floor 15), and 23 - 3 = 20 selects row 2, floor 3.
            screen.menuWithSelectableElements.currentSelectedItem = rows.Count - 15;
            screen.menuWithSelectableElements.refreshSelectedElement();
            Assert.True(locked.isSelected);
            // Return on the locked floor must not show the loader, even three seconds later.
            TestGame.Run("key Return", "wait 3");
            Assert.False(screen.loaderWindow.activeSelf);
            screen.menuWithSelectableElements.currentSelectedItem = rows.Count - 3;
            screen.menuWithSelectableElements.refreshSelectedElement();
            TestGame.Run("key Return", "wait 3");
            Assert.Equal(3, DungeonModel.Instance.infiniteDungeonLevel);
        }

        [Fact]
        public void NoValidDungeonShowsAnErrorAndStays()
        {
            InfiniteDungeonMain screen = OpenEndless();
            // With every monster id restricted no dungeon can be built, and the screen is expected
            // to print the error and stay.
            DungeonModel.Instance.dungeon.manorRestrictionList = GameModel.Instance.monsterList.Select(m => m.monsterId).ToList();
            screen.infiniteDungeonFloorLevelList[0].loadLevel();
            TestGame.Run("wait 3", "show");
            Assert.Contains("Can't create it", TestGame.Printed);
            Assert.Contains("infoText: " + Strings.Get("TECHNICAL_ERROR"), TestGame.Printed);
            Assert.Equal("InfiniteDungeonScene", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void LeaderboardAsksThePlatform()
        {
            OpenEndless();
            TestGame.Run("call InfiniteDungeonMain.ShowLeaderboard");
            Assert.Contains("/leaderboards/", TestGame.Printed);
        }

        [Fact]
        public void ManorFloorsShowProgressAndAnOpenFloorEntersItsDungeon()
        {
            ManorMain screen = OpenManor();
            List<ManorFloorLevel> floors = screen.manorFloorLevelList;
            Assert.Equal(2, floors[0].theme);
            Assert.Equal("100%", floors[1].percentText.text);
            Assert.Equal("0%", floors[2].percentText.text);
            // Floor index 3 is locked, so loadLevel on it is expected not to open the loader.
            Assert.True(floors[3].isLocked);
            floors[3].loadLevel();
            Assert.False(screen.loaderWindow.activeSelf);
            floors[2].loadLevel();
            TestGame.Run("wait 2.5");
            Assert.Equal(11, DungeonService.currentQuestId);
            // Index 2 enters manor level 3, and the quest id is that of the manor's quest, 11.
            Assert.Equal(3, DungeonModel.Instance.manorLevel);
            Assert.Equal(2, DungeonModel.Instance.dungeon.theme);
            AssertWithin(DungeonModel.Instance.dungeon, 16, 60, 3, 2);
            Assert.Equal("ExplorationScene", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void AFailedGenerationHidesTheLoaderSoEitherScreenCanTryAgain()
        {
            InfiniteDungeonMain endless = OpenEndless();
            DungeonModel.Instance.dungeon.manorRestrictionList = GameModel.Instance.monsterList.Select(m => m.monsterId).ToList();
            endless.infiniteDungeonFloorLevelList[0].loadLevel();
            TestGame.Run("wait 3");
            Assert.False(endless.loaderWindow.activeSelf);
            // Clearing the restriction lets the next load succeed, which shows the failed attempt
            // left the screen usable.
            DungeonModel.Instance.dungeon.manorRestrictionList = null;
            endless.infiniteDungeonFloorLevelList[1].loadLevel();
            TestGame.Run("wait 3");
            Assert.Equal(2, DungeonModel.Instance.infiniteDungeonLevel);
            ManorMain manor = OpenManor();
            // On the manor screen the restriction is set on manorSelected.dungeon instead.
            DungeonModel.Instance.manorSelected.dungeon.manorRestrictionList = GameModel.Instance.monsterList.Select(m => m.monsterId).ToList();
            manor.manorFloorLevelList[2].loadLevel();
            TestGame.Run("wait 2.5");
            Assert.False(manor.loaderWindow.activeSelf);
        }

        [Fact]
        public void ARegeneratedManorDungeonKeepsTheManorTrapLevel()
        {
            ManorMain screen = OpenManor();
            DungeonModel.Instance.manorSelected.manorLevelList[0].maxRooms = 5; // 3 to 5 rooms: under 5 is refused
            screen.manorFloorLevelList[2].loadLevel();
            UnityEngine.Random.InitState(9); // the first dungeon is refused, the second kept
            TestGame.Run("wait 2.5");
            // With seed 9 the first dungeon is refused and the second kept, logged as 1 tries, so
            // the logged count equals the refused attempts.
            Assert.Contains("Dungeon valid in 1 tries", TestGame.Printed);
            Assert.Equal(2, DungeonModel.Instance.dungeon.trapLevel);
        }

        [Fact]
        public void BackFromEitherScreenLoadsTheMap()
        {
            OpenEndless();
            TestGame.Run("call InfiniteDungeonMain.Back", "wait 0.5");
            Assert.Equal("CampaignScene", SceneManager.GetActiveScene().name);
            OpenManor();
            TestGame.Run("call ManorMain.Back", "wait 0.5");
            Assert.Equal("CampaignScene", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void GeneratorKeepsToTheLimitsThemesAndRestrictions()
        {
            TestGame.Start("MenuScene");
            ManorLevel level = new ManorLevel { maxRooms = 12, maxThreat = 20, maxTrap = 2 };
            for (int seed = 0; seed < 20; seed++)
            {
                UnityEngine.Random.InitState(seed);
                // Twenty seeds cover many layouts. With monster 5 restricted none may appear, and
                // the test expects 8 to 12 rooms for maxRooms 12 and themes 1 to 2 with -2.
                Dungeon d = new DungeonGenerator(level, -2, 4).generateDungeon(new List<int> { 5 });
                AssertWithin(d, 12, 20, 2, 2);
                Assert.InRange(d.roomList.Count, 8, 12);
                Assert.DoesNotContain(d.roomList, r => r.group != null && r.group.monsterInPositionList.Any(m => m.monsterId == 5));
                // With 3 as the second argument and no restriction list, every placed monster is
                // expected to have theme 3.
                d = new DungeonGenerator(level, 3, 4).generateDungeon(null);
                Assert.All(d.roomList.Where(r => r.group != null).SelectMany(r => r.group.monsterInPositionList),
                    m => Assert.Equal(3, GameModel.Instance.getMonster(m.monsterId).theme));
            }
        }

        [Fact]
        public void ValidatorRefusesBrokenDungeons()
        {
            TestGame.Start("MenuScene");
            // The valid base is six rooms linked in a line, with the exit at room 5 holding one
            // monster; each case below breaks one rule.
            System.Func<Dungeon> chain = () =>
            {
                Dungeon d = new Dungeon { exitRoomId = 5 };
                for (int i = 0; i < 6; i++) d.roomList.Add(new Room { roomId = i });
                for (int i = 0; i < 5; i++) d.roomList[i].linkTo(d.roomList[i + 1]);
                d.roomList[5].group = new Group();
                d.roomList[5].group.monsterInPositionList.Add(new MonsterInPosition { monsterId = 1 });
                return d;
            };
            Assert.True(DungeonValidator.isDungeonValid(chain()));
            Dungeon cut = chain();
            // Removing the 2-3 link both ways cuts rooms 3 to 5 off from rooms 0 to 2.
            cut.roomList[2].linkedRoomIdList.Remove(3);
            cut.roomList[3].linkedRoomIdList.Remove(2);
            Assert.False(DungeonValidator.isDungeonValid(cut));
            Dungeon oneWay = chain();
            // A link from 0 to 4 with no link back is refused, so links must run both ways.
            oneWay.roomList[0].linkedRoomIdList.Add(4);
            Assert.False(DungeonValidator.isDungeonValid(oneWay));
            Dungeon empty = chain();
            // Room 5 held the only group, so now no room has monsters.
            empty.roomList[5].group = null;
            Assert.False(DungeonValidator.isDungeonValid(empty));
            Dungeon noExit = chain();
            // An exit at room 0 is refused.
            noExit.exitRoomId = 0;
            Assert.False(DungeonValidator.isDungeonValid(noExit));
            Dungeon small = chain();
            small.roomList.RemoveRange(3, 3);
            small.roomList[2].linkedRoomIdList.Remove(3);
            small.exitRoomId = 2;
            small.roomList[2].group = new Group { monsterInPositionList = { new MonsterInPosition { monsterId = 1 } } };
            // A three-room line, otherwise like the base, is refused by default and accepted when
            // the second argument is false.
            Assert.False(DungeonValidator.isDungeonValid(small));
            Assert.True(DungeonValidator.isDungeonValid(small, false));
        }
    }
}
