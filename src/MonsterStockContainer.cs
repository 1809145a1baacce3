/*
 * Acts as a drop target that, when a monster already placed in the selected room is dropped here,
 * removes it from that room's group by its position and refreshes the edition panel.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MonsterStockContainer : MonoBehaviour, IDropHandler {

    public MonsterEditionPanel getMonsterEditionPanel()
    {
        return PlayerModel.Instance.dungeonCreationMain.monsterEditionPanel.GetComponent<MonsterEditionPanel>();
    }


    public void OnDrop(PointerEventData eventData)
    {
        try
        {
            // Drops flagged as a new monster are ignored.
            if (!getMonsterEditionPanel().isDraggingNewMonster)
            {
                int pos = getMonsterEditionPanel().itemBeingDragged.GetComponent<MonsterInFightCreation>().position;
                getMonsterEditionPanel().getRoomSelected().getMonsterGroup().removeMonsterAtPos(pos);
                getMonsterEditionPanel().refresh();
            }
        }
        catch(System.Exception e)
        {
            // Any exception is only logged and not rethrown.
            Debug.Log(e.StackTrace);
        }
    }
}
