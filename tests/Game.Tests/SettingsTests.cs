/*
 * Covers how settings are saved and read back, and how screen resolution, keyboard shortcuts,
 * language choice, the community translation panel and credits navigation behave, all driven
 * through the TestGame harness. Each test starts a scene with TestGame.Start, whose optional
 * callback edits the data directory or process state before the game reads it. It then advances
 * frames with TestGame.Run scripts and checks either settings.json through Saved or live state on
 * PlayerModel.Instance. ShortcutProbe records what the two ShortcutsService polling calls report
 * in each frame, so key scripts can be checked the way a screen would see them. Some tests change
 * process-wide state such as the system language, an environment variable or the screen mode.
 */
using System;
using System.Collections.Generic;
using System.IO;
using LitJson;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class SettingsTests
    {
        /// <summary>
        /// Parses settings.json from disk on every call, so it shows the last write to disk rather
        /// than the in-memory settings.
        /// </summary>
        static JsonData Saved() { return JsonMapper.ToObject(TestGame.File("settings.json")); }
        /// <summary>
        /// Runs 0.1 second of frames before reading the name, so a scene load started by the
        /// previous call has finished.
        /// </summary>
        static string Scene() { TestGame.Run("wait 0.1"); return SceneManager.GetActiveScene().name; }

        // What a screen polling the shortcuts in its Update sees, frame by frame.
        public class ShortcutProbe : MonoBehaviour
        {
            /// <summary>
            /// Entries are "held X" or "up X", appended in frame order; a test clears the list
            /// between key scripts.
            /// </summary>
            public List<string> seen = new List<string>();
            void Update()
            {
                // Each frame polls every action with the held check before the released check, so
                // within one frame an action's "held" entry comes before its "up" entry.
                foreach (ShortcutAction a in Enum.GetValues(typeof(ShortcutAction)))
                {
                    if (ShortcutsService.doesShortcutPressedInContinueByPlayer(a)) seen.Add("held " + a);
                    if (ShortcutsService.doesShortcutPressedByPlayer(a)) seen.Add("up " + a);
                }
            }
        }

        [Fact]
        public void FirstStartSavesTheDefaultsAndAChangeIsReadBackAfterARestart()
        {
            // No settings file exists yet, and three seconds of splash give the game time to write
            // its defaults.
            TestGame.Start("SplashScene");
            TestGame.Run("wait 3");
            JsonData saved = Saved();
            // The expected defaults are joined into one string: English, full screen and sound on,
            // music 0.5, 1920x1080, and a shortcut list that is still empty after the splash.
            Assert.Equal("English True True 0.5 1920 1080 0", string.Join(" ", saved["preferedLanguage"], saved["fullScreen"], saved["soundEnable"],
                saved["musicVolume"], saved["selectedResolution"]["width"], saved["selectedResolution"]["height"], saved["shortcutList"].Count));

            PlayerModel.Instance.settings.musicVolume = 0.2f;
            PlayerModel.Instance.settings.preferedLanguage = "French";
            // Save writes to disk here; a value changed only in memory would not survive the
            // restart below.
            PlayerModel.Instance.settings.Save();
            string old = TestGame.DataDir;
            // The restart gets a new data directory, so the first run's files are copied into it
            // before the game loads them.
            TestGame.Start("SplashScene", dir => { foreach (string f in Directory.GetFiles(old)) File.Copy(f, Path.Combine(dir, Path.GetFileName(f))); });
            // The French text printed by "show" proves the saved language was read back and
            // applied to the splash.
            TestGame.Run("wait 3", "show");
            Assert.Equal(0.2f, PlayerModel.Instance.settings.musicVolume);
            Assert.Contains("touchToContinueText: Cliquez pour continuer", TestGame.Printed);
        }

        [Fact]
        public void TheBestResolutionIsPickedAndApplied()
        {
            TestGame.Start("CreditsScene");
            // The resolution picked at start is kept so the finally block can restore it.
            SupportedResolution best = PlayerModel.Instance.settings.selectedResolution;
            Assert.Equal("1920x1080", best.ToString());
            // The finally block puts the picked resolution back in full screen, so later tests do
            // not start at 1280x720 windowed even if an assert fails.
            try
            {
                ScreenUtil.changeScreenResolution(new ScreenDimensions(1280, 720), false);
                // At 1280 wide, windowed, the horizontal screen rate is expected to be 1.25.
                Assert.Equal(1.25f, ScreenUtil.getScreenRateX());
                Assert.False(Screen.fullScreen);
            }
            finally { ScreenUtil.changeScreenResolution(new ScreenDimensions(best.width, best.height), true); }
        }

        [Fact]
        public void ShortcutsDefaultToTheFrenchLayoutAndARebindingIsSavedClashesAndIsPressed()
        {
            // A French system language, set before the game starts, selects the layout where Z and
            // Q drive the camera top and left.
            TestGame.Start("CreditsScene", dir => Application.systemLanguage = SystemLanguage.French);
            Assert.Equal((KeyCode.Z, KeyCode.Q), (ShortcutsService.Get(ShortcutAction.CAMERA_TOP).key1, ShortcutsService.Get(ShortcutAction.CAMERA_LEFT).key1));
            // Starting CreditsScene fills and saves the complete list of 17 default shortcuts.
            Assert.Equal(17, Saved()["shortcutList"].Count);

            // Rebinding CAMERA_TOP to T alone is saved as action 13 with key2 0 for the empty
            // second key.
            ShortcutsService.SaveOrEditShortcut(new PlayerShortcut { action = ShortcutAction.CAMERA_TOP, key1 = KeyCode.T });
            Assert.Contains("{\"action\":13,\"key1\":" + (int)KeyCode.T + ",\"key2\":0}", TestGame.File("settings.json"));
            // Exist matches whole key combinations: T and LeftShift+Z are bound, while W and
            // LeftShift+T are free.
            Assert.True(ShortcutsService.Exist(new PlayerShortcut { key1 = KeyCode.T }) && ShortcutsService.Exist(new PlayerShortcut { key1 = KeyCode.LeftShift, key2 = KeyCode.Z }));
            Assert.False(ShortcutsService.Exist(new PlayerShortcut { key1 = KeyCode.W }) || ShortcutsService.Exist(new PlayerShortcut { key1 = KeyCode.LeftShift, key2 = KeyCode.T }));
            var probe = new GameObject("probe").AddComponent<ShortcutProbe>();
            // Z no longer triggers anything after the rebinding, so only T reports CAMERA_TOP,
            // once as held and once as up.
            TestGame.Run("key Z", "key T");
            Assert.Equal(new[] { "held CAMERA_TOP", "up CAMERA_TOP" }, probe.seen);
            probe.seen.Clear();
            // SPELL_1 has A as its second key, as the next test shows, so A counts as that
            // shortcut only while LeftShift is held.
            Input.Hold(KeyCode.LeftShift);
            TestGame.Run("key A");
            Assert.Equal(new[] { "held SPELL_1", "up SPELL_1" }, probe.seen);
        }

        [Fact]
        public void AnOlderShortcutListKeepsItsBindingsAndTakesTheMissingDefaults()
        {
            // This older save rebinds only CAMERA_TOP; player.json is written as well so the game
            // has a player to load.
            TestGame.Start("CreditsScene", dir => {
                File.WriteAllText(Path.Combine(dir, "player.json"), "{\"gold\":1}");
                File.WriteAllText(Path.Combine(dir, "settings.json"), "{\"shortcutList\":[{\"action\":13,\"key1\":" + (int)KeyCode.T + ",\"key2\":0}]}");
            });
            // Actions missing from the saved list take their default bindings, the one saved
            // rebinding is kept, and the merged list of 17 is written back.
            Assert.Equal(KeyCode.A, ShortcutsService.Get(ShortcutAction.SPELL_1).key2);
            Assert.Equal(KeyCode.T, ShortcutsService.Get(ShortcutAction.CAMERA_TOP).key1);
            Assert.Equal(17, Saved()["shortcutList"].Count);
        }

        [Fact]
        public void ChosenLanguageIsSavedTheStringsReloadAndTheMenuOpens()
        {
            TestGame.Start("DemoLanguageSelection");
            // ChangeLanguage is expected to save the choice, reload the strings and open the menu,
            // which the next three asserts check.
            TestGame.Run("wait 0.1", "call DemoLanguageSelectionMain.ChangeLanguage French");
            Assert.Equal("MenuScene", Scene());
            Assert.Equal("Victoire", Strings.Get("VICTORY"));
            Assert.Equal("French", (string)Saved()["preferedLanguage"]);
        }

        [Fact]
        public void CommunityTranslationIsProposedForTheTableLanguagesAndAcceptSwitches()
        {
            // Turkish is a language offered for community translation; French, checked below, is
            // not.
            TestGame.Start("CreditsScene", dir => Application.systemLanguage = SystemLanguage.Turkish);
            Assert.True(CommunityTranslationUtils.IsCurrentLanguageAvailableForCommunity());
            // The panel is built from a prefab that carries the
            // CommunityTranslationPropositionPanel component.
            var panel = ((GameObject)UnityEngine.Object.Instantiate(Host.SceneBuilder.BuildPrefab("panel", new[] { "CommunityTranslationPropositionPanel" })))
                .GetComponent<CommunityTranslationPropositionPanel>();
            panel.LoadForLanguage(Application.systemLanguage.ToString());
            Assert.Equal("Change to Turkish", panel.changeLanguageText.text);
            Assert.StartsWith("Turkish language is currently translated by community", panel.languageAvailableText.text);
            // The sheet for the language is opened through Application.OpenURL, which the harness
            // prints.
            panel.OpenCommunityFile();
            Assert.Contains("[Application.OpenURL] https://translations.example/sheets/sheet-01", TestGame.Printed);
            // Accept makes Turkish the preferred language and goes to the menu.
            panel.Accept();
            Assert.Equal("MenuScene", Scene());
            Assert.Equal("Turkish", PlayerModel.Instance.settings.preferedLanguage);

            Application.systemLanguage = SystemLanguage.French;
            Assert.False(CommunityTranslationUtils.IsCurrentLanguageAvailableForCommunity());
            // Asking for a language that has no community sheet throws KeyNotFoundException
            // instead of returning an empty value.
            Assert.Throws<KeyNotFoundException>(() => CommunityTranslationUtils.GetCommunityFileUrl("French"));
        }

        [Fact]
        public void CreditsHideThePublisherOnDesktopAndBackReturns()
        {
            TestGame.Start("CreditsScene");
            // With no view pending, Escape from the credits returns to the menu.
            TestGame.Run("wait 0.1", "key Escape");
            Assert.Equal("MenuScene", Scene());
            TestGame.Run("scene CreditsScene", "wait 0.1");
            // The publisher block stays hidden on the default platform.
            Assert.False(TestGame.Find<CreditsScene>().publisherContainer.activeSelf);
            PlayerModel.Instance.viewToReachAfterConfiguration = "ShopScene";
            // Back goes to the pending view and clears it, so a later Back does not jump there
            // again.
            TestGame.Run("call CreditsScene.Back");
            Assert.Equal("ShopScene", Scene());
            Assert.Null(PlayerModel.Instance.viewToReachAfterConfiguration);

            // With shouldBackToCampaign set, Escape goes to CampaignScene even though a pending
            // view names CreditsScene.
            PlayerModel.Instance.shouldBackToCampaign = true;
            PlayerModel.Instance.viewToReachAfterConfiguration = "CreditsScene";
            TestGame.Run("scene CreditsScene", "wait 0.1", "key Escape");
            Assert.Equal("CampaignScene", Scene());

            // A restart with GAME_PLATFORM set to Android shows the publisher block.
            TestGame.Start("CreditsScene", dir => Environment.SetEnvironmentVariable("GAME_PLATFORM", "Android"));
            TestGame.Run("wait 0.1");
            Assert.True(TestGame.Find<CreditsScene>().publisherContainer.activeSelf);
        }
    }
}
