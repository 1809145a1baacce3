/*
 * Binds a Warrior to a hero's fight slot and drives its spell buttons. loadWithWarrior copies the
 * class and position, hooks effect changes to the fight-info refresh, sets the sprite and the dead
 * state, and then builds the buttons but hides them. selectForTurn shows them later. Button i
 * holds available spell i, in the order getAvailableSpells returns them. LateUpdate watches the
 * animator's formToReach to switch the hero's form once the animation asks for it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A hero's fight slot: the warrior, and its spell buttons (spellList, each with a SpellBehaviour)
/// built from the spells of its class and form that are unlocked.
/// </summary>
public class CharInFight : Fighter
{
    public Warrior warrior;
    public int classeId;
    public List<GameObject> spellList = new List<GameObject>();
    public int preSelectedSpell;

    public void loadWithWarrior(Warrior warrior)
    {
        numberSlots(FightModel.Instance.fightMain.characterObjectList);
        this.warrior = warrior;
        classeId = warrior.classeId;
        position = warrior.position;
        hasPlayedThisTurn = false;
        spellChanneling = 0;
        isDiscovered = true;
        gameObject.SetActive(true);
        // The hook is set before the first refresh, so every later effect change updates the fight
        // infos without another call.
        warrior.effectManager.onChange = warrior.refreshOnlyFightInfos;
        warrior.refreshOnlyFightInfos();
        fighterImage.sprite = SpriteCacheGetter.GetSpriteCache().GetSprite("sprites/chars/" + warrior.getSkinString() + "char_" + classeId);
        // A warrior at 0 life or below enters the fight already in the dead state.
        animator.SetBool("dead", warrior.life <= 0);
        refreshSliders();
        initializeSpells();
        // The buttons are loaded now but stay hidden until this hero is selected for a turn.
        hideSpells();
    }

    public override ObjectWithCaract getFighter()
    {
        return warrior;
    }

    public override bool isAMonster()
    {
        return false;
    }

    public override EffectManager getEffectManager()
    {
        // A slot with no warrior falls back to emptyEffectManager, so callers never get null.
        return warrior != null ? warrior.effectManager : emptyEffectManager;
    }

    public override string getFaceName()
    {
        return warrior != null ? warrior.getFaceName() : "";
    }

    public override string getName()
    {
        // With no warrior, the GameObject's own name is returned.
        return warrior != null ? Strings.Get(warrior.getClasse().name) : name;
    }

    public override void refreshStats()
    {
        if (warrior != null) warrior.refreshOnlyFightInfos();
    }

    public override bool has2Form()
    {
        return warrior != null && warrior.getClasse().has2form();
    }

    // the end of the switchForm animation: the hero takes the form the animator was sent to
    protected override void LateUpdate()
    {
        base.LateUpdate();
        // 1 asks for the first form and 2 for the second; 0 means no request.
        int formToReach = animator.GetInteger("formToReach");
        // The check runs every frame until isInSecondForm matches the request. Example: in the
        // first form with formToReach 2, the hero switches, and the test fails once the second
        // form is reported.
        if (has2Form() && formToReach > 0 && formToReach != (warrior.isInSecondForm() ? 2 : 1))
        {
            warrior.switchForm();
            // The buttons are rebuilt only while this hero is the launcher, because showSpells
            // reloads them from getAvailableSpells.
            if (FightModel.Instance.fightMain.launcher == this) showSpells();
            refreshSliders();
        }
    }

    public override void selectForTurn()
    {
        base.selectForTurn();
        showSpells();
    }

    // the spells of the class (and form) but those still locked
    public List<Spell> getAvailableSpells()
    {
        List<Spell> spells = new List<Spell>();
        foreach (int spellId in warrior.GetSpells())
        {
            // A spell is kept unless the class starts it locked and the warrior has not unlocked
            // it. Example: spell 12 is initially locked, so it is left out until 12 appears in
            // unlockedSpell.
            if (!warrior.getClasse().initialLockedSpellList.Contains(spellId) || warrior.unlockedSpell.Contains(spellId))
            {
                // The spell id is used as an index into GameModel's spellList, so ids must be
                // valid positions in it.
                spells.Add(GameModel.Instance.spellList[spellId]);
            }
        }
        return spells;
    }

    // loads the buttons; a button without a spell hides
    public void initializeSpells()
    {
        if (warrior == null)
        {
            return;
        }
        List<Spell> spells = getAvailableSpells();
        for (int i = 0; i < spellList.Count; i++)
        {
            SpellBehaviour spellBehaviour = spellList[i].GetComponent<SpellBehaviour>();
            // A button prefab without a SpellBehaviour gets one, so the later lookups find it.
            if (spellBehaviour == null) spellBehaviour = spellList[i].AddComponent<SpellBehaviour>();
            // Buttons with a spell are loaded but not activated here; activation is left to
            // showSpells.
            if (i < spells.Count) spellBehaviour.load(spells[i], this);
            else spellList[i].SetActive(false);
        }
    }

    public void showSpells()
    {
        initializeSpells();
        int count = warrior != null ? getAvailableSpells().Count : 0;
        // Example: with 6 buttons and 4 available spells, buttons 0 to 3 show and 4 and 5 hide.
        for (int i = 0; i < spellList.Count; i++) spellList[i].SetActive(i < count);
    }

    public void hideSpells()
    {
        foreach (GameObject go in spellList) go.SetActive(false);
    }

    public void resetCurrentSelectedSpell()
    {
        // The pad preselection goes back to the first button.
        preSelectedSpell = 0;
        unselectAllSpells();
    }

    // with a gamepad, the spell the A button would choose
    public void displayPreSelectedSpell()
    {
        if (!DevUtils.hasAGamePad())
        {
            return;
        }
        for (int i = 0; i < spellList.Count; i++)
        {
            SpellBehaviour spellBehaviour = spellList[i].GetComponent<SpellBehaviour>();
            if (spellBehaviour != null) spellBehaviour.setPreSelected(i == preSelectedSpell);
        }
    }

    public void unselectAllSpells()
    {
        foreach (GameObject go in spellList)
        {
            SpellBehaviour spellBehaviour = go.GetComponent<SpellBehaviour>();
            if (spellBehaviour != null) spellBehaviour.setSelected(false);
        }
    }
}
