/*
 * Tracks a crafter's level, starting at 1, and its accumulated exp.
 */
using UnityEngine;

public class CrafterLevel{
	public int crafterId;
	public int level;
	public int exp;

	public CrafterLevel(){
		level=1;
	}

	/// <summary>
	/// Wins the exp.
	/// </summary>
	/// <param name="expWin">Exp win.</param>
	public void winExp(int expWin){
		if (level >= ExpCalculator.MAX_CRAFT_LEVEL) {
			return;
		}
		exp += expWin;
		// exp is never reset here, and each call adds at most one level.
		if (exp >= ExpCalculator.getCrafterExpForLevel (level)) {
			SoundHelper.Instance.play("exploration/level_up");
			level++;
		}
	}


}
