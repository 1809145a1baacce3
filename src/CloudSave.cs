/// <summary>
/// Every saved part in one object, for cloud saves and backups. A light save holds only some parts.
/// </summary>
public class CloudSave
{
    public Player player;
    public Team team;
    public Team bench;
    public Inventory inventory;
    public Settings settings;
    public Workshop workshop;
    public BuilderInformations builderInformations;
    public DungeonInProgress dungeonInProgress;
    public bool light;

    public CloudSave()
    {
    }

    public CloudSave(Player player, Team team, Team bench, Inventory inventory, Settings settings, Workshop workshop, BuilderInformations builderInformations, DungeonInProgress dungeonInProgress)
    {
        this.player = player;
        this.team = team;
        this.bench = bench;
        this.inventory = inventory;
        this.settings = settings;
        this.workshop = workshop;
        this.builderInformations = builderInformations;
        this.dungeonInProgress = dungeonInProgress;
    }
}
