using UnityEngine;

public class ShadowBehaviour : MonoBehaviour
{

    public SpriteRenderer spriteWillBeShadowed;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {


        // Copies the sprite every frame so the shadow follows animation changes of the source
        // renderer; it does nothing if either renderer is missing.
        if (spriteWillBeShadowed != null && GetComponent<SpriteRenderer>() != null)
        {
            GetComponent<SpriteRenderer>().sprite = spriteWillBeShadowed.sprite;
        }
    }
}
