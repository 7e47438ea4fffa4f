/*
 * Runs the main search screen. It takes a keyword from one of five sources: the VR keyboard field,
 * the normal input field, voice recognition, a history item or a hot-word item. Each keyword goes
 * through SearchKey and then to the VideoSearchPanel given to Show, which sends the request. When
 * results come back it passes them to that panel's result pop panel and deactivates itself.
 * VideoSearchPanel is set only in Show, so requests made before Show are skipped. While the VR
 * field is active, the voice button and the list items are disabled; they are enabled again when
 * the keyboard hides.
 */
using ZENNETO.StanderMobile.Utilites;
using IVRCommon.Keyboard.Action;
using UnityEngine;
using UnityEngine.UI;
using WelvaVan;

/// <summary>
/// Signature of the submit callback that VideoSearchPanel stores and ConfirmKey invokes; each
/// search panel installs its own handler in its Show and clears it in its Hide.
/// </summary>
public delegate void OnAndroidKeyBoardConfirmKeyEventHandler();

public class VideoSearchMainPanel : MonoBehaviour
{
    public IVRCommon.Keyboard.IVRInputField searchInputField_VR;
    public InputField_Custom searchInputField_Nor;
    public Button SearchBtn;
    public Button CloseBtn;
    public IfLytekSDK xunfeiManager;
    public VideoHistorySearchPanel VideoHistorySearchPanel;
    public VideoHotSearchItemPanel VideoHotSearchItemPanel;
    public VideoHotRecommdPanel VideoHotRecommdPanel;

    private string searchKey;
    /// <summary>
    /// Setting the key writes it into the VR field only, not the normal field, and also hands it to
    /// the history panel as a new history entry, so every search started here is recorded.
    /// </summary>
    public string SearchKey
    {
        get { return searchKey; }
        set
        {
            searchKey = value;
            searchInputField_VR.text = value;
            if (VideoHistorySearchPanel != null)
            {
                VideoHistorySearchPanel.AddNewVodHisSearchInfo = value;
            }
        }
    }

    /// <summary>
    /// Assigned only by Show; while null, every search path updates SearchKey but sends no request.
    /// </summary>
    private VideoSearchPanel VideoSearchPanel;
    private ComplexBoardAction keyboard;
    private void Awake()
    {
        // The keyboard is looked up once in the scene and may be absent, so each use is
        // null-checked.
        keyboard = FindObjectOfType(typeof(ComplexBoardAction)) as ComplexBoardAction;
        if (keyboard != null)
        {
            keyboard.OnHideKeyBoardHandler += OnHideKeyBoardHandler;
        }
        CloseBtn.onClick.AddListener(OnCloseBtnClick);
        if (xunfeiManager != null)
        {
            xunfeiManager.onListeningResultHandler += OnListeningResultHandler;
        }
        SearchBtn.onClick.AddListener(OnSearchBtnClick);
        if (VideoHistorySearchPanel != null)
        {
            VideoHistorySearchPanel.OnVodHisSearchItemCallBack += OnVodHisSearchItemCallBack;
        }
        if (VideoHotSearchItemPanel != null)
        {
            VideoHotSearchItemPanel.OnVodHotSearchInitCallBack += OnVodHotSearchInitCallBack;
        }
        if (VideoHotSearchItemPanel != null)
        {
            VideoHotSearchItemPanel.OnVodHotSearchItemCallBack += OnVodHotSearchItemCallBack;
        }

        if (searchInputField_VR != null)
        {
            searchInputField_VR.OnInputResultHandler += OnInputResultHandler;
        }

        if (searchInputField_VR != null)
        {
            searchInputField_VR.OnInputFieldActiveHandler += OnInputFieldActiveHandler;
        }

        if (VRViewManager.Instance != null) VRViewManager.Instance.OnVRModeChanged += OnVRModeChanged;

    }

    private void OnEnable()
    {
        if (xunfeiManager != null) xunfeiManager.enabled = true;
        // The field matching the current global VR flag is shown on every enable, not only when
        // the VR mode changes.
        SwitchSearchInputField(Singleton<Global>.Instance.isVR);
    }

    private void OnVRModeChanged(bool isVR)
    {
        SwitchSearchInputField(isVR);
    }

