/*
 * getCrafterLevel never returns null: an unknown crafter id gets a fresh CrafterLevel added to the
 * list.
 */
using System.Collections.Generic;

/// <summary>
/// The crafters' levels. Saved as workshop.json.
/// </summary>
public class Workshop : LocalDataObject
{
    public string STORAGE_FILE = "workshop.json";
    public List<CrafterLevel> crafterLevelList = new List<CrafterLevel>();

    public CrafterLevel getCrafterLevel(int crafterId)
    {
        CrafterLevel crafterLevel = crafterLevelList.Find(c => c.crafterId == crafterId);
        if (crafterLevel == null)
        {
            // The new entry is kept only in memory until the workshop is saved; later calls with
            // the same id find it.
            crafterLevel = new CrafterLevel();
            crafterLevel.crafterId = crafterId;
            crafterLevelList.Add(crafterLevel);
        }
        return crafterLevel;
    }
}
