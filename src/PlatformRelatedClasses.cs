/*
 * Plain data carriers for platform results: workshop install details, friends with online status
 * and icon, and the local player's name, id and sprite. They hold no logic apart from defaults and
 * a debug string.
 */
using UnityEngine;

public class InstallInfos
{
    public bool installed;

    public ulong punSizeOnDisk;

    public string pchFolder;

    public uint cchFolderSize;

    public uint punTimeStamp;

    public InstallInfos()
    {
        // Default folder is the workshop subfolder under Unity's persistent data path, with a
        // trailing slash.
        this.pchFolder = Application.persistentDataPath + "/workshop/";
        // Default 4194304, which is 4 × 1024 × 1024.
        this.cchFolderSize = 4194304u;
    }

    public override string ToString()
    {
        return string.Format("[InstallInfos: installed={0}, punSizeOnDisk={1}, pchFolder={2}, cchFolderSize={3}, punTimeStamp={4}]", this.installed, this.punSizeOnDisk, this.pchFolder, this.cchFolderSize, this.punTimeStamp);
    }
}

public class PlatformFriend
{
    public PlatformFriend()
    {
    }

    public PlatformFriend(string platformId)
    {
        this.platformId = platformId;
    }

    public string platformId
    {
        get;
        set;
    }

    public string name
    {
        get;
        set;
    }

    public StatusEnum status
    {
        get;
        set;
    }

    public Sprite iconSprite
    {
        get;
        set;
    }

    /// <summary>
    /// Only two states exist, so any other platform presence must be mapped to one of these.
    /// </summary>
    public enum StatusEnum
    {
        ONLINE,
        OFFLINE
    }
}

public class PlayerInfos
{
    public string name;

    public string platformId;

    public Sprite platformSprite;

    /// <summary>
    /// name and platformId start as empty strings rather than null. platformSprite stays null until
    /// set.
    /// </summary>
    public PlayerInfos()
    {
        this.name = string.Empty;
        this.platformId = string.Empty;
    }
}
