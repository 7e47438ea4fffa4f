/*
 * Wraps a native Android speech-recognition object and drives the record button's UI through one
 * listening session. Awake creates the Java object and binds the record button to StartListening,
 * which calls a static method on that object. The public one-string handlers then move the UI
 * through the session: begin disables the button and plays the listening animation; end and error
 * restore it, and error also shows a prompt for 2.5 seconds. OnResult passes recognised text to
 * onListeningResultHandler when a subscriber is set. OnEnable resets the panel to its idle state
 * every time it is enabled, and Start picks the permission hint text from the current device
 * model.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using ZENNETO.StanderMobile.Utilites;
using System.Collections;

public delegate void OnListeningResultHandler(string result);

public class IfLytekSDK : MonoBehaviour
{
    public OnListeningResultHandler onListeningResultHandler;
    AndroidJavaClass ajc = null;
    AndroidJavaObject ajo = null;
    public Button RecordBtn;
    public TextMeshProUGUI ResultText;
    public Animator RecordAni;
    public GameObject PopPromptObj;
    public TextMeshProUGUI txt;

    void Awake()
    {
        // Created in Awake, before the click listener is added, so the object already exists when
        // StartListening first runs.
        ajo = new AndroidJavaObject("com.ifxf.voicesdk.IfLytekSDK");
        Debug.Log("XunFei ajo====="+ajo);

        RecordBtn.onClick.AddListener(StartListening);
    }

    void Start()
    {
        InitText();
    }

    void InitText() {
        // The permission hint depends on the device model held by SDKGlobalManager; for any other
        // model only a log line is written and txt keeps its existing text.
        if(Singleton<SDKGlobalManager>.Instance.sdkDefaultModel == EquipmentModel.GVR ||
            Singleton<SDKGlobalManager>.Instance.sdkDefaultModel == EquipmentModel.GVRSDK)
        {
            txt.text = "请前往手机设置的应用选项中开启麦克风权限后使用语音搜索功能";
            Debug.LogError("mira----IfLytekSDK---当前语音的平台是GVR或SDK");
        }else if(Singleton<SDKGlobalManager>.Instance.sdkDefaultModel == EquipmentModel.Pico)
        {
            txt.text = "请前往设置的应用选项中开启麦克风权限后使用语音搜索功能";
            Debug.LogError("mira----IfLytekSDK---当前语音的平台是Pico");
        }
        else {
            Debug.LogError("mira----IfLytekSDK---当前语音平台是:" + Singleton<SDKGlobalManager>.Instance.sdkDefaultModel);
        }
    }

    void OnEnable()
    {
        InitExampleText();
        UpdateRecordBtnText("点击");
        PopPromptObj.SetActive(false);

        // Clicks are gated in two places, the button's CanvasGroup and the Button's own
        // interactable flag, so both are reset to the idle state here.
        SetRecordBtnInteractable(true);
        RecordBtn.interactable = true;
        RecordAni.Play("Stop");
    }

    /// <summary>
    /// 设置聆听按钮响应可点击和不可点击
    /// </summary>
    /// <param name="isEnable"></param>
    public void SetRecordBtnInteractable(bool isEnable)
    {
        // Only a CanvasGroup on the button itself is used; without one, this method changes
        // nothing and only Button.interactable still applies.
        CanvasGroup btnInteractive = RecordBtn.transform.GetComponent<CanvasGroup>();
        if (btnInteractive != null)
        {
            btnInteractive.interactable = isEnable;
            btnInteractive.blocksRaycasts = isEnable;
        }
    }

    /// <summary>
    /// 开始聆听
    /// </summary>
    public void StartListening()
    {
        Debug.Log("XunFei ====StartListening====");
        Debug.Log("XunFei ajo=====" + ajo + "   StartListening");
        ajo.CallStatic("StartListening");
    }

    /// <summary>
    /// 启动麦克风回调
    /// </summary>
    /// <param name="ret"></param>
    public void OnStartListening(string ret)
    {
        Debug.Log("XunFei OnStartListening===="+ret);
        // The button is enabled only when ret parses to 0; any other number leaves it disabled.
        RecordBtn.interactable = (int.Parse(ret) == 0);
    }

    /// <summary>
    /// 返回语音结果
    /// </summary>
    /// <param name="result"></param>
    public void OnResult(string result)
    {
        Debug.Log("XunFei ====OnResult 语音识别内容处理===="+ result);

        // Nothing may have subscribed yet, so the result is dropped in that case.
        if (onListeningResultHandler != null) {
            onListeningResultHandler(result);
        }
    }

    /// <summary>
    /// 语音引擎错误结果
    /// </summary>
    /// <param name="errorMessage"></param>
    public void OnError(string errorMessage)
    {
        Debug.Log("XunFei ====OnError 语音识别错误处理===="+ errorMessage);

        // Error restores both click gates, unlike OnEndOfSpeech, which resets only
        // Button.interactable.
        UpdateRecordBtnText("点击");
        SetRecordBtnInteractable(true);
        RecordBtn.interactable = true;
        RecordAni.Play("Stop");
        ShowPopPrompt();
    }

    void ShowPopPrompt() {
        StartCoroutine(ShowPromptUI());
    }
    IEnumerator ShowPromptUI() {
        PopPromptObj.SetActive(true);
        // Deactivating this GameObject during the wait stops the coroutine and leaves the prompt
        // shown; OnEnable hides it again on the next enable.
        yield return new WaitForSeconds(2.5f);
        PopPromptObj.SetActive(false);
    }

    /// <summary>
    /// 例子
    /// </summary>
    /// <param name="str"></param>
    public void InitExampleText(string str= "美丽西湖")
    {
        ResultText.text = "请说出您要搜索的内容,\n比如\"" + str + "\"";
    }

    private void UpdateRecordBtnText(string state)
    {
        // GetComponentInChildren searches the button and its children and takes the first
        // TextMeshProUGUI it finds as the label.
        RecordBtn.transform.GetComponentInChildren<TextMeshProUGUI>().text = state;
    }

    /// <summary>
    /// 聆听结束
    /// </summary>
    /// <param name="value"></param>
    public void OnEndOfSpeech(string value)
    {
        Debug.Log("XunFei ====OnEndOfSpeech 聆听结束处理====");

        UpdateRecordBtnText("点击");
        RecordBtn.interactable = true;
        RecordAni.Play("Stop");
    }

    /// <summary>
    /// 聆听开始
    /// </summary>
    /// <param name="value"></param>
    public void OnBeginOfSpeech(string value)
    {
        Debug.Log("XunFei ====OnBeginOfSpeech 聆听开始处理====");

        UpdateRecordBtnText("聆听ing");
        // Disabling the button while speech is being captured stops a second click from starting
        // another session until OnEndOfSpeech or OnError re-enables it.
        RecordBtn.interactable = false;
        RecordAni.Play("Listening");
    }

    
}
