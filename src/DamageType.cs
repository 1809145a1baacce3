/// <summary>
/// The kind of hit a fighter takes: physical hits can be parried and blocked, magical ones not.
/// </summary>
public enum DamageType
{
    PHYSICAL,
    MAGICAL
}
