/// <summary>
/// Equipment a hero must hold for a talent's stats to apply.
/// </summary>
public enum TalentCondition
{
    NONE,
    HAS_A_BOW,
    HAS_A_TWO_HANDED_WEAPON,
    HAS_A_SHIELD,
    HAS_TWO_WEAPON,
    HAS_A_SPEAR,
    HAS_A_MOJO
}
