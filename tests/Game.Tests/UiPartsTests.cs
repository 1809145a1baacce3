/*
 * Runs xUnit tests on UI parts. Each test starts the game on a scene with TestGame.Start,
 * sometimes preparing files or environment first. It then builds or adds components and drives
 * them either directly or through host commands such as "wait" and "key". Finally it checks
 * component state, text, saved settings and model values.
 */
using System.IO;
using InControl;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class UiPartsTests
    {
        static T Build<T>() where T : Component { return ServiceTests.Build<T>(); }
        /// <summary>
        /// Creates a new named GameObject that carries only T.
        /// </summary>
        static T Add<T>(string name) where T : Component { return new GameObject(name).AddComponent<T>(); }

        /// <summary>
        /// Records the last selection as "id imagePath" so that a test can compare a single string.
        /// </summary>
        class Picker : PickerInterface
        {
            public string picked;
            public void select(string id, string imagePath) { picked = id + " " + imagePath; }
        }

        [Fact]
        public void FirstFightOpensTheHelpWhichNextClosesAndStaysRead()
        {
            TestGame.Start("FightScene");
            TestGame.Run("wait 1");
            HelpWindowButton button = TestGame.Find<HelpWindowButton>();
            Assert.Same(HelpWindow.current, button.GetComponentInParent<HelpWindow>());
            // The help is marked as read in settings.json as soon as it opens.
            Assert.Contains("\"helpReadList\":[\"fight\"]", TestGame.File("settings.json"));
            // On the first page the previous button cannot be pressed.
            Assert.False(button.previousButton.GetComponent<Button>().interactable);
            Assert.Equal(ConstantsDR.blurColor, button.blur.color);
            TestGame.Run("call HelpWindowButton.Next", "wait 0.1");
            Assert.Null(TestGame.Find<HelpWindowButton>());
            Assert.Null(HelpWindow.current);

            // This second run starts with fight already in the read list and a player file
            // present, so no help window should appear.
            TestGame.Start("FightScene", dir => {
                File.WriteAllText(Path.Combine(dir, "player.json"), "{\"gold\":10}");
                File.WriteAllText(Path.Combine(dir, "settings.json"), "{\"helpReadList\":[\"fight\"]}");
            });
            TestGame.Run("wait 1");
            Assert.Null(TestGame.Find<HelpWindowButton>());
        }

        [Fact]
        public void InfoDialogShowsAKeyOrALiteralTextAndCloses()
        {
            TestGame.Start("CreditsScene");
            InfoDialog dialog = Build<InfoDialog>();
            // The dialog is hidden first so that the test proves load shows it again.
            dialog.gameObject.SetActive(false);
            dialog.load("VICTORY");
            Assert.True(dialog.gameObject.activeSelf);
            // The shown text is translated while I18NText keeps the key, which gives "Victory
            // VICTORY".
            Assert.Equal("Victory VICTORY", dialog.contentText.text + " " + dialog.contentText.GetComponent<I18NText>().key);
            dialog.closeButton.onClick.Invoke();
            Assert.False(dialog.gameObject.activeSelf);

            dialog.load("LOSE");
            dialog.changeContentText("Plain text");
            // Turning the dialog off and on must not put the loaded key's text back over the
            // literal text.
            dialog.gameObject.SetActive(false);
            dialog.gameObject.SetActive(true);
            Assert.Equal("Plain text", dialog.contentText.text);
        }

        [Fact]
        public void HeroicLockedInfoPressesOkWithAGamepadOnly()
        {
            TestGame.Start("CreditsScene");
            int ok = 0;
            Build<InfoHeroicLockedForGamePad>().okButton.onClick.AddListener(() => ok++);
            // Return is pressed three times in all: with no gamepad, with a controller attached,
            // and with a focus-taking popup present. The single count shows that only the middle
            // press reaches the button.
            TestGame.Run("wait 0.1", "key Return");
            InputManager.AttachDevice(new InputDevice("Xbox Controller"));
            TestGame.Run("key Return");
            new GameObject("popup") { tag = RaycastDetector.POPUP_WITH_FOCUS_TAG };
            TestGame.Run("key Return");
            Assert.Equal(1, ok);
        }

        [Fact]
        public void AnimationsShadowAndGoldTextWorkOverFrames()
        {
            // The file gives 321 gold, but the view must show the later model value of 400.
            TestGame.Start("CreditsScene", dir => File.WriteAllText(Path.Combine(dir, "player.json"), "{\"gold\":321}"));
            var fade = Add<SpriteRenderer>("fade").gameObject.AddComponent<FadeAnimation>();
            fade.fadeSpeed = 0.25f; fade.appear = true;
            var move = Add<TranslateAnimation>("move");
            move.moveSpeed = 2; move.moveDuration = 0.1f; move.direction = 0;
            var zoom = Add<ZoomAnimation>("zoom");
            zoom.zoomSpeed = 0.5f; zoom.zoomDuration = 0.1f;
            var source = Add<SpriteRenderer>("source");
            var shadow = Add<SpriteRenderer>("shadow");
            shadow.gameObject.AddComponent<ShadowBehaviour>().spriteWillBeShadowed = source;
            var gold = Add<Text>("gold");
            gold.gameObject.AddComponent<GoldTextInView>();

            TestGame.Run("wait 0.05");
            // The test expects alpha 0.75 after 0.05 s and 1 after a further 0.5 s.
            Assert.Equal(0.75f, fade.GetComponent<Renderer>().material.color.a);
            TestGame.Run("wait 0.5");
            Assert.Equal(1f, fade.GetComponent<Renderer>().material.color.a);
            float x = move.transform.localPosition.x, scale = zoom.transform.localScale.x;
            // Both animations last 0.1 s, so these values must still hold after the later wait of
            // 0.5 s.
            Assert.InRange(x, -12f, -8f);
            Assert.InRange(scale, 3f, 4f);
            source.sprite = new Sprite { name = "walk_2" };
            PlayerModel.Instance.player.gold = 400;
            TestGame.Run("wait 0.5");
            Assert.Equal((x, scale), (move.transform.localPosition.x, zoom.transform.localScale.x));
            // The shadow copies the source sprite's name, and the gold text follows PlayerModel
            // rather than the file.
            Assert.Equal("walk_2 400", shadow.sprite.name + " " + gold.text);
        }

        [Fact]
        public void HoversAndPickerButtonAnswerThePointer()
        {
            TestGame.Start("CreditsScene");
            var hover = Add<Hover>("hover");
            var outside = Add<HoverNotInOverlay>("outside");
            hover.hover = new GameObject("tip"); outside.hover = new GameObject("tip2");
            hover.hover.SetActive(false); outside.hover.SetActive(false);
            // Hover opens on OnMouseOver and HoverNotInOverlay opens on OnMouseEnter, while both
            // close on OnMouseExit.
            hover.OnMouseOver(); outside.OnMouseEnter();
            Assert.True(hover.hover.activeSelf && outside.hover.activeSelf);
            hover.OnMouseExit(); outside.OnMouseExit();
            // With hoverEnabled false, OnMouseOver must leave the tip hidden.
            hover.hoverEnabled = false;
            hover.OnMouseOver();
            Assert.False(hover.hover.activeSelf || outside.hover.activeSelf);

            var picker = new Picker();
            var button = Add<Image>("pick").gameObject.AddComponent<PickerButton>();
            button.load("icon3", "sprites/icons/icon3", picker);
            button.clickOnIt();
            Assert.Equal("icon3 sprites/icons/icon3", picker.picked);
            Assert.Equal("sprites/icons/icon3", button.GetComponent<Image>().sprite.path);
            // The two-argument load uses the path as the id as well.
            button.load("sprites/icons/icon4", picker);
            button.clickOnIt();
            Assert.Equal("sprites/icons/icon4 sprites/icons/icon4", picker.picked);
        }

        [Fact]
        public void HelpersAnswerAsTheCodeSays()
        {
            // Set inside prepare because Start clears GAME_PLATFORM before calling it.
            TestGame.Start("CreditsScene", dir => System.Environment.SetEnvironmentVariable("GAME_PLATFORM", "OSXPlayer"));
            Assert.Equal("sprites/monsters/monster_7/monster_7_walk_1", SpriteReplacer.getNewSpritePath("monster_123_walk_1", 7));
            // Themes 1, 3, 4 and 5 map to 10, 19, 21 and 0 quests.
            Assert.Equal(new[] { 10, 19, 21, 0 }, System.Array.ConvertAll(new[] { 1, 3, 4, 5 }, DRUtils.getNumberOfQuestPerTheme));
            Assert.Equal(4, DRUtils.getThemeForSkin(3, 3));

            // No device is attached yet, so the result is false.
            Assert.False(InputHelper.isAPlayStationController());
            InputManager.AttachDevice(new InputDevice("PS4 Controller"));
            Assert.True(InputHelper.isAPlayStationController());

            var input = new GameObject("InControl");
            // Kept inactive until both components are added, so that Unity calls their Awake only
            // once both exist.
            input.SetActive(false);
            input.AddComponent<InControlManager>();
            input.AddComponent<InControlConfigurator>();
            input.SetActive(true);
            // With the platform set to OSXPlayer, both the manager field and InputManager are
            // expected to enable native input.
            Assert.True(input.GetComponent<InControlManager>().enableNativeInput && InputManager.EnableNativeInput);
        }
    }
}
