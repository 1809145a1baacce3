using System;
using UnityEngine;

/// <summary>
/// An id made once per install and kept in PlayerPrefs, so it stays the same between runs.
/// </summary>
public class UUIDGenerator
{
    private const string KEY = "UUID";

    public static string GetUniqueID()
    {
        string id = PlayerPrefs.GetString(KEY, string.Empty);
        if (string.IsNullOrEmpty(id))
        {
            id = Guid.NewGuid().ToString();
            PlayerPrefs.SetString(KEY, id);
            PlayerPrefs.Save();
        }
        return id;
    }
}
