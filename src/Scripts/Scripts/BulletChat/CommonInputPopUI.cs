/*
 * Forwards each string from the input field to OnInputStrFinishCallBack while the popup is
 * enabled; enabling opens input in EN_NUM mode and subscribes, and disabling unsubscribes and
 * hides the on-screen keyboard.
 */
using DORRONORCommon;
using DORRONORCommon.Keyboard;
using DORRONORCommon.Keyboard.Action;
using UnityEngine;

public class CommonInputPopUI : MonoBehaviour
{
    public DORRONORInputField inputField;
    public OnInputStrFinishCallBack OnInputStrFinishCallBack;
    ComplexBoardAction keyboard;
    private void Awake()
    {
        // Looked up once in Awake; when none exists, disabling skips hiding the boards.
        keyboard = FindObjectOfType<ComplexBoardAction>();
    }
    private void OnEnable()
    {
        inputField.ActivateInput(DORRONORInputField.DorronorInputType.EN_NUM);
        inputField.OnInputStrCallBack += OnInputStrCallBack;
    }


    void OnDisable()
    {
        inputField.OnInputStrCallBack -= OnInputStrCallBack;
        if (keyboard != null)
        {
            keyboard.HideBoards();
        }
    }

    private void OnInputStrCallBack(string str)
    {
        if (OnInputStrFinishCallBack != null)
        {
            OnInputStrFinishCallBack(str);
        }
    }

    void Update()
    {

    }
}
