/*
 * Draws the slots from the player's inventory each time reload runs, in inventory order. The slot
 * index gives each slot's column and line in the grid. Until initialized has given it a panel,
 * reload does nothing. Extra slots are hidden rather than destroyed, so a later reload can reuse
 * them.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's inventory drawn as ItemObject slots in a panel, NB_COL a line: equipment always, consumables
/// and resources when asked. Slots already in the panel are reused, more come from the ItemObject prefab,
/// the rest are hidden.
/// </summary>
public class InventoryContainer : MonoBehaviour, ItemListInterface {

    public int NB_COL = 5;
    public GridWithSelectableElements gridWithSelectableElements;
    public ItemDetail mobileGlobalItemDetail;
    private GameObject panel;
    private bool withConsumables;
    private bool withResources;
    private ItemInScene itemInSceneType;

    /// <summary>
    /// Stores the panel and filters, then draws at once.
    /// </summary>
    public void initialized(GameObject panel, bool withConsumables, bool withResources, ItemInScene itemInSceneType) {
        this.panel = panel;
        this.withConsumables = withConsumables;
        this.withResources = withResources;
        this.itemInSceneType = itemInSceneType;
        reload();
    }

    public void reload() {
        if (panel == null) {
            return;
        }
        // Existing slots are taken in child order, so the same children are refilled on every
        // reload.
        List<ItemObject> slots = new List<ItemObject>();
        foreach (Transform child in panel.transform) {
            if (child.GetComponent<ItemObject>() != null) {
                slots.Add(child.GetComponent<ItemObject>());
            }
        }
        int index = 0;
        foreach (ItemInventory itemI in PlayerModel.Instance.inventory.itemList) {
            Item item = GameModel.Instance.getItem(itemI.itemId);
            // Unknown item ids and empty stacks are skipped. Consumables (type 1) and resources
            // (type 3) are skipped unless their flag was given.
            if (item == null || itemI.number <= 0 || (item.type == 1 && !withConsumables) || (item.type == 3 && !withResources)) {
                continue;
            }
            // One new slot is made only when every existing slot is used. Its local scale is reset
            // to 1 after it is parented to the panel.
            if (index == slots.Count) {
                GameObject newSlot = (GameObject)Instantiate(Resources.Load("prefabs/ItemObject"));
                newSlot.transform.SetParent(panel.transform);
                newSlot.transform.localScale = new Vector3(1, 1, 1);
                slots.Add(newSlot.GetComponent<ItemObject>());
            }
            ItemObject itemObject = slots[index];
            itemObject.gameObject.SetActive(true);
            itemObject.itemInSceneType = itemInSceneType;
            itemObject.itemI = itemI;
            itemObject.linkedList = this;
            itemObject.initialParent = panel.transform;
            itemObject.column = index % NB_COL;
            itemObject.line = index / NB_COL;
            if (DevUtils.isMobile()) {
                itemObject.itemDetail = mobileGlobalItemDetail;
            }
            itemObject.loadItem(item);
            index++;
        }
        // Slots left over from a longer earlier list are hidden.
        for (; index < slots.Count; index++) {
            slots[index].gameObject.SetActive(false);
        }
    }
}
