/// <summary>
/// Progress of the dungeon builder. Saved as builder.json.
/// </summary>
public class BuilderInformations : LocalDataObject
{
    const int MAX_BUILDING_LEVEL = 5;

    public string STORAGE_FILE = "builder.json";
    public int buildingLevel = 1;

    public static int getMaxBuildingLevel()
    {
        return MAX_BUILDING_LEVEL;
    }

    // the demo builder has everything built
    public void loadForDemo()
    {
        buildingLevel = MAX_BUILDING_LEVEL;
    }
}