    /// <summary>
    /// Shows one input field and hides the other, closes any open keyboard, and copies the text
    /// from the field being hidden into the one being shown, so a typed keyword survives a mode
    /// switch.
    /// </summary>
    public void SwitchSearchInputField(bool isVR)
    {
        if (searchInputField_VR != null)
        {
            searchInputField_VR.gameObject.SetActive(isVR);
        }
        if (keyboard != null) keyboard.HideBoards();

        if (searchInputField_Nor != null)
        {
            searchInputField_Nor.gameObject.SetActive(!isVR);
        }

        if (isVR)
        {
            searchInputField_VR.text = searchInputField_Nor.GetInputFieldStr();
        }
        else
        {
            searchInputField_Nor.SetInputFieldStr(searchInputField_VR.text);
        }
    }

    private void OnDestroy()
    {
        CloseBtn.onClick.RemoveListener(OnCloseBtnClick);

        if (xunfeiManager != null)
        {
            xunfeiManager.onListeningResultHandler -= OnListeningResultHandler;
        }

        SearchBtn.onClick.RemoveListener(OnSearchBtnClick);
        if (VideoHistorySearchPanel != null)
        {
            VideoHistorySearchPanel.OnVodHisSearchItemCallBack -= OnVodHisSearchItemCallBack;
        }
        if (VideoHotSearchItemPanel != null)
        {
            VideoHotSearchItemPanel.OnVodHotSearchInitCallBack -= OnVodHotSearchInitCallBack;
        }
        if (VideoHotSearchItemPanel != null)
        {
            VideoHotSearchItemPanel.OnVodHotSearchItemCallBack -= OnVodHotSearchItemCallBack;
        }

        if (searchInputField_VR != null)
        {
            searchInputField_VR.OnInputResultHandler -= OnInputResultHandler;
        }


        if (searchInputField_VR != null)
        {
            searchInputField_VR.OnInputFieldActiveHandler -= OnInputFieldActiveHandler;
        }

        if (keyboard != null)
        {
            keyboard.OnHideKeyBoardHandler -= OnHideKeyBoardHandler;
        }

        if (VRViewManager.Instance != null) VRViewManager.Instance.OnVRModeChanged -= OnVRModeChanged;

    }

    /// <summary>
    /// Raised when the VR input field becomes active; OnHideKeyBoardHandler reverses each of these
    /// three calls when the keyboard hides.
    /// </summary>
    private void OnInputFieldActiveHandler()
    {
        if (xunfeiManager != null)
        {
            xunfeiManager.SetRecordBtnInteractable(false);
        }

        if (VideoHistorySearchPanel != null)
        {
            VideoHistorySearchPanel.SetHisSearchItemsInteractive(false);
        }

        if (VideoHotSearchItemPanel != null)
        {
            VideoHotSearchItemPanel.SetHotSearchItemsInteractive(false);
        }
    }

    private void OnHideKeyBoardHandler()
    {
        if (xunfeiManager != null)
        {
            xunfeiManager.SetRecordBtnInteractable(true);
        }

        if (VideoHistorySearchPanel != null)
        {
            VideoHistorySearchPanel.SetHisSearchItemsInteractive(true);
        }

        if (VideoHotSearchItemPanel != null)
        {
            VideoHotSearchItemPanel.SetHotSearchItemsInteractive(true);
        }
    }

    /// <summary>
    /// The hot-search panel reports its first hot word once it has loaded, and that word is given
    /// to the voice SDK as its example text.
    /// </summary>
    private void OnVodHotSearchInitCallBack(string firstHotWord)
    {
        if (xunfeiManager != null)
        {
            xunfeiManager.InitExampleText(firstHotWord);
        }
    }

    /// <summary>
    /// History, hot-word and VR-keyboard submissions all follow one pattern: store the word through
    /// SearchKey, then request results with OnGetSearchResultsCallBack.
    /// </summary>
    private void OnVodHisSearchItemCallBack(string keyWord)
    {
        SearchKey = keyWord;
        if (VideoSearchPanel != null)
        {
            VideoSearchPanel.SendVideoSearchRequest(SearchKey, OnGetSearchResultsCallBack);
        }
    }

    private void OnVodHotSearchItemCallBack(string hotWord)
    {
        SearchKey = hotWord;
        if (VideoSearchPanel != null)
        {
            VideoSearchPanel.SendVideoSearchRequest(SearchKey, OnGetSearchResultsCallBack);
        }
    }

