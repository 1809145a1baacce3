using System.Collections.Generic;

/// <summary>
/// A hero class: base stats, stats per level, skills, spells and resistances.
/// </summary>
public class Classe : ObjectWithPLCaract
{
    public int classeId { get; set; }
    public string name { get; set; }
    public List<int> skillList { get; set; }
    public List<int> effectResistanceList { get; set; }
    public List<int> initialLockedSpellList { get; set; }
    public List<int> spellList { get; set; }
    public List<int> otherFormSpellList { get; set; }
    public int effectWhichDefinedFirstForm { get; set; }
    public int effectWhichDefinedSecondForm { get; set; }

    public Classe()
    {
        skillList = new List<int>();
        effectResistanceList = new List<int>();
        initialLockedSpellList = new List<int>();
        spellList = new List<int>();
        otherFormSpellList = new List<int>();
    }

    public bool has2form()
    {
        return effectWhichDefinedSecondForm > 0;
    }

    // sprite of the face for a skin (0 = classic)
    public string getFaceName(int skin)
    {
        return "sprites/faces/" + (skin == 0 ? "" : "skin_" + skin + "/") + "char_" + classeId + "_face";
    }
}
