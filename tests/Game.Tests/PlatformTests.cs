/*
 * Checks which platform service each build target gets and how the game uses it for sign-in, cloud
 * saves, stats, leaderboards, licensing and device events. Each test starts the splash through
 * SplashTests.Start with a platform name, runs script commands through TestGame.Run, then checks
 * printed lines, the body sent to the save endpoint, files under TestGame.DataDir and PlayerModel
 * state. Service is read from the current PlatformIntegrationManager on each use, so it always
 * means the most recent start. Restart copies files from the previous run's data folder, so it
 * must follow the run that wrote them.
 */
using System.IO;
using System.Linq;
using LitJson;
using SA.Common.Pattern;
using Xunit;

namespace Game.Tests
{
    public class PlatformTests
    {
        static IPlatformServices Service { get { return PlatformIntegrationManager.Instance.platformService; } }

        // The platform's own player is signed in (mobile platforms only sign in through these test hooks).
        static void SignIn()
        {
            // Both hooks are signed in whatever the platform, so one setup serves Android and iOS;
            // the Android and iPhone theory rows expect exactly these names and ids.
            GooglePlayConnection.TestSignIn("g1", "Droid");
            GameCenterManager.TestSignIn("gc1", "Apple");
        }

        // The web player's account as the PlayFab stand-in keeps it.
        static JsonData Account() { return JsonMapper.ToObject(File.ReadAllText(Directory.GetFiles(Path.Combine(TestGame.DataDir, "playfab"))[0])); }

        /// <summary>
        /// Opens the gambling panel, bets with the first gambling button and waits one second;
        /// tests use it to spend gold and to raise the gambling stat by one.
        /// </summary>
        static void Gamble() { TestGame.Run("call ShopMain.showGambling", "call GamblingButton#0.bet", "wait 1"); }

        // A new run on the same device: only the files named are kept from the last run.
        static void Restart(string platform, params string[] kept)
        {
            // Kept before starting, because the new run gets its own folder through dir and the
            // old path is needed as the copy source.
            string last = TestGame.DataDir;
            SplashTests.Start(dir => {
                // A file is kept when its full path contains any of the given words, so one word
                // keeps every match in any subfolder.
                foreach (string f in Directory.GetFiles(last, "*", SearchOption.AllDirectories).Where(f => kept.Any(k => f.Contains(k))))
                {
                    // The path relative to the old folder is reused, so the new run finds each
                    // file in the same place.
                    string to = Path.Combine(dir, Path.GetRelativePath(last, f));
                    // File.Copy does not create folders, so the parent folder is made first.
                    Directory.CreateDirectory(Path.GetDirectoryName(to));
                    File.Copy(f, to);
                }
            }, platform);
        }

        /// <summary>
        /// Each row gives the build target, the expected service class, and the player name and
        /// platform id expected in the save body; the Windows Store target falls back to the demo
        /// service.
        /// </summary>
        [Theory]
        [InlineData("LinuxPlayer", "SteamPlatformServices", "Local Player", "76561197961265729")]
        [InlineData("PS4", "PlaystationPlatformServices", "Demo", "Demo")]
        [InlineData("Android", "AndroidPlatformServices", "Droid", "g1")]
        [InlineData("IPhonePlayer", "IOSPlatformServices", "Apple", "gc1")]
        [InlineData("WSAPlayerX64", "DemoPlatformServices", "Demo", "Demo")]
        public void SplashSignsInAndCreatesTheProfileOfThePlatformPlayer(string platform, string service, string name, string id)
        {
            // Six seconds give the splash time to sign in and post the new profile.
            SplashTests.Start(dir => SignIn(), platform);
            TestGame.Run("wait 6");
            Assert.Equal(service, Service.GetType().Name);
            JsonData sent = SplashTests.Sent("/dungeon/save");
            Assert.Equal(name, (string)sent["playerName"]);
            Assert.Equal(id, (string)sent["platformId"]);
            Assert.True(TestGame.Find<SplashMain>().profileIsSaved);
        }

