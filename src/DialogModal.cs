/*
 * loadDialog resets the index, shows the panel and draws the first sentence; from then on
 * LateUpdate calls next on each A press while a dialog is set, and next either draws the following
 * sentence or closes. The infoContainer kept at load is used only by the Rose action.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a dialog one sentence at a time (next()); after the last one it closes, records the
/// dialog as viewed, saves the player and runs the dialog's action.
/// </summary>
public class DialogModal : MonoBehaviour
{
    public Text speakerText;
    public Text sentenceText;
    public Image leftImage;
    public Image rightImage;
    public Dialog dialog;
    public int sentenceIndex;
    InfoContainer infoContainer;

    public void loadDialog(Dialog dialog)
    {
        loadDialog(dialog, null);
    }

    public void loadDialog(Dialog dialog, InfoContainer infoContainer)
    {
        this.dialog = dialog;
        this.infoContainer = infoContainer;
        // showSentence reads index 0 at once, so the list needs at least one sentence.
        sentenceIndex = 0;
        gameObject.SetActive(true);
        showSentence();
    }

    void showSentence()
    {
        DialogSentence sentence = dialog.dialogSentenceList[sentenceIndex];
        speakerText.text = Strings.Get(sentence.speaker);
        sentenceText.text = Strings.Get(sentence.text);
        // Side 2 picks the right portrait and any other value the left, and only the picked image
        // stays active.
        Image image = sentence.side == 2 ? rightImage : leftImage;
        leftImage.gameObject.SetActive(sentence.side != 2);
        rightImage.gameObject.SetActive(sentence.side == 2);
        image.sprite = SpriteCacheGetter.GetSpriteCache().GetSprite("sprites/dialogs/" + sentence.speaker);
        Debug.Log("dialog " + (sentenceIndex + 1) + "/" + dialog.dialogSentenceList.Count + " " + sentence.speaker + " : " + sentence.text);
    }

    void LateUpdate()
    {
        if (dialog != null && PlayerBindings.Instance.bindings.A.WasPressed)
        {
            next();
        }
    }

    public void next()
    {
        if (dialog == null)
        {
            return;
        }
        // With three sentences, presses at index 0 and 1 draw sentences 2 and 3; the next press
        // makes the index 3, not below the count, so the dialog closes.
        sentenceIndex++;
        if (sentenceIndex < dialog.dialogSentenceList.Count)
        {
            showSentence();
        }
        else
        {
            close();
        }
    }

    public void close()
    {
        // The field is cleared before anything else, so next and LateUpdate do nothing further,
        // and a second close stops at the null check below.
        Dialog closedDialog = dialog;
        dialog = null;
        gameObject.SetActive(false);
        if (closedDialog == null)
        {
            return;
        }
        // The id is stored once; the player is saved even if it was already there.
        if (!PlayerModel.Instance.player.dialogAlreadyViewed.Contains(closedDialog.getDialogId()))
        {
            PlayerModel.Instance.player.dialogAlreadyViewed.Add(closedDialog.getDialogId());
        }
        PlayerModel.Instance.player.Save();
        runAction(closedDialog.getAction());
    }

    void runAction(string action)
    {
        Debug.Log("dialog action : " + action);
        // A null or unknown action matches no case and nothing happens.
        switch (action)
        {
            case "GO_TO_SHOP":
                SceneTransition.LoadScene("ShopScene");
                break;
            case "GO_TO_WORKSHOP":
                SceneTransition.LoadScene("CraftScene");
                break;
            case "GO_TO_DUNGEON_BUILDER":
                SceneTransition.LoadScene("DungeonCreationScene");
                break;
            case "GET_ROSE_CAMPAIGN":
                getRose();
                break;
            case "LAUNCH_INDIVIDUAL_EPILOGUES":
                PlayerModel.Instance.campaignMain.launchIndividualEpilogues();
                break;
        }
    }

    /// <summary>
    /// Rose (class 9) joins the bench at the level of the strongest hero of the team.
    /// </summary>
    void getRose()
    {
        if (PlayerService.hasCharacter(9))
        {
            return;
        }
        // Starting at 1 keeps Rose at least level 1 on an empty team; team levels 3 and 7 give 7.
        int level = 1;
        foreach (Warrior warrior in PlayerModel.Instance.team.warriorList)
        {
            level = Mathf.Max(level, warrior.level);
        }
        PlayerModel.Instance.bench.warriorList.Add(TeamService.newWarrior(9, level, 0));
        PlayerModel.Instance.bench.Save();
        if (infoContainer != null)
        {
            infoContainer.showInfo(Strings.Get("char_9"));
        }
    }
}
