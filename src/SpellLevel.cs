/// <summary>
/// The level a hero gave one of its spells.
/// </summary>
public class SpellLevel
{
    public int spellId;
    public int level;
}
