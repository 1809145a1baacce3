/*
 * Lets a character portrait take dropped potions, using static selection state shared through
 * EquipmentMain. While the selected item has type 1, the highlight stays on. A drop of such an
 * item calls usePotion, clears the selection, reloads the items and destroys the dragged copy.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Socket;
using es.animania.unity.dragonbones;
using DG.Tweening;
using UnityEngine.EventSystems;

public class CharacterPortrait : SoundPlayer, IDropHandler
{
    public GameObject highlightForPotion;
    // Use this for initialization
    void Start()
    {
        base.Start();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void LateUpdate()
    {
        // LateUpdate runs each frame, so the highlight follows the shared selection; only type 1
        // turns it on.
        if (EquipmentMain.selectedItem != null && EquipmentMain.selectedItem.type == 1)
        {
            highlightForPotion.SetActive(true);
        }
        else
        {
            if (highlightForPotion.gameObject.activeSelf)
            {
                highlightForPotion.SetActive(false);
            }
        }
    }


    public void OnDrop(PointerEventData eventData)
    {
        try
        {
            // With no selected item this check throws, and the catch only logs it, so the reload
            // and cleanup below are skipped.
            if (EquipmentMain.selectedItem.type == 1)
            {
                Debug.Log("we will use a potion");
                PlayerModel.Instance.equipmentMain.usePotion(EquipmentMain.selectedItem);
                EquipmentMain.selectedItem = null;
            }
            // Items reload after any drop, whether or not a potion was used.
            PlayerModel.Instance.equipmentMain.loadItems();

            if (EquipmentMain.draggedItem != null)
            {
                EquipmentMain.draggedItem.SetActive(false);
                Destroy(EquipmentMain.draggedItem);
                // Clearing the static reference stops later drops from touching the destroyed
                // object.
                EquipmentMain.draggedItem = null;
            }

        }
        catch (Exception ex)
        {
            Debug.LogError("problem with onDrop : " + ex);
        }
    }

}
