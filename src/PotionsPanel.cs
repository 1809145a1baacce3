/*
 * Lists the inventory's potions as item objects and drives a potion's use in a fight. reload
 * rebuilds the list; selectPotion stores the chosen item in potionToUse and sets the potion spell
 * as FightMain's dragged spell; usePotion casts it at once on the launcher; consumePotion removes
 * one potion and rebuilds. potionToUse is the state these calls share, and isThePotionUsed
 * compares it by item_id.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The team's potions in a fight (none in heroic and arena dungeons). A potion chosen marks the
/// living heroes as targets; a click on one (FightMain.launchSpell with no spell selected) casts
/// the potion spell, which heals by the potion, uses it up and ends the turn.
/// </summary>
public class PotionsPanel : MonoBehaviour, ItemListInterface
{
    public ItemDetail itemDetail;
    public ItemObject potionPrefab;
    public GameObject potionContainer;
    public SpellBehaviour potionSpell;
    /// <summary>
    /// One object per stack shown; reload destroys and clears them before building new ones, so a
    /// second reload never duplicates them.
    /// </summary>
    private List<ItemObject> potionObjectList = new List<ItemObject>();
    private Item potionToUse;

    void Start()
    {
        reload();
    }

    public static bool isLocked()
    {
        return DungeonModel.Instance.isHeroic || DungeonModel.Instance.isArenaDungeon;
    }

    public void reload()
    {
        foreach (ItemObject itemObject in potionObjectList)
        {
            Destroy(itemObject.gameObject);
        }
        potionObjectList.Clear();
        // The list is cleared before this return, so a locked dungeon shows no potions instead of
        // old ones.
        if (isLocked())
        {
            return;
        }
        foreach (ItemInventory itemInventory in PlayerModel.Instance.inventory.itemList)
        {
            Item item = GameModel.Instance.getItem(itemInventory.itemId);
            // Only type 1 items with a positive count are shown; an id that GameModel does not
            // know is skipped.
            if (item == null || item.type != 1 || itemInventory.number <= 0)
            {
                continue;
            }
            ItemObject itemObject = (ItemObject)Instantiate(potionPrefab);
            itemObject.transform.SetParent(potionContainer.transform);
            itemObject.gameObject.SetActive(true);
            itemObject.itemInSceneType = ItemInScene.POTIONS;
            itemObject.linkedList = this;
            itemObject.itemI = itemInventory;
            itemObject.loadItem(item);
            potionObjectList.Add(itemObject);
        }
    }

    public Item getPotionToUse()
    {
        return potionToUse;
    }

    public bool isThePotionUsed(Item item)
    {
        return potionToUse != null && item != null && potionToUse.item_id == item.item_id;
    }

    // only in a hero's turn, before it has cast
    public void selectPotion(Item item)
    {
        FightMain fightMain = FightModel.Instance.fightMain;
        if (isLocked() || fightMain.launcher == null || fightMain.launcher.isAMonster() || !fightMain.canSelectSpell)
        {
            return;
        }
        // The potion spell is the first spell flagged potion; its spellId is read without a null
        // check, so the spell list must hold one.
        Spell spell = GameModel.Instance.spellList.Find(s => s.potion);
        potionToUse = item;
        potionSpell.spellId = spell.spellId;
        FightMain.draggedSpell = potionSpell.gameObject;
        fightMain.selectedSpell = null;
        fightMain.cleanTargeting();
        // The targets are the active, living fighters of characterObjectList, each set to
        // SINGLE_TARGET.
        fightMain.targetListStored = new List<GameObject>();
        foreach (GameObject go in fightMain.characterObjectList)
        {
            if (go.activeSelf && go.GetComponent<Fighter>().isAlive())
            {
                go.GetComponent<Fighter>().targetType = TargetType.SINGLE_TARGET;
                fightMain.targetListStored.Add(go);
            }
        }
        Debug.Log("potion selected : " + item.name);
    }

    public void unselectAll()
    {
        potionToUse = null;
        FightMain.draggedSpell = null;
        FightModel.Instance.fightMain.cleanTargeting();
    }

    // on the hero playing
    public void usePotion(Item item)
    {
        selectPotion(item);
        FightMain fightMain = FightModel.Instance.fightMain;
        // selectPotion sets potionToUse only when it accepts, so the launch goes on only when
        // potionToUse matches this item by item_id.
        if (isThePotionUsed(item))
        {
            fightMain.launchSpell(fightMain.launcher, TargetType.SINGLE_TARGET);
        }
    }

    // called by SpellManager once the potion has healed
    public void consumePotion(Item item)
    {
        // One unit is removed, and only the inventory is saved, not the whole model.
        InventoryService.RemoveNumberOfItem(item.item_id, 1);
        PlayerModel.Instance.inventory.Save();
        potionToUse = null;
        FightMain.draggedSpell = null;
        // Rebuilding the list makes a used-up stack disappear.
        reload();
    }
}
