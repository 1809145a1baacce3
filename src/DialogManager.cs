using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Dialogs in a fight: the group's dialog at the start (BEGINFIGHT) or at the first hero's turn
/// (BEGINTURN), once; the spells of the first heroes unlocked through their fights (quest 2 gives
/// the first locked spell, each later quest the next); a hero's speech bubble.
/// </summary>
public class DialogManager
{
    public const float SPEAK_DURATION = 2f;

    public static void checkAndLaunchRequiredDialogInBeginOfFight(FightMain fightMain)
    {
        launchGroupDialog(fightMain, DialogTrigger.BEGINFIGHT);
    }

    public static void checkAndLaunchRequiredDialogAtBeginOfTurn(FightMain fightMain, Fighter fighter)
    {
        if (fighter.isAMonster())
        {
            return;
        }
        launchGroupDialog(fightMain, DialogTrigger.BEGINTURN);
        Warrior warrior = ((CharInFight)fighter).warrior;
        int questNumber = DungeonModel.Instance.currentQuest != null ? DungeonModel.Instance.currentQuest.number : 0;
        Classe classe = warrior.getClasse();
        for (int i = 0; i < classe.initialLockedSpellList.Count && i < questNumber - 1; i++)
        {
            int spellId = classe.initialLockedSpellList[i];
            if (!warrior.unlockedSpell.Contains(spellId))
            {
                SpeakWithChar(classe.classeId, "UNLOCK_SPELL_" + spellId, null);
                fightMain.unlockSpellOnChar(spellId, classe.classeId);
            }
        }
    }

    static void launchGroupDialog(FightMain fightMain, DialogTrigger trigger)
    {
        Group group = FightModel.Instance.monsterGroup;
        Dialog dialog = group != null ? group.dialog : null;
        if (dialog == null || dialog.trigger != trigger || PlayerModel.Instance.player.dialogAlreadyViewed.Contains(dialog.getDialogId()))
        {
            return;
        }
        Debug.Log("dialog in fight : " + dialog.getDialogId() + " for trigger " + trigger);
        fightMain.dialogModal.loadDialog(dialog, fightMain.infoContainer);
    }

    // the hero of that class says the text for a moment, then onDone runs
    public static void SpeakWithChar(int classeId, string textKey, Action onDone)
    {
        FightMain fightMain = FightModel.Instance.fightMain;
        foreach (GameObject go in fightMain.characterObjectList)
        {
            CharInFight charInFight = go.GetComponent<CharInFight>();
            if (charInFight.warrior != null && charInFight.classeId == classeId)
            {
                charInFight.showDialog(Strings.Get(textKey));
                fightMain.StartCoroutine(afterSpeech(charInFight, onDone));
                return;
            }
        }
        if (onDone != null) onDone();
    }

    static IEnumerator afterSpeech(CharInFight charInFight, Action onDone)
    {
        yield return new WaitForSeconds(SPEAK_DURATION);
        charInFight.hideDialog();
        if (onDone != null) onDone();
    }
}
