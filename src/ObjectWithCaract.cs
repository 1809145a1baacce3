using System.Collections.Generic;

/// <summary>
/// Characteristics shared by heroes, monsters, items (equipment bonuses) and talents (bonus per level).
/// Stats are int properties: Warrior and StatsCalculator read and write them by name.
/// </summary>
public class ObjectWithCaract
{
    public int life { get; set; }
    public int mana { get; set; }
    public int stamina { get; set; }
    public int maxLife { get; set; }
    public int maxMana { get; set; }
    public int maxStamina { get; set; }
    public int damage { get; set; }
    public int magicDamage { get; set; }
    public int armor { get; set; }
    public int magicArmor { get; set; }
    public int critical { get; set; }
    public int parade { get; set; }
    public int block { get; set; }
    public int speed { get; set; }
    public int manaRegen { get; set; }
    public int staminaRegen { get; set; }

    // talents learnt (level 0 = not learnt)
    public List<TalentLevel> talentLevelList { get; set; }

    public ObjectWithCaract()
    {
        talentLevelList = new List<TalentLevel>();
    }

    public void getHealed(int amount)
    {
        life = System.Math.Min(life + amount, maxLife);
    }

    public void getDamaged(int amount)
    {
        life = System.Math.Max(life - amount, 0);
    }

    public void burnMana(int amount)
    {
        mana = System.Math.Max(mana - amount, 0);
    }

    public void burnStamina(int amount)
    {
        stamina = System.Math.Max(stamina - amount, 0);
    }

    public void payCostOfSpell(Spell spell)
    {
        getDamaged(spell.getLifeCost(this));
        burnMana(spell.getManaCost(this));
        burnStamina(spell.getStaminaCost(this));
    }
}
