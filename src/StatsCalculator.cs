using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// Sums stats onto a fighter. The stats are the int properties of ObjectWithCaract
/// (and their pl_ per-level twins on ObjectWithPLCaract).
/// </summary>
public class StatsCalculator
{
    // true for what is not a stat, for the maximum pools (set from the computed pools), and in a
    // fight for the current pools (life, mana, stamina keep their value)
    public static bool isFiltered(string propName, bool forFight)
    {
        PropertyInfo prop = typeof(ObjectWithPLCaract).GetProperty(propName);
        if (prop == null || (prop.PropertyType != typeof(int) && prop.PropertyType != typeof(float)))
        {
            return true;
        }
        string stat = propName.Replace("pl_", "");
        if (stat == "maxLife" || stat == "maxMana" || stat == "maxStamina")
        {
            return true;
        }
        return forFight && (stat == "life" || stat == "mana" || stat == "stamina");
    }

    static IEnumerable<PropertyInfo> stats(bool forFight)
    {
        foreach (PropertyInfo prop in typeof(ObjectWithCaract).GetProperties())
        {
            if (!isFiltered(prop.Name, forFight))
            {
                yield return prop;
            }
        }
    }

    public static void addEquipmentStatsToFighter(Warrior fighter, List<ItemOnChar> equipment, bool forFight)
    {
        foreach (ItemOnChar itemOnChar in equipment)
        {
            Item item = itemOnChar == null ? null : GameModel.Instance.getItem(itemOnChar.itemId);
            if (item == null)
            {
                continue;
            }
            foreach (PropertyInfo prop in stats(forFight))
            {
                prop.SetValue(fighter, (int)prop.GetValue(fighter, null) + (int)prop.GetValue(item, null), null);
            }
        }
    }

    // each active effect adds its stats times its level
    public static void addEffectStatsToFighter(ObjectWithCaract fighter, List<Effect> effectAppliedList)
    {
        foreach (Effect effect in effectAppliedList)
        {
            foreach (PropertyInfo prop in stats(true))
            {
                prop.SetValue(fighter, (int)prop.GetValue(fighter, null) + (int)prop.GetValue(effect, null) * effect.level, null);
            }
        }
    }
}
