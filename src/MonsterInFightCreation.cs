using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A monster placed in the selected room of the dungeon editor, at its fight position; dragging
/// it marks it as the monster being moved (a drop on the stock takes it out of the room).
/// </summary>
public class MonsterInFightCreation : MonoBehaviour, IBeginDragHandler
{
    public int position;
    public int monsterId;

    public void load(MonsterInPosition monsterInPosition)
    {
        gameObject.SetActive(monsterInPosition != null);
        monsterId = monsterInPosition != null ? monsterInPosition.monsterId : 0;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        MonsterEditionPanel panel = PlayerModel.Instance.dungeonCreationMain.monsterEditionPanel.GetComponent<MonsterEditionPanel>();
        panel.isDraggingNewMonster = false;
        panel.itemBeingDragged = gameObject;
    }
}
