/*
 * Builds the feedback body sent to the server. The full constructors route through load, which
 * prepends an HTML-escaped, bold header (timestamp, player name with platform id, screenshot flag,
 * device details) to the escaped player text, and fills in a contact address when none is given.
 * The empty and text-only constructors skip load, so their text goes out unformatted.
 */
using UnityEngine;
using SydatiaNewsEngine;

public class FeedbackRequest : PlayerRequest
{
    /// <summary>
    /// Player Description of the experience
    /// </summary>
    public string text;
    public int smiley;
    public string screenshot;
    public string mail;

    public FeedbackRequest()
    {
    }

    public FeedbackRequest(string text)
    {
        this.text = text;
    }

    /// <summary>
    /// Reads the player's online profile; without one the header carries an empty name and platform
    /// id. The player itself must exist here.
    /// </summary>
    public FeedbackRequest(string text, int smiley, string screenshot, string contactMail)
    {
        if (PlayerModel.Instance.player.onlineProfile != null) {
            this.load(text, smiley, screenshot, contactMail, PlayerModel.Instance.player.onlineProfile.playerName, PlayerModel.Instance.player.onlineProfile.getPlatformId());
        } else {
            this.load(text, smiley, screenshot, contactMail, string.Empty, string.Empty);
        }
	}

    public FeedbackRequest(string text, int smiley, string screenshot, string contactMail, string playerName, string platformId)
    {
        this.load(text, smiley, screenshot, contactMail, playerName, platformId);
    }

    public void load(string text, int smiley, string screenshot, string contactMail, string playerName, string platformId)
    {
        //Generate A header log with info
        string deviceInformations = DevUtils.currentVersionNumber+
            " " + SystemInfo.operatingSystem.Replace("Service Pack ", "SP")+
            " ("+Screen.currentResolution.width+"x" + Screen.currentResolution.height+") "+ 
            Application.systemLanguage.ToString();

        // Only a null address is replaced; an empty string is kept. The player's email is used
        // when it is present and non-empty, otherwise the fixed automatic_feedback marker.
        if (contactMail == null)
        {
            if (PlayerModel.Instance.player != null)
            {
                if (PlayerModel.Instance.player.email != null)
                {
                    if (!PlayerModel.Instance.player.email.Equals(string.Empty))
                    {
                        contactMail = PlayerModel.Instance.player.email;
                    } else
                    {
                        contactMail = "automatic_feedback";
                    }
                }
                else
                {
                    contactMail = "automatic_feedback";
                }
            } else
            {
                contactMail = "automatic_feedback";
            }
        }
        
        string screenshotInformation = "no screenshot -";

        // The screenshot counts as present only when it is non-null and non-empty.
        if (screenshot != null) {
            if (!screenshot.Equals(string.Empty))
            {
                screenshotInformation = "with screenshot -";
            }
        }
        
        //DeviceId Information
        
        string profileId = "<a style=\"color:red\">noDeviceId</a>";
        Debug.Log("profile name : " + playerName);
        profileId = HtmlEncode(playerName)+"("+HtmlEncode(platformId)+")";

        // Escaping is applied piece by piece, so the header's own b and br tags survive while the
        // player-supplied name, platform id and text cannot add markup.
        string subject = "<b>" + System.DateTime.Now.ToString() + " : "+profileId+" - " + HtmlEncode(screenshotInformation) + " " + HtmlEncode(deviceInformations) +"</b><br />";
        string outputText = subject +HtmlEncode(text);
        this.text = outputText;
        this.smiley = smiley;
        this.screenshot = screenshot;
        this.mail = contactMail;
    }

    /// <summary>
    /// Escapes the five HTML-special characters, ampersand first so entities added by later
    /// replacements are not escaped again; for example a&lt;b becomes a&amp;lt;b, and null becomes
    /// an empty string.
    /// </summary>
    private static string HtmlEncode(string value)
    {
        if (value == null)
        {
            return string.Empty;
        }
        return value.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;").Replace("'", "&#39;");
    }
}
