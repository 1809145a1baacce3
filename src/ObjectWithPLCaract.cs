/// <summary>
/// Characteristics plus what each stat gains per level above 1 (pl_ = per level).
/// </summary>
public class ObjectWithPLCaract : ObjectWithCaract
{
    public float pl_life { get; set; }
    public float pl_mana { get; set; }
    public float pl_stamina { get; set; }
    public float pl_damage { get; set; }
    public float pl_magicDamage { get; set; }
    public float pl_armor { get; set; }
    public float pl_magicArmor { get; set; }
    public float pl_critical { get; set; }
    public float pl_parade { get; set; }
    public float pl_block { get; set; }
    public float pl_speed { get; set; }
    public float pl_manaRegen { get; set; }
    public float pl_staminaRegen { get; set; }
}
