/*
 * Drives a voice-input record button backed by a Java speech object. Pressing the button starts
 * listening, and the speech SDK reports back by calling the public string methods below by name.
 * Begin of speech locks the button, plays the listening animation and pauses the 2D menu, while
 * end of speech or an error restores them. Recognised text reaches the callback only while speech
 * is in progress.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public delegate void OnInputStrFinishCallBack(string inputStr);

public class NakeRecordInputManager : MonoBehaviour
{
    public Button RecordBtn;
    public Animator RecordAni;
    public GameObject PopPromptObj;
    public OnInputStrFinishCallBack OnInputStrFinishCallBack;

    private AndroidJavaObject ajo;
    private bool isFinished = true;

    private void Awake()
    {
        ajo = new AndroidJavaObject("com.ifxf.voicesdk.IfLytekSDK");
        Debug.Log("XunFei ajo=====" + ajo);
        RecordBtn.onClick.AddListener(StartListening);

        // The button starts hidden, and callers reveal it through ShowRecordBtnObj.
        ShowRecordBtnObj(false);
    }
    private void OnDestroy()
    {
        ajo.Dispose();
    }

    public void ShowRecordBtnObj(bool isShow)
    {
        RecordBtn.gameObject.SetActive(isShow);
    }

    public void StartListening()
    {
        Debug.Log("XunFei VR ====StartListening====");
        Debug.Log("XunFei ajo=====" + ajo + "   StartListening");
        ajo.CallStatic("StartListening");
    }
    public void OnStartListening(string ret)//Start
    {
        Debug.Log("XunFei VR  OnStartListening====" + ret);
        // A result code of "0" re-enables the button, and any other code disables it. int.Parse
        // throws if the string is not an integer.
        RecordBtn.interactable = (int.Parse(ret) == 0 ? true : false);
    }
    public void OnResult(string result)
    {
        // isFinished starts true and is cleared only by OnBeginOfSpeech, so results arriving
        // before speech begins or after OnEndOfSpeech are dropped.
        if (isFinished) return;

        Debug.Log("XunFei VR  ====OnResult 语音识别内容处理====" + result);

        if (OnInputStrFinishCallBack != null)
        {
            OnInputStrFinishCallBack(result);
        }
    }
    public void OnError(string errorMessage)
    {
        Debug.Log("XunFei VR  ====OnError 语音识别错误处理====" + errorMessage);

        UpdateRecordBtnText("点击");
        RecordBtn.interactable = true;
        RecordAni.Play("Stop");

        // OnError does not set isFinished, so results after an error are still forwarded until end
        // of speech.
        ShowPopPrompt();

        if (Play2DMenuUI.instance != null)
        {
            Play2DMenuUI.instance.Playing = true;
        }
    }

    void ShowPopPrompt()
    {
        StartCoroutine(ShowPromptUI());
    }

    IEnumerator ShowPromptUI()
    {
        PopPromptObj.SetActive(true);
        yield return new WaitForSeconds(2.5f);
        PopPromptObj.SetActive(false);
    }

    public void OnEndOfSpeech(string value)
    {
        Debug.Log("XunFei VR  ====OnEndOfSpeech 聆听结束处理====");

        UpdateRecordBtnText("点击");
        RecordBtn.interactable = true;
        RecordAni.Play("Stop");

        isFinished = true;

        if (Play2DMenuUI.instance != null)
        {
            Play2DMenuUI.instance.Playing = true;
        }
    }
    public void OnBeginOfSpeech(string value)
    {
        Debug.Log("XunFei VR  ====OnBeginOfSpeech 聆听开始处理====");

        UpdateRecordBtnText("聆听ing");
        RecordBtn.interactable = false;
        RecordAni.Play("Listening");
        isFinished = false;

        if (Play2DMenuUI.instance != null)
        {
            Play2DMenuUI.instance.Playing = false;
        }
    }

    void UpdateRecordBtnText(string state)
    {
        // Writes to the first TextMeshProUGUI found under the button.
        RecordBtn.transform.GetComponentInChildren<TextMeshProUGUI>().text = state;
    }
}
