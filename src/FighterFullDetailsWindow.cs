/*
 * Fills the window with one fighter's name and a single line of its stats, read from getFighter(),
 * then shows it; close hides it again.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The details of a fighter (stats and effects), opened from the fight.
/// </summary>
public class FighterFullDetailsWindow : MonoBehaviour
{
    public Text nameText;
    public Text statsText;

    public void loadForFighter(Fighter fighter)
    {
        // getFighter() must not return null here, unlike in refreshSliders.
        ObjectWithCaract c = fighter.getFighter();
        nameText.text = fighter.getName();
        statsText.text = "life " + c.life + "/" + c.maxLife + ", mana " + c.mana + ", stamina " + c.stamina + ", damage " + c.damage + ", magic " + c.magicDamage
            + ", armor " + c.armor + ", magic armor " + c.magicArmor + ", critical " + c.critical + ", parade " + c.parade + ", block " + c.block + ", speed " + c.speed;
        gameObject.SetActive(true);
    }

    public void close()
    {
        gameObject.SetActive(false);
    }
}