        [Fact]
        public void WebSignsInWithTheDeviceIdAndItsCloudSaveLoadsBack()
        {
            SplashTests.Start(null, "WebGLPlayer");
            // The web start has no setup callback, so there is no test sign-in and the id comes
            // from the device.
            TestGame.Run("wait 6", "scene ShopScene", "wait 1");
            Gamble();
            string id = UUIDGenerator.GetUniqueID();
            Assert.Equal(id, (string)SplashTests.Sent("/dungeon/save")["platformId"]);
            int gold = PlayerModel.Instance.player.gold;
            // Only shows that the bet took gold, leaving less than 200.
            Assert.True(gold < 200);
            Assert.Equal(id, (string)Account()["CustomId"]);
            // Only player prefs and the account files survive, so the gold and id checked after
            // the restart must be loaded back from them.
            Restart("WebGLPlayer", "playerprefs", "playfab");
            TestGame.Run("wait 1");
            Assert.Equal(gold, PlayerModel.Instance.player.gold);
            Assert.Equal(id, PlayerModel.Instance.player.onlineProfile.platformId);
            // A single warrior shows that the loaded save is the one from the first run and not a
            // new team.
            Assert.Single(PlayerModel.Instance.team.warriorList);
            Assert.Contains("### StartWhenGameFinishLoad ###", TestGame.Printed);
        }

        [Fact]
        public void WebReadOfAnAccountWithNoDataCallsBack()
        {
            SplashTests.Start(null, "WebGLPlayer");
            TestGame.Run("wait 0.1");
            int loaded = 0;
            // Reads with the key "all" on an account that has no data yet; the test expects the
            // success callback to run once anyway, after the printed message.
            Service.ReadFromFile("all", new StorageCallback(() => loaded++, null));
            TestGame.Run("wait 0.1");
            Assert.Contains("No user data available", TestGame.Printed);
            Assert.Equal(1, loaded);
        }

        [Theory]
        [InlineData("LinuxPlayer", "[Steam] achievement unlocked: DR_GAMBLING")]
        [InlineData("PS4", "[PS4] trophy awarded: 11")]
        [InlineData("Android", "[Google Play] achievement CgkI6p6mn-IHEAIQFQ +1")]
        [InlineData("IPhonePlayer", "[Game Center] achievement DR_GAMBLING: 100%")]
        public void GambleRaisesTheStatAndUnlocksTheAchievementAtItsTarget(string platform, string unlocked)
        {
            SplashTests.Start(dir => SignIn(), platform);
            TestGame.Run("scene ShopScene", "wait 1");
            // Raising the stat to 29 first means the single bet in Gamble brings it to 30, and the
            // unlock line is asserted absent before that bet and present after.
            Service.IncreaseGameState("GAMBLING", 29, new SetGameStatCallback(v => { }, m => { }));
            Assert.DoesNotContain(unlocked, TestGame.Printed);
            Gamble();
            Assert.Contains("gambling stat : 30", TestGame.Printed);
            Assert.Contains(unlocked, TestGame.Printed);
        }

        [Fact]
        public void LeaderboardScoresGoToThePlatform()
        {
            // No platform is given here, and the Steam assertions show that the default start gets
            // the Steam service.
            SplashTests.Start();
            TestGame.Run("scene InfiniteDungeonScene", "wait 1", "call InfiniteDungeonMain.ShowLeaderboard");
            Service.SubmitScore("endless_dungeon", 120);
            Service.SubmitScore("endless_dungeon", 90);
            TestGame.Run("wait 1");
            Assert.Contains("[Steam] overlay to web page https://steamcommunity.com/stats/429620/leaderboards/", TestGame.Printed);
            // Splitting on a text gives one more piece than it has matches, hence the minus one:
            // with 120 sent, then 90, both lines read 120, so the lower score does not replace the
            // best.
            Assert.Equal(2, TestGame.Printed.Split("[Steam] leaderboard endless_dungeon: score 120").Length - 1);

            // The second half restarts as the web player and checks the score in the account's
            // statistics instead.
            SplashTests.Start(null, "WebGLPlayer");
            TestGame.Run("wait 1");
            Service.SubmitScore("endless_dungeon", 120);
            TestGame.Run("wait 1");
            Assert.Equal(120, (int)Account()["Statistics"]["Endless Dungeon"]);
        }

        [Fact]
        public void Ps4SaveDataIsWrittenAndLoadedBackBeforeTheSplashGoesOn()
        {
            SplashTests.Start(null, "PS4");
            TestGame.Run("wait 6", "scene ShopScene", "wait 1");
            Gamble();
            int gold = PlayerModel.Instance.player.gold;
            // Only the PS4 save data is kept, so the gold can only come back from it.
            Restart("PS4", "ps4savedata");
            TestGame.Run("wait 1");
            Assert.Equal(gold, PlayerModel.Instance.player.gold);
            // False here means the asynchronous load had already finished when the splash went on.
            Assert.False(PlayerModel.Instance.waitingAsyncLoad);
            Assert.Contains("### StartWhenGameFinishLoad ###", TestGame.Printed);
            Assert.True(PlayerModel.Instance.player.onlineProfile.savedOnline);
        }

