/// <summary>
/// One line of a dialog: the side of the portrait (1 left, 2 right), the speaker's key, the text
/// key, and the action run when the dialog ends on this line.
/// </summary>
public class DialogSentence
{
    public int side;
    public string speaker;
    public string text;
    public string action;

    public DialogSentence()
    {
    }

    public DialogSentence(int side, string speaker, string text, string action = null)
    {
        this.side = side;
        this.speaker = speaker;
        this.text = text;
        this.action = action;
    }
}
