using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sets the Text of its object to the localised string of key when it shows and on reloadText.
/// </summary>
[RequireComponent(typeof(Text))]
public class I18NText : MonoBehaviour {

    public string key;

    void OnEnable() {
        reloadText();
    }

    public void reloadText() {
        if (enabled && !string.IsNullOrEmpty(key)) {
            GetComponent<Text>().text = Strings.Get(key);
        }
    }
}
