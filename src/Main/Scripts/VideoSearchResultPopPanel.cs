/*
 * Shows search results in pages of six item views with previous/next buttons and a page counter,
 * and lets the user search again from its own input fields. Show stores the host and history
 * panels, installs this panel's confirm handler, sets SearchKey and loads the results. A new
 * search's callback calls Show again, so the panel refreshes in place. Setting PageIndex is the
 * single step that re-renders items, page text and buttons.
 */
using System.Collections.Generic;
using WelvaVan;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using ZENNETO.StanderMobile.Utilites;
using IVRCommon.Keyboard.Action;
using System;

public class VideoSearchResultPopPanel : MonoBehaviour
{
    public IVRCommon.Keyboard.IVRInputField searchInputField_VR;
    public InputField_Custom searchInputField_Nor;
    public Button SearchBtn;
    public Button FieldCloseBtn;
    public Button NextBtn;
    public Button PreBtn;
    public TextMeshProUGUI PageText;
    /// <summary>
    /// Item views filled in order from the current page's results; views beyond the page's item
    /// count are cleared.
    /// </summary>
    public List<VideoSearchItem> VideoSearchItems = new List<VideoSearchItem>();

    private List<SearchContentData> VodSearchItemInfos = new List<SearchContentData>();

    private int pageIndex;
    /// <summary>
    /// Order matters: UpdateVodSearchResultPopUI recomputes PageNum before UpdatePageText and
    /// SetPageBtnsState read it.
    /// </summary>
    public int PageIndex
    {
        get { return pageIndex; }
        set
        {
            pageIndex = value;
            UpdateVodSearchResultPopUI();
            UpdatePageText(value);
            SetPageBtnsState(value);
        }
    }

    //初始化翻页按钮的显示状态
    private void SetPageBtnsState(int pageIndex)
    {
        // A single page, or none, hides both buttons and skips the checks below.
        if (PageNum <= 1)
        {
            NextBtn.gameObject.SetActive(false);
            PreBtn.gameObject.SetActive(false);
            return;
        }

        // With PageNum 3: index 0 shows only Next, index 1 shows both, index 2 shows only Prev.
        if (pageIndex <= 0)
        {
            NextBtn.gameObject.SetActive(true);
            PreBtn.gameObject.SetActive(false);
        }
        else if (pageIndex >= PageNum - 1)
        {
            NextBtn.gameObject.SetActive(false);
            PreBtn.gameObject.SetActive(true);
        }
        else
        {
            NextBtn.gameObject.SetActive(true);
            PreBtn.gameObject.SetActive(true);
        }
    }
    private void UpdatePageText(int pageIndex)
    {
        // Hidden when there is one page or fewer; otherwise shown 1-based, so index 1 of 3 pages
        // reads "2/3".
        PageText.gameObject.SetActive(!(PageNum <= 1));
        PageText.text = pageIndex + 1 + "/" + PageNum;
    }
    /// <summary>
    /// Number of results per page.
    /// </summary>
    int PageDataMaxNum = 6;
    /// <summary>
    /// Recomputed only when there are results to page through, so an empty result keeps the
    /// previous count.
    /// </summary>
    int PageNum;//总页数

    public Button CloseBtn;

    private string searchKey;
    /// <summary>
    /// Unlike the main panel, the key is mirrored into both input fields, and each assignment is
    /// also recorded in the history panel.
    /// </summary>
    public string SearchKey
    {
        get { return searchKey; }
        set
        {
            searchKey = value;
            searchInputField_VR.text = value;
            searchInputField_Nor.SetInputFieldStr(value);
            if (VideoHistorySearchPanel != null)
            {
                VideoHistorySearchPanel.AddNewVodHisSearchInfo = value;
            }
        }
    }

    /// <summary>
    /// Both references come from the arguments of Show and stay null until it runs.
    /// </summary>
    private VideoHistorySearchPanel VideoHistorySearchPanel;
    private VideoSearchPanel VideoSearchPanel;

    private ComplexBoardAction keyboard;


