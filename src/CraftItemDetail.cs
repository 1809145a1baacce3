using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Item detail panel for crafting that starts empty.
/// </summary>
public class CraftItemDetail : ItemDetail {

	// Use this for initialization
	void Start () {
		clean ();
    }
	
	// Update is called once per frame
	void Update () {

	}    
}
