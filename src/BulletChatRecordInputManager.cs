/*
 * Drives a speech-input button through an Android Java object. Clicking RecordBtn calls that
 * object's static StartListening. The public methods that take one string then handle the
 * recognizer's events: start status, begin and end of speech, results and errors. Begin and end of
 * speech switch the button text, whether it can be clicked, the animator state and
 * PlayMenuUI.Instance.Playing. They also set isFinished, which decides whether OnResult forwards
 * text to OnInputStrFinishCallBack.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Collections;
using UnityEngine.Events;

public class BulletChatRecordInputManager : MonoBehaviour
{
    public Button RecordBtn;
    public Animator RecordAni;

    public GameObject PopPromptObj;

    public OnInputStrFinishCallBack OnInputStrFinishCallBack;

    /// <summary>
    /// Starts true, so any result that arrives before OnBeginOfSpeech is ignored.
    /// </summary>
    private bool isFinished = true;
    private AndroidJavaObject ajo;

    private void Awake()
    {
        // Created once and kept for the component's lifetime; OnDestroy disposes it.
        ajo = new AndroidJavaObject("com.ifxf.voicesdk.IfLytekSDK");
        Debug.Log("XunFei ajo=====" + ajo);
        // The listener only starts recognition; all UI changes wait for the callbacks below.
        RecordBtn.onClick.AddListener(StartListening);
    }

    private void OnDestroy()
    {
        ajo.Dispose();
    }

    public void StartListening()
    {
        Debug.Log("XunFei VR ====StartListening====");
        Debug.Log("XunFei ajo=====" + ajo+"   StartListening");
        ajo.CallStatic("StartListening");
    }
    
    public void OnStartListening(string ret)
    {
        Debug.Log("XunFei VR  OnStartListening====" + ret);
        // int.Parse throws if ret is not an integer string. A "0" keeps the button enabled, and
        // any other code disables it.
        int startState = int.Parse(ret);
        //0表示调用成功，其它情况是失败
        RecordBtn.interactable = startState == 0;
    }
    
    public void OnResult(string result)
    {
        // Only results that arrive between OnBeginOfSpeech and OnEndOfSpeech (isFinished false)
        // reach the callback.
        if (isFinished) {
            return;
        }

        Debug.Log("XunFei VR  ====OnResult 语音识别内容处理====" + result);
        if (OnInputStrFinishCallBack != null)
        {
            OnInputStrFinishCallBack.Invoke(result);
        }
    }

    public void OnError(string errorMessage)
    {
        Debug.Log("XunFei VR  ====OnError 语音识别错误处理====" + errorMessage);
        // Restores the same idle UI and resumes playback as OnEndOfSpeech, then shows PopPromptObj
        // for 2.5 seconds.
        UpdateRecordBtnText("点击");
        RecordBtn.interactable = true;
        RecordAni.Play("Stop");
        ShowPopPrompt();
        if (PlayMenuUI.Instance != null)
        {
            PlayMenuUI.Instance.Playing = true;
        }
    }

    private void ShowPopPrompt()
    {
        StartCoroutine(ShowPromptUI());
    }

    private IEnumerator ShowPromptUI()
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
        if (PlayMenuUI.Instance != null)
        {
            PlayMenuUI.Instance.Playing = true;
        }
    }

    public void OnBeginOfSpeech(string value)
    {
        Debug.Log("XunFei VR  ====OnBeginOfSpeech 聆听开始处理====");
        UpdateRecordBtnText("聆听ing");
        // The button stays disabled and playback stays paused until OnEndOfSpeech or OnError
        // restores them.
        RecordBtn.interactable = false;
        RecordAni.Play("Listening");
        isFinished = false;
        if (PlayMenuUI.Instance != null)
        {
            PlayMenuUI.Instance.Playing = false;
        }
    }

    private void UpdateRecordBtnText(string state)
    {
        // Requires a TextMeshProUGUI somewhere under the button; the first one found gets the
        // text.
        RecordBtn.transform.GetComponentInChildren<TextMeshProUGUI>().text = state;
    }
}
