// Stand-in for the Unity engine: UnityEngine.UI (Text, Image, Button, ScrollRect, as state; nothing is drawn).
using UnityEngine.Events;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(CanvasRenderer))]
    public abstract class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
        public CanvasRenderer canvasRenderer { get { return GetComponent<CanvasRenderer>(); } }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
        public Graphic targetGraphic;
        /// <summary>
        /// Falls back to the object's own Image when targetGraphic is not one, while Unity then
        /// gives null.
        /// </summary>
        public Image image { get { return targetGraphic as Image ?? GetComponent<Image>(); } set { targetGraphic = value; } }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class ScrollRect : MonoBehaviour
    {
        public RectTransform content;
    }
}
