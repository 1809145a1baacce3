/*
 * Drives the campaign map scene. Each test writes player.json through TestGame.Start's setup
 * callback, waits half a second for the scene, then acts through TestGame.Run commands or direct
 * calls. Results are read from PlayerModel.Instance.campaignMain, from the re-read save files and
 * from lines in TestGame.Printed. Reloading the scene with the same save checks what persists,
 * such as dialogs shown once.
 */
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class CampaignTests
    {
        // by default quests 4 and 5 (a manor, 40%) are finished while the current quest still says 3
        static CampaignMain Open(int quest = 3, string finished = "{\"questId\":4},{\"questId\":5,\"pourcentAchieved\":40}", string viewed = "")
        {
            // Runs before the scene starts. The arguments are spliced raw into the JSON, so
            // finished and viewed must be comma-separated JSON items.
            TestGame.Start("CampaignScene", dir => File.WriteAllText(Path.Combine(dir, "player.json"),
                "{\"currentQuestNumber\":" + quest + ",\"questFinishedList\":[" + finished + "],\"dialogAlreadyViewed\":[" + viewed + "]}"));
            TestGame.Run("wait 0.5");
            return PlayerModel.Instance.campaignMain;
        }

        /// <summary>
        /// The tests take the flag's child index as its quest number (child 5 shows QUEST 5).
        /// </summary>
        static FlagObject Flag(CampaignMain map, int quest) { return map.flagManager.questPrefabList.transform.GetChild(quest).GetComponent<FlagObject>(); }
        static Player Saved() { return LitJson.JsonMapper.ToObject<Player>(TestGame.File("player.json")); }
        /// <summary>
        /// Marking these three story dialogs viewed keeps them from showing first, so the later
        /// tests reach the dialog of their own quest.
        /// </summary>
        const string Seen = "\"TEXT_Q1_AFTER_EXPLO_WITCH\",\"TEXT_Q2_AFTER_EXPLO_CRAFTING_1\",\"TEXT_AFTER_EXPLO_DUNGEON_CREATION_1\"";

        [Fact]
        public void OpenShowsTheOpenQuestsAndSelectsTheCurrentOne()
        {
            CampaignMain map = Open();
            // The save says quest 3, but quest 5 is finished, so loading is expected to raise the
            // current quest to 5.
            Assert.Equal(5, PlayerModel.Instance.player.currentQuestNumber);
            Assert.True(Flag(map, 0).gameObject.activeSelf);
            Assert.False(Flag(map, 6).gameObject.activeSelf);
            Assert.True(Flag(map, 4).doneMark.activeSelf);
            Assert.False(Flag(map, 3).doneMark.activeSelf);
            Assert.Equal("40%", Flag(map, 5).resultText.text);
            Assert.True(Flag(map, 5).selected);
            Assert.Equal(5, map.questSelected);
            Assert.Equal("QUEST 5", map.questDetail.questNumberText.text);
            Assert.Contains("coming", Flag(map, 5).GetComponent<Animator>().triggers);
            // The coming trigger is expected only on the first visit: after a reload with the same
            // save, flag 5 gets none.
            TestGame.Run("scene CampaignScene", "wait 0.5");
            Assert.Empty(Flag(PlayerModel.Instance.campaignMain, 5).GetComponent<Animator>().triggers);
        }

        [Fact]
        public void ArrowsAndFlagClicksSelectAnotherQuestAndZoomStaysInBounds()
        {
            CampaignMain map = Open();
            TestGame.Run("call FlagManager.showPrevious");
            Assert.Equal("QUEST 4", map.questDetail.questNumberText.text);
            // The selection goes back to 5 and then to 0: from the last open quest it wraps to the
            // first.
            TestGame.Run("call FlagManager.showNext", "call FlagManager.showNext");
            Assert.Equal(0, map.questSelected);
            Flag(map, 2).OnMouseDown();
            Assert.Equal("QUEST 2", map.questDetail.questNumberText.text);
            Assert.True(Flag(map, 2).selected);
            Assert.False(Flag(map, 0).selected || Flag(map, 5).selected);
            for (int i = 0; i < 5; i++) TestGame.Run("call FlagManager.zoomMore");
            // Zoom is expected to stop at scale 0.8 going in and 0.3 going out, whatever the extra
            // calls.
            Assert.Equal(0.8f, map.flagManager.worldmap.transform.localScale.x, 3);
            for (int i = 0; i < 8; i++) TestGame.Run("call FlagManager.zoomLess");
            Assert.Equal(0.3f, map.flagManager.worldmap.transform.localScale.x, 3);
        }

        [Fact]
        public void StoryDialogIsSavedWhenClosedRunsItsActionAndShowsOnce()
        {
            CampaignMain map = Open();
            DialogModal modal = map.dialogModal.GetComponent<DialogModal>();
            Assert.True(modal.gameObject.activeSelf);
            Assert.Equal("TEXT_Q1_AFTER_EXPLO_WITCH", modal.sentenceText.text);
            TestGame.Run("call DialogModal.next", "wait 0.5");
            // Closing the dialog saves its key to player.json and runs its action, which here
            // loads ShopScene. The reload then shows the next unseen dialog.
            Assert.Contains("TEXT_Q1_AFTER_EXPLO_WITCH", Saved().dialogAlreadyViewed);
            Assert.Contains("[scene] ShopScene", TestGame.Printed);
            TestGame.Run("scene CampaignScene", "wait 0.5");
            Assert.Equal("TEXT_Q2_AFTER_EXPLO_CRAFTING_1", PlayerModel.Instance.campaignMain.dialogModal.GetComponent<DialogModal>().sentenceText.text);
        }

        [Fact]
        public void BackLoadsTheMenu()
        {
            Open(1, "");
            TestGame.Run("call CampaignMain.Back", "wait 0.5");
            Assert.Contains("[scene] MenuScene", TestGame.Printed);
        }

        [Fact]
        public void NoDialogBeforeTheShopOpensAndLockedQuestsAreHidden()
        {
            CampaignMain map = Open(1, "");
            Assert.False(map.dialogModal.activeSelf);
            Assert.False(Flag(map, 2).gameObject.activeSelf);
            Assert.False(map.flagManager.shopButton.activeSelf);
        }

        [Fact]
        public void EpilogueAtTheEndOpensTheIndividualEpilogues()
        {
            CampaignMain map = Open(69, "{\"questId\":68}");
            for (int i = 0; i < 11; i++) TestGame.Run("call DialogModal.next");
            Assert.True(map.endOfTheGameContainer.gameObject.activeSelf);
            Assert.Contains("EPILOGUE_DIALOG", Saved().dialogAlreadyViewed);
            TestGame.Run("call EndOfTheGame.next");
            Assert.False(map.endOfTheGameContainer.gameObject.activeSelf);
        }

        [Fact]
        public void RoseDialogJoinsRoseToTheBenchOnce()
        {
            Open(30, "", Seen);
            for (int i = 0; i < 14; i++) TestGame.Run("call DialogModal.next");
            // The joined hero is found by classeId 9 in the saved bench.json. After a reload no
            // dialog opens, so it runs only once.
            Assert.Contains("\"classeId\":9", TestGame.File("bench.json"));
            TestGame.Run("scene CampaignScene", "wait 0.5");
            Assert.False(PlayerModel.Instance.campaignMain.dialogModal.activeSelf);
        }
    }
}
