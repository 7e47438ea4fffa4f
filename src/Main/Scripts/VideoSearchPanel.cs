/*
 * Coordinates the two search panels. On enable it shows the main panel and hides the result panel.
 * It holds the submit callback that the visible panel installs, and it builds the search request
 * sent through APIHelper.
 */
using UnityEngine;
using WelvaVan;
using ZENNETO.StanderMobile.Utilites;

public class VideoSearchPanel : MonoBehaviour
{
    /// <summary>
    /// Replaced by each panel's Show and set to null by its Hide; ConfirmKey skips the call while
    /// it is null.
    /// </summary>
    public OnAndroidKeyBoardConfirmKeyEventHandler onAndroidKeyBoardConfirmKeyEventHandler;

    public VideoSearchMainPanel VideoSearchMainPanel;
    public VideoSearchResultPopPanel VideoSearchResultPopPanel;

    public Sprite temp;//裸眼测试占位图片

    AndroidJavaObject ajo;

    private void Awake()
    {
        // Loaded from Resources by name; Resources.Load returns null if no such sprite exists.
        temp = Resources.Load<Sprite>("aikan4");
    }

    private void OnEnable()
    {

        ShowVideoSearchMainPanel();

    }

    /// <summary>
    /// 底部键盘上的”确定“按钮手动调用
    /// </summary>
    public void ConfirmKey()
    {
        Debug.Log("Srz >>>  ConfirmKey 确定键被点击");
        if (onAndroidKeyBoardConfirmKeyEventHandler != null)
        {
            onAndroidKeyBoardConfirmKeyEventHandler.Invoke();
        }
    }
    /// <summary>
    /// Uses Hide2 on the result panel because its Hide would call this method again.
    /// </summary>
    public void ShowVideoSearchMainPanel()
    {
        if (VideoSearchMainPanel != null)
        {
            VideoSearchMainPanel.Show(this);
        }

        if (VideoSearchResultPopPanel != null)
        {
            VideoSearchResultPopPanel.Hide2();
        }
    }

    public void ShowVideoSearchResultPopPanel(SearchReturnData searchReturnData, string searchKey, VideoSearchPanel videoSearchPanel, VideoHistorySearchPanel videoHistorySearchPanel)
    {
        if (VideoSearchResultPopPanel != null)
        {
            VideoSearchResultPopPanel.Show(searchReturnData, searchKey, videoSearchPanel, videoHistorySearchPanel);
        }
    }


    public void SendVideoSearchRequest(string keyWord, APIHelper.OnGetSearchResultsCallBack onGetSearchResultsCallBack)
    {
        // Every search asks for results 0 to 39; the result panel shows six per page, so at most
        // seven pages.
        APIHelper.SearchReqData data = new APIHelper.SearchReqData();
        data.offset = 0;
        data.count = 40;
        data.searchKey = keyWord;
        data.appVersion = Application.version;
        data.appType = Singleton<Global>.Instance.AppType;

        Debug.Log("WLQ： 搜索视频 ==" + keyWord);
        Singleton<APIHelper>.Instance.GetVodSearchResults(data, onGetSearchResultsCallBack);
    }

}
