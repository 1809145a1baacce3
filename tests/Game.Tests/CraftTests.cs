/*
 * Drives the crafting screen, the menu bar and dungeon creation from hand-made saves. Open clears
 * the recorded backend requests, writes player.json (gold 321, quest 3, plus any extra JSON) and
 * inventory.json from id,count pairs, starts the scene and waits half a second. Tests act through
 * TestGame.Run commands and then look for path: text lines in TestGame.Printed after "show". They
 * read results back from the saved files through Held and CrafterExp, so they check what was
 * persisted.
 */
using System.IO;
using System.Linq;
using LitJson;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class CraftTests
    {
        /// <summary>
        /// Extra player JSON, opening with a comma. With this online profile the menu bar is
        /// expected to ask the backend for the friend list.
        /// </summary>
        const string Online = ",\"onlineProfile\":{\"deviceId\":\"me\",\"secretKey\":\"key\",\"platform\":1,\"playerName\":\"Me\",\"savedOnline\":true}";

        // A save by hand: a player (and what more its JSON holds) and the inventory ("id,count" pairs).
        static void Open(string scene, string items, string player = "")
        {
            // Received is static, so it is cleared before each start to hold only this test's
            // requests.
            GameServer.Received.Clear();
            TestGame.Start(scene, dir => {
                File.WriteAllText(Path.Combine(dir, "player.json"), "{\"gold\":321,\"currentQuestNumber\":3" + player + "}");
                // For example, "1003,3 1001,1" becomes
                // {"itemList":[{"itemId":1003,"number":3},{"itemId":1001,"number":1}]}. An empty
                // string gives an empty list, as RemoveEmptyEntries drops the blank.
                File.WriteAllText(Path.Combine(dir, "inventory.json"), "{\"itemList\":[" + string.Join(",", items.Split(' ', System.StringSplitOptions.RemoveEmptyEntries)
                    .Select(p => "{\"itemId\":" + p.Split(',')[0] + ",\"number\":" + p.Split(',')[1] + "}")) + "]}");
            });
            TestGame.Run("wait 0.5");
        }

        static int Held(int id)
        {
            // Reads the saved inventory, so an item missing from the file counts as 0.
            ItemInventory item = JsonMapper.ToObject<Inventory>(TestGame.File("inventory.json")).itemList.FirstOrDefault(i => i.itemId == id);
            return item == null ? 0 : item.number;
        }
        static int CrafterExp(int id) { return JsonMapper.ToObject<Workshop>(TestGame.File("workshop.json")).getCrafterLevel(id).exp; }

        [Fact]
        public void RecipesShowTintedWithoutTheirResourcesAndASelectedOneShowsItsResult()
        {
            Open("CraftScene", "1003,3 1001,1");
            CraftMain craft = PlayerModel.Instance.craftMain;
            Assert.Equal(6, craft.recipeObjectList.Count);
            Assert.Equal(new Color(1, 1, 1, 1), craft.recipeObjectList[0].container.GetComponent<Image>().color);
            // With 1003×3 and 1001×1 the first recipe keeps a white image. The second, lacking
            // resources, is expected to show 0.7 grey with 0.7 alpha.
            Assert.Equal(new Color(0.7f, 0.7f, 0.7f, 0.7f), craft.recipeObjectList[1].container.GetComponent<Image>().color);
            TestGame.Run("call RecipeObject#0.validateAction", "wait 0.1", "show");
            Assert.Equal(3, craft.selectedRecipeContainer.loadedRecipeObject.recipe.id);
            Assert.True(craft.selectedRecipeContainer.loadedRecipeObject.gameObject.activeSelf);
            Assert.Contains("craftItemDetail/itemName: Staff 2", TestGame.Printed);
        }

        [Fact]
        public void CraftTakesTheResourcesAddsTheItemGivesExperienceAndShowsIt()
        {
            Open("CraftScene", "1003,4 1001,2 1004,2");
            TestGame.Run("call RecipeObject#0.validateAction", "call RecipeObject#6.applyAction", "wait 0.1", "show");
            Assert.Contains("craftSuccessModal/craftItemName: Staff 2", TestGame.Printed);
            // Starting from 1003×4, 1001×2 and 1004×2, 1003 falls to 1 and 1001 falls to 1. So
            // recipe 3 used three of 1003 and one of 1001, left 1004 alone, added one item 104 and
            // gave crafter 0 30 exp.
            Assert.Equal(new[] { 1, 1, 1, 2, 30 }, new[] { Held(104), Held(1003), Held(1001), Held(1004), CrafterExp(0) });
            TestGame.Run("call CraftSuccessModal.dismissModal", "call RecipeObject#3.validateAction", "call CraftMain.craft", "wait 0.1", "show");
            Assert.Contains("craftSuccessModal/craftItemName: Healing potion 2", TestGame.Printed);
            // The potion then uses both 1004, adds item 2 and gives crafter 1 20 exp.
            Assert.Equal(new[] { 1, 0, 20 }, new[] { Held(2), Held(1004), CrafterExp(1) });
        }

        [Fact]
        public void ARecipeWithoutItsResourcesOrCrafterLevelIsRefused()
        {
            Open("CraftScene", "1002,1 1003,1 1004,3 1007,1");
            TestGame.Run("call RecipeObject#1.validateAction", "call CraftMain.craft", "call RecipeObject#5.validateAction", "call CraftMain.craft");
            Assert.Contains("craft refused : recipe 4", TestGame.Printed);
            Assert.Contains("craft refused : recipe 6", TestGame.Printed);
            Assert.Equal("Not enough resources", PlayerModel.Instance.craftMain.infoContainer.infoText.text);
            Assert.False(PlayerModel.Instance.craftMain.craftSuccessModal.gameObject.activeSelf);
            // Both refused crafts leave every count as it was and item 13 absent.
            Assert.Equal(new[] { 1, 1, 3, 1, 0 }, new[] { Held(1002), Held(1003), Held(1004), Held(1007), Held(13) });
        }

        [Fact]
        public void ACrafterLevelsUpAtItsThreshold()
        {
            Open("CraftScene", "1004,6");
            TestGame.Run("call RecipeObject#3.validateAction", "call CraftMain.craft", "call CraftMain.craft");
            // Each potion gives crafter 1 20 exp. At 40 it is still level 1 and at 60 it is level
            // 2, so the threshold lies from 41 to 60.
            Assert.Equal(1, PlayerModel.Instance.workshop.getCrafterLevel(1).level);
            TestGame.Run("call CraftMain.craft");
            Assert.Equal(2, PlayerModel.Instance.workshop.getCrafterLevel(1).level);
            Assert.Equal(60, CrafterExp(1));
        }

        [Fact]
        public void TheMenuBarShowsTheCountsTheButtonsAndTheTeam()
        {
            Open("CampaignScene", "1058,7", Online);
            TestGame.Run("show");
            BottomBar bar = PlayerModel.Instance.menusInstance.bottomBar;
            Assert.Contains("bottomBar/goldText: 321", TestGame.Printed);
            Assert.Contains("bottomBar/blueprintsText: 7", TestGame.Printed);
            Assert.Contains("bottomBar/friendText: 0", TestGame.Printed);
            Assert.Contains(GameServer.Received, r => r.path == "/friends/list" && r.body.Contains("\"deviceId\":\"me\""));
            Assert.NotNull(OnlineModel.Instance.GetFriendListInCache());
            Assert.True(bar.shopButton.gameObject.activeSelf && bar.workshopButton.gameObject.activeSelf);
            Assert.Equal("sprites/faces/char_0_face", bar.faceList[0].sprite.path);
            Assert.False(bar.faceList[1].gameObject.activeSelf);
        }

        [Fact]
        public void TheFriendCountIsZeroWhenTheBackendFailsAndMenuSceneHasNoShopButton()
        {
            Open("CreditsScene", "", Online);
            // With the service pointed at a URL nothing answers, the friend request fails. The
            // count is expected to read 0 and the cache to stay null.
            AbstractService.switchUrlTo("http://192.0.2.1");
            TestGame.Run("scene MenuScene", "wait 1");
            BottomBar bar = PlayerModel.Instance.menusInstance.bottomBar;
            Assert.Equal("0", bar.friendText.text);
            Assert.Null(OnlineModel.Instance.GetFriendListInCache());
            Assert.False(bar.shopButton.gameObject.activeSelf);
        }

        [Fact]
        public void ThePadMovesThroughTheMenuBarAndOpensTheShopOrTheWorkshop()
        {
            Open("CampaignScene", "");
            // A previous move and two next moves from focus 0 are expected to land on the shop.
            // Activating focus 0 itself opens CraftScene.
            TestGame.Run("call BottomBar.focus 0", "call BottomBar.selectPrevious", "call BottomBar.selectNext", "call BottomBar.selectNext", "call BottomBar.activateSelection");
            Assert.Equal("ShopScene", SceneManager.GetActiveScene().name);
            TestGame.Run("call BottomBar.focus 0", "call BottomBar.activateSelection");
            Assert.Equal("CraftScene", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void APlacedMonsterDroppedOnTheStockLeavesTheRoom()
        {
            Open("DungeonCreationScene", "");
            MonsterEditionPanel panel = PlayerModel.Instance.dungeonCreationMain.monsterEditionPanel.GetComponent<MonsterEditionPanel>();
            var before = panel.getRoomSelected().getMonsterGroup().monsterInPositionList.Select(m => m.pos).OrderBy(p => p).ToList();
            // Dropping a new monster from the stock back onto the stock must not change the room.
            panel.isDraggingNewMonster = true;
            TestGame.Run("call MonsterStockContainer.OnDrop");
            Assert.Equal(before.Count, panel.getRoomSelected().getMonsterGroup().monsterInPositionList.Count);
            TestGame.Run("call MonsterInFightCreation#0.OnBeginDrag", "call MonsterStockContainer.OnDrop");
            // Dragging the first placed monster to the stock removes the lowest position and hides
            // its slot.
            Assert.Equal(before.Skip(1), panel.getRoomSelected().getMonsterGroup().monsterInPositionList.Select(m => m.pos).OrderBy(p => p));
            Assert.False(panel.monsterSlotList[before[0]].gameObject.activeSelf);
        }
    }
}
