/*
 * Binds one spell button to a fighter. load sets the spell id, the icon from the screen's sprite
 * cache and the localized name, then clears the marker. A click and the keyboard shortcut both go
 * through onClick.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// A spell button of a hero (or the stand-in spell of a potion): a click or its key chooses the
/// spell for the hero playing, which marks the spell's targets.
/// </summary>
public class SpellBehaviour : MonoBehaviour, IPointerClickHandler
{
    public int spellId;
    public CharInFight charInFight;
    public Image spellImage;
    public Text spellName;
    public GameObject selectedMarker;

    public void load(Spell spell, CharInFight charInFight)
    {
        spellId = spell.spellId;
        this.charInFight = charInFight;
        if (spellImage != null) spellImage.sprite = SpriteCacheGetter.GetSpriteCache().GetSprite("sprites/spells/spell_" + spellId);
        if (spellName != null) spellName.text = Strings.Get(spell.name);
        setSelected(false);
    }

    public void keyShortcutPressed()
    {
        onClick();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        onClick();
    }

    public void onClick()
    {
        FightMain fightMain = FightModel.Instance.fightMain;
        // Acts only for the fighter whose turn it is, while spell choice is open and the fight is
        // not over. charInFight stays null until load runs.
        if (charInFight == null || fightMain.fightIsOver || fightMain.launcher != charInFight || !fightMain.canSelectSpell)
        {
            return;
        }
        Spell spell = GameModel.Instance.spellList[spellId];
        // canBeLaunchedBy needs life strictly above the life cost, so a spell that costs 10 life
        // can't be chosen at 10 life.
        if (!spell.canBeLaunchedBy(charInFight.warrior))
        {
            fightMain.infoContainer.showInfo(Strings.Get("NOT_ENOUGH_RESOURCES"));
            return;
        }
        // Potion and other spell selections are cleared before this button is marked, so one
        // choice is shown.
        fightMain.potionsPanel.unselectAll();
        charInFight.unselectAllSpells();
        setSelected(true);
        Debug.Log(charInFight.getName() + " selects " + spell.name);
        fightMain.selectSpellForChar(spell, charInFight);
    }

    public void setSelected(bool selected)
    {
        if (selectedMarker != null) selectedMarker.SetActive(selected);
    }

    public void setPreSelected(bool preSelected)
    {
        if (selectedMarker != null) selectedMarker.SetActive(preSelected);
    }
}
