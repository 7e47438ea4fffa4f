// Stand-in for TextMesh Pro (TMPro): the text, style and gradient the scripts set, and the input field's typing.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TMPro
{
    public enum FontStyles { Normal = 0, Bold = 1 }
    public enum TextAlignmentOptions { Left, Center }

    public class TMP_ColorGradient : ScriptableObject
    {
        public Color topLeft = Color.white, topRight = Color.white, bottomLeft = Color.white, bottomRight = Color.white;
    }

    public class TMP_Text : Graphic
    {
        TMP_ColorGradient grad;
        public string text { get; set; } = "";
        public float fontSize { get; set; } = 36;
        public FontStyles fontStyle { get; set; }
        public TextAlignmentOptions alignment { get; set; }
        /// <summary>A scene's text carries its gradient preset, as the scripts expect.</summary>
        public TMP_ColorGradient colorGradientPreset
        {
            get { if (grad == null && go.isScene) grad = ScriptableObject.CreateInstance<TMP_ColorGradient>(); return grad; }
            set { grad = value; }
        }
    }

    public class TextMeshProUGUI : TMP_Text { }

    /// <summary>Typing sets text (onValueChanged); ending the edit raises onEndEdit.</summary>
    public class TMP_InputField : Selectable
    {
        string t = "";
        bool focused;
        TMP_Text shown;
        public UnityEvent<string> onValueChanged { get; } = new UnityEvent<string>();
        public UnityEvent<string> onEndEdit { get; } = new UnityEvent<string>();
        public string text
        {
            get { return t; }
            set { value = value ?? ""; if (t == value) return; t = value; onValueChanged.Invoke(t); }
        }
        /// <summary>The text component showing the input: a scene's field has one.</summary>
        public TMP_Text textComponent
        {
            get { if (shown == null && go.isScene) shown = Host.SceneChild(go, "Text").AddComponent<TextMeshProUGUI>(); return shown; }
            set { shown = value; }
        }
        public void ActivateInputField() { focused = true; }
        public void DeactivateInputField(bool clearSelection) { if (!focused) return; focused = false; onEndEdit.Invoke(t); }
    }
}
