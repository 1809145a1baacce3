using System.Collections.Generic;

/// <summary>
/// Which helps the player has read, kept in the settings' helpReadList and saved with them.
/// </summary>
public class HelpService {

    public static bool hasReadHelp(string helpKey) {
        List<string> readList = PlayerModel.Instance.settings.helpReadList;
        return readList != null && readList.Contains(helpKey);
    }

    public static void setHelpAsRead(string helpKey) {
        if (PlayerModel.Instance.settings.helpReadList == null) {
            PlayerModel.Instance.settings.helpReadList = new List<string>();
        }
        if (!PlayerModel.Instance.settings.helpReadList.Contains(helpKey)) {
            PlayerModel.Instance.settings.helpReadList.Add(helpKey);
            PlayerModel.Instance.settings.Save();
        }
    }
}
