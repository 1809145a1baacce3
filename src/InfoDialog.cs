using UnityEngine;
using UnityEngine.UI;



public class InfoDialog : MonoBehaviour {

    public Text contentText;
    public Button closeButton;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Sets the close listener again on every call, so repeated loads keep one listener on the
    /// button.
    /// </summary>
    public void load(string textKey)
    {
        contentText.text = Strings.Get(textKey);
        Debug.Log("set text to : "+Strings.Get(textKey));

        // When I18NText is present it is pointed at the same key so it does not overwrite the text
        // with its old key.
        if(contentText.GetComponent<I18NText>() != null)
        {
            contentText.GetComponent<I18NText>().key = textKey;
            contentText.GetComponent<I18NText>().reloadText();
        }

        closeButton.onClick.RemoveAllListeners();
        closeButton.onClick.AddListener(() => {
            close();
        });

        this.gameObject.SetActive(true);
    }


    /// <summary>
    /// Turns off I18NText so a later language reload does not replace this literal text; this needs
    /// the component to be present.
    /// </summary>
    public void changeContentText(string text)
    {
        contentText.GetComponent<I18NText>().enabled = false;
        contentText.text = text; 
    }

    public void close()
    {
        this.gameObject.SetActive(false);
    }
}
