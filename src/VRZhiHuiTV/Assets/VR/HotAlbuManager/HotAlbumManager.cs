/*
 * Shows a category's video list in a fixed set of thumbnail slots, three entries per page, with
 * previous and next buttons. A node arrives through SetData, either directly or through the static
 * OnSelectHandler broadcast, which is filtered by the stored category id. SetData fills the slots
 * from the start, works out the page count and goes back to page one. The page buttons move
 * curPageIndex, and OnRefreshData then redraws the slots from the vods already stored, with no new
 * request. FreshData replaces the list from a refresh response, and RefreshPic asks every slot to
 * reload its picture after a delay.
 */
using System;
using System.Collections.Generic;
using ZENNETO.StanderMobile.Utilites;
using UnityEngine;
using UnityEngine.UI;
using WelvaVan;

public class HotAlbumManager : MonoBehaviour {
    /// <summary>
    /// Page number counted from 1; page n shows the vods at indices (n-1)*3 through (n-1)*3+2.
    /// </summary>
    private int curPageIndex = 1;
    private int perPageCount = 3;  // 每页展示条数
    /// <summary>
    /// Static broadcast shared by every instance; each instance acts only on the nodes whose
    /// categoryId matches its own data.
    /// </summary>
    public static Action<List<VRContentListSubNodesItemRespVo>> OnSelectHandler;
    [SerializeField]
    private VRContentListSubNodesItemRespVo data;
    public List<VRContentListVodItemRespVo> mVodDataList;
    public List<VideoThumbItem> mVodUIList;
    private VRRefreshVodListRespVo refreshData;

    public Button pagePrevBtn;
    public Button pageNextBtn;
    private int maxPageCount;

    void Awake() {
        OnSelectHandler += SelectHandler;

        perPageCount = mVodUIList.Count;

        pagePrevBtn.onClick.AddListener(OnPagePrevHandler);
        pageNextBtn.onClick.AddListener(OnPageNextHandler);

        Singleton<ChannelMasterManager>.Instance.RefreshPicEvent += RefreshPic;
    }

    public void Disable_SecondItem() {
        // Finds a sibling named ScecondHierarchy and deactivates the object of each active
        // BoxCollider under it, including that object itself if it carries one.
        BoxCollider[] parentsDescription = transform.parent.Find("ScecondHierarchy").gameObject.GetComponentsInChildren<BoxCollider>();
        foreach (BoxCollider _parentItem in parentsDescription) {
            Debug.Log("Ben----" + _parentItem.gameObject.name);
            _parentItem.gameObject.SetActive(false);
        }
    }

    private void OnDestroy() {
        mVodUIList.Clear();
        // Without this, the static delegate would keep this destroyed instance reachable and call
        // into it on the next broadcast.
        OnSelectHandler -= SelectHandler;

        pagePrevBtn.onClick.RemoveAllListeners();
        pageNextBtn.onClick.RemoveAllListeners();

        Singleton<ChannelMasterManager>.Instance.RefreshPicEvent -= RefreshPic;
    }

    /// <summary>
    /// 初始化专属子目录方法
    /// </summary>
    /// <param name="data"></param>
    public void InitData(VRContentListSubNodesItemRespVo data) {
        // An inactive object ignores the node, so data keeps its previous value and the slots are
        // not touched.
        if (!gameObject.activeSelf) {
            return;
        }

        this.data = data;
        foreach (VideoThumbItem _itemcontrol in mVodUIList) {
            _itemcontrol.Enable_PlayAndCollect(true);
        }
    }

    /// <summary>
    ///  接收数据
    /// </summary>
    public void SelectHandler(List<VRContentListSubNodesItemRespVo> m_NodesDataList) {
        // With no category stored yet nothing can match, so the broadcast is ignored.
        if (string.IsNullOrEmpty(data.categoryId)) { return; }

        foreach (VRContentListSubNodesItemRespVo item in m_NodesDataList) {
            // Every match calls SetData, so if the list holds duplicates of this category the last
            // one wins.
            if (item.categoryId == data.categoryId) {
                SetData(item);
            }
        }
    }

    public virtual void SetData(VRContentListSubNodesItemRespVo node) {
        this.data = node;
        mVodDataList = node.vods;
        //赋值数据和数据重置
        for (int i = 0; i < mVodUIList.Count; i++) {
            if (i < mVodDataList.Count) {
                mVodUIList[i].gameObject.SetActive(true);
                mVodUIList[i].InitData(mVodDataList[i], node.isShowCntName);
            } else {
                mVodUIList[i].Clear();
            }
        }

        // Example: 7 vods gives ceil(7/3) = 3 pages; an empty list gives 0, which SetPage treats
        // like a single page, hiding both buttons.
        maxPageCount = (Mathf.CeilToInt((float)mVodDataList.Count / 3));
        curPageIndex = 1;
        SetPage();
    }