    private void OnInputResultHandler(string resStr)
    {
        SearchKey = resStr;
        if (VideoSearchPanel != null)
        {
            VideoSearchPanel.SendVideoSearchRequest(SearchKey, OnGetSearchResultsCallBack);
        }
    }

    /// <summary>
    /// Not subscribed directly; Show installs it on VideoSearchPanel, and it runs when ConfirmKey
    /// fires while this panel is the current one.
    /// </summary>
    private void OnNormalInputResultHandler()
    {
        SearchKey = searchInputField_Nor.GetInputFieldStr();
        Debug.Log("Srz >>>  裸眼搜索输入框提交处理:" + SearchKey);
        if (VideoSearchPanel != null)
        {
            VideoSearchPanel.SendVideoSearchRequest(SearchKey, OnGetSearchResultsCallBack);
        }
    }


    private void OnListeningResultHandler(string conStr)
    {
        // Voice text is cut to its first 15 characters, so a 20-character phrase searches its
        // first 15 and a 10-character phrase is used unchanged.
        SearchKey = conStr.Length > 15 ? conStr.Substring(0, 15) : conStr;
        if (VideoSearchPanel != null)
        {
            VideoSearchPanel.SendVideoSearchRequest(SearchKey, OnGetSearchResultsCallBack);
        }
    }

    /// <summary>
    /// In VR mode the VR field's text is searched and the keyboard is closed; otherwise the click
    /// goes through ConfirmKey, which calls whichever handler was installed last.
    /// </summary>
    private void OnSearchBtnClick()
    {
        if (Singleton<Global>.Instance.isVR)
        {
            SearchKey = searchInputField_VR.text;
            if (VideoSearchPanel != null)
            {
                VideoSearchPanel.SendVideoSearchRequest(SearchKey, OnGetSearchResultsCallBack);
            }
            if (keyboard != null)
            {
                keyboard.HideBoards();
            }
        }
        else
        {
            if (VideoSearchPanel != null) VideoSearchPanel.ConfirmKey();
        }
    }

    /// <summary>
    /// Deactivates the panel directly instead of calling Hide, so the main menu is not shown and
    /// the confirm handler stays set until the result panel's Show replaces it.
    /// </summary>
    private void OnGetSearchResultsCallBack(SearchReturnData searchReturnData)
    {
        Debug.Log("WLQ: 主搜索界面--搜索结果返回===" + searchReturnData);
        if (VideoSearchPanel != null)
        {
            VideoSearchPanel.ShowVideoSearchResultPopPanel(searchReturnData, SearchKey, VideoSearchPanel, VideoHistorySearchPanel);
        }
        gameObject.SetActive(false);
    }

    /// <summary>
    /// The fields are cleared by direct assignment rather than through SearchKey, so opening the
    /// panel adds no empty history entry.
    /// </summary>
    public void Show(VideoSearchPanel videoSearchPanel)
    {
        VideoSearchPanel = videoSearchPanel;

        if (VideoSearchPanel != null)
        {
            VideoSearchPanel.onAndroidKeyBoardConfirmKeyEventHandler = OnNormalInputResultHandler;
        }
        gameObject.SetActive(true);
        searchInputField_VR.text = "";
        searchInputField_Nor.SetInputFieldStr("");

        if (VideoHistorySearchPanel != null)
        {
            VideoHistorySearchPanel.Show();
        }
        if (VideoHotSearchItemPanel != null)
        {
            VideoHotSearchItemPanel.Show();
        }

        if (VideoHotRecommdPanel != null)
        {
            VideoHotRecommdPanel.Show();
        }
    }

    /// <summary>
    /// Clears the confirm handler so ConfirmKey does nothing while no search panel is shown, then
    /// returns to the main menu canvas if a UIMainManager exists in the scene.
    /// </summary>
    public void Hide()
    {
        if (VideoSearchPanel != null)
        {
            VideoSearchPanel.onAndroidKeyBoardConfirmKeyEventHandler = null;
        }
        gameObject.SetActive(false);
        UIMainManager ms = FindObjectOfType<UIMainManager>();
        if (ms)
        {
            ms.ShowMainMenuCanvas();
        }
        if (keyboard != null)
        {
            keyboard.HideBoards();
        }
    }

    private void OnCloseBtnClick()
    {
        Hide();
    }

}
