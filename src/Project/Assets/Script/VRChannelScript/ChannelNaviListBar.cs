/*
 * Builds the channel navigation bar: one item per channel, shown five per one-based page, with
 * previous/next buttons that wrap around. Clicking an item reaches OnListChannelSelectHandler,
 * which highlights it; an item's Selected setter reaches OnChannelSelectHandler, which passes the
 * choice on to listeners. Page turns and jumps go through OnChangePageBtnClicked to show one page
 * and select a channel on it, and they tell ChannelMasterManager which template index to switch
 * to. Click throttling is shared with the items through Global's prvOnClickTime, intervalTime,
 * isOnPage and prvChanel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using ZENNETO.StanderMobile.Utilites;
using UnityEngine.UI;
using WelvaVan;

public class ChannelNaviListBar : Singleton<ChannelNaviListBar>
{
    [SerializeField]
    private Button prevBtn;
    [SerializeField]
    private Button nextBtn;
    [SerializeField]
    private Transform channelNaviItemContent;

    public List<VRChannelListItemRespVo> mChannelItemListData;
    [SerializeField]
    public List<ChannelNaviListItem> mChannelItemListUI;
    public event Action<int, VRChannelListItemRespVo> OnSelectHandler;
    private VRChannelListItemRespVo _currentChannelData;
    public VRChannelListItemRespVo CurrentChannelData { get { return _currentChannelData; } set { _currentChannelData = value; } }
    /// <summary>
    /// Linear search by id, returning -1 when absent; it reads CurrentChannelData.id, so a current
    /// channel must be set first.
    /// </summary>
    public int CurrentIndex
    {
        get
        {
            int index = -1;
            for (int i = 0; i < this.mChannelItemListData.Count; i++)
            {
                if (this.mChannelItemListData[i].id == CurrentChannelData.id)
                {
                    index = i;
                    break;
                }
            }
            return index;
        }
    }
    public event Action<int, int> OnSubChannelStatusHandler;
    int curNavPageIndex = 1;
    int maxNaviPageCount = 1;
    bool canClickedChannelBtn = true;
    // Start is called before the first frame update
    void Start()
    {
        prevBtn = transform.Find("prevBtn").GetComponent<Button>();
        nextBtn = transform.Find("nextBtn").GetComponent<Button>();
        prevBtn.onClick.AddListener(OnPagePrevHandler);
        nextBtn.onClick.AddListener(OnPageNextHandler);
    }
    /// <summary>
    /// A repeat within intervalTime is ignored unless isOnPage is set. Page turns stamp
    /// prvOnClickTime just before reaching here, so without that flag their selection would be
    /// dropped. Clearing the flag limits the bypass to one selection.
    /// </summary>
    private void OnListChannelSelectHandler(VRChannelListItemRespVo obj)
    {
      
        
            if (Time.time - Global.Instance.prvOnClickTime < Global.Instance.intervalTime && !Global.Instance.isOnPage)
            {
                return;
            }
            Debug.LogError("LM ——————> 频道: " + obj.name + "  time:"+ (Time.time - Global.Instance.prvOnClickTime));
            Global.Instance.prvOnClickTime = Time.time;
            Global.Instance.isOnPage = false;

            // Exactly the item whose data id matches is highlighted; all others, including emptied
            // ones, are reset.
            foreach (var item in mChannelItemListUI)
            {
                if (item.Data != null && item.Data.id == obj.id)
                {
                    item.SelectEffect = true;
                }
                else
                {
                    item.SelectEffect = false;
                }
            }
            CurrentChannelData = obj;
        
    }
    /// <summary>
    /// Unlike a click, this skips highlighting and throttling and passes CurrentIndex and the
    /// current page to listeners.
    /// </summary>
    private void OnChannelSelectHandler(VRChannelListItemRespVo obj)
    {
        
        CurrentChannelData = obj;
        if (OnSelectHandler != null)
            OnSelectHandler(CurrentIndex, obj);


        if (OnSubChannelStatusHandler != null)
            OnSubChannelStatusHandler(curNavPageIndex, CurrentIndex);
    }
    private void OnPageNextHandler()
    {

        float elapsedTime = Time.time - Global.Instance.prvOnClickTime;
        Debug.LogError("LM ——————> 点击 下一页 频道 间隔:" + elapsedTime);
        // A second page click within intervalTime only shows a three-second message box.
        if (elapsedTime < Global.Instance.intervalTime)
        {
            MessageBox.Instance.ShowNoBtnBox("数据获取中，请稍后！", Color.white, 3);
            return;
        }
        Global.Instance.prvOnClickTime = Time.time;
        Global.Instance.isOnPage = true;
        Debug.Log("Kai---> maxNaviPageCount = " + maxNaviPageCount + " currentPageIndex = " + curNavPageIndex);

        // Wraps from the last page to page 1; with a single page the index does not change and
        // nothing happens.
        var nextPageIndex = curNavPageIndex + 1 > maxNaviPageCount ? 1 : curNavPageIndex + 1;
        if (curNavPageIndex != nextPageIndex)
        {
                if(nextPageIndex == 1)
                {
                    ChannelMasterManager.Instance.SwitchAndChangeTemplate(0, "", "NextPage");
                }
                else
                {
                    // curNavPageIndex still holds the old page, so old page × 5 is the first
                    // channel of the new one: going from page 2 to page 3 loads template 10.
                    int toTempleteIndex = curNavPageIndex * 5;
                    ChannelMasterManager.Instance.SwitchAndChangeTemplate(toTempleteIndex, "", "NextPage");
                }
                
            
            curNavPageIndex = nextPageIndex;
           
            OnChangePageBtnClicked(curNavPageIndex);
        }
    }
    private void OnPagePrevHandler()
    {
        float elapsedTime = Time.time - Global.Instance.prvOnClickTime;
        Debug.LogError("LM ——————> 点击 上一页 频道 间隔:" + elapsedTime);
        if (elapsedTime < Global.Instance.intervalTime)
        {
            MessageBox.Instance.ShowNoBtnBox("数据获取中，请稍后！", Color.white, 3);
            return;
        }
        Global.Instance.prvOnClickTime = Time.time;
        Global.Instance.isOnPage = true;
        Debug.Log("Kai---> maxNaviPageCount = " + maxNaviPageCount + " currentPageIndex = " + curNavPageIndex);

        var prvPageIndex = curNavPageIndex - 1 < 1 ? maxNaviPageCount : curNavPageIndex - 1;
        if (curNavPageIndex != prvPageIndex)
        {
            curNavPageIndex = prvPageIndex;
            // Here the bar changes before the template switch, and isPrev makes the page's last
            // channel the selected one.
            OnChangePageBtnClicked(curNavPageIndex, true);
            int toTempleteIndex = 0;
            if (curNavPageIndex == maxNaviPageCount)
            {
                // The last page may be partial, so it targets the final channel, e.g. 11 of 12. A
                // full page targets page × 5 − 1, e.g. 9 for page 2.
                toTempleteIndex = Global.Instance.totalChannelItems - 1;
            }
            else
            {
                toTempleteIndex = curNavPageIndex * 5 - 1;
            }

            ChannelMasterManager.Instance.SwitchAndChangeTemplate(toTempleteIndex, "", "PrePage");
        }
    }
    /// <summary>
    /// Unsubscribes and destroys every item, then empties both lists. After InitChannelListData the
    /// data list is the caller's own list, kept by reference, so that list is emptied too.
    /// </summary>
    public void DestructionChannelListData()
    {
        for (int i = 0; i < mChannelItemListUI.Count; i++)
        {
            mChannelItemListUI[i].OnSelectHandler -= OnChannelSelectHandler;
            mChannelItemListUI[i].OnListChannelSelectHandler -= OnListChannelSelectHandler;
            GameObject.Destroy(mChannelItemListUI[i].gameObject);
        }
        mChannelItemListData.Clear();
        mChannelItemListUI.Clear();
    }
    public void InitChannelListData(List<VRChannelListItemRespVo> data)
    {
        this.mChannelItemListData = new List<VRChannelListItemRespVo>();
        this.mChannelItemListUI = new List<ChannelNaviListItem>();
        this.mChannelItemListData = data;
        for (int i = 0; i < mChannelItemListData.Count; i++)
        {
            GameObject naviItemGo = Instantiate(Resources.Load("Template/ChannelNaviItem")) as GameObject;
            naviItemGo.transform.parent = channelNaviItemContent;
            naviItemGo.transform.localScale = Vector3.one;
            naviItemGo.transform.localRotation = Quaternion.identity;
            naviItemGo.transform.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
            // ChannelNaviListItem parses this suffix back into its channel index on click, and the
            // item named _0 highlights itself in SetData.
            naviItemGo.name = "ChannelNaviItem_" + i;
            var naviItem = naviItemGo.transform.GetComponent<ChannelNaviListItem>();
            if (naviItem != null)
            {
                naviItem.OnSelectHandler += OnChannelSelectHandler;
                naviItem.OnListChannelSelectHandler += OnListChannelSelectHandler;

                if (i == 0)
                    naviItem.SelectEffect = true;
                else
                    naviItem.SelectEffect = false;
                mChannelItemListUI.Add(naviItem);
            }
            // Both are reassigned on every pass; after the loop they match the item count, with
            // the template array new and empty.
            Global.Instance.totalChannelItems = mChannelItemListUI.Count;

            ChannelMasterManager.Instance.mTempleteList = new GameObject[mChannelItemListUI.Count];

        }
        // Rounded up: 12 channels give 3 pages, and no channels give 0.
        maxNaviPageCount = Mathf.CeilToInt(mChannelItemListData.Count / 5F);
        Debug.Log("Kai---> maxNaviPageCount = " + maxNaviPageCount);

        ShowChannelNavi(1);
    }
    public void UpdateChannelNavi(int index = 0, int currentPage = 0)
    {
        Debug.Log("Kai---> UpdateChannelNavi " + index);
        // Goes through the click throttle, so it can be ignored shortly after another click.
        OnListChannelSelectHandler(mChannelItemListData[index]);

    }
    /// <summary>
    /// Page p covers channels from (p−1)×5 up to but not including p×5, capped at the channel
    /// count: with 12 channels, page 3 holds 10 and 11. The channel loaded is channelIndex if
    /// given, else the page's last channel for isPrev, else its first. Then only that page's items
    /// stay active, and the content moves to x = −1153 × p.
    /// </summary>
    public void OnChangePageBtnClicked(int currentPage, bool isPrev = false, int channelIndex = -1)
    {

        int minIndex = 0;
        int maxIndex = 5;
        minIndex = (currentPage - 1) * 5;
        maxIndex = currentPage * 5;
        if (maxIndex > mChannelItemListData.Count)
        {
            maxIndex = mChannelItemListData.Count;
        }
        if (channelIndex >= 0)
        {
            LoadChannelSelectHandler(channelIndex);
        }
        else if (isPrev)
        {
            LoadChannelSelectHandler(maxIndex - 1);
        }
        else
        {
            LoadChannelSelectHandler(minIndex);
        }

        Debug.LogError("Bo---> OnChangePageBtnClicked currentPage = " + currentPage + " minIndex = " + minIndex + " maxIndex = " + maxIndex);
        for (int i = 0; i < mChannelItemListUI.Count; i++)
        {

            if (i >= minIndex && i < maxIndex)
            {
                mChannelItemListUI[i].gameObject.SetActive(true);
            }
            else
            {
                mChannelItemListUI[i].gameObject.SetActive(false);
            }
        }
        channelNaviItemContent.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-1153 * currentPage, 0, 0);
    }
    /// <summary>
    /// Refuses the load, with a message box and prvChanel unchanged, when three things hold: the
    /// template is not loaded, the index is within one of the previous channel, and at most five
    /// seconds have passed since prvOnClickTime. Next/previous page turns set that time just
    /// before, so for them the time test passes.
    /// </summary>
    void LoadChannelSelectHandler(int index)
    {
        Debug.LogError("LM ——————> 翻页 频道 索引：" + index);
        var isLoaded = ChannelMasterManager.Instance.Templete(index);
        float elapsedTime = Time.time - Global.Instance.prvOnClickTime;
        if (!isLoaded && Math.Abs(index - Global.Instance.prvChanel) < 2 && elapsedTime <= 5)
        {
            MessageBox.Instance.ShowNoBtnBox("频道加载中，请稍后！", Color.white, 3);
            return;
        }
        Global.Instance.prvChanel = index;
        OnListChannelSelectHandler(mChannelItemListData[index]);
    }
    /// <summary>
    /// Empties every item, then gives each its channel and shows the first five. Setting Selected
    /// on every item raises OnSelectHandler once per item, so CurrentChannelData ends as the last
    /// channel. It expects one item per data entry.
    /// </summary>
    public void ShowChannelNavi(int pageIndex = 1)
    {
        foreach (var item in mChannelItemListUI)
        {
            item.Empty();
        }
        for (int i = 0; i < mChannelItemListData.Count; i++)
        {
            mChannelItemListUI[i].SetData(mChannelItemListData[i]);
            if (i <= 4)
            {
                mChannelItemListUI[i].gameObject.SetActive(true);
            }
            else
            {
                mChannelItemListUI[i].gameObject.SetActive(false);
            }
        }

        for (int i = 0; i < mChannelItemListUI.Count; i++)
        {
            mChannelItemListUI[i].Selected = true;
        }
    }
    /// <summary>
    /// Changes page only when pageIndex differs, passing channelIndex so that channel is the one
    /// loaded. It then selects the channel and switches the template with the category.
    /// </summary>
    public void ShowChannelNavi(int channelIndex, string tvCategoryId, int pageIndex = 1)
    {
        Debug.LogError("LM ---> 刷新指定频道  channelIndex = " + channelIndex + "  pageIndex = " + pageIndex);
        if (pageIndex < curNavPageIndex)
        {
            OnChangePageBtnClicked(pageIndex, true, channelIndex);
        }
        else if (pageIndex > curNavPageIndex)
        {
            OnChangePageBtnClicked(pageIndex, false, channelIndex);
        }

        curNavPageIndex = pageIndex;
        canClickedChannelBtn = true;

        OnListChannelSelectHandler(mChannelItemListData[channelIndex]);
        ChannelMasterManager.Instance.SwitchAndChangeTemplate(channelIndex, tvCategoryId, "");
    }

    public void JumpChannel(string vipChannelId, string tvCategoryId)
    {
        for (var i = 0; i < mChannelItemListData.Count; i++)
        {
            if (vipChannelId == mChannelItemListData[i].id)
            {
                int index = i;
                Debug.LogError("LM ——————> 跳转频道: " + mChannelItemListData[i].name + "  频道index: " + index);
               
                // One-based page of the match: index 7 gives ceil(8/5) = 2, clamped to
                // 1..maxNaviPageCount.
                var curPageCount = Mathf.CeilToInt((index + 1) / 5f);
                curPageCount = (curPageCount > maxNaviPageCount ? maxNaviPageCount : curPageCount);
                curPageCount = curPageCount < 1 ? 1 : curPageCount;
                // No break follows, so each entry with this id triggers its own jump.
                ShowChannelNavi(index, tvCategoryId, pageIndex: curPageCount);
            }
        }
    }
}
