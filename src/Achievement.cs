/*
 * Plain data holder pairing an achievement's tag and type with objective and fame numbers.
 */
using UnityEngine;

public class Achievement {

	public string tag { get; set; }

    public AchievementType type { get; set; }

	public int objective;
	public int fame;

	public Achievement(){
        
	}

}
