using System.Collections.Generic;

/// <summary>
/// A list of heroes: the team (team.json) or the bench (bench.json).
/// </summary>
public class Team : LocalDataObject
{
    public string STORAGE_FILE = "team.json";
    public List<Warrior> warriorList = new List<Warrior>();

    public Team()
    {
    }

    public Team(string storageFile)
    {
        STORAGE_FILE = storageFile;
    }
}
