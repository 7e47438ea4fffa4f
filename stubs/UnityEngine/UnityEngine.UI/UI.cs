// Stand-in for Unity's UnityEngine.UI (uGUI) and its Canvas and CanvasGroup: the state the scripts set and read,
// the UnityEvents they listen to, and a click (IPointerClickHandler) on a Button or Toggle as Unity answers it.
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        public Color color { get; set; } = Color.white;
        public bool raycastTarget { get; set; } = true;
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1;
        public void SetNativeSize() { if (sprite != null) go.tr.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height); }
    }

    public class RawImage : Graphic
    {
        public Texture texture { get; set; }
        public void SetNativeSize() { if (texture != null) go.tr.sizeDelta = new Vector2(texture.width, texture.height); }
    }

    public class Text : Graphic { public string text { get; set; } = ""; }

    public struct ColorBlock { public Color normalColor; }

    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
        /// <summary>Interactable, and no CanvasGroup above it turns interaction off.</summary>
        public bool IsInteractable()
        {
            if (!interactable) return false;
            for (Transform t = transform; t != null; t = t.parent)
                foreach (CanvasGroup g in t.GetComponents<CanvasGroup>())
                {
                    if (g.enabled && !g.interactable) return false;
                    if (g.ignoreParentGroups) return true;
                }
            return true;
        }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public UnityEvent onClick { get; } = new UnityEvent();
        public ColorBlock colors { get; set; } = new ColorBlock { normalColor = Color.white };
        public void OnPointerClick(PointerEventData eventData) { if (isActiveAndEnabled && IsInteractable()) onClick.Invoke(); }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        bool on;
        ToggleGroup grp;
        public UnityEvent<bool> onValueChanged { get; } = new UnityEvent<bool>();
        public ToggleGroup group { get { return grp; } set { grp = value; if (on) OthersOff(); } }
        /// <summary>Raises onValueChanged on a change; in a group turning one on turns the others off, and the last one on stays on.</summary>
        public bool isOn
        {
            get { return on; }
            set
            {
                if (on == value || (!value && Grouped && !Others.Any(t => t.on))) return;
                on = value;
                if (on) OthersOff();
                onValueChanged.Invoke(on);
            }
        }
        bool Grouped { get { return grp != null && grp.isActiveAndEnabled && isActiveAndEnabled; } }
        Toggle[] Others { get { return FindObjectsOfType<Toggle>().Where(t => t != this && t.grp == grp).ToArray(); } }
        void OthersOff() { if (Grouped) foreach (Toggle t in Others) t.isOn = false; }
        public void OnPointerClick(PointerEventData eventData) { if (isActiveAndEnabled && IsInteractable()) isOn = !isOn; }
    }

    public class ToggleGroup : UIBehaviour { }

    /// <summary>A pointer pressed on it moves it to the pointed place: the player points at an object's middle.</summary>
    public class Slider : Selectable, IPointerDownHandler
    {
        float v;
        public UnityEvent<float> onValueChanged { get; } = new UnityEvent<float>();
        public float value { get { return v; } set { value = Mathf.Clamp01(value); if (v == value) return; v = value; onValueChanged.Invoke(v); } }
        public void OnPointerDown(PointerEventData eventData) { if (isActiveAndEnabled && IsInteractable()) value = 0.5f; }
    }

    public class Scrollbar : Selectable
    {
        float v;
        public float value { get { return v; } set { v = Mathf.Clamp01(value); } }
    }

    public class ScrollRect : UIBehaviour
    {
        public bool horizontal { get; set; } = true;
        public bool vertical { get; set; } = true;
    }

    /// <summary>Typing sets text (onValueChanged); ending the edit raises onEndEdit. No touch keyboard opens here.</summary>
    public class InputField : Selectable
    {
        protected TouchScreenKeyboard m_Keyboard;
        string t = "";
        public UnityEvent<string> onValueChanged { get; } = new UnityEvent<string>();
        public UnityEvent<string> onEndEdit { get; } = new UnityEvent<string>();
        public TouchScreenKeyboardType keyboardType { get; set; }
        public int characterLimit { get; set; }
        public string text
        {
            get { return t; }
            set
            {
                value = value ?? "";
                if (characterLimit > 0 && value.Length > characterLimit) value = value.Substring(0, characterLimit);
                if (t == value) return;
                t = value;
                onValueChanged.Invoke(t);
            }
        }
        public void MoveTextEnd(bool shift) { }
    }

    public class VerticalLayoutGroup : UIBehaviour { }
    public class GraphicRaycaster : UIBehaviour { }
    /// <summary>The stand-in lays nothing out.</summary>
    public static class LayoutRebuilder { public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { } }
}

namespace UnityEngine
{
    public class Canvas : Behaviour
    {
        public int sortingOrder { get; set; }
        public Camera worldCamera { get; set; }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
        public bool ignoreParentGroups { get; set; }
    }
}
