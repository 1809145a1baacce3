/*
 * Shows the unlocked spell's icon and localized name, then fires the "unlock" trigger and hides
 * the panel two seconds later.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a newly unlocked spell for a moment.
/// </summary>
public class SpellUnlockAnimation : MonoBehaviour
{
    public Image spellImage;
    public Text spellName;
    public Animator animator;

    public void unlockSpell(int spellId)
    {
        gameObject.SetActive(true);
        spellImage.sprite = SpriteCacheGetter.GetSpriteCache().GetSprite("sprites/spells/spell_" + spellId);
        spellName.text = Strings.Get(GameModel.Instance.spellList[spellId].name);
        animator.SetTrigger("unlock");
        Debug.Log("spell unlocked : " + GameModel.Instance.spellList[spellId].name);
        // Invoke finds the method by its name string, so renaming hide stops the panel from
        // hiding.
        Invoke("hide", 2f);
    }

    public void hide()
    {
        gameObject.SetActive(false);
    }
}