    public void OnRefreshData(VRContentListSubNodesItemRespVo node) {

        mVodDataList = node.vods;
        Debug.Log("Dana ——————> 更新 热门专辑 OnRefreshData");

        //赋值数据和数据重置
        for (int i = 0; i < mVodUIList.Count; i++) {
            mVodUIList[i].gameObject.SetActive(true);
            // Example: on page 3 with 7 vods, slot 0 shows index 6, and slots 1 and 2 map to 7 and
            // 8, which are out of range and get cleared.
            int index = (curPageIndex - 1) * 3 + i;
            Debug.Log("Dana ——————> 更新 热门专辑 index：" + index + "  this.mVodDataList.Count" + mVodDataList.Count);
            if (index < mVodDataList.Count) {
                mVodUIList[i].InitData(mVodDataList[index], node.isShowCntName);
            } else {
                mVodUIList[i].Clear();
            }
        }
    }


    public void RefreshPic() {
        // Invoke finds the method by its name string, so that string must match DelayRefreshPic;
        // the slots reload 1.5 seconds later.
        Invoke("DelayRefreshPic", 1.5f);
    }

    void DelayRefreshPic() {
        for (int i = 0; i < mVodUIList.Count; i++) {
            mVodUIList[i].RefreshPic();
        }
    }

    // 前一页
    private void OnPagePrevHandler() {
        // Clamps at page 1; when the page is already 1 the index does not change and nothing is
        // redrawn.
        int tempPageIndex = curPageIndex - 1 <= 1 ? 1 : curPageIndex - 1;
        if (tempPageIndex != curPageIndex) {
            curPageIndex = tempPageIndex;
            Debug.Log("Dana ————————> 上一页" + curPageIndex);
            SetPage();
            GetPageChangeContentList();
            return;
        }
    }

    // 下一页
    private void OnPageNextHandler() {
        // Clamps at maxPageCount; example: from page 2 of 3 this moves to 3, and a further click
        // leaves it at 3 and does nothing.
        int tempPageIndex = curPageIndex + 1 >= maxPageCount ? maxPageCount : curPageIndex + 1;
        if (tempPageIndex != curPageIndex) {
            curPageIndex = tempPageIndex;
            Debug.LogError("Dana ————————> 下一页" + curPageIndex);
            SetPage();
            GetPageChangeContentList();
            return;
        }
    }

    // 设置分页按钮的显示和隐藏
    private void SetPage() {
        // Both buttons show only when there is more than one page; the checks below then hide
        // whichever end the current page sits on.
        if (maxPageCount <= 1) {
            pagePrevBtn.gameObject.SetActive(false);
            pageNextBtn.gameObject.SetActive(false);
        } else {
            pagePrevBtn.gameObject.SetActive(true);
            pageNextBtn.gameObject.SetActive(true);
        }
        if (curPageIndex == 1) {
            pagePrevBtn.gameObject.SetActive(false);
        }
        if (curPageIndex == maxPageCount) {
            pageNextBtn.gameObject.SetActive(false);
        }
    }

    // 切换完一页内容之后的要显示的，不用再调用接口了，模板初始化的时候获取好了
    public void GetPageChangeContentList() {
        // Redraws the current page from the vods already held in data.
        OnRefreshData(data);
    }

    private void OnRefreshPageContentDataHandler(bool success, string error, System.Object data, SydeviaSDK.Network.HttpHelperRequest request, SydeviaSDK.Network.HttpHelperResponse response) {
        // A failed request is ignored, so the slots keep what they showed.
        if (success) {
            Debug.Log("刷新内容页面数据成功===" + response.text);
            this.refreshData = data as VRRefreshVodListRespVo;
            FreshTemplate(refreshData);
        }
    }

    public void FreshTemplate(VRRefreshVodListRespVo data) {
        Debug.Log("刷新模板数据  FreshTemplate ");
        this.refreshData = data;
        FreshData(refreshData);
    }

    public virtual void FreshData(VRRefreshVodListRespVo nodes) {
        Debug.Log("刷新数据显示  " + "模板:" + this.name + "数据数量:" + nodes.vods.Count);
        mVodDataList = nodes.vods;
        // Fills from index 0 and leaves curPageIndex and maxPageCount unchanged.
        for (int i = 0; i < mVodUIList.Count; i++) {
            if (i < mVodDataList.Count) {
                mVodUIList[i].gameObject.SetActive(true);
                mVodUIList[i].InitData(mVodDataList[i], nodes.isShowCntName);
            }
            else {
                mVodUIList[i].Clear();
            }
        }
    }
}