        [Theory]
        [InlineData("Android", 1, 3, 3, 42)]
        [InlineData("Android", 3, 1, 3, 777)]
        [InlineData("IPhonePlayer", 1, 3, 3, 42)]
        [InlineData("IPhonePlayer", 3, 1, 3, 777)]
        public void MobileCloudSaveIsTakenOnlyWithMoreHeroesThenTheSplashGoesOn(string platform, int local, int cloud, int heroes, int gold)
        {
            SplashTests.Start(dir => {
                SignIn();
                SplashTests.Save(dir, cloud);
                string save = "{\"player\":{\"gold\":42},\"team\":" + File.ReadAllText(Path.Combine(dir, "team.json")) + "}";
                // Android stores the save as a Google Play snapshot and iOS as a Game Center game
                // save, both under the same save name.
                if (platform == "Android") Singleton<GooglePlaySavedGamesManager>.Instance.CreateNewSnapshot(DevUtils.DR_CLOUD_SAVE_NAME, "", null, save, 0);
                else Singleton<ISN_GameSaves>.Instance.SaveGame(System.Text.Encoding.UTF8.GetBytes(save), DevUtils.DR_CLOUD_SAVE_NAME);
                SplashTests.Save(dir, local);
            }, platform);
            TestGame.Run("wait 3");
            Assert.Equal(heroes, PlayerModel.Instance.team.warriorList.Count);
            Assert.Equal(gold, PlayerModel.Instance.player.gold);
            // Skip(1) leaves one piece per match, so the load-finished marker must be printed
            // exactly once, even when the cloud save replaces the local one.
            Assert.Single(TestGame.Printed.Split("### StartWhenGameFinishLoad ###").Skip(1));
        }

        [Fact]
        public void AndroidLicenceRefusalSavesTheFlaggedPlayerAndSendsTheEvent()
        {
            SplashTests.Start(null, "Android");
            TestGame.Run("wait 3");
            Assert.Contains("analytics event : ANDROID_LICENSE_ERROR_2", TestGame.Printed);
            // The refused licence must also be written to the saved player file, not only
            // reported.
            Assert.True((bool)JsonMapper.ToObject(TestGame.File("player.json"))["isOnHackedVersion"]);
        }

        [Theory]
        [InlineData("LinuxPlayer", true, "we need to use steam")]
        [InlineData("Android", false, "analytics event : ANDROID_DEVICE_INFOS")]
        [InlineData("IPhonePlayer", false, "analytics event : IOS_DEVICE_INFOS")]
        public void SteamIsKeptOnlyOnTheDesktopAndMobileSendsItsDeviceEvents(string platform, bool steam, string printed)
        {
            SplashTests.Start(null, platform);
            TestGame.Run("wait 1");
            // Only the desktop row keeps a SteamManager, and DEVICE_TYPE is sent exactly when it
            // does not.
            Assert.Equal(steam, TestGame.Find<SteamManager>() != null);
            Assert.Contains(printed, TestGame.Printed);
            Assert.Equal(!steam, TestGame.Printed.Contains("analytics event : DEVICE_TYPE"));
        }

        [Theory]
        [InlineData("Android", "TestSaveAndroid", "TestLoadAndroid")]
        [InlineData("IPhonePlayer", "TestSaveiOS", "TestLoadiOS")]
        public void CloudTestButtonsSaveAndLoadTheCloudSave(string platform, string save, string load)
        {
            // Signed in with a two-hero save, so the log line compares two warriors in the cloud
            // with two in the team.
            SplashTests.Start(dir => { SignIn(); SplashTests.Save(dir, 2); }, platform);
            TestGame.Run("wait 3");
            // The CloudTest component is added after the splash, and its platform-specific save
            // and load methods are called by name.
            new UnityEngine.GameObject("CloudTest").AddComponent<CloudTest>();
            TestGame.Run("call CloudTest." + save, "wait 1", "call CloudTest." + load, "wait 1");
            Assert.Contains("Cloud: number of warriors in Cloud : 2 number in team : 2", TestGame.Printed);
        }
    }
}
