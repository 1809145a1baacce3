using UnityEngine;
using UnityEngine.UI;

public class GoldTextInView : MonoBehaviour {

    // Use this for initialization
    void Start () { }
	
	// Update is called once per frame
	void Update () {
        // Rewrites the label every frame, so gold changes show without any event; objects without
        // a Text stay unchanged.
        if(GetComponent<Text>() != null){
            GetComponent<Text>().text = ""+PlayerModel.Instance.player.gold;
        }
    }
}