    private void Awake()
    {
        keyboard = FindObjectOfType(typeof(ComplexBoardAction)) as ComplexBoardAction;
        if (keyboard != null)
        {
            keyboard.OnHideKeyBoardHandler += OnHideKeyBoardHandler;
        }
        FieldCloseBtn.onClick.AddListener(OnFieldCloseBtnClick);
        NextBtn.onClick.AddListener(OnNextBtnClick);
        PreBtn.onClick.AddListener(OnPreBtnClick);
        CloseBtn.onClick.AddListener(OnCloseBtnClick);

        SearchBtn.onClick.AddListener(OnSearchBtnClick);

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

    private void OnDestroy()
    {
        FieldCloseBtn.onClick.RemoveListener(OnFieldCloseBtnClick);
        NextBtn.onClick.RemoveListener(OnNextBtnClick);
        PreBtn.onClick.RemoveListener(OnPreBtnClick);
        CloseBtn.onClick.RemoveListener(OnCloseBtnClick);
        SearchBtn.onClick.RemoveListener(OnSearchBtnClick);
        if (searchInputField_VR != null)
        {
            searchInputField_VR.OnInputResultHandler -= OnInputResultHandler;
        }

        if (searchInputField_VR != null)
        {
            searchInputField_VR.OnInputFieldActiveHandler -= OnInputFieldActiveHandler;
        }

        if (VRViewManager.Instance != null) VRViewManager.Instance.OnVRModeChanged -= OnVRModeChanged;


        if (keyboard != null)
        {
            keyboard.OnHideKeyBoardHandler -= OnHideKeyBoardHandler;
        }
        if (keyboard != null)
        {
            keyboard.HideBoards();
        }
    }

    /// <summary>
    /// Item clicks are disabled while the VR field is active; OnHideKeyBoardHandler re-enables
    /// them.
    /// </summary>
    private void OnInputFieldActiveHandler()
    {
        SetSearchItemsInteractive(false);
    }

    private void SetSearchItemsInteractive(bool isEnable)
    {
        for (int i = 0; i < VideoSearchItems.Count; i++)
        {
            VideoSearchItems[i].SetSearchItemInteractive(isEnable);
        }
    }

    private void OnHideKeyBoardHandler()
    {
        SetSearchItemsInteractive(true);
    }

    private void OnVRModeChanged(bool isVR)
    {
        SwitchInputField(isVR);
    }

    /// <summary>
    /// Same split as the main panel: in VR mode the VR text is searched directly; otherwise the
    /// search goes through ConfirmKey and lands in OnNormalInputResultHandler.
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
    private void OnInputResultHandler(string resStr)
    {
        SearchKey = resStr;
        if (VideoSearchPanel != null)
        {
            VideoSearchPanel.SendVideoSearchRequest(SearchKey, OnGetSearchResultsCallBack);
        }
    }

    /// <summary>
    /// Calls Show with the panels it already holds, so new results replace the old ones and paging
    /// restarts at the first page.
    /// </summary>
    private void OnGetSearchResultsCallBack(SearchReturnData searchReturnData)
    {
        Debug.Log("WLQ: 搜索结果界面--搜索结果返回===" + searchReturnData);
        Show(searchReturnData, SearchKey, VideoSearchPanel, VideoHistorySearchPanel);
    }

    private void OnNormalInputResultHandler()
    {
        SearchKey = searchInputField_Nor.GetInputFieldStr();
        if (VideoSearchPanel != null)
        {
            VideoSearchPanel.SendVideoSearchRequest(SearchKey, OnGetSearchResultsCallBack);
        }
    }
    private void InitVodThumbItemInfos(SearchReturnData searchReturnData)
    {
        // Null or empty results show NullView and return before the stored list, PageIndex or the
        // item views are touched.
        if (searchReturnData == null || searchReturnData.contents == null || searchReturnData.contents.Length == 0)
        {
            ContentView.SetActive(false);
            NullView.SetActive(true);
            return;
        }

        ContentView.SetActive(true);
        NullView.SetActive(false);

        if (VodSearchItemInfos == null)
        {
            VodSearchItemInfos = new List<SearchContentData>();
        }
        VodSearchItemInfos.Clear();
        // The stored list becomes a new copy of the result array.
        VodSearchItemInfos = new List<SearchContentData>(searchReturnData.contents);

        // The setter runs even when the value is already 0, so this always renders the first page.
        PageIndex = 0;
    }

    public GameObject ContentView;
    public GameObject NullView;

    /// <summary>
    /// Shows the field for the given mode, closes the keyboard, and copies the text across so the
    /// current keyword carries over.
    /// </summary>
    public void SwitchInputField(bool isVR)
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

    /// <summary>
    /// The fields are chosen from the global VR flag without copying text, since SearchKey has
    /// already written the key into both.
    /// </summary>
    public void Show(SearchReturnData searchReturnData, string searchKey, VideoSearchPanel videoSearchPanel, VideoHistorySearchPanel videoHistorySearchPanel)
    {
        gameObject.SetActive(true);
        VideoSearchPanel = videoSearchPanel;
        VideoHistorySearchPanel = videoHistorySearchPanel;

        if (VideoSearchPanel != null)
        {
            VideoSearchPanel.onAndroidKeyBoardConfirmKeyEventHandler = OnNormalInputResultHandler;
        }
        SearchKey = searchKey;

        if (searchInputField_VR != null)
        {
            searchInputField_VR.gameObject.SetActive(Singleton<Global>.Instance.isVR);
        }
        if (searchInputField_Nor != null)
        {
            searchInputField_Nor.gameObject.SetActive(!Singleton<Global>.Instance.isVR);
        }
        if (keyboard != null)
        {
            keyboard.HideBoards();
        }
        InitVodThumbItemInfos(searchReturnData);
    }
    /// <summary>
    /// Clears the VR field and hands control back to ShowVideoSearchMainPanel, which calls Hide2 on
    /// this panel in turn.
    /// </summary>
    private void Hide()
    {
        if (VideoSearchPanel != null)
        {
            VideoSearchPanel.onAndroidKeyBoardConfirmKeyEventHandler = null;
        }
        searchInputField_VR.text = "";
        gameObject.SetActive(false);
        if (VideoSearchPanel != null)
        {
            VideoSearchPanel.ShowVideoSearchMainPanel();
        }
        if (keyboard != null)
        {
            keyboard.HideBoards();
        }
    }

    /// <summary>
    /// Only deactivates, with no callback to VideoSearchPanel, so the host can hide this panel
    /// without looping back into ShowVideoSearchMainPanel.
    /// </summary>
    public void Hide2()
    {
        gameObject.SetActive(false);
    }

    private void UpdateVodSearchResultPopUI()
    {
        List<SearchContentData> currShowVodSearchItemInfos = GetCurShowVodSearchItemInfos();
        // With no results the item views keep whatever they showed before.
        if (currShowVodSearchItemInfos == null || currShowVodSearchItemInfos.Count == 0) return;

        for (int i = 0; i < VideoSearchItems.Count; i++)
        {
            if (i < currShowVodSearchItemInfos.Count)
            {
                VideoSearchItems[i].gameObject.SetActive(true);
                VideoSearchItems[i].InitData(currShowVodSearchItemInfos[i]);
            }
            else
            {
                // With 14 results, page index 2 holds 2 items, so slots 2 to 5 are cleared.
                VideoSearchItems[i].Clear();
            }
        }

        UpdatePageText(PageIndex);
    }
    private List<SearchContentData> GetCurShowVodSearchItemInfos()
    {
        if (VodSearchItemInfos == null || VodSearchItemInfos.Count == 0) return null;

        List<SearchContentData> currShowVodSearchItemInfos = new List<SearchContentData>();

        // Rounds up, so 14 results give 3 pages, 6 give 1 and 40 give 7.
        PageNum = (int)Math.Ceiling((double)VodSearchItemInfos.Count / PageDataMaxNum);

        // An index past the last page yields an empty list, so nothing is redrawn.
        if (PageIndex + 1 <= PageNum)
        {
            int startIndex = PageIndex * PageDataMaxNum;

            // Up to six items from the page's start; the last page stops at the end of the list.
            for (int i = startIndex; i < startIndex + PageDataMaxNum; i++)
            {
                if (i < VodSearchItemInfos.Count)
                {
                    currShowVodSearchItemInfos.Add(VodSearchItemInfos[i]);
                }
            }
        }

        return currShowVodSearchItemInfos;
    }
    #region Button CallBack Method
    private void OnFieldCloseBtnClick()
    {
        Hide();
    }

    private void OnCloseBtnClick()
    {
        Hide();
    }

    private void OnNextBtnClick()
    {
        // Stays on the last page; PageNum is the count computed during the last render.
        if (PageIndex + 1 < PageNum)
        {
            PageIndex += 1;
        }
    }

    private void OnPreBtnClick()
    {
        // Stays on the first page.
        if (PageIndex > 0)
        {
            PageIndex -= 1;
        }
    }
    #endregion

}
