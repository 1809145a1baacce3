/// <summary>
/// The event of a fight: fog, crumbling ceiling, camouflaged monsters or sand storm.
/// </summary>
public enum FightEventType
{
    NONE,
    FOG,
    CRUMBLING,
    CAMOUFLAGE,
    SAND_STORM
}
