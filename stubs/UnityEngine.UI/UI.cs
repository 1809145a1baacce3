// Stand-in for the Unity engine: UnityEngine.UI (Text, Image, Button and the other controls, as state; nothing is drawn).
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(CanvasRenderer))]
    public abstract class Graphic : UIBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
        public Material material = new Material();
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
        public CanvasRenderer canvasRenderer { get { return GetComponent<CanvasRenderer>(); } }
        public Canvas canvas { get { return GetComponentInParent<Canvas>(); } }
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { color.a = alpha; }
        public void CrossFadeColor(Color target, float duration, bool ignoreTimeScale, bool useAlpha) { color = target; }
        public virtual void SetAllDirty() { }
        public virtual void SetNativeSize() { }
    }
    public abstract class MaskableGraphic : Graphic { public bool maskable = true; }

    public enum TextAnchor { UpperLeft = 0, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum HorizontalWrapMode { Wrap = 0, Overflow = 1 }
    public enum VerticalWrapMode { Truncate = 0, Overflow = 1 }
    public class Text : MaskableGraphic
    {
        public string text = "";
        public Font font;
        public int fontSize = 14, resizeTextMaxSize = 40, resizeTextMinSize = 10;
        public FontStyle fontStyle;
        public TextAnchor alignment;
        public bool supportRichText = true, resizeTextForBestFit;
        public float lineSpacing = 1f;
        public HorizontalWrapMode horizontalOverflow;
        public VerticalWrapMode verticalOverflow;
        public float preferredWidth { get { return text.Length * fontSize * 0.5f; } }
        public float preferredHeight { get { return fontSize; } }
    }

    public class Image : MaskableGraphic
    {
        public enum Type { Simple = 0, Sliced = 1, Tiled = 2, Filled = 3 }
        public enum FillMethod { Horizontal = 0, Vertical = 1, Radial90 = 2, Radial180 = 3, Radial360 = 4 }
        public Sprite sprite, overrideSprite;
        public Type type;
        public FillMethod fillMethod;
        public float fillAmount = 1f;
        public bool preserveAspect, fillClockwise = true;
    }
    public class RawImage : MaskableGraphic { public Texture texture; public Rect uvRect = new Rect(0, 0, 1, 1); }
    public class Mask : UIBehaviour { public bool showMaskGraphic = true; }
    public class RectMask2D : UIBehaviour { }
    public class Shadow : UIBehaviour { public Color effectColor = Color.black; public Vector2 effectDistance = new Vector2(1, -1); }
    public class Outline : Shadow { }

    public struct Navigation
    {
        public enum Mode { None = 0, Horizontal = 1, Vertical = 2, Automatic = 3, Explicit = 4 }
        public Mode mode;
        public Selectable selectOnUp, selectOnDown, selectOnLeft, selectOnRight;
    }
    public struct ColorBlock
    {
        public Color normalColor, highlightedColor, pressedColor, disabledColor;
        public float colorMultiplier, fadeDuration;
        public static ColorBlock defaultColorBlock { get { return new ColorBlock { normalColor = Color.white, highlightedColor = Color.white, pressedColor = Color.gray, disabledColor = Color.gray, colorMultiplier = 1, fadeDuration = 0.1f }; } }
    }

    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler, ISelectHandler, IDeselectHandler
    {
        public bool interactable = true;
        public Graphic targetGraphic;
        public Navigation navigation;
        public ColorBlock colors = ColorBlock.defaultColorBlock;
        public Image image { get { return targetGraphic as Image ?? GetComponent<Image>(); } set { targetGraphic = value; } }
        public Animator animator { get { return GetComponent<Animator>(); } }
        public virtual bool IsInteractable() { return interactable; }
        public virtual void Select() { if (EventSystem.current != null) EventSystem.current.SetSelectedGameObject(gameObject); }
        public virtual void OnPointerDown(PointerEventData eventData) { }
        public virtual void OnPointerUp(PointerEventData eventData) { }
        public virtual void OnPointerEnter(PointerEventData eventData) { }
        public virtual void OnPointerExit(PointerEventData eventData) { }
        public virtual void OnSelect(BaseEventData eventData) { }
        public virtual void OnDeselect(BaseEventData eventData) { }
    }

    /// <summary>A click (the host's `call Button.Press`, or a test) runs onClick when the button is active and interactable.</summary>
    public class Button : Selectable, IPointerClickHandler, ISubmitHandler
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        public void Press() { if (IsActive() && IsInteractable()) onClick.Invoke(); }
        public virtual void OnPointerClick(PointerEventData eventData) { Press(); }
        public virtual void OnSubmit(BaseEventData eventData) { Press(); }
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        public ToggleGroup group;
        public Graphic graphic;
        bool on;
        public bool isOn { get { return on; } set { if (on == value) return; on = value; onValueChanged.Invoke(value); } }
    }
    public class ToggleGroup : UIBehaviour { public bool allowSwitchOff; }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged = new SliderEvent();
        public float minValue, maxValue = 1f;
        public bool wholeNumbers;
        public RectTransform fillRect, handleRect;
        float current;
        public float value { get { return current; } set { float v = Mathf.Clamp(wholeNumbers ? Mathf.Round(value) : value, minValue, maxValue); if (v == current) return; current = v; onValueChanged.Invoke(v); } }
        public float normalizedValue { get { return maxValue == minValue ? 0 : (current - minValue) / (maxValue - minValue); } set { this.value = minValue + value * (maxValue - minValue); } }
    }
    public class Scrollbar : Selectable
    {
        public class ScrollEvent : UnityEvent<float> { }
        public ScrollEvent onValueChanged = new ScrollEvent();
        public float value, size = 1f;
    }

    public class InputField : Selectable
    {
        public class SubmitEvent : UnityEvent<string> { }
        public class OnChangeEvent : UnityEvent<string> { }
        public SubmitEvent onEndEdit = new SubmitEvent();
        public OnChangeEvent onValueChanged = new OnChangeEvent();
        public Text textComponent;
        public Graphic placeholder;
        public int characterLimit;
        string content = "";
        public string text { get { return content; } set { content = value ?? ""; onValueChanged.Invoke(content); } }
        public bool isFocused { get { return false; } }
        public void ActivateInputField() { }
        public void DeactivateInputField() { }
    }

    public class Dropdown : Selectable
    {
        public class OptionData { public string text; public Sprite image; public OptionData() { } public OptionData(string text) { this.text = text; } }
        public class DropdownEvent : UnityEvent<int> { }
        public List<OptionData> options = new List<OptionData>();
        public DropdownEvent onValueChanged = new DropdownEvent();
        public Text captionText;
        int current;
        public int value { get { return current; } set { if (current == value) return; current = value; onValueChanged.Invoke(value); } }
        public void AddOptions(List<string> list) { foreach (string s in list) options.Add(new OptionData(s)); }
        public void ClearOptions() { options.Clear(); }
        public void RefreshShownValue() { if (captionText != null && current < options.Count) captionText.text = options[current].text; }
    }

    public class ScrollRect : UIBehaviour
    {
        public class ScrollRectEvent : UnityEvent<Vector2> { }
        public RectTransform content, viewport;
        public bool horizontal = true, vertical = true, inertia = true;
        public float horizontalNormalizedPosition, verticalNormalizedPosition = 1f, scrollSensitivity = 1f;
        public Vector2 normalizedPosition { get { return new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition); } set { horizontalNormalizedPosition = value.x; verticalNormalizedPosition = value.y; } }
        public Vector2 velocity;
        public Scrollbar horizontalScrollbar, verticalScrollbar;
        public ScrollRectEvent onValueChanged = new ScrollRectEvent();
        public void StopMovement() { velocity = Vector2.zero; }
    }

    public abstract class LayoutGroup : UIBehaviour { public RectOffset padding = new RectOffset(); public TextAnchor childAlignment; }
    public class HorizontalOrVerticalLayoutGroup : LayoutGroup { public float spacing; public bool childForceExpandWidth = true, childForceExpandHeight = true, childControlWidth, childControlHeight; }
    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
    public class GridLayoutGroup : LayoutGroup
    {
        public enum Constraint { Flexible = 0, FixedColumnCount = 1, FixedRowCount = 2 }
        public Vector2 cellSize = new Vector2(100, 100), spacing;
        public Constraint constraint;
        public int constraintCount = 2;
    }
    public class ContentSizeFitter : UIBehaviour
    {
        public enum FitMode { Unconstrained = 0, MinSize = 1, PreferredSize = 2 }
        public FitMode horizontalFit, verticalFit;
    }
    public class LayoutElement : UIBehaviour { public float minWidth, minHeight, preferredWidth, preferredHeight, flexibleWidth, flexibleHeight; public bool ignoreLayout; }
    public static class LayoutRebuilder { public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { } public static void MarkLayoutForRebuild(RectTransform rect) { } }
    public class CanvasScaler : UIBehaviour { public Vector2 referenceResolution = new Vector2(800, 600); public float matchWidthOrHeight, scaleFactor = 1f; }
    public class GraphicRaycaster : UIBehaviour { }
}

namespace UnityEngine
{
    public enum FontStyle { Normal = 0, Bold = 1, Italic = 2, BoldAndItalic = 3 }
    public class RectOffset { public int left, right, top, bottom; public RectOffset() { } public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; } }
}
