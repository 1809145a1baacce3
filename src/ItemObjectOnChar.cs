using UnityEngine;

/// <summary>
/// An equipped slot of the hero panel: its place and the slot's ItemObject.
/// </summary>
public class ItemObjectOnChar : MonoBehaviour {

    public Place place;
    public GameObject itemObject;
}
