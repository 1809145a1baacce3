using System.Collections.Generic;

/// <summary>
/// A dialog: its sentences in order and, in a fight, the moment it shows. Its id is its first
/// text key, so a dialog built afresh keeps the same id.
/// </summary>
public class Dialog
{
    public List<DialogSentence> dialogSentenceList = new List<DialogSentence>();
    public DialogTrigger trigger;

    public string getDialogId()
    {
        return dialogSentenceList.Count > 0 ? dialogSentenceList[0].text : "";
    }

    public string getAction()
    {
        return dialogSentenceList.Count > 0 ? dialogSentenceList[dialogSentenceList.Count - 1].action : null;
    }
}
