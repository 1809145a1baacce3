/*
 * Holds the reward weight tables for the gambling draw, one per theme (1–4) and price category
 * (0–2). getGamblingRateFor picks a table with a nested switch, and each table method builds a
 * list of GamblingRate entries whose weights add to 100. Higher categories move weight from
 * RESOURCE (60, 35, 20) to gear, and only category 2 includes HEROIC_ITEM. Higher themes swap
 * lower potion levels for higher ones. No state is kept, so calls can come in any order.
 */
using System.Collections.Generic;
using UnityEngine;

public class GamblingLD
{
	public GamblingLD ()
	{
	}

	/// <summary>
	/// Returns null for any pair outside themes 1–4 and categories 0–2, such as theme 0 or category
	/// 3, so callers must handle null. An unknown category hits the inner break, and an unknown
	/// theme skips every case; both reach the final return. Example: (1, 2) returns
	/// getRateForTheme1Cat2.
	/// </summary>
	public static List<GamblingRate> getGamblingRateFor(int priceCategory, int theme) {
		// Logs every lookup, including those that end up returning null.
		Debug.Log("get gambling rates for cat : " + priceCategory + " and theme : " + theme);
		switch(theme) {
		case 1:
			switch(priceCategory) {
			case 0:
				return getRateForTheme1Cat0();
			
			case 1:
				return getRateForTheme1Cat1();
			
			case 2:
				return getRateForTheme1Cat2();
			
			}
			break;
		
		case 2:
			switch(priceCategory) {
			case 0:
				return getRateForTheme2Cat0();
			
			case 1:
				return getRateForTheme2Cat1();
			
			case 2:
				return getRateForTheme2Cat2();
			}
			break;
			
		case 3:
			switch(priceCategory) {
			case 0:
				return getRateForTheme3Cat0();
			
			case 1:
				return getRateForTheme3Cat1();
			
			case 2:
				return getRateForTheme3Cat2();
			}
			break;
			
		case 4:
			switch(priceCategory) {
			case 0:
				return getRateForTheme4Cat0();
			
			case 1:
				return getRateForTheme4Cat1();
			
			case 2:
				return getRateForTheme4Cat2();
			}
			break;
		}
		return null;
	}

	/// <summary>
	/// 25 + 15 + 60 = 100. The cheapest category has no WEAPON or ARMOR.
	/// </summary>
	public static List<GamblingRate> getRateForTheme1Cat0() {
		// Built anew on every call, so a caller changing the returned list does not affect later
		// lookups.
		List<GamblingRate> rates = new List<GamblingRate>() {
			new GamblingRate(GamblingType.POTION_LEVEL_1,25),
			new GamblingRate(GamblingType.BEER,15),
			new GamblingRate(GamblingType.RESOURCE,60),
		};
		return rates;
	}

	
	/// <summary>
	/// 30+20+5+5+5+35 = 100. This is the first category to add WEAPON, ARMOR and SUPER_POTION.
	/// </summary>
	public static List<GamblingRate> getRateForTheme1Cat1() {
		List<GamblingRate> rates = new List<GamblingRate>() {
			new GamblingRate(GamblingType.POTION_LEVEL_1,30),
			new GamblingRate(GamblingType.BEER,20),
			new GamblingRate(GamblingType.WEAPON,5),
			new GamblingRate(GamblingType.ARMOR,5),
			new GamblingRate(GamblingType.SUPER_POTION,5),
			new GamblingRate(GamblingType.RESOURCE,35),
		};
		return rates;
	}

	
	/// <summary>
	/// Total 100. RESOURCE drops to 20 and HEROIC_ITEM appears at 5.
	/// </summary>
	public static List<GamblingRate> getRateForTheme1Cat2() {
		List<GamblingRate> rates = new List<GamblingRate>() {
			new GamblingRate(GamblingType.POTION_LEVEL_1,25),
			new GamblingRate(GamblingType.BEER,10),
			new GamblingRate(GamblingType.WEAPON,15),
			new GamblingRate(GamblingType.ARMOR,15),
			new GamblingRate(GamblingType.SUPER_POTION,10),
			new GamblingRate(GamblingType.HEROIC_ITEM,5),
			new GamblingRate(GamblingType.RESOURCE,20),
		};
		return rates;
	}

