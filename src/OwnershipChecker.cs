using System;
using System.Collections;
using LitJson;
using UnityEngine;

/// <summary>
/// Reads the Steam Web API list of owned games. Only an answer listing the game's app id counts as
/// owned: an error, an empty or an unreadable answer shows the buy panel.
/// </summary>
public class OwnershipChecker
{
    public const int APP_ID = 429620;

    public static IEnumerator checkHasTheGameInPublicProfile(WWW www, Action showBuyTheGame)
    {
        yield return www;
        if (!IsOwned(www))
        {
            Debug.Log("game not found in the public profile");
            showBuyTheGame();
        }
    }

    private static bool IsOwned(WWW www)
    {
        if (!string.IsNullOrEmpty(www.error) || string.IsNullOrEmpty(www.text))
        {
            Debug.Log("ownership check failed : " + www.error);
            return false;
        }
        try
        {
            JsonData games = JsonMapper.ToObject(www.text)["response"]["games"];
            for (int i = 0; i < games.Count; i++)
            {
                if (games[i]["appid"].ToString() == APP_ID.ToString())
                {
                    return true;
                }
            }
        }
        catch (Exception e)
        {
            Debug.Log("ownership answer unreadable : " + e.Message);
        }
        return false;
    }
}
