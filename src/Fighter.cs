/*
 * Base for a hero or monster slot in a fight; subclasses supply the data through the abstract
 * getters, and this class handles input and display. Mouse and pointer events both go to the same
 * handlers, so a click launches the launcher's spell only on a slot marked with a target type.
 * prepareDisplayDamageAndEffect writes the number, getHittedWithDelay plays the hit, refreshes the
 * bars and marks death, and refreshSliders, loadBarsForSpell and hideAllBars drive the life and
 * preview bars.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// A fight slot (position = its index in FightMain's character or monster list) and the hero or
/// monster in it: turn state, targeting marks, and the hooks that show hits, bars and bubbles.
/// A click on a slot marked as a target launches the selected spell (or potion) on it.
/// </summary>
public abstract class Fighter : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler
{
    public int position;
    public bool hasPlayedThisTurn;
    public int spellChanneling;
    /// <summary>
    /// Cleared elsewhere; discoverIt sets it back and shows the image.
    /// </summary>
    public bool isDiscovered = true;
    public bool targetedForCrumbling;
    /// <summary>
    /// While NO_TARGET, clicks on the slot are ignored and hovering shows no selector.
    /// </summary>
    public TargetType targetType = TargetType.NO_TARGET;
    public bool isSelected;
    public bool onlyOneLine;

    public Animator animator;
    public Animator permaEffectAnimator;
    public Animator trapFXAnimator;
    public Image fighterImage;
    public Image lifeBar;
    public Image previewBar;
    public Text lifeText;
    public Text damageText;
    public Text dialogText;
    public GameObject dialogBox;
    public GameObject selector;
    public GameObject turnMarker;
    public GameObject crumblingMarker;

    public Vector2 initialPosition;
    protected EffectManager emptyEffectManager = new EffectManager();

    public abstract ObjectWithCaract getFighter();
    public abstract bool isAMonster();
    public abstract EffectManager getEffectManager();
    public abstract string getFaceName();
    public abstract string getName();
    public abstract void refreshStats();

    public virtual bool isAnObstacle()
    {
        return false;
    }

    public virtual bool has2Form()
    {
        return false;
    }

    // each slot's position is its index in its list, empty slots included
    public static void numberSlots(List<GameObject> slotList)
    {
        // Every slot must carry a Fighter component.
        for (int i = 0; i < slotList.Count; i++) slotList[i].GetComponent<Fighter>().position = i;
    }

    public bool isAlive()
    {
        // A slot with no data counts as dead.
        return getFighter() != null && getFighter().life > 0;
    }

    public bool isBlockedForThisTurn()
    {
        return getEffectManager().getEffectWhichBlocksTurn() != null;
    }

    public void discoverIt()
    {
        isDiscovered = true;
        fighterImage.enabled = true;
        animator.SetTrigger("discover");
        Debug.Log(getName() + " is discovered");
    }

    public Animator getAnimator()
    {
        return animator;
    }

    // shows whose turn it is; the heroes' spell bars show only for the hero playing
    public virtual void selectForTurn()
    {
        FightMain fightMain = FightModel.Instance.fightMain;
        foreach (Fighter fighter in FightModel.Instance.turnList)
        {
            // Only this fighter's turn marker stays on; every other fighter in turnList loses its
            // own.
            fighter.turnMarker.SetActive(fighter == this);
        }
        foreach (GameObject go in fightMain.characterObjectList)
        {
            CharInFight charInFight = go.GetComponent<CharInFight>();
            // Every character slot must carry a CharInFight component.
            if (charInFight != this) charInFight.hideSpells();
        }
        Debug.Log("turn of " + getName() + " (life " + getFighter().life + "/" + getFighter().maxLife + ")");
    }

    public void OnMouseDown()
    {
        FightMain fightMain = FightModel.Instance.fightMain;
        // Clicks are ignored once the fight is over, on a slot that isn't a target, with no
        // launcher, or while a monster is launching.
        if (fightMain.fightIsOver || targetType == TargetType.NO_TARGET || fightMain.launcher == null || fightMain.launcher.isAMonster())
        {
            return;
        }
        fightMain.launchSpell(this, targetType);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        OnMouseDown();
    }

    public void OnMouseEnter()
    {
        if (targetType != TargetType.NO_TARGET) selector.SetActive(true);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        OnMouseEnter();
    }

    public void OnMouseExit()
    {
        // Exit always hides the selector; LateUpdate turns it back on each frame for a selected
        // fighter.
        selector.SetActive(false);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        OnMouseExit();
    }

    protected virtual void LateUpdate()
    {
        if (isSelected) selector.SetActive(true);
    }

    // dmg < 0 is a heal
    public void prepareDisplayDamageAndEffect(int dmg, bool isCrit = false, bool isParade = false)
    {
        damageText.gameObject.SetActive(true);
        // Examples: dmg 12 with a crit shows "-12 !" in yellow; dmg -8 shows "+8" in green.
        damageText.text = (dmg < 0 ? "+" + (-dmg) : "-" + dmg) + (isCrit ? " !" : "") + (isParade ? " (" + Strings.Get("PARADE") + ")" : "");
        damageText.color = dmg < 0 ? Color.green : (isCrit ? Color.yellow : Color.red);
        // A pending hide is cancelled first, so each new number stays on screen for the full 1.5
        // s.
        CancelInvoke("hideDamage");
        Invoke("hideDamage", 1.5f);
    }

    public void hideDamage()
    {
        damageText.gameObject.SetActive(false);
    }

    public void getHittedWithDelay(DamageType damageType)
    {
        animator.SetInteger("damageType", (int)damageType);
        animator.SetTrigger("hit");
        refreshSliders();
        Debug.Log(getName() + " is hit " + damageText.text + " (life " + getFighter().life + "/" + getFighter().maxLife + ")");
        // Dead fighters get the dead animator flag and lose their turn marker.
        if (getFighter() != null && getFighter().life <= 0)
        {
            animator.SetBool("dead", true);
            turnMarker.SetActive(false);
            Debug.Log(getName() + " is dead");
        }
    }

    public void refreshSliders()
    {
        ObjectWithCaract caract = getFighter();
        if (caract == null)
        {
            return;
        }
        // A maxLife of 0 gives an empty bar instead of dividing by zero; 30 of 120 gives 0.25.
        lifeBar.fillAmount = caract.maxLife > 0 ? (float)caract.life / caract.maxLife : 0f;
        lifeText.text = caract.life + "/" + caract.maxLife;
    }

    public void hideAllBars()
    {
        FightMain fightMain = FightModel.Instance.fightMain;
        foreach (GameObject go in fightMain.characterObjectList) go.GetComponent<Fighter>().previewBar.gameObject.SetActive(false);
        foreach (GameObject go in fightMain.monsterObjectList) go.GetComponent<Fighter>().previewBar.gameObject.SetActive(false);
    }

    // previews the life left after the spell of the playing fighter, without crit nor parry
    public void loadBarsForSpell(Spell spell)
    {
        ObjectWithCaract caract = getFighter();
        Fighter launcher = FightModel.Instance.fightMain.launcher;
        if (caract == null || launcher == null || caract.maxLife <= 0)
        {
            return;
        }
        // The estimate is clamped to 0..maxLife; e.g. life 50 with an estimate of 70 shows an
        // empty preview.
        int lifeAfter = Mathf.Clamp(caract.life - SpellManager.estimate(spell, launcher.getFighter(), caract), 0, caract.maxLife);
        previewBar.gameObject.SetActive(true);
        previewBar.fillAmount = (float)lifeAfter / caract.maxLife;
    }

    public void showDialog(string text)
    {
        dialogBox.SetActive(true);
        dialogText.gameObject.SetActive(true);
        dialogText.text = text;
        Debug.Log(getName() + " says : " + text);
    }

    public void hideDialog()
    {
        dialogBox.SetActive(false);
        dialogText.gameObject.SetActive(false);
    }

    public void ReloadInitialPosition()
    {
        // Stores the slot's current anchored position as its initial one.
        initialPosition = GetComponent<RectTransform>().anchoredPosition;
    }
}
