/*
 * Shows a paged strip of sub-channel entries. InitSubChannel stores the data list, empties every
 * item slot and computes the page count; ShowChannelNavi then fills the fixed pool of item slots
 * with one page's slice of the data and shows or hides the prev and next buttons for that page.
 * Clicking a slot calls back into OnChannelSelectHandler, which records the selection, highlights
 * the matching slot, can make this bar the current template page through ChannelMasterManager, and
 * raises OnSelectHandler. JumpSubChannel finds an entry by category id and redraws its page with
 * that entry's slot selected.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using WelvaVan;
using System;
public class SubChannelNaviListBar : MonoBehaviour
{

    [SerializeField]
    private Button prevBtn;
    [SerializeField]
    private Button nextBtn;

    public HotAlbumManager album;

    /// <summary>
    /// Full list of sub-channel entries. InitSubChannel replaces it as a whole, and each page is a
    /// slice of this list.
    /// </summary>
    public List<VRContentListSubNodesItemRespVo> mChannelItemListData = new List<VRContentListSubNodesItemRespVo>();
    /// <summary>
    /// Fixed pool of item slots set in the inspector. Its Count is the page size in all the page
    /// arithmetic, and it must be filled before Awake so that each slot's select event gets wired.
    /// </summary>
    public List<SubChannelNaviListItem> mChannelItemListUI = new List<SubChannelNaviListItem>();

    /// <summary>
    /// 所指向二级菜单的UI组件所在模板
    /// </summary>
    private int templateIndex;
    // 是否初始化子栏目
    public bool isInitItem = false;
    /// <summary>
    /// 当前栏目的菜单
    /// </summary>
    
    private VRContentListSubNodesItemRespVo _currentChannelData;
    public VRContentListSubNodesItemRespVo CurrentChannelData
    {
        get => _currentChannelData;
    }

    /// <summary>
    /// Scans the whole list by categoryId and keeps the last match, so with duplicate ids the later
    /// index wins. Returns -1 when nothing matches.
    /// </summary>
    public int CurrentIndex
    {
        get
        {
            int idxRes = -1;
            for (int i = 0; i < mChannelItemListData.Count; i++)
            {
                if (mChannelItemListData[i].categoryId == _currentChannelData.categoryId)
                {
                    idxRes = i;
                }
            }
            return idxRes;
        }
    }
    #region 级联菜单事件处理
    /// <summary>
    /// 属性：点击事件处理
    /// </summary>
    public event Action<int,VRContentListSubNodesItemRespVo, string> OnSelectHandler;
    #endregion
    /// <summary>
    /// 1-based page now shown. The paging handlers keep it within 1..maxNaviPageCount.
    /// </summary>
    private int curNavPageIndex = 1;
    private int maxNaviPageCount = 1;

    // 每个栏目的热门专辑 第二页
    public int currentPageIndex = 1;
    private void Awake()
    {
        prevBtn.onClick.AddListener(OnPagePrevHandler);
        nextBtn.onClick.AddListener(OnPageNextHandler);
        foreach (SubChannelNaviListItem item in mChannelItemListUI)
        {
            item.OnSelectHandler += OnChannelSelectHandler;
        }
    }

    /// <summary>
    /// 选择下级菜单，选某个一级栏目
    /// 由对应二级栏目菜单的数据接口完成回调
    /// </summary>
    /// <param name="obj"></param>
    private void OnChannelSelectHandler(VRContentListSubNodesItemRespVo obj)
    {
        // Selecting a channel restarts its album paging at page 1.
        _currentChannelData = obj;
        currentPageIndex = 1;
        Debug.Log($"Alex---> OnChannelSelectHandler currentindex = {CurrentIndex}");
        // Highlighting goes by categoryId rather than by slot, so only the slot showing the chosen
        // entry lights up. Emptied slots with null Data are switched off.
        foreach (SubChannelNaviListItem item in mChannelItemListUI)
        {
            if (item.Data != null && item.Data.categoryId == obj.categoryId)
            {
                item.SelectEffect = true;
            }
            else
            {
                item.SelectEffect = false;
            }
        }

        // Only when isInitItem is set does a selection make this bar the current content template
        // page.
        if(isInitItem)
        {
            // 激活Manager管理中的内容模板
            ChannelMasterManager.Instance.SetCurrentContentTemplatePage(this);
        }

        // 在级联选择菜单被按下回调调用级联选择事件：去获取下级菜单数据
        if (OnSelectHandler != null)
        {
            // Sent with the template index given to InitSubChannel and the parent's name, so
            // listeners can tell which bar raised it.
            OnSelectHandler(templateIndex, obj, transform.parent.name);
        }
    }

    private void OnPageNextHandler()
    {
        // Clamps at the last page. For example, on page 3 of 3 the index stays 3 and nothing is
        // redrawn.
        int index = curNavPageIndex + 1 > maxNaviPageCount ? maxNaviPageCount : curNavPageIndex + 1;
        if (curNavPageIndex != index)
        {
            curNavPageIndex = index;
            ShowChannelNavi(curNavPageIndex);
        }
    }

    private void OnPagePrevHandler()
    {
        // Clamps at page 1, so pressing prev on page 1 does nothing.
        int index = curNavPageIndex - 1 <= 1 ? 1 : curNavPageIndex - 1;
        if (curNavPageIndex != index)
        {
            curNavPageIndex = index;
            ShowChannelNavi(curNavPageIndex);
        }
    }

    /// <summary>
    /// 初始化二级栏目
    /// </summary>
    /// <param name="data"></param>
    public void InitSubChannel(int index ,List<VRContentListSubNodesItemRespVo> data)
    {
        Debug.Log("Alex--->InitSubChannel " + (data.Count > 0 ? data[0].categoryName : ""));
        // An empty list leaves no current channel until a selection is made.
        _currentChannelData = data.Count > 0 ? data[0] : null;
        templateIndex = index;
        mChannelItemListData = data;
        // 清空UI
        foreach (SubChannelNaviListItem item in mChannelItemListUI)
        {
            item.Empty();
        }
        // 构成数据
        maxNaviPageCount = Mathf.CeilToInt((float)mChannelItemListData.Count / mChannelItemListUI.Count);
        // With no data nothing is drawn, and every slot stays emptied by the loop above.
        if (mChannelItemListData.Count > 0)
        {
            ShowChannelNavi(1);
        }
        curNavPageIndex = 1;
    }

    /// <summary>
    /// 按照页码来进行显示
    /// </summary>
    /// <param name="pageIndex"></param>
    public void ShowChannelNavi(int pageIndex = 1)
    {
        Debug.Log("Alex---> ShowChannelNavi");
        foreach (SubChannelNaviListItem item in mChannelItemListUI)
        {
            item.Empty();
        }

        // Inclusive slice bounds for the page. With 4 slots and 10 entries, page 3 gives start 8
        // and end 11; the next line clamps end to 9, so only two slots are filled.
        int start = (pageIndex - 1) * mChannelItemListUI.Count;
        int end = pageIndex * mChannelItemListUI.Count - 1;
        end = end >= mChannelItemListData.Count - 1 ? mChannelItemListData.Count - 1 : end;
        // Prev is hidden on the first page and next on the last page.
        prevBtn.gameObject.SetActive(pageIndex == 1 ? false : true);
        nextBtn.gameObject.SetActive(pageIndex == maxNaviPageCount ? false : true);
        // All slots are hidden first; the loop below shows only the ones that receive data.
        foreach (SubChannelNaviListItem item in mChannelItemListUI)
        {
            item.gameObject.SetActive(false);
        }

        int uiIndex = 0;
        for (int dataIndex = start; dataIndex <= end; dataIndex++)
        {
            mChannelItemListUI[uiIndex].SetData(mChannelItemListData[dataIndex]);
            mChannelItemListUI[uiIndex].gameObject.SetActive(true);
            uiIndex++;
        }
        if (mChannelItemListData.Count > 0)
        {
            // The first visible slot is marked selected, whatever page is shown.
            mChannelItemListUI[0].Selected = true;
        }
        // 加载当前栏目的热门专辑
        if (mChannelItemListData.Count > 1 && album)
        {
            album.InitData(mChannelItemListData[1]);
        }
    }

    /// <summary>
    /// 按照页码来进行显示 和索引重构造
    /// </summary>
    /// <param name="pageIndex"></param>
    public void ShowChannelNavi(int uiIndex, int pageIndex = 1)
    {     
        Debug.Log("Alex---> ShowChannelNavi 跳转指定栏目" + uiIndex);
        // A data index is reduced to its position within a page. For example, with 4 slots, entry
        // 6 becomes slot 2.
        if(uiIndex >= mChannelItemListUI.Count)
            uiIndex %= mChannelItemListUI.Count;

        foreach (SubChannelNaviListItem item in mChannelItemListUI)
        {
            item.Empty();
        }

        int start = (pageIndex - 1) * mChannelItemListUI.Count;
        int end = pageIndex * mChannelItemListUI.Count - 1;
        end = end >= mChannelItemListData.Count - 1 ? mChannelItemListData.Count - 1 : end;
        prevBtn.gameObject.SetActive(pageIndex == 1 ? false : true);
        nextBtn.gameObject.SetActive(pageIndex == maxNaviPageCount ? false : true);
        foreach (SubChannelNaviListItem item in mChannelItemListUI)
        {
            item.gameObject.SetActive(false);
        }

        int count = 0;
        for (int dataIndex = start; dataIndex <= end; dataIndex++)
        {
            mChannelItemListUI[count].SetData(mChannelItemListData[dataIndex]);
            mChannelItemListUI[count].gameObject.SetActive(true);
            count++;
        }
        if (mChannelItemListData.Count > 0)
        {
            // Unlike the one-argument overload, this marks the slot given by uiIndex as selected.
            mChannelItemListUI[uiIndex].Selected = true;
        }
        Debug.Log("ZK ——————————>  热门专辑数据 B: " + Newtonsoft.Json.JsonConvert.SerializeObject(mChannelItemListData));
        // 加载当前栏目的热门专辑
        if (mChannelItemListData.Count > 1 && album)
        {
            album.InitData(mChannelItemListData[1]);
        }
    }

    /// <summary>
    /// 隐藏 显示
    /// </summary>
    /// <param name="status"></param>
    public void SetSubChannelPanelStatus(bool status)
    {
        if (status)
        {
            // Visibility is set on the first child, so this component keeps running while the
            // panel is hidden.
            transform.GetChild(0).gameObject.SetActive(true);
        }
        else
        {
            transform.GetChild(0).gameObject.SetActive(false);
        }
    }

    public void JumpSubChannel(string tvCategoryId)
    {
        Debug.Log("Alex---> JumpSubChannel");
        for (int i = 0; i < mChannelItemListData.Count; i++)
        {
            if (tvCategoryId == mChannelItemListData[i].categoryId)
            {
                // 1-based page that holds entry i: with 4 slots, i = 6 gives ceil(7/4) = 2. The
                // loop does not stop at a match, so every matching id triggers a redraw and the
                // last one stays shown.
                curNavPageIndex = Mathf.CeilToInt((float)(i + 1) / mChannelItemListUI.Count);
                ShowChannelNavi(i,curNavPageIndex);
            }
        }
    }
}
