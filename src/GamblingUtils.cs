/*
 * Prices and resolves gambling draws. A price is a fixed base per category times a theme
 * multiplier. bet picks a reward type by a weighted dice roll over a rate list and counts the draw
 * in the platform stat. getItemForGamblingType then maps the type to a level range, and one of the
 * select methods draws a random item id from the game's item catalogue. All state is read from the
 * GameModel and PlayerModel singletons; nothing is stored here.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class GamblingUtils {

	public static int getPriceForCategoryAndTheme(int priceCategory, int currentTheme){
		int priceForElement = 0;
		switch (priceCategory) {
			case 0:
				priceForElement = 40;
				break;
			case 1:
				priceForElement = 60;
				break;
			case 2:
				priceForElement = 120;
				break;
			case 3:
				priceForElement = 160;
				break;
			case 4:
				priceForElement = 220;
				break;
			// Unknown categories log an error and leave the base at 0, so the price is 0.
			default:
				UnityEngine.Debug.LogError ("price cat not found");
				break;
		}
		// Example: category 2 in theme 2 gives 120 * 1.5 = 180; the cast truncates any fraction.
		return (int)(priceForElement * getPriceMultiplicator(currentTheme));
	}

	public static int getPriceBlueprintForCategoryAndTheme(int priceCategory, int currentTheme){
		int priceForElement = 0;
		switch (priceCategory) {
			case 0:
				priceForElement = 3;
				break;
			case 1:
				priceForElement = 5;
				break;
			case 2:
				priceForElement = 10;
				break;
			default:
				UnityEngine.Debug.LogError ("blueprint price cat not found");
				break;
		}
		// Example: category 1 in theme 2 gives 5 * 1.5 = 7.5, which truncates to 7.
		return (int)(priceForElement * getPriceMultiplicator(currentTheme));
	}

	public static float getPriceMultiplicator(int currentTheme){
		switch (currentTheme) {
			case 1:
				return 1;
			case 2:
				return 1.5f;
			case 3:
				return 2.0f;
			case 4:
				return 3.0f;
		}
		// Themes other than 1 to 4 are logged and priced as theme 1.
		UnityEngine.Debug.Log ("theme " + currentTheme + " not managed in gambling !!");
		return 1;
	}

	public static int bet(int priceCategory, int theme, Boolean blueprint){
		List<GamblingRate> rates;
		// The flag only chooses which rate table supplies the weights; the draw itself is the
		// same.
		if (!blueprint){
			rates = GamblingLD.getGamblingRateFor (priceCategory, theme);
		}else{
			rates = GamblingLDBlueprint.getGamblingRateFor (priceCategory, theme);
		}

		// Dice is 1 to 100 inclusive (100 values). Rates are summed in list order and the first
		// rate whose running total reaches the dice wins; for rates 50, 30, 20 a dice of 65 picks
		// the second.
		int diceResult = UnityEngine.Random.Range (1, 101);

		int chance = 0;
		// Kept as the result when the running total never reaches the dice, for instance when the
		// rates sum to less than the dice value.
		GamblingType gamblingType = GamblingType.POTION_LEVEL_1;
		foreach (GamblingRate rate in rates) {
			chance = chance + rate.rate;
			if(diceResult <= chance){
				UnityEngine.Debug.Log ("Type of gambling selected : " + rate.type + " with a chance of " + rate.rate + "% dice value = " + diceResult);
				gamblingType = rate.type;
				break;
			}
		}

		// Adds one to the GAMBLING stat on every draw. Both callbacks only log, so a failed update
		// does not affect the returned item.
		PlatformIntegrationManager.Instance.platformService.IncreaseGameState (
			"GAMBLING",
			1,
			new SetGameStatCallback (
			(value) => {
				UnityEngine.Debug.Log("gambling stat : "+ value);
			},
			(msg) => {
				UnityEngine.Debug.Log("Error : " + msg);
			})
		);

		int lootId = getItemForGamblingType (gamblingType, theme);

		return lootId;
	}

	public static int getItemForGamblingType(GamblingType type, int theme){
		// The theme sets the lower level bound. For weapons, armor, heroic items and resources the
		// upper bound is the player's item level for the current quest, so theme 3 draws from
		// level 5 up to that item level.
		int minLevelForTheme = getLevelMinForTheme (theme);
		switch(type){
		// The potion, super potion and enchanted ranges are fixed and do not depend on the theme.
		case GamblingType.POTION_LEVEL_1:
			return selectPotion(1, 3);
		case GamblingType.POTION_LEVEL_2:
			return selectPotion(3, 5);
		case GamblingType.POTION_LEVEL_3:
			return selectPotion(6, 10);
		case GamblingType.BEER:
			return selectBeer();
		case GamblingType.WEAPON:
			return selectWeapon(minLevelForTheme, PlayerModel.Instance.player.getItemLevel(PlayerModel.Instance.player.currentQuestNumber));
		case GamblingType.ARMOR:
			return selectArmor(minLevelForTheme, PlayerModel.Instance.player.getItemLevel(PlayerModel.Instance.player.currentQuestNumber));
		case GamblingType.HEROIC_ITEM:
			return selectHeroic(minLevelForTheme, PlayerModel.Instance.player.getItemLevel(PlayerModel.Instance.player.currentQuestNumber));
		case GamblingType.SUPER_POTION:
			return selectSuperPotion(1,3);
		case GamblingType.RESOURCE:
			return selectResource(minLevelForTheme, PlayerModel.Instance.player.getItemLevel(PlayerModel.Instance.player.currentQuestNumber));
		case GamblingType.ENCHANTED:
			return selectEnchantedItem(7, 9);
		}
		// Any type not handled by the switch yields item id 0.
		return 0;
	}

	public static int getLevelMinForTheme(int theme){
		switch (theme) {
		case 1:
			return 1;
		case 2:
			return 3;
		case 3:
			return 5;
		case 4:
			return 7;
		}
		// Unknown themes fall back to minimum level 1, matching the price multiplier's fallback to
		// theme 1.
		return 1;
	}

	public static int selectPotion(int minLevel, int maxLevel){

		UnityEngine.Debug.Log ("get a potion with level " + minLevel + " and " + maxLevel);
		// Potions are type 1 items within the level range that are neither super potions nor
		// drunk-applying; beer is the drunk-applying set.
		List<Item> listItem = GameModel.Instance.getAllItems().Where(obj => obj.lvl_req <= maxLevel && obj.lvl_req >= minLevel && obj.type == 1 && !obj.isSuperPotion && !obj.applyDrunk).ToList();
		// Integer Random.Range excludes its maximum, so the index is always below Count; the
		// filtered list must hold at least one item.
		return listItem.ElementAt(UnityEngine.Random.Range (0, listItem.Count)).item_id;

	}

	public static int selectBeer(){

		List<Item> listItem = GameModel.Instance.getAllItems().Where(obj => obj.type == 1 && !obj.isSuperPotion && obj.applyDrunk).ToList();
		return listItem.ElementAt(UnityEngine.Random.Range (0, listItem.Count)).item_id;

	}

	public static int selectSuperPotion(int minLevel, int maxLevel){

		List<Item> listItem = GameModel.Instance.getAllItems().Where(obj => obj.type == 1 && obj.isSuperPotion).ToList();
		return listItem.ElementAt(UnityEngine.Random.Range (0, listItem.Count)).item_id;

	}

	public static int selectWeapon(int minLevel, int maxLevel){

		// Weapons and armor split type 2 items by whether place is WEAPON. Both exclude heroic
		// items and require isAvailableInShop.
		List<Item> listItem = GameModel.Instance.getAllItems().Where(obj => obj.lvl_req <= maxLevel && obj.lvl_req >= minLevel && obj.type == 2 && obj.place == Place.WEAPON && !obj.isHeroic && obj.isAvailableInShop()).ToList();
		return listItem.ElementAt(UnityEngine.Random.Range (0, listItem.Count)).item_id;

	}

	public static int selectArmor(int minLevel, int maxLevel){

		List<Item> listItem = GameModel.Instance.getAllItems().Where(obj => obj.lvl_req <= maxLevel && obj.lvl_req >= minLevel && obj.type == 2 && obj.place != Place.WEAPON && !obj.isHeroic  && obj.isAvailableInShop()).ToList();
		return listItem.ElementAt(UnityEngine.Random.Range (0, listItem.Count)).item_id;

	}

	public static int selectHeroic(int minLevel, int maxLevel){

		// Heroic and enchanted draws skip the shop availability check.
		List<Item> listItem = GameModel.Instance.getAllItems().Where(obj => obj.lvl_req <= maxLevel && obj.lvl_req >= minLevel && obj.type == 2 && obj.isHeroic).ToList();
		return listItem.ElementAt(UnityEngine.Random.Range (0, listItem.Count)).item_id;

	}

	public static int selectResource(int minLevel, int maxLevel){

		List<Item> listItem = GameModel.Instance.getAllItems().Where(obj => obj.lvl_req <= maxLevel && obj.lvl_req >= minLevel && obj.type == 3 && !obj.ignoreLevel && obj.isAvailableInShop()).ToList();
		return listItem.ElementAt(UnityEngine.Random.Range (0, listItem.Count)).item_id;

	}

	public static int selectEnchantedItem(int minLevel, int maxLevel){

		List<Item> listItem = GameModel.Instance.getAllItems().Where(obj => obj.lvl_req <= maxLevel && obj.lvl_req >= minLevel && obj.type == 2 && obj.isEnchanted).ToList();
		return listItem.ElementAt(UnityEngine.Random.Range (0, listItem.Count)).item_id;

	}

	public static int selectNonHeroicItem(int minLevel, int maxLevel){

		List<Item> listItem = GameModel.Instance.getAllItems().Where(obj => obj.lvl_req <= maxLevel && obj.lvl_req >= minLevel && obj.type == 2 && !obj.isHeroic && obj.isAvailableInShop()).ToList();
		return listItem.ElementAt(UnityEngine.Random.Range (0, listItem.Count)).item_id;

	}

	public static int selectPirateItem(){

		List<Item> listItem = GameModel.Instance.getAllItems().Where(obj => obj.isPirate && obj.type == 2 && !obj.isHeroic).ToList();
		return listItem.ElementAt(UnityEngine.Random.Range (0, listItem.Count)).item_id;

	}
}
