/*
 * Covers the splash scene's start-up: new-game creation, loading a local save, recovering from
 * backups, the ownership check, and registering an online profile on GameServer with retries for
 * taken names. Start clears the server's recorded requests and profiles, then starts SplashScene
 * after setting GAME_PLATFORM and running the caller's prepare step on the data directory. Save
 * writes a player.json and team.json pair, Sent reads the body of the last request on a path, and
 * Play clicks play and waits for the scene change.
 */
using System.IO;
using System.Linq;
using LitJson;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class SplashTests
    {
        // The splash started on a fresh backend; prepare writes the save by hand.
        internal static SplashMain Start(System.Action<string> prepare = null, string platform = null)
        {
            // Clearing first means Sent and the DoesNotContain checks see only this test's
            // requests, and names taken in one test are not taken in the next.
            GameServer.Received.Clear(); GameServer.Profiles.Clear();
            // A null platform deletes the GAME_PLATFORM variable, so the default platform is used
            // unless one is given.
            TestGame.Start("SplashScene", dir => { System.Environment.SetEnvironmentVariable("GAME_PLATFORM", platform); prepare?.Invoke(dir); });
            return TestGame.Find<SplashMain>();
        }

        // A save of `heroes` heroes and 777 gold, its profile saved online unless `online` is false.
        internal static void Save(string dir, int heroes, bool online = true, string file = "player.json")
        {
            // A profile already marked savedOnline, so loading it needs no new /dungeon/save
            // request.
            string profile = online ? ",\"onlineProfile\":{\"deviceId\":\"d1\",\"secretKey\":\"k1\",\"platform\":1,\"playerName\":\"Old\",\"platformId\":\"1\",\"savedOnline\":true}" : "";
            File.WriteAllText(Path.Combine(dir, file), "{\"gold\":777" + profile + "}");
            // team.json is always written, even when the player part goes to another file, so
            // callers building a backup must read it before writing the real save.
            File.WriteAllText(Path.Combine(dir, "team.json"), "{\"warriorList\":[" + string.Join(",", Enumerable.Repeat("{\"classeId\":0,\"level\":1}", heroes)) + "]}");
        }

        /// <summary>
        /// Last throws if no request on that path was recorded.
        /// </summary>
        internal static JsonData Sent(string path) { return JsonMapper.ToObject(GameServer.Received.Last(r => r.path == path).body); }
        static JsonData Saved(string file) { return JsonMapper.ToObject(TestGame.File(file)); }
        static void Play() { TestGame.Run("call SplashMain.OnPlayButtonClick", "wait 1"); }

        [Fact]
        public void NewGameCreatesTheProfileOnlineAndGoesToTheMenu()
        {
            SplashMain splash = Start();
            TestGame.Run("wait 6");
            // A new game creates a team of exactly one hero.
            Assert.Single(Saved("team.json")["warriorList"]);
            JsonData profile = Saved("player.json")["onlineProfile"];
            Assert.True((bool)profile["savedOnline"]);
            Assert.Equal("Local Player", (string)Sent("/dungeon/save")["playerName"]);
            Assert.Equal("76561197961265729", (string)Sent("/dungeon/save")["platformId"]);
            Assert.True(splash.profileIsSaved && splash.touchToContinueButton.activeSelf);
            Play();
            Assert.Equal("MenuScene", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void LogoAnimationEndPreloadsTheGameModelOnce()
        {
            SplashMain splash = Start();
            splash.logo.GetComponent<UnityEngine.Animator>().SetTrigger("logo_end");
            TestGame.Run("wait 2");
            // Splitting on the message leaves one piece after each time it appears, so Single
            // proves it was printed exactly once.
            Assert.Single(TestGame.Printed.Split("Anim did finish, preload game model").Skip(1));
        }

        [Fact]
        public void SavedGameWithOneHeroIsLoadedNotReplacedAndPlayGoesOn()
        {
            // A one-hero save loads as it is and skips the ownership check.
            Start(dir => Save(dir, 1));
            TestGame.Run("wait 6");
            Assert.Equal(777, (int)Saved("player.json")["gold"]);
            Assert.Equal("d1", (string)Saved("player.json")["onlineProfile"]["deviceId"]);
            Assert.DoesNotContain(GameServer.Received, r => r.path == "/dungeon/save");
            Assert.DoesNotContain("check if player has bought the game", TestGame.Printed);
            Play();
            Assert.Equal("MenuScene", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void SavedGameWithMoreHeroesAndNoProvenOwnershipShowsTheBuyPanelAndBlocksPlay()
        {
            // With two heroes the ownership check runs, fails, shows the buy panel and keeps Play
            // on the splash.
            SplashMain splash = Start(dir => Save(dir, 2));
            TestGame.Run("wait 6");
            Assert.Contains("ownership check failed", TestGame.Printed);
            Assert.True(splash.buyTheGamePanel.activeSelf);
            Play();
            Assert.Equal("SplashScene", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void UnreadableSaveIsReplacedByAValidBackup()
        {
            // The backup is rebuilt as one object holding the player with 321 gold and the
            // two-hero team, and player.json is cut off so it cannot be parsed.
            Start(dir => { Save(dir, 2, file: "backup.json"); File.WriteAllText(Path.Combine(dir, "backup.json"), "{\"player\":{\"gold\":321},\"team\":" + File.ReadAllText(Path.Combine(dir, "team.json")) + "}"); File.WriteAllText(Path.Combine(dir, "player.json"), "{\"gold\":"); });
            TestGame.Run("wait 3");
            Assert.Equal(321, (int)Saved("player.json")["gold"]);
            Assert.Equal(2, Saved("team.json")["warriorList"].Count);
            Assert.False(PlayerModel.Instance.SAVE_CORRUPTED);
            // Recovery from the backup sends no feedback report and leaves the corruption flag
            // off.
            Assert.DoesNotContain(GameServer.Received, r => r.path == "/feedback");
        }

        [Fact]
        public void UnreadableSaveWithoutBackupShowsTheErrorAndReportsItWithEmptyCredentials()
        {
            SplashMain splash = Start(dir => File.WriteAllText(Path.Combine(dir, "player.json"), "{\"gold\":"));
            TestGame.Run("wait 3");
            Assert.Equal("Impossible to load the local save, please contact the dev", splash.infoContainer.GetComponentInChildren<UnityEngine.UI.Text>().text);
            Assert.True(PlayerModel.Instance.SAVE_CORRUPTED);
            JsonData report = Sent("/feedback");
            Assert.Contains("Impossible to load local save", (string)report["text"]);
            // No profile was loaded, so the report carries no device id.
            Assert.Null(report["deviceId"]);
            Assert.False(splash.profileIsSaved);
        }

        [Fact]
        public void BackupWithMoreHeroesReplacesAOneHeroTeam()
        {
            // A readable one-hero save is still replaced, because the backup's team has three
            // heroes.
            Start(dir => { Save(dir, 3, file: "backup.json"); File.WriteAllText(Path.Combine(dir, "backup.json"), "{\"player\":{\"gold\":5},\"team\":" + File.ReadAllText(Path.Combine(dir, "team.json")) + "}"); Save(dir, 1); });
            TestGame.Run("wait 1");
            Assert.Equal(3, Saved("team.json")["warriorList"].Count);
        }

        [Fact]
        public void NewPlayerWhoseSteamIsNotRunningGoesToTheProfileScreenOnPlay()
        {
            SplashMain splash = Start();
            // Setting the private initialized field to false makes the splash act as if Steam is
            // not running, so no online profile is created and Play leads to ProfileScene.
            typeof(SteamManager).GetField("initialized", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(TestGame.Find<SteamManager>(), false);
            TestGame.Run("wait 8");
            Assert.True(PlayerModel.Instance.player.onlineProfile == null && splash.touchToContinueButton.activeSelf);
            Play();
            Assert.Equal("ProfileScene", SceneManager.GetActiveScene().name);
        }

        // Names that other devices hold on the backend.
        static void Taken(params string[] names)
        {
            // Each entry is keyed by name and uses the name as its device id, so the name belongs
            // to another device.
            foreach (string name in names) GameServer.Profiles[name] = JsonMapper.ToObject("{\"deviceId\":\"" + name + "\",\"playerName\":\"" + name + "\"}");
        }

        [Fact]
        public void TakenNameIsRetriedWithANumber()
        {
            SplashMain splash = Start();
            Taken("Local Player");
            TestGame.Run("wait 6");
            string name = (string)Saved("player.json")["onlineProfile"]["playerName"];
            // The retry adds "#" and a number of one to four digits to the taken name.
            Assert.Matches(@"^Local Player#\d{1,4}$", name);
            Assert.Equal(name, (string)Sent("/dungeon/save")["playerName"]);
            Assert.True((bool)Saved("player.json")["onlineProfile"]["savedOnline"]);
            Assert.True(splash.profileIsSaved);
        }

        [Fact]
        public void TakenNumberedNameSendsThePlayerToTheProfileScreen()
        {
            Start();
            // Seeding 7 and drawing in the range 1 to 9999 predicts the suffix; reseeding 7 makes
            // the game's next draw, if it uses that same range, repeat it, so the numbered name is
            // taken too.
            UnityEngine.Random.InitState(7);
            Taken("Local Player", "Local Player#" + UnityEngine.Random.Range(1, 9999));
            UnityEngine.Random.InitState(7);
            TestGame.Run("wait 3", "wait 1");
            Assert.Equal("ProfileScene", SceneManager.GetActiveScene().name);
            // After the second clash the profile is kept only locally, with savedOnline false.
            Assert.False(PlayerModel.Instance.player.onlineProfile.savedOnline);
        }
    }
}
