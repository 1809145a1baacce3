using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// An equipped slot of the hero panel: its place and the slot's ItemObject; an inventory item dropped on it is
/// equipped at its place.
/// </summary>
public class ItemObjectOnChar : MonoBehaviour, IDropHandler {

    public Place place;
    public GameObject itemObject;

    public void OnDrop(PointerEventData eventData)
    {
        if (EquipmentMain.selectedItem != null && EquipmentMain.selectedItem.type != 1)
        {
            PlayerModel.Instance.equipmentMain.equip(place);
        }
    }
}
