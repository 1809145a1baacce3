/*
 * Maps a theme to its quest count and a class and skin pair to a theme. It also checks a fixed
 * time window, and inside that window unlocks three skin packs for the current player.
 */
using System;
using UnityEngine;

public class DRUtils {

	/// <summary>
	/// Themes 1 to 4 have counts. Any other theme logs an error and falls through to return 0
	/// rather than throwing.
	/// </summary>
	public static int getNumberOfQuestPerTheme(int theme){
		switch (theme) {
		case 1: return 10;
		case 2: return 19;
		case 3: return 19;
		case 4: return 21;
		default : Debug.LogError ("getNumberOfQuestPerTheme not implemented for theme : " + theme); break;
		}
		return 0;
	}

	/// <summary>
	/// Listed class and skin pairs are checked first. Any other pair, including an unlisted
	/// classeId, falls back to skinNumber + 1. Example: class 4 with skin 1 gives 3, while class 3
	/// with skin 1 gives 2.
	/// </summary>
	public static int getThemeForSkin(int classeId, int skinNumber){
//		Here we take care about the theme for a specific skin

		if (classeId == 0 && skinNumber == 3) {
			return 5;
		}
		else if (classeId == 1) {
			switch (skinNumber) {
			case 0:
				return 1;
			case 1:
				return 4;
			default:
				break;
			}
		}
		else if (classeId == 2) {
			switch (skinNumber) {
			case 0:
				return 1;
			case 1:
				return 4;
			case 2:
				return 2;
			case 3:
				return 5;
			default:
				break;
			}
		}
		else if (classeId == 4) {
			switch (skinNumber) {
			case 0:
				return 2;
			case 1:
				return 3;
			case 2:
				return 4;
			case 3:
				return 5;
			default:
				break;
			}
		}
		else if (classeId == 5) {
			switch (skinNumber) {
			case 0:
				return 4;
			case 1:
				return 3;
			case 2:
				return 2;
			default:
				break;
			}
		}
		else if (classeId == 6) {
			switch (skinNumber) {
			case 0:
				return 3;
			case 1:
				return 1;
			case 2:
				return 2;
			default:
				break;
			}
		}
		else if (classeId == 7) {
			switch (skinNumber) {
			case 0:
				return 4;
			case 1:
				return 1;
			case 2:
				return 2;
			default:
				break;
			}
		}
		else if (classeId == 8) {
			switch (skinNumber) {
			case 0:
				return 1;
			case 1:
				return 4;
			case 2:
				return 3;
			default:
				break;
			}
		}
		else if (classeId == 9) {
			switch (skinNumber) {
			case 0:
				return 3;
			case 1:
				return 1;
			case 2:
				return 4;
			default:
				break;
			}
		}

		return skinNumber + 1;
	}


	/// <summary>
	/// Both bounds parse to midnight, and the comparison is inclusive on local time. So the end day
	/// counts only at its first instant.
	/// </summary>
	public static bool IsAnniversaryDate()
	{
		DateTime dateAllSkinBegin = DateTime.ParseExact("2017-09-04", "yyyy-MM-dd",null);
		DateTime dateAllSkinEnd = DateTime.ParseExact("2017-09-11", "yyyy-MM-dd", null);

		if(DateTime.Now.Ticks >= dateAllSkinBegin.Ticks  && DateTime.Now.Ticks <= dateAllSkinEnd.Ticks)
			return true;

		return false;
	}

	/// <summary>
	/// Each call inside the window repeats all three unlocks.
	/// </summary>
	public static void CheckIfNeedSpecialEvent()
	{
		if (IsAnniversaryDate()) {
			PlayerModel.Instance.player.skinManager.UnlockSkin ("unlock_all_skins");
			PlayerModel.Instance.player.skinManager.UnlockSkin ("unlock_pack_2_skins");
			PlayerModel.Instance.player.skinManager.UnlockSkin ("unlock_pack_3_skins");
		}
	}

}
