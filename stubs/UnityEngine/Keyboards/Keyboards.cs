// Stand-in for the VR keyboards the app uses (IVRCommon, DORRONORCommon, VRKeyboard): their input fields are InputFields
// (the player's `type` fills them); the keyboard's Enter key is the player's key "return", which hands the text on,
// and its delete key is "backspace". HideBoards hides the keyboard and says so.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace IVRCommon.Keyboard
{
    public class IVRInputField : InputField
    {
        public event Action<string> OnInputResultHandler;
        public event System.Action OnInputFieldActiveHandler;
        void Update()
        {
            if (!Host.KeyDown("return")) return;
            OnInputResultHandler?.Invoke(text);
            FindObjectOfType<Action.ComplexBoardAction>()?.HideBoards();
        }
    }
}

namespace IVRCommon.Keyboard.Action
{
    public class ComplexBoardAction : MonoBehaviour
    {
        public event System.Action OnHideKeyBoardHandler;
        public void HideBoards() { OnHideKeyBoardHandler?.Invoke(); }
    }
}

namespace DORRONORCommon.Keyboard
{
    public class DORRONORInputField : InputField
    {
        public enum DorronorInputType { EN_NUM }
        public DorronorInputType inputType;
        public event Action<string> OnInputStrCallBack;
        public event System.Action OnInputDeleteCallBack;
        public void ActivateInput(DorronorInputType type) { inputType = type; }
        void Update()
        {
            if (Host.KeyDown("return")) OnInputStrCallBack?.Invoke(text);
            if (!Host.KeyDown("backspace")) return;
            if (text.Length > 0) text = text.Substring(0, text.Length - 1);
            OnInputDeleteCallBack?.Invoke();
        }
    }
}

namespace DORRONORCommon.Keyboard.Action
{
    public class ComplexBoardAction : MonoBehaviour
    {
        public void HideBoards() { }
    }
}

namespace VRKeyboard.Utils
{
    public class KeyboardManager : MonoBehaviour
    {
        public InputField inputText;
        public void Backspace() { if (inputText.text.Length > 0) inputText.text = inputText.text.Substring(0, inputText.text.Length - 1); }
    }
}
