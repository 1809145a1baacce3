using System;
using UnityEngine;

/// <summary>
/// Creates or updates the player's online profile at /dungeon/save. The backend refuses a player
/// name held by another device.
/// </summary>
public class SaveDungeonService : AbstractService
{
    public SaveDungeonService(Action _done, Action _error) : base(_done, _error)
    {
    }

    public override string GetServerPage()
    {
        return "/dungeon/save";
    }

    public override string JSONEncode()
    {
        OnlineProfile profile = PlayerModel.Instance.player.onlineProfile;
        Debug.Log("save profile : " + profile.playerName);
        return LitJson.JsonMapper.ToJson(profile);
    }
}
