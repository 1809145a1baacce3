/*
 * Blueprint reward tables using the same theme (1–4) by price category (0–2) lookup as GamblingLD,
 * weighted much more toward WEAPON and ARMOR. Every table sums to 100. The category 2 tables carry
 * no RESOURCE or BEER, leaving only gear, SUPER_POTION, HEROIC_ITEM and, in theme 4, ENCHANTED.
 * ENCHANTED appears in theme 4 tables only. Each call returns a newly built list, and no state is
 * shared.
 */
using System.Collections.Generic;
using UnityEngine;

public class GamblingLDBlueprint
{
	public GamblingLDBlueprint ()
	{
	}

	/// <summary>
	/// Pairs outside the handled themes and categories return null, such as theme 5 or category 3.
	/// Example: (4, 0) returns getRateForTheme4Cat0.
	/// </summary>
	public static List<GamblingRate> getGamblingRateFor(int priceCategory, int theme) {
		// The "blueprint" wording tells these lookups apart from GamblingLD's in the log.
		Debug.Log("get blueprint gambling rates for cat : " + priceCategory + " and theme : " + theme);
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
	/// Even the cheapest category gives WEAPON and ARMOR 20 each: 15+10+5+20+20+5+10+15 = 100.
	/// </summary>
	public static List<GamblingRate> getRateForTheme1Cat0() {
		List<GamblingRate> rates = new List<GamblingRate>() {
			new GamblingRate(GamblingType.POTION_LEVEL_1,15),
			new GamblingRate(GamblingType.POTION_LEVEL_2,10),
			new GamblingRate(GamblingType.BEER,5),
			new GamblingRate(GamblingType.WEAPON,20),
			new GamblingRate(GamblingType.ARMOR,20),
			new GamblingRate(GamblingType.SUPER_POTION,5),
			new GamblingRate(GamblingType.HEROIC_ITEM,10),
			new GamblingRate(GamblingType.RESOURCE,15),
		};
		return rates;
	}
	
	
	/// <summary>
	/// No BEER entry: 10+5+25+25+15+10+10 = 100.
	/// </summary>
	public static List<GamblingRate> getRateForTheme1Cat1() {
		List<GamblingRate> rates = new List<GamblingRate>() {
			new GamblingRate(GamblingType.POTION_LEVEL_1,10),
			new GamblingRate(GamblingType.POTION_LEVEL_2,5),
			new GamblingRate(GamblingType.WEAPON,25),
			new GamblingRate(GamblingType.ARMOR,25),
			new GamblingRate(GamblingType.SUPER_POTION,15),
			new GamblingRate(GamblingType.HEROIC_ITEM,10),
			new GamblingRate(GamblingType.RESOURCE,10),
		};
		return rates;
	}
	
	
	/// <summary>
	/// Four entries with no RESOURCE or BEER: 35+35+15+15 = 100. HEROIC_ITEM is listed before
	/// SUPER_POTION here, unlike the other tables.
	/// </summary>
	public static List<GamblingRate> getRateForTheme1Cat2() {
		List<GamblingRate> rates = new List<GamblingRate>() {
			new GamblingRate(GamblingType.WEAPON,35),
			new GamblingRate(GamblingType.ARMOR,35),
			new GamblingRate(GamblingType.HEROIC_ITEM,15),
			new GamblingRate(GamblingType.SUPER_POTION,15),
		};
		return rates;
	}
	
	
	
	
	
	
	
	
	/// <summary>
	/// Theme 2 shifts potions to levels 2 and 3: 15+10+5+20+20+15+5+10 = 100.
	/// </summary>
	public static List<GamblingRate> getRateForTheme2Cat0() {
		List<GamblingRate> rates = new List<GamblingRate>() {
			new GamblingRate(GamblingType.POTION_LEVEL_2,15),
			new GamblingRate(GamblingType.POTION_LEVEL_3,10),
			new GamblingRate(GamblingType.BEER,5),
			new GamblingRate(GamblingType.WEAPON,20),
			new GamblingRate(GamblingType.ARMOR,20),
			new GamblingRate(GamblingType.SUPER_POTION,15),
			new GamblingRate(GamblingType.HEROIC_ITEM,5),
			new GamblingRate(GamblingType.RESOURCE,10),
		};
		return rates;
	}
	
	
	/// <summary>
	/// RESOURCE shrinks to 5 and BEER is gone: 5+10+25+25+20+10+5 = 100.
	/// </summary>
	public static List<GamblingRate> getRateForTheme2Cat1() {
		List<GamblingRate> rates = new List<GamblingRate>() {
			new GamblingRate(GamblingType.POTION_LEVEL_2,5),
			new GamblingRate(GamblingType.POTION_LEVEL_3,10),
			new GamblingRate(GamblingType.WEAPON,25),
			new GamblingRate(GamblingType.ARMOR,25),
			new GamblingRate(GamblingType.SUPER_POTION,20),
			new GamblingRate(GamblingType.HEROIC_ITEM,10),
			new GamblingRate(GamblingType.RESOURCE,5),
		};
		return rates;
	}
	
	
	/// <summary>
	/// Same entries and weights as getRateForTheme3Cat2: 30+30+25+15 = 100. The two are separate
	/// lists, so editing one leaves the other unchanged.
	/// </summary>
	public static List<GamblingRate> getRateForTheme2Cat2() {
		List<GamblingRate> rates = new List<GamblingRate>() {
			new GamblingRate(GamblingType.WEAPON,30),
			new GamblingRate(GamblingType.ARMOR,30),
			new GamblingRate(GamblingType.SUPER_POTION,25),
			new GamblingRate(GamblingType.HEROIC_ITEM,15),
		};
		return rates;
	}
	
	
	
	
	
	
	
	
	/// <summary>
	/// Only POTION_LEVEL_3 remains among leveled potions: 20+5+20+20+20+10+5 = 100.
	/// </summary>
	public static List<GamblingRate> getRateForTheme3Cat0() {
		List<GamblingRate> rates = new List<GamblingRate>() {
			new GamblingRate(GamblingType.POTION_LEVEL_3,20),
			new GamblingRate(GamblingType.BEER,5),
			new GamblingRate(GamblingType.WEAPON,20),
			new GamblingRate(GamblingType.ARMOR,20),
			new GamblingRate(GamblingType.SUPER_POTION,20),
			new GamblingRate(GamblingType.HEROIC_ITEM,10),
			new GamblingRate(GamblingType.RESOURCE,5),
		};
		return rates;
	}
	
	
	/// <summary>
	/// Five entries with no RESOURCE or BEER: 10+25+25+25+15 = 100.
	/// </summary>
	public static List<GamblingRate> getRateForTheme3Cat1() {
		List<GamblingRate> rates = new List<GamblingRate>() {
			new GamblingRate(GamblingType.POTION_LEVEL_3,10),
			new GamblingRate(GamblingType.WEAPON,25),
			new GamblingRate(GamblingType.ARMOR,25),
			new GamblingRate(GamblingType.SUPER_POTION,25),
			new GamblingRate(GamblingType.HEROIC_ITEM,15),
		};
		return rates;
	}
	
	
	public static List<GamblingRate> getRateForTheme3Cat2() {
		List<GamblingRate> rates = new List<GamblingRate>() {
			new GamblingRate(GamblingType.WEAPON,30),
			new GamblingRate(GamblingType.ARMOR,30),
			new GamblingRate(GamblingType.SUPER_POTION,25),
			new GamblingRate(GamblingType.HEROIC_ITEM,15),
		};
		return rates;
	}


	/// <summary>
	/// Uneven weights still total 100 (17+10+20+20+9+5+18+1), with ENCHANTED entering at 1.
	/// </summary>
	public static List<GamblingRate> getRateForTheme4Cat0() {
		List<GamblingRate> rates = new List<GamblingRate>() {
			new GamblingRate(GamblingType.POTION_LEVEL_3,17),
			new GamblingRate(GamblingType.BEER,10),
			new GamblingRate(GamblingType.WEAPON,20),
			new GamblingRate(GamblingType.ARMOR,20),
			new GamblingRate(GamblingType.SUPER_POTION,9),
			new GamblingRate(GamblingType.HEROIC_ITEM,5),
			new GamblingRate(GamblingType.RESOURCE,18),
			new GamblingRate(GamblingType.ENCHANTED,1),
		};
		return rates;
	}
	
	/// <summary>
	/// ENCHANTED rises to 8: 10+5+25+25+11+7+9+8 = 100.
	/// </summary>
	public static List<GamblingRate> getRateForTheme4Cat1() {
		List<GamblingRate> rates = new List<GamblingRate>() {
			new GamblingRate(GamblingType.POTION_LEVEL_3,10),
			new GamblingRate(GamblingType.BEER,5),
			new GamblingRate(GamblingType.WEAPON,25),
			new GamblingRate(GamblingType.ARMOR,25),
			new GamblingRate(GamblingType.SUPER_POTION,11),
			new GamblingRate(GamblingType.HEROIC_ITEM,7),
			new GamblingRate(GamblingType.RESOURCE,9),
			new GamblingRate(GamblingType.ENCHANTED,8),
		};
		return rates;
	}
	
	/// <summary>
	/// ENCHANTED at 18 outweighs HEROIC_ITEM's 10: 29+29+14+10+18 = 100.
	/// </summary>
	public static List<GamblingRate> getRateForTheme4Cat2() {
		List<GamblingRate> rates = new List<GamblingRate>() {
			new GamblingRate(GamblingType.WEAPON,29),
			new GamblingRate(GamblingType.ARMOR,29),
			new GamblingRate(GamblingType.SUPER_POTION,14),
			new GamblingRate(GamblingType.HEROIC_ITEM,10),
			new GamblingRate(GamblingType.ENCHANTED,18),
		};
		return rates;
	}
}
