/*
 * Fills the panel from the given fighter's current values. It has no refresh of its own, so
 * loadForFighter must run again after these values change.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The panel of the fighter playing: face, name, pools and effects.
/// </summary>
public class InfoFighter : MonoBehaviour
{
    public Image faceImage;
    public Text nameText;
    public Text lifeText;
    public Text manaText;
    public Text staminaText;
    public Text effectText;

    public void loadForFighter(Fighter fighter)
    {
        ObjectWithCaract caract = fighter.getFighter();
        faceImage.sprite = SpriteCacheGetter.GetSpriteCache().GetSprite(fighter.getFaceName());
        nameText.text = fighter.getName();
        // Each pool shows current over maximum, for example 35/120.
        lifeText.text = caract.life + "/" + caract.maxLife;
        manaText.text = caract.mana + "/" + caract.maxMana;
        staminaText.text = caract.stamina + "/" + caract.maxStamina;
        List<string> effects = new List<string>();
        foreach (Effect effect in fighter.getEffectManager().effectAppliedList)
        {
            // An effect with a positive duration shows its turns left in brackets; any other
            // effect shows its localised name alone.
            effects.Add(Strings.Get(effect.name) + (effect.duration > 0 ? " (" + effect.turnLeft + ")" : ""));
        }
        effectText.text = string.Join(", ", effects);
    }
}
