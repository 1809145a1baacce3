using System.IO;
using LitJson;
using UnityEngine;

/// <summary>
/// Base of the saved parts: each is written as JSON to Application.persistentDataPath/STORAGE_FILE
/// (the subclass's STORAGE_FILE field, else its class name).
/// </summary>
public class LocalDataObject
{
    public LocalDataObject()
    {
    }

    public static string GetPath(string file)
    {
        return Path.Combine(Application.persistentDataPath, file);
    }

    public string GetStorageFile()
    {
        System.Reflection.FieldInfo field = GetType().GetField("STORAGE_FILE");
        string file = field != null ? field.GetValue(this) as string : null;
        return file ?? GetType().Name.ToLower() + ".json";
    }

    public void Save()
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(GetPath(GetStorageFile()), JsonMapper.ToJson(this));
    }

    // the stored JSON text, or null when there is no file
    public string Load()
    {
        string path = GetPath(GetStorageFile());
        return File.Exists(path) ? File.ReadAllText(path) : null;
    }

    // reads a saved part: null when the file is missing, an exception when it can't be read
    public static T LoadObject<T>(string file) where T : LocalDataObject
    {
        string path = GetPath(file);
        if (!File.Exists(path))
        {
            return null;
        }
        T result = JsonMapper.ToObject<T>(File.ReadAllText(path));
        if (result == null)
        {
            throw new JsonException("empty save file " + file);
        }
        return result;
    }
}
