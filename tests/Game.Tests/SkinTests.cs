/*
 * Covers the skin scene: browsing heroes and skin cards, equipping an owned skin, and the purchase
 * and restore paths. Open writes the player's unlocked skin list and a team of class 0 and class 2
 * heroes, starts SkinScene and returns the SkinMain held by PlayerModel. Cards lists the active
 * skin selectors, and SavedWarrior reads one hero back from team.json. Purchases go through
 * UM_InAppPurchaseManager, whose outcome tests either leave unpaid or set to succeed with
 * TestSucceedNextPurchase, and the store overlay is seen only as printed log lines.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace Game.Tests
{
    public class SkinTests
    {
        // A team of a monk (class 0) and a knight (class 2); the monk owns his pack 1 skin.
        static SkinMain Open(string skins = "\"monk_skin_1\"")
        {
            TestGame.Start("SkinScene", dir =>
            {
                File.WriteAllText(Path.Combine(dir, "player.json"), "{\"skinManager\":{\"unlockedSkinList\":[" + skins + "]}}");
                // The monk has no skin field, while the knight has skin 0 set explicitly.
                File.WriteAllText(Path.Combine(dir, "team.json"), "{\"warriorList\":[{\"classeId\":0,\"level\":1},{\"classeId\":2,\"level\":1,\"skin\":0}]}");
            });
            TestGame.Run("wait 0.1");
            return PlayerModel.Instance.skinScene;
        }

        static SkinSceneSelector[] Cards(SkinMain skins)
        {
            // Only active cards are kept, in hierarchy order, so indexes match skin numbers 0 to
            // 3.
            return skins.skinSelectorGrid.GetComponentsInChildren<SkinSceneSelector>().Where(c => c.gameObject.activeSelf).ToArray();
        }

        static Warrior SavedWarrior(int classeId)
        {
            return LitJson.JsonMapper.ToObject<Team>(TestGame.File("team.json")).warriorList.First(w => w.classeId == classeId);
        }

        [Fact]
        public void BrowseShowsTheHeroesAndTheirSkinCards()
        {
            SkinMain skins = Open();
            // Class 1 is not on the team, so its face is locked and only classes 0 and 2 can be
            // picked.
            Assert.Equal(new[] { 0, 2 }, skins.characterFaceList.Where(f => !f.locked).Select(f => f.characterIndex));
            Assert.True(skins.characterFaceList[1].lockChara.activeSelf);
            var cards = Cards(skins);
            Assert.Equal(new[] { 0, 1, 2, 3 }, cards.Select(c => c.skin));
            // Skin 0 and the owned monk_skin_1 are open, while skins 2 and 3 show a lock.
            Assert.Equal(new[] { false, false, true, true }, cards.Select(c => c.lockContainer.activeSelf));
            Assert.True(cards[0].borderSelected.activeSelf);

            // Next skips the locked class 1, going from 0 to 2, then wraps back to 0; Previous
            // wraps from 0 to 2.
            TestGame.Run("call SkinMain.SelectNextCharacter");
            Assert.Equal(2, skins.selectedCharacter);
            Assert.Equal(Strings.Get("char_2"), skins.characterName.text);
            Assert.All(Cards(skins), c => Assert.Equal(2, c.selectedWarrior.classeId));
            TestGame.Run("call SkinMain.SelectNextCharacter");
            Assert.Equal(0, skins.selectedCharacter);
            TestGame.Run("call SkinMain.SelectPreviousCharacter");
            Assert.Equal(2, skins.selectedCharacter);
        }

        [Fact]
        public void ChoosingAnOwnedSkinSetsItAndSavesIt()
        {
            SkinMain skins = Open();
            // Clicking an owned skin equips it on the monk, saves team.json and swaps the face to
            // the skin_1 sprite.
            Cards(skins)[1].ClickOnImage();
            Assert.Equal(1, SavedWarrior(0).skin);
            Assert.Equal("sprites/faces/skin_1/char_0_face", skins.characterFaceList[0].face.sprite.path);
            Assert.True(Cards(skins)[1].borderSelected.activeSelf);
            Assert.False(Cards(skins)[0].borderSelected.activeSelf);
        }

        [Fact]
        public void BuyingThroughTheStoreStandInAnswersUnpaid()
        {
            SkinMain skins = Open();
            // Clicking the locked skin 2 opens the store overlay; with both pack purchases unpaid,
            // the unlocked list, the locks and the equipped skin all stay unchanged.
            Cards(skins)[2].ClickOnImage();
            TestGame.Run("call SkinMain.UnlockAllSkins", "call SkinMain.UnlockPack2Skins", "wait 0.1");
            Assert.Contains("[Steam] overlay to store page", TestGame.Printed);
            Assert.Contains("[Billing] purchase of monk_skin_2 not paid", TestGame.Printed);
            Assert.Contains("BUY_CANCEL_OR_ERROR", TestGame.Printed);
            Assert.Equal(new[] { "monk_skin_1" }, LitJson.JsonMapper.ToObject<Player>(TestGame.File("player.json")).skinManager.unlockedSkinList);
            Assert.Equal(new[] { false, false, true, true }, Cards(skins).Select(c => c.lockContainer.activeSelf));
            Assert.Equal(0, SavedWarrior(0).skin);
        }

        [Fact]
        public void APurchaseThatTheTestLetsSucceedUnlocksThePackAndRefreshes()
        {
            SkinMain skins = Open("");
            // Makes the next purchase of this product succeed.
            UM_InAppPurchaseManager.Client.TestSucceedNextPurchase("unlock_all_skins");
            TestGame.Run("call SkinMain.UnlockAllSkins", "wait 0.1");
            // The product id itself is stored in the unlocked list, and HasUnlockSkin reports
            // knight_skin_1 as unlocked because of it.
            Assert.Contains("unlock_all_skins", LitJson.JsonMapper.ToObject<Player>(TestGame.File("player.json")).skinManager.unlockedSkinList);
            Assert.True(PlayerModel.Instance.player.GetSkinManager().HasUnlockSkin("knight_skin_1"));
            // Only card 1 opens, cards 2 and 3 stay locked, and only the pack 1 button is
            // disabled.
            Assert.Equal(new[] { false, false, true, true }, Cards(skins).Select(c => c.lockContainer.activeSelf));
            Assert.False(skins.unlockPack1Button.interactable);
            Assert.True(skins.unlockPack2Button.interactable);
        }

        [Fact]
        public void EquipmentSkinCardLoadedAgainAfterItsPurchaseOnlySelects()
        {
            TestGame.Start("EquipmentScene", dir => File.WriteAllText(Path.Combine(dir, "team.json"), "{\"warriorList\":[{\"classeId\":0,\"level\":1}]}"));
            TestGame.Run("wait 0.5");
            Warrior monk = PlayerModel.Instance.team.warriorList[0];
            SkinSelector card = ServiceTests.Build<SkinSelector>();
            // The card is loaded once while skin 2 is locked, then again after unlocking, and the
            // second load makes the click equip the skin instead of opening the store.
            card.LoadSkin(monk, 2);
            PlayerModel.Instance.player.GetSkinManager().UnlockSkin("monk_skin_2");
            card.LoadSkin(monk, 2);
            card.ClickOnImage();
            Assert.DoesNotContain("[Steam] overlay to store page", TestGame.Printed);
            Assert.Equal(2, monk.skin);
        }

        [Fact]
        public void RestoreAsksTheStoreAndShowsPurchasesRestored()
        {
            SkinMain skins = Open();
            // Restoring with nothing bought shows PURCHASES_RESTORED and leaves the unlocked list
            // as it was.
            TestGame.Run("wait 0.1", "call SkinMain.RestorePurchases", "wait 0.1", "show");
            Assert.Contains("infoContainer/infoText: " + Strings.Get("PURCHASES_RESTORED"), TestGame.Printed);
            Assert.Equal(new[] { "monk_skin_1" }, PlayerModel.Instance.player.GetSkinManager().unlockedSkinList);
        }
    }
}
