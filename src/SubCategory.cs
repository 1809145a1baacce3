/// <summary>
/// Kind of item inside its place (weapon family, armour piece, ...).
/// </summary>
public enum SubCategory
{
    none,
    sword,
    axe,
    dagger,
    bow,
    spear,
    staff,
    shield,
    mojo,
    helmet,
    armor,
    gloves,
    boots,
    amulet,
    ring
}
