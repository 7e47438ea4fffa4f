/*
 * Uses a text field as a key source: every change is forwarded to OnInputStrFinishCallBack and the
 * field is then emptied, so listeners get each entered fragment rather than the full accumulated
 * text.
 */
using DORRONORCommon;
using TMPro;
using UnityEngine;


public class NakeCommonInputPopUI : MonoBehaviour
{
    public TMP_InputField inputField;
    public OnInputStrFinishCallBack OnInputStrFinishCallBack;
    private void Awake()
    {
        inputField.onValueChanged.AddListener(OnValueChanged);
    }
    private void OnDestroy()
    {
        inputField.onValueChanged.RemoveListener(OnValueChanged);
    }
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
     
    }

    private void OnValueChanged(string str)
    {
        if (OnInputStrFinishCallBack != null)
        {
            OnInputStrFinishCallBack(str);
        }
        inputField.text = "";
    }

    public void ActiveInput(bool isActive)
    {
        if (inputField == null) { return; }
        // Clearing first means the field starts empty whether it is being opened or closed.
        inputField.text = "";
        if (isActive)
        {
            inputField.ActivateInputField();
        }
        else
        {
            inputField.DeactivateInputField(false);
        }
    }
}