	/// <summary>
	/// Theme 2 mixes POTION_LEVEL_1 and POTION_LEVEL_2: 15+10+10+5+60 = 100.
	/// </summary>
	public static List<GamblingRate> getRateForTheme2Cat0() {
		List<GamblingRate> rates = new List<GamblingRate>() {
			new GamblingRate(GamblingType.POTION_LEVEL_1,15),
			new GamblingRate(GamblingType.POTION_LEVEL_2,10),
			new GamblingRate(GamblingType.BEER,10),
			new GamblingRate(GamblingType.SUPER_POTION,5),
			new GamblingRate(GamblingType.RESOURCE,60),
		};
		return rates;
	}

	
	public static List<GamblingRate> getRateForTheme2Cat1() {
		List<GamblingRate> rates = new List<GamblingRate>() {
			new GamblingRate(GamblingType.POTION_LEVEL_1,10),
			new GamblingRate(GamblingType.POTION_LEVEL_2,20),
			new GamblingRate(GamblingType.BEER,15),
			new GamblingRate(GamblingType.WEAPON,5),
			new GamblingRate(GamblingType.ARMOR,5),
			new GamblingRate(GamblingType.SUPER_POTION,10),
			new GamblingRate(GamblingType.RESOURCE,35),
		};
		return rates;
	}

	
	/// <summary>
	/// POTION_LEVEL_1 falls to 5 while POTION_LEVEL_2 holds 20; eight entries, total 100.
	/// </summary>
	public static List<GamblingRate> getRateForTheme2Cat2() {
		List<GamblingRate> rates = new List<GamblingRate>() {
			new GamblingRate(GamblingType.POTION_LEVEL_1,5),
			new GamblingRate(GamblingType.POTION_LEVEL_2,20),
			new GamblingRate(GamblingType.BEER,10),
			new GamblingRate(GamblingType.WEAPON,15),
			new GamblingRate(GamblingType.ARMOR,15),
			new GamblingRate(GamblingType.SUPER_POTION,10),
			new GamblingRate(GamblingType.HEROIC_ITEM,5),
			new GamblingRate(GamblingType.RESOURCE,20),
		};
		return rates;
	}
	/// <summary>
	/// Theme 3 replaces level 1 potions with levels 2 and 3: 10+10+10+10+60 = 100.
	/// </summary>
	public static List<GamblingRate> getRateForTheme3Cat0() {
		List<GamblingRate> rates = new List<GamblingRate>() {
			new GamblingRate(GamblingType.POTION_LEVEL_2,10),
			new GamblingRate(GamblingType.POTION_LEVEL_3,10),
			new GamblingRate(GamblingType.BEER,10),
			new GamblingRate(GamblingType.SUPER_POTION,10),
			new GamblingRate(GamblingType.RESOURCE,60),
		};
		return rates;
	}
	
	public static List<GamblingRate> getRateForTheme3Cat1() {
		List<GamblingRate> rates = new List<GamblingRate>() {
			new GamblingRate(GamblingType.POTION_LEVEL_2,10),
			new GamblingRate(GamblingType.POTION_LEVEL_3,20),
			new GamblingRate(GamblingType.BEER,10),
			new GamblingRate(GamblingType.WEAPON,5),
			new GamblingRate(GamblingType.ARMOR,5),
			new GamblingRate(GamblingType.SUPER_POTION,15),
			new GamblingRate(GamblingType.RESOURCE,35),
		};
		return rates;
	}
	
	public static List<GamblingRate> getRateForTheme3Cat2() {
		List<GamblingRate> rates = new List<GamblingRate>() {
			new GamblingRate(GamblingType.POTION_LEVEL_2,5),
			new GamblingRate(GamblingType.POTION_LEVEL_3,15),
			new GamblingRate(GamblingType.BEER,10),
			new GamblingRate(GamblingType.WEAPON,15),
			new GamblingRate(GamblingType.ARMOR,15),
			new GamblingRate(GamblingType.SUPER_POTION,15),
			new GamblingRate(GamblingType.HEROIC_ITEM,5),
			new GamblingRate(GamblingType.RESOURCE,20),
		};
		return rates;
	}

	/// <summary>
	/// Theme 4 keeps only POTION_LEVEL_3 among leveled potions: 25+5+10+60 = 100.
	/// </summary>
	public static List<GamblingRate> getRateForTheme4Cat0() {
		List<GamblingRate> rates = new List<GamblingRate>() {
			new GamblingRate(GamblingType.POTION_LEVEL_3,25),
			new GamblingRate(GamblingType.BEER,5),
			new GamblingRate(GamblingType.SUPER_POTION,10),
			new GamblingRate(GamblingType.RESOURCE,60),
		};
		return rates;
	}
	
	public static List<GamblingRate> getRateForTheme4Cat1() {
		List<GamblingRate> rates = new List<GamblingRate>() {
			new GamblingRate(GamblingType.POTION_LEVEL_3,20),
			new GamblingRate(GamblingType.BEER,15),
			new GamblingRate(GamblingType.WEAPON,10),
			new GamblingRate(GamblingType.ARMOR,10),
			new GamblingRate(GamblingType.SUPER_POTION,10),
			new GamblingRate(GamblingType.RESOURCE,35),
		};
		return rates;
	}
	
	/// <summary>
	/// Same shape as the other category 2 tables, with POTION_LEVEL_3 at 20; total 100.
	/// </summary>
	public static List<GamblingRate> getRateForTheme4Cat2() {
		List<GamblingRate> rates = new List<GamblingRate>() {
			new GamblingRate(GamblingType.POTION_LEVEL_3,20),
			new GamblingRate(GamblingType.BEER,10),
			new GamblingRate(GamblingType.WEAPON,15),
			new GamblingRate(GamblingType.ARMOR,15),
			new GamblingRate(GamblingType.SUPER_POTION,15),
			new GamblingRate(GamblingType.HEROIC_ITEM,5),
			new GamblingRate(GamblingType.RESOURCE,20),
		};
		return rates;
	}
}
