/// <summary>
/// Reports whether the warrior's resistance list holds the value 14.
/// </summary>
public class SkillsServices {

	public static bool resistToDrunk(Warrior warrior){
		return warrior.getResistanceList().Contains(14);
	}
}
