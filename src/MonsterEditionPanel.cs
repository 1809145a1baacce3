/*
 * Fills the editor's monster slots from the selected room. refresh numbers each slot by its list
 * index, looks for the room's monster at that position, and loads it into the slot; a slot with no
 * monster there is hidden. The dragging fields are shared with the slots, which set them in
 * OnBeginDrag.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The dungeon editor's panel for the monsters of the selected room: one slot per fight position.
/// </summary>
public class MonsterEditionPanel : MonoBehaviour
{
    public bool isDraggingNewMonster;
    public GameObject itemBeingDragged;
    public List<MonsterInFightCreation> monsterSlotList;

    public Room getRoomSelected()
    {
        return PlayerModel.Instance.dungeonCreationMain.getRoomSelected();
    }

    public void refresh()
    {
        Room room = getRoomSelected();
        for (int i = 0; i < monsterSlotList.Count; i++)
        {
            MonsterInFightCreation slot = monsterSlotList[i];
            slot.position = i;
            MonsterInPosition found = null;
            if (room != null && room.group != null)
            {
                foreach (MonsterInPosition monsterInPosition in room.group.monsterInPositionList)
                {
                    // When two monsters share a position, the last one in the list is the one
                    // loaded.
                    if (monsterInPosition.pos == i) found = monsterInPosition;
                }
            }
            slot.load(found);
        }
        itemBeingDragged = null;
        Debug.Log("room " + (room != null ? room.roomId : -1) + " monsters : " + (room != null && room.group != null ? string.Join(", ", room.group.monsterInPositionList.ConvertAll(m => m.monsterId + "@" + m.pos)) : ""));
    }
}
