using System.Linq;

/// <summary>
/// Rules on the heroes: creation, equipment.
/// </summary>
public class TeamService
{
    // a hero of that class and level, with its stats computed and full pools
    public static Warrior newWarrior(int classeId, int level, int position)
    {
        Warrior warrior = new Warrior(classeId, level, position);
        warrior.RefreshStats();
        return warrior;
    }

    // the item at that place (itemId 0 when the place is empty)
    public static ItemOnChar GetItemAtPlace(Place place, Warrior warrior)
    {
        return warrior.GetItemAtPlace(place);
    }

    // the hero of that class in the team or on the bench, null if the player hasn't got it
    public static Warrior GetWarriorOfClass(int classeId)
    {
        PlayerModel model = PlayerModel.Instance;
        return model.team.warriorList.Concat(model.bench.warriorList).FirstOrDefault(w => w.classeId == classeId);
    }

    // the item at that place goes back to the inventory
    public static void UnequipItemOnWarrior(Place place, Warrior warrior)
    {
        ItemOnChar itemOnChar = warrior.equipement.FirstOrDefault(i => i.place == place);
        if (itemOnChar == null)
        {
            return;
        }
        warrior.equipement.Remove(itemOnChar);
        if (itemOnChar.itemId != 0)
        {
            InventoryService.AddItem(itemOnChar.itemId);
        }
        warrior.refreshInExploration();
        PlayerModel.Instance.saveAll();
    }

    // equips an item of the inventory at that place when the hero can hold it there;
    // the item it replaces (and a left-hand item a two-handed weapon blocks) goes back to the inventory
    public static bool EquipItemOnWarrior(Item item, Place place, Warrior warrior)
    {
        if (!warrior.canEquipItemAtPlace(item, place) || InventoryService.GetNumberOfItem(item.item_id) == 0
            || (place == Place.LEFT_HAND && warrior.isLeftHandBlocked()))
        {
            return false;
        }
        UnequipItemOnWarrior(place, warrior);
        InventoryService.RemoveItem(item.item_id);
        warrior.equipement.Add(new ItemOnChar(item.item_id, place));
        if (warrior.isLeftHandBlocked())
        {
            UnequipItemOnWarrior(Place.LEFT_HAND, warrior);
        }
        warrior.refreshInExploration();
        PlayerModel.Instance.saveAll();
        return true;
    }
}
