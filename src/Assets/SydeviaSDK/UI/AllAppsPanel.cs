/*
 * Shows the installed apps in pages of twelve and switches them between launching and
 * uninstalling. Opening the panel loads the app list from the Android interface, resets to the
 * normal state and moves to page 0. Setting PageIndex refills the fixed item slots and recomputes
 * the page count, then updates the page label and arrow buttons. The Delete and Back buttons
 * switch the state on the panel and on every item. UpdateAppInfosAfterDelete drops one app by
 * package name and clamps the page.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using ZENNETO.StanderMobile.AndroidInterface;

public class AllAppsPanel : MonoBehaviour
{
    public static AllAppsPanel Instance;
    
    /// <summary>
    /// Fixed slots filled from the current page. Slots beyond that page's data are hidden.
    /// </summary>
    public List<AppItem> AppItems = new List<AppItem>();

    /// <summary>
    /// 获取的所有应用的数据
    /// </summary>
    private List<WelvaVan.AppInfo> AppInfos = new List<WelvaVan.AppInfo>();
    private AppState appState;

    /// <summary>
    /// Setting the state only swaps the Delete and Back buttons. Items change only when
    /// SwitchAppsState or a page refresh passes the state on.
    /// </summary>
    public AppState AppState
    {
        get { return appState; }
        set
        {
            appState = value;
            UpdateAppState(appState);
        }
    }

    public Button PrePageBtn;
    public Button NextPageBtn;
    public Button DeleteBtn;
    public Button BackBtn;
    public Button CloseBtn;
    public TextMeshProUGUI PageText;

    /// <summary>
    /// 每一页数据总数(目前12个)
    /// </summary>
    private int PageDataMaxNum = 12;

    /// <summary>
    /// 总页数
    /// </summary>
    private int PageNum;

    /// <summary>
    /// 当前页码(默认是0)
    /// </summary>
    private int pageIndex;

    /// <summary>
    /// 更新应用状态(默认是正常状态)
    /// </summary>
    /// <param name="appState"></param>
    void UpdateAppState(AppState appState)
    {
        switch (appState)
        {
            case AppState.Normal:
                DeleteBtn.gameObject.SetActive(true);
                BackBtn.gameObject.SetActive(false);
                break;
            case AppState.Deleting:
                DeleteBtn.gameObject.SetActive(false);
                BackBtn.gameObject.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// The setter refills the items before updating the label and buttons, because
    /// UpdateAppInfosPanel recomputes PageNum and both of them read it. Assigning the same value
    /// still redraws.
    /// </summary>
    public int PageIndex
    {
        get { return pageIndex; }
        set
        {
            pageIndex = value;
            UpdateAppInfosPanel();
            UpdatePageText(value);
            SetPageBtnsState(value);
        }
    }

    /// <summary>
    /// 更新应用信息面板
    /// </summary>
    void UpdateAppInfosPanel()
    {
        List<WelvaVan.AppInfo> curAppInfos = GetCurShowAppInfos();
        Debug.LogError("ZhangSan  UpdateAppInfosPanel==== CurAppInfos" + curAppInfos?.Count);
        // When there are no apps a null list comes back and is treated as an empty page, so every
        // slot is hidden.
        if (curAppInfos == null) curAppInfos = new List<WelvaVan.AppInfo>();
        for (int i = 0; i < AppItems.Count; i++)
        {
            //在允许范围内就赋值
            if (i < curAppInfos.Count)
            {
                AppItems[i].Init(curAppInfos[i]);
                AppItems[i].SwitchAppState(AppState);
            }
            else//不在允许范围就清空
            {
                AppItems[i].Clear();
            }
        }
    }

    /// <summary>
    /// 获取当前展示的应用数据列表
    /// </summary>
    /// <returns></returns>
    List<WelvaVan.AppInfo> GetCurShowAppInfos()
    {
        if (AppInfos == null || AppInfos.Count == 0) return null;
        List<WelvaVan.AppInfo> curAppInfos = new List<WelvaVan.AppInfo>();
        //计算总页数
        PageNum = (int)Math.Ceiling((double)AppInfos.Count / PageDataMaxNum);

        //当前页码合法
        if (PageIndex + 1 <= PageNum)
        {
            //计算当前页起始索引
            int startIndex = PageIndex * PageDataMaxNum;

            //计算当前页截止索引
            for (int i = startIndex; i < startIndex + PageDataMaxNum; i++)
            {
                if (i < AppInfos.Count)
                {
                    curAppInfos.Add(AppInfos[i]);
                }
            }
        }
        return curAppInfos;
    }

    /// <summary>
    /// 更新页码显示
    /// </summary>
    /// <param name="pageIndex"></param>
    void UpdatePageText(int pageIndex)
    {
        // The label is hidden when there is one page or none.
        PageText.gameObject.SetActive(PageNum <= 1 ? false : true);
        PageText.text = (pageIndex + 1) + "/" + PageNum;
    }

    /// <summary>
    /// 设置页码按钮状态
    /// </summary>
    /// <param name="pageIndex"></param>
    void SetPageBtnsState(int pageIndex)
    {
        // With one page or none, both arrows are hidden before the first-page and last-page cases
        // are checked.
        if(PageNum <= 1)
        {
            NextPageBtn.gameObject.SetActive(false);
            PrePageBtn.gameObject.SetActive(false);
            return;
        }

        //起始页 有下一页按钮，无上一页按钮
        if (pageIndex <= 0)
        {
            NextPageBtn.gameObject.SetActive(true);
            PrePageBtn.gameObject.SetActive(false);
        }
        //尾页 有上一页按钮，无下一页按钮
        else if (pageIndex >= PageNum - 1)
        {
            NextPageBtn.gameObject.SetActive(false);
            PrePageBtn.gameObject.SetActive(true);
        }
        else//在中间 上下页按钮都有
        {
            NextPageBtn.gameObject.SetActive(true);
            PrePageBtn.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 下一页按钮回调
    /// </summary>
    void OnNextBtnClick()
    {
        // Guards keep the index within 0 to PageNum - 1, so each click redraws only when the page
        // actually changes.
        if(PageIndex + 1 < PageNum)
        {
            PageIndex++;
        }
    }

    /// <summary>
    /// 上一页按钮回调
    /// </summary>
    void OnPreBtnClick()
    {
        if(PageIndex > 0)
        {
            PageIndex--;
        }
    }

    /// <summary>
    /// 删除应用回调
    /// </summary>
    void OnDeleteBtnClick()
    {
        // Switches the panel's state, then pushes it to every item so each slot shows its delete
        // marker.
        AppState = AppState.Deleting;
        SwitchAppsState();
    }

    void SwitchAppsState()
    {
        for (int i = 0; i < AppItems.Count; i++)
        {
            AppItems[i].SwitchAppState(AppState);
        }
    }
   
    void OnBackBtnClick()
    {
        AppState = AppState.Normal;
        SwitchAppsState();
    }

    private void Awake()
    {
        Instance = this;
        PrePageBtn.onClick.AddListener(OnPreBtnClick);
        NextPageBtn.onClick.AddListener(OnNextBtnClick);
        DeleteBtn.onClick.AddListener(OnDeleteBtnClick);
        BackBtn.onClick.AddListener(OnBackBtnClick);
        CloseBtn.onClick.AddListener(OnCloseBtnClick);
        
        // Hides the panel on load. OnEnable reloads the list each time the panel is shown again.
        gameObject.SetActive(false);
    }

    private void OnDestroy()
    {
        PrePageBtn.onClick.RemoveListener(OnPreBtnClick);
        NextPageBtn.onClick.RemoveListener(OnNextBtnClick);
        DeleteBtn.onClick.RemoveListener(OnDeleteBtnClick);
        BackBtn.onClick.RemoveListener(OnBackBtnClick);
        CloseBtn.onClick.RemoveListener(OnCloseBtnClick);
    }

    private void OnCloseBtnClick()
    {
        ShowAllAppsPanel(false);
        // Finds the main menu by searching the scene and restores it if one exists.
        UIMainManager uiMainManager = FindObjectOfType<UIMainManager>();
        if (uiMainManager)
        {
            uiMainManager.ShowMainMenuCanvas();
        }
    }

    /// <summary>
    /// 删除成功后，更新数据集和当前展示面板
    /// </summary>
    /// <param name="packName"></param>
    public void UpdateAppInfosAfterDelete(string packName)
    {
        WelvaVan.AppInfo curAppInfo = AppInfos.Find(t => t.baseInfo.packName == packName);
        Debug.LogError("ZhangSan UpdateAppInfosAfterDelete " + curAppInfo?.baseInfo.packName);
        if (curAppInfo != null) AppInfos.Remove(curAppInfo);
        // Clamps the page so it still exists. With 24 apps left while on page 2, (24 - 1) / 12 =
        // 1, so the view moves to page 1. Math.Max keeps an empty list at page 0, and the
        // assignment redraws even when the page is unchanged.
        PageIndex = Math.Min(PageIndex, Math.Max(0, (AppInfos.Count - 1) / PageDataMaxNum));
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    private void OnEnable()
    {
        ShowAllAppsPanel(true);
    }
    
    public void ShowAllAppsPanel(bool isShow)
    {   
        if (isShow)
        {
            // The list is reloaded on every opening, so apps installed or removed while the panel
            // was hidden appear.
            AppInfos = ZENNETO.StanderMobile.Utilites.Singleton<AndroidInterface>.Instance.GetAllAppInfos();
            Debug.LogError("ZhangSan  AllAppsPanel 获取所有的应用 AppInfos.Count==="+AppInfos.Count);
            AppState = AppState.Normal;
            PageIndex = 0;
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

}
