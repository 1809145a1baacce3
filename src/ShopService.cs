/*
 * Keeps the shop's stock as a list of item ids on the saved player, and applies buying and selling
 * to the player's gold and inventory. GetItemInShop calls refreshShop only when the player has no
 * stock yet, then clears the refresh flag, saves, and maps the ids to items, leaving out ids the
 * game model no longer resolves. The can... checks are separate from buyItem and sellItem, so
 * callers run them first.
 */
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The shop: its stock (kept in the player) and the buy and sell rules.
/// </summary>
public class ShopService
{
    public const int SHOP_SIZE = 8;

    // the items for sale; the first visit draws the stock
    public static List<Item> GetItemInShop()
    {
        Player player = PlayerModel.Instance.player;
        if (player.shopItemList == null)
        {
            refreshShop();
        }
        // refreshShop sets this flag to true, so it stays true only when refreshShop is called
        // directly and the shop is not read straight after.
        player.needRefreshShop = false;
        player.Save();
        return player.shopItemList.Select(id => GameModel.Instance.getItem(id)).Where(i => i != null).ToList();
    }

    // draws a new stock of potions and equipment of the player's level
    public static void refreshShop()
    {
        Player player = PlayerModel.Instance.player;
        int minLevel = GamblingUtils.getLevelMinForTheme(player.getCurrentTheme());
        int maxLevel = player.getItemLevel(player.currentQuestNumber);
        // Only types 1 and 2 qualify. Type 1 may be any level up to maxLevel, while type 2 must
        // lie between minLevel and maxLevel: with 5 and 10, a type-2 item of level 4 is left out.
        List<Item> candidates = GameModel.Instance.getAllItems().Where(i => (i.type == 1 || i.type == 2) && i.isAvailableInShop()
            && !i.isHeroic && !i.isEnchanted && !i.isPirate && i.lvl_req <= maxLevel && (i.type == 1 || i.lvl_req >= minLevel)).ToList();
        player.shopItemList = new List<int>();
        // Each slot draws with replacement, so one item can fill several slots. With no candidates
        // the list stays empty rather than null, so the next visit does not redraw.
        for (int i = 0; i < SHOP_SIZE && candidates.Count > 0; i++)
        {
            player.shopItemList.Add(candidates[UnityEngine.Random.Range(0, candidates.Count)].item_id);
        }
        player.needRefreshShop = true;
    }

    public static bool canPlayerBuyItem(Item item)
    {
        return PlayerModel.Instance.player.gold >= item.price;
    }

    public static void buyItem(Item item)
    {
        Player player = PlayerModel.Instance.player;
        player.gold -= item.price;
        if (player.shopItemList != null)
        {
            // List.Remove drops only the first matching id, so a duplicate slot stays on sale.
            player.shopItemList.Remove(item.item_id);
        }
        InventoryService.AddItem(item.item_id);
    }

    public static bool canPlayerSellItem(Item item)
    {
        return InventoryService.GetNumberOfItem(item.item_id) > 0;
    }

    public static void sellItem(Item item)
    {
        sellMultipleItem(item, 1);
    }

    public static void sellMultipleItem(Item item, int number)
    {
        // Clamps to what is owned: selling 5 of an item held 3 times pays 3 times the sell price.
        number = System.Math.Min(number, InventoryService.GetNumberOfItem(item.item_id));
        PlayerModel.Instance.player.gold += item.getSellPrice() * number;
        InventoryService.RemoveNumberOfItem(item.item_id, number);
    }
}
