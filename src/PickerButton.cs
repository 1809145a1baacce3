/*
 * Shows one picker choice as a button whose Image takes a sprite loaded from Resources by path,
 * and passes its id and path to a PickerInterface when clicked. load must run before clickOnIt,
 * because the click uses the interface that load stores.
 */
using UnityEngine;


using UnityEngine.UI;

public class PickerButton: MonoBehaviour
{
    public string id;
    public string imagePath;
    public PickerInterface pickerInterface;




	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    public void load(string imagePath,PickerInterface pickerInterface)
    {
        load(imagePath,imagePath,pickerInterface);

    }

     public void load(string id,string imagePath,PickerInterface pickerInterface)
    {
        this.id =id;
        this.imagePath = imagePath;
        this.pickerInterface = pickerInterface;

        Sprite icon = Resources.Load<Sprite>(imagePath);
        // When no sprite exists at that path, the button is hidden rather than shown blank.
        if(icon == null)
        {
            this.gameObject.SetActive(false);
        }else
        {
         this.GetComponent<Image>().sprite = icon;
        }

    }

    public void clickOnIt()
    {
        pickerInterface.select(id,imagePath);
    }
}
