/*
 * Runs the equipment screen for one selected hero at a time. Start registers the screen in
 * PlayerModel, gives each equipped slot its place, clears the selection and selects the team's
 * first hero. loadItems rebuilds the inventory and the hero's slots and stat text, and every
 * successful equip, unequip or potion use ends by calling it again. The selected item, dragged
 * item, selected hero and slot list are static fields, so one screen at a time owns them.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// The equipment screen (EquipmentScene): the selected hero's equipped slots and stats, and the
/// inventory; items are equipped, unequipped, or used as potions on the selected hero.
/// </summary>
public class EquipmentMain : SceneWithBack
{
    public static GameObject draggedItem;
    public static Item selectedItem;
    public static Warrior selectedWarrior;
    /// <summary>
    /// Set to this screen's equippedSlotList in Start; loadItems walks it.
    /// </summary>
    public static List<ItemObjectOnChar> itemObjectOnCharList = new List<ItemObjectOnChar>();

    public InventoryContainer inventoryContainer;
    public GameObject inventoryPanel;
    public SkinSelectorPanel skinSelectorPanel;
    public InfoContainer infoContainer;
    public List<ItemObjectOnChar> equippedSlotList;
    public Text warriorNameText;
    public Text statsText;
    public CharacterPortrait characterPortrait;

    void Start()
    {
        PlayerModel.Instance.currentScene = "EquipmentScene";
        PlayerModel.Instance.equipmentMain = this;
        itemObjectOnCharList = equippedSlotList;
        // one slot per place, WEAPON to RING
        for (int i = 0; i < equippedSlotList.Count; i++)
        {
            // Example: the slot at index 0 gets (Place)1, the one at index 1 gets (Place)2.
            equippedSlotList[i].place = (Place)(i + 1);
        }
        selectedItem = null;
        draggedItem = null;
        // Requires a team with at least one hero, since index 0 is read directly.
        selectWarrior(0);
    }

    public void selectWarrior(int index)
    {
        selectedWarrior = PlayerModel.Instance.team.warriorList[index];
        loadItems();
    }

    public void loadItems()
    {
        // The column count is set before initialized builds the inventory.
        inventoryContainer.NB_COL = 5;
        inventoryContainer.initialized(inventoryPanel, true, true, ItemInScene.EQUIP);
        foreach (ItemObjectOnChar slot in itemObjectOnCharList)
        {
            // A slot whose item id resolves to no item is hidden; one that does resolve is shown
            // and loaded.
            Item item = GameModel.Instance.getItem(selectedWarrior.GetItemAtPlace(slot.place).itemId);
            slot.itemObject.SetActive(item != null);
            if (item != null)
            {
                ItemObject itemObject = slot.itemObject.GetComponent<ItemObject>();
                // Marks the shown item for unequipping, and customPlace tells it which place to
                // free.
                itemObject.itemInSceneType = ItemInScene.UNEQUIP;
                itemObject.customPlace = slot.place;
                itemObject.loadItem(item);
            }
        }
        warriorNameText.text = Strings.Get("char_" + selectedWarrior.classeId) + " " + Strings.Get("LEVEL") + " " + selectedWarrior.level;
        statsText.text = "life " + selectedWarrior.life + "/" + selectedWarrior.maxLife + " mana " + selectedWarrior.mana + "/" + selectedWarrior.maxMana + " stamina " + selectedWarrior.stamina + "/" + selectedWarrior.maxStamina
            + " damage " + selectedWarrior.damage + " magicDamage " + selectedWarrior.magicDamage + " armor " + selectedWarrior.armor + " magicArmor " + selectedWarrior.magicArmor + " block " + selectedWarrior.block;
    }

    public void equip(Place place)
    {
        Item item = selectedItem;
        // The selection is cleared before any check, so a refused equip also drops it.
        selectedItem = null;
        if (item == null)
        {
            return;
        }
        // On refusal, a message is shown and the screen is not reloaded.
        if (!TeamService.EquipItemOnWarrior(item, place, selectedWarrior))
        {
            Debug.Log("can't equip " + item.name + " at " + place + " on char_" + selectedWarrior.classeId);
            infoContainer.showInfo(Strings.Get("CANT_EQUIP_ITEM"));
            return;
        }
        Debug.Log(item.name + " equipped at " + place + " on char_" + selectedWarrior.classeId);
        loadItems();
    }

    public void unequip(Place place)
    {
        selectedItem = null;
        TeamService.UnequipItemOnWarrior(place, selectedWarrior);
        Debug.Log("unequipped " + place + " on char_" + selectedWarrior.classeId);
        loadItems();
    }

    public void usePotion(Item item)
    {
        // Only items of type 1 of which the inventory still holds at least one are used.
        if (item == null || item.type != 1 || InventoryService.GetNumberOfItem(item.item_id) == 0)
        {
            return;
        }
        int lifeBefore = selectedWarrior.life;
        selectedWarrior.usePotion(item);
        // One unit is taken from the inventory after the hero uses the item.
        InventoryService.RemoveNumberOfItem(item.item_id, 1);
        Debug.Log(item.name + " used on char_" + selectedWarrior.classeId + " : life " + lifeBefore + " -> " + selectedWarrior.life);
        loadItems();
    }
}
