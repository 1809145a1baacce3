/*
 * Covers the shop scene: buying, selling, gambling with gold or blueprints, switching grids, and
 * the price and draw tables. Open writes player.json (gold, quest 29, stock items 1 and 110) and
 * inventory.json before ShopScene starts, waits for it to settle, and returns the ShopMain held by
 * PlayerModel. Results are checked in the saved files through SavedPlayer and Saved(id), and in
 * the visible inventory through Slot. Item 1058 is counted as blueprints: its inventory number is
 * what blueprint gambles consume and what the bottom bar shows.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class ShopTests
    {
        // A shop at the start of act 3 (quest 29) with a stock of the potion 1 and the staff 5 (price 190).
        static ShopMain Open(int gold, string items = "{\"itemId\":1001,\"number\":4},{\"itemId\":101,\"number\":1},{\"itemId\":1058,\"number\":20}")
        {
            TestGame.Start("ShopScene", dir =>
            {
                // Quest 29 is the first quest of theme 3 (see firstQuest below), so the shop shows
                // the theme 3 gambling prices 80/120/240 gold and 6/10/20 blueprints.
                File.WriteAllText(Path.Combine(dir, "player.json"), "{\"gold\":" + gold + ",\"currentQuestNumber\":29,\"shopItemList\":[1,110]}");
                File.WriteAllText(Path.Combine(dir, "inventory.json"), "{\"itemList\":[" + items + "]}");
            });
            TestGame.Run("wait 0.5");
            return PlayerModel.Instance.shopMain;
        }

        static Player SavedPlayer() { return LitJson.JsonMapper.ToObject<Player>(TestGame.File("player.json")); }
        static int Saved(int id)
        {
            // Returns 0 for an item with no saved entry, so a sold-out item reads 0 whether its
            // entry was removed or kept at zero.
            var i = LitJson.JsonMapper.ToObject<Inventory>(TestGame.File("inventory.json")).itemList.FirstOrDefault(x => x.itemId == id);
            return i == null ? 0 : i.number;
        }
        static ItemObject Slot(ShopMain shop, int id)
        {
            // Only active ItemObjects count; First throws if no active slot holds the item.
            return shop.inventoryPanel.GetComponentsInChildren<ItemObject>().First(o => o.gameObject.activeSelf && o.item.item_id == id);
        }

        [Fact]
        public void OpenFillsTheStockTheInventoryAndTheGambleButtons()
        {
            ShopMain shop = Open(100);
            // The stock is listed in the order saved in shopItemList.
            Assert.Equal(new[] { 1, 110 }, shop.itemsInShop.Where(o => o.gameObject.activeSelf).Select(o => o.item.item_id));
            Assert.All(shop.itemsInShop.Take(2), o => Assert.Equal(ItemInScene.SHOP_BUY, o.itemInSceneType));
            Assert.Equal(ItemInScene.SHOP_SELL, Slot(shop, 1001).itemInSceneType);
            Assert.NotNull(Slot(shop, 101));
            Assert.Equal(new[] { "80", "120", "240" }, shop.gamblingButtonList.Select(b => b.priceText.text));
            Assert.Equal(new[] { "6", "10", "20" }, shop.gamblingButtonBlueprintList.Select(b => b.priceText.text));
            // With 100 gold only the 80-gold button can be used, while 20 blueprints cover even
            // the 20-blueprint button.
            Assert.Equal(new[] { true, false, false }, shop.gamblingButtonList.Select(b => b.GetComponent<Button>().interactable));
            Assert.All(shop.gamblingButtonBlueprintList, b => Assert.True(b.GetComponent<Button>().interactable));
        }

        [Fact]
        public void BuyTakesTheGoldAndMovesTheItemFromTheStockToTheInventory()
        {
            ShopMain shop = Open(200);
            // itemsInShop[1] is item 110 at 190 gold, so 200 − 190 leaves 10, and the item moves
            // from the stock to the inventory.
            shop.itemsInShop[1].validateAction();
            TestGame.Run("wait 0.5");
            Assert.Equal(10, SavedPlayer().gold);
            Assert.Equal(new[] { 1 }, SavedPlayer().shopItemList);
            Assert.Equal(1, Saved(110));
            Assert.Equal(new[] { 1 }, shop.itemsInShop.Where(o => o.gameObject.activeSelf).Select(o => o.item.item_id));
            Assert.NotNull(Slot(shop, 110));
        }

        [Fact]
        public void BuyWithoutTheGoldShowsNotEnoughGoldAndChangesNothing()
        {
            ShopMain shop = Open(100);
            // 100 gold is below the 190 price, so the purchase is refused and gold, stock and
            // inventory stay as they were.
            shop.itemsInShop[1].validateAction();
            TestGame.Run("wait 0.5", "show");
            Assert.Contains("infoContainer/infoText: " + Strings.Get("NOT_ENOUGHT_GOLD"), TestGame.Printed);
            Assert.Equal(100, PlayerModel.Instance.player.gold);
            Assert.Equal(new[] { 1, 110 }, SavedPlayer().shopItemList);
            Assert.Equal(0, InventoryService.GetNumberOfItem(110));
        }

        [Fact]
        public void SellOneOrAStackOrConfirmAnUnsellableItem()
        {
            ShopMain shop = Open(0);
            // A single item sells at once with no modal, raising gold from 0 to 27.
            Slot(shop, 101).validateAction();
            Assert.Equal(27, SavedPlayer().gold);
            Assert.Equal(0, Saved(101));

            // A stack of 4 opens the quantity modal; one decrease leaves 3 to sell at 2 gold each,
            // so gold rises by 6 and 1 item stays.
            Slot(shop, 1001).validateAction();
            var modal = shop.sellMultipleItemModal.GetComponent<SellMultipleItemModal>();
            Assert.True(modal.gameObject.activeSelf);
            modal.decrease();
            TestGame.Run("call SellMultipleItemModal.confirm");
            Assert.False(modal.gameObject.activeSelf);
            Assert.Equal(27 + 3 * 2, SavedPlayer().gold);
            Assert.Equal(1, Saved(1001));

            // Item 1058 cannot be sold directly: a confirmation opens and the saved stack of 20 is
            // untouched.
            Slot(shop, 1058).validateAction();
            Assert.True(shop.sellConfirmation.activeSelf);
            Assert.Equal(20, Saved(1058));
        }

        [Fact]
        public void GambleWithGoldOrBlueprintsPaysAddsAndShowsTheItem()
        {
            ShopMain shop = Open(100, "");
            InventoryService.AddNumberOfItem(1058, 12);
            // Gold button 0 costs 80, so 100 − 80 leaves 20 and one won item joins the inventory.
            TestGame.Run("call ShopMain.showGambling", "call GamblingButton#0.bet");
            Assert.Equal(20, SavedPlayer().gold);
            var won = PlayerModel.Instance.inventory.itemList.Single(i => i.itemId != 1058);
            Assert.True(shop.gamblingResultModal.gameObject.activeSelf);
            Assert.Equal(Strings.Get(GameModel.Instance.getItem(won.itemId).name), shop.gamblingResultModal.itemName.GetComponent<Text>().text);

            // The second gold bet fails because 20 is below 80, the first blueprint bet takes 12 −
            // 10 = 2, and the second fails because 2 is below 10, so two items were won in total.
            TestGame.Run("call GamblingButton#0.bet", "call GamblingButtonBlueprint#1.betBlueprint", "call GamblingButtonBlueprint#1.betBlueprint");
            Assert.Equal(20, SavedPlayer().gold);
            Assert.Equal(2, Saved(1058));
            Assert.Equal("2", PlayerModel.Instance.menusInstance.bottomBar.blueprintsText.text);
            Assert.Equal(2, PlayerModel.Instance.inventory.itemList.Where(i => i.itemId != 1058).Sum(i => i.number));
            Assert.Contains("gambling stat : 2", TestGame.Printed);
        }

        [Fact]
        public void ABlueprintGambleOnTheHeroicRowGivesAHeroicItem()
        {
            ShopMain shop = Open(0, "{\"itemId\":1058,\"number\":20}");
            TestGame.Run("call ShopMain.showGambling");
            // The seed is set after showGambling, so only the bet's own draws follow from it.
            UnityEngine.Random.InitState(6); // the dice falls on HEROIC_ITEM
            TestGame.Run("call GamblingButtonBlueprint#2.betBlueprint");
            Assert.Contains("Type of gambling selected : HEROIC_ITEM", TestGame.Printed);
            Assert.True(shop.gamblingResultModal.item.isHeroic);
        }

        [Fact]
        public void GridsSwitchBetweenSellBuyAndGambling()
        {
            ShopMain shop = Open(0);
            Assert.True(shop.shopContainer.activeSelf);
            // The cursor walks 0 → 1 → 2 → 0 over the sell, buy and gambling grids, previousGrid
            // wraps from 0 to 2, and the button text follows the grid.
            TestGame.Run("call ShopMain.nextGrid", "call ShopMain.nextGrid");
            Assert.Equal(2, shop.currentSelectedCursor);
            Assert.True(shop.gamblingContainer.activeSelf && !shop.shopContainer.activeSelf);
            Assert.Equal(Strings.Get("CONFIRM"), shop.buttonText.text);
            TestGame.Run("call ShopMain.nextGrid");
            Assert.Equal(0, shop.currentSelectedCursor);
            Assert.Equal(Strings.Get("SELL"), shop.buttonText.text);
            TestGame.Run("call ShopMain.previousGrid");
            Assert.Equal(2, shop.currentSelectedCursor);
            TestGame.Run("call ShopMain.showItems");
            Assert.True(shop.shopContainer.activeSelf && !shop.gamblingContainer.activeSelf);
            TestGame.Run("call ShopMain.showGambling");
            Assert.True(shop.gamblingContainer.activeSelf);
        }

        [Theory]
        [InlineData(1, 40, 60, 120, 3, 5, 10)]
        [InlineData(2, 60, 90, 180, 4, 7, 15)]
        [InlineData(3, 80, 120, 240, 6, 10, 20)]
        [InlineData(4, 120, 180, 360, 9, 15, 30)]
        [InlineData(7, 40, 60, 120, 3, 5, 10)]
        public void PricesByCategoryAndTheme(int theme, int gold0, int gold1, int gold2, int bp0, int bp1, int bp2)
        {
            Assert.Equal(new[] { gold0, gold1, gold2 }, Enumerable.Range(0, 3).Select(c => GamblingUtils.getPriceForCategoryAndTheme(c, theme)));
            Assert.Equal(new[] { bp0, bp1, bp2 }, Enumerable.Range(0, 3).Select(c => GamblingUtils.getPriceBlueprintForCategoryAndTheme(c, theme)));
        }

        [Fact]
        public void EveryDrawTableSumsTo100AndEachOfItsTypesFindsAnItem()
        {
            Open(0);
            // Indexed by theme: themes 1 to 4 start at quests 0, 10, 29 and 48; index 0 is not
            // used.
            int[] firstQuest = { 0, 0, 10, 29, 48 };
            for (int theme = 1; theme <= 4; theme++)
            {
                // The player's quest is moved to the theme's first quest, so each check runs with
                // the player at that theme.
                PlayerModel.Instance.player.currentQuestNumber = firstQuest[theme];
                for (int cat = 0; cat < 3; cat++)
                    foreach (var table in new[] { GamblingLD.getGamblingRateFor(cat, theme), GamblingLDBlueprint.getGamblingRateFor(cat, theme) })
                    {
                        // Each table's rates must add up to exactly 100, and each of its gambling
                        // types must resolve to an existing item for the theme.
                        Assert.Equal(100, table.Sum(r => r.rate));
                        foreach (GamblingRate rate in table)
                            Assert.NotNull(GameModel.Instance.getItem(GamblingUtils.getItemForGamblingType(rate.type, theme)));
                    }
            }
            // No gold draw table exists for theme 5, so null is returned.
            Assert.Null(GamblingLD.getGamblingRateFor(0, 5));
        }
    }
}
