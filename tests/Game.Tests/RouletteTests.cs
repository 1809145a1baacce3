/*
 * Checks the roulette scene: its tiers and prices, betting and spinning, and the prize granted for
 * each result type. Open writes a player.json with gold, quest number and unlocked skins, starts
 * RouletteScene and returns the RouletteMain that PlayerModel holds for it. Some tests press
 * buttons through TestGame.Run; others call result methods directly, and Grant sets the chosen
 * type and tier before ShowResult so that every prize can be checked without a spin. Saved and
 * SavedCount reread the JSON files, so the assertions check what was saved, not only what is in
 * memory.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;

namespace Game.Tests
{
    public class RouletteTests
    {
        static RouletteMain Open(int gold, int quest, string skins = "")
        {
            // skins is pasted into the array as raw JSON, so callers pass quoted names, and an
            // empty string gives an empty list.
            TestGame.Start("RouletteScene", dir => File.WriteAllText(Path.Combine(dir, "player.json"),
                "{\"gold\":" + gold + ",\"currentQuestNumber\":" + quest + ",\"skinManager\":{\"unlockedSkinList\":[" + skins + "]}}"));
            TestGame.Run("wait 0.5");
            return PlayerModel.Instance.rouletteScene;
        }

        static Player Saved() { return LitJson.JsonMapper.ToObject<Player>(TestGame.File("player.json")); }
        static int SavedCount(int id)
        {
            var item = LitJson.JsonMapper.ToObject<Inventory>(TestGame.File("inventory.json")).itemList.FirstOrDefault(i => i.itemId == id);
            // A missing item counts as 0.
            return item == null ? 0 : item.number;
        }

        [Fact]
        public void OpenShowsTheTiersOfTheThemeWithTheirPrices()
        {
            // At quest 30 the assertions expect the first two tiers to be open at 100 and 500 and
            // the third to be locked with a button that cannot be pressed.
            RouletteMain roulette = Open(1000, 30);
            TestGame.Run("show");
            var buttons = roulette.rouletteButtonList;
            Assert.False(buttons[0].isLocked);
            Assert.False(buttons[1].isLocked);
            Assert.True(buttons[2].isLocked);
            Assert.True(buttons[2].lockContainer.activeSelf);
            Assert.Contains("rouletteButtonList0/priceText: 100", TestGame.Printed);
            Assert.Contains("rouletteButtonList1/priceText: 500", TestGame.Printed);
            Assert.False(buttons[2].button.interactable);
        }

        [Fact]
        public void BetTakesThePriceSpinsAndGrantsThePrize()
        {
            RouletteMain roulette = Open(1000, 0);
            UnityEngine.Random.InitState(3); // the dice falls on GOLD
            // The second bet comes while the wheel is spinning and is refused, so only one price
            // of 100 is taken: 1000 goes down to 900.
            TestGame.Run("call RouletteButton#0.bet", "call RouletteButton#0.bet");
            Assert.Equal(900, PlayerModel.Instance.player.gold);
            Assert.True(roulette.rouletteAnimation.isSpinning);
            Assert.Contains("bet refused", TestGame.Printed);
            TestGame.Run("wait 4", "show");
            Assert.Contains("spin stopped on GOLD", TestGame.Printed);
            Assert.Contains("goldContainer/goldText: 150", TestGame.Printed);
            // 900 after the bet plus the 150 gold prize gives the saved 1050.
            Assert.Equal(1050, Saved().gold);
        }

        [Fact]
        public void UnaffordableBetChangesNothing()
        {
            // 60 gold is below the first tier's price of 100, so no gold is taken, no spin starts
            // and no result appears.
            RouletteMain roulette = Open(60, 0);
            TestGame.Run("call RouletteButton#0.bet", "wait 4");
            Assert.Equal(60, PlayerModel.Instance.player.gold);
            Assert.False(roulette.rouletteResultModal.gameObject.activeSelf);
            Assert.DoesNotContain("spin stopped", TestGame.Printed);
        }

        [Fact]
        public void ClosingTheModalAfterAnOwnedSkinSpinsAgainForFree()
        {
            RouletteMain roulette = Open(500, 0, "\"monk_skin_3\"");
            // The player already owns the skin this result would unlock, so the modal shows the
            // already-unlocked text.
            roulette.UnlockAndShowSkinResult(0);
            Assert.True(roulette.rouletteResultModal.alreadyUnlockedText.activeSelf);
            // Closing that modal starts a free spin: gold stays at 500 and the wheel turns.
            TestGame.Run("call RouletteResultModal.dismissModal");
            Assert.Contains("RESPIN", TestGame.Printed);
            Assert.True(roulette.rouletteAnimation.isSpinning);
            Assert.Equal(500, PlayerModel.Instance.player.gold);
            TestGame.Run("wait 4");
            Assert.Contains("spin stopped on", TestGame.Printed);
        }

        static void Grant(RouletteMain roulette, RouletteResultType type, int tier)
        {
            // selectedType is private, so it is set by reflection; if the field is renamed,
            // GetField returns null and SetValue throws.
            typeof(RouletteMain).GetField("selectedType", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(roulette, type);
            // selectedBetLevel is static, so the last tier set here stays set for the rest of the
            // process.
            RouletteMain.selectedBetLevel = tier;
            roulette.ShowResult();
        }

        static Item Gained(Inventory before)
        {
            // Single needs exactly one item id missing from the snapshot; a prize that only adds
            // to an existing stack, or adds two new rows, makes it throw.
            ItemInventory gained = PlayerModel.Instance.inventory.itemList.Single(i => before.getItemInventory(i.itemId) == null);
            return GameModel.Instance.getItem(gained.itemId);
        }

        [Fact]
        public void EachPrizeTypeGrantsWhatItsRowSays()
        {
            // Starting at 0 gold makes each gold change easy to read: 1000 from the first grant,
            // then 600 more from the gold prize, reaching 1600.
            RouletteMain roulette = Open(0, 50);
            Grant(roulette, RouletteResultType.NOTHING, 2);
            Assert.Equal(1000, Saved().gold);
            Grant(roulette, RouletteResultType.GOLD, 1);
            Assert.Equal(1600, Saved().gold);
            Grant(roulette, RouletteResultType.BLUEPRINTS, 2);
            Assert.Equal(30, SavedCount(1058));

            // A fresh snapshot before each item grant lets Gained find the one new row.
            var before = LitJson.JsonMapper.ToObject<Inventory>(TestGame.File("inventory.json"));
            Grant(roulette, RouletteResultType.RESOURCES, 1);
            Item resource = Gained(before);
            Assert.True(resource.type == 3 && resource.lvl_req >= 5 && resource.lvl_req <= 7);
            Assert.Equal(5, SavedCount(resource.item_id));

            before = LitJson.JsonMapper.ToObject<Inventory>(TestGame.File("inventory.json"));
            Grant(roulette, RouletteResultType.ITEM, 0);
            Item item = Gained(before);
            // The item must be of type 2, not heroic, and no higher than the level returned by
            // getItemLevel(29).
            Assert.True(item.type == 2 && !item.isHeroic && item.lvl_req <= PlayerModel.Instance.player.getItemLevel(29));
            Assert.Equal(1, SavedCount(item.item_id));

            before = LitJson.JsonMapper.ToObject<Inventory>(TestGame.File("inventory.json"));
            Grant(roulette, RouletteResultType.PIRATE_ITEM, 0);
            Item pirate = Gained(before);
            Assert.True(pirate.isPirate);
            Assert.Equal(1, SavedCount(pirate.item_id));

            Grant(roulette, RouletteResultType.SKIN, 1);
            // The skin must be unlocked both in memory and in the saved player file.
            Assert.Contains(PlayerModel.Instance.player.GetSkinManager().unlockedSkinList, s => s.EndsWith("_skin_3"));
            Assert.Contains(Saved().skinManager.unlockedSkinList, s => s.EndsWith("_skin_3"));

            Grant(roulette, RouletteResultType.FIGHT, 2);
            // The fight prize starts a pirate dungeon with theme 5 and loads the exploration
            // scene, which needs a second to happen.
            TestGame.Run("wait 1");
            Assert.Equal(DungeonType.PIRATE, DungeonModel.Instance.dungeonType);
            Assert.Equal(5, DungeonModel.Instance.dungeon.theme);
            Assert.Contains("[scene] ExplorationScene", TestGame.Printed);
        }

        [Fact]
        public void OwnedSkinWithThePirateThemeShowsTheThemeInstead()
        {
            RouletteMain roulette = Open(0, 0, "\"monk_skin_3\"");
            // With the pirate theme unlocked, an owned skin shows the theme panel and sets no
            // action to run on hide, so no free spin follows.
            PlayerModel.Instance.player.pirateThemeUnlocked = true;
            roulette.UnlockAndShowSkinResult(0);
            Assert.True(roulette.rouletteResultModal.themeContainer.activeSelf);
            Assert.Null(roulette.rouletteResultModal.actionAfterHide);
        }
    }
}
