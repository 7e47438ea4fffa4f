/*
 * Fetches hot search words through APIHelper and shows them five per page. Show hides the paging
 * buttons and requests the data; the callback clears the old items, replaces the word list, sends
 * the first word to OnVodHotSearchInitCallBack, then sets PageIndex to 0. Each PageIndex
 * assignment rebuilds the items for that page and then updates the buttons. PageNum is computed
 * while the page is rebuilt (0 for an empty list) and is read by SetPageBtnsState and
 * OnNextBtnClick.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using WelvaVan;
using ZENNETO.StanderMobile.Utilites;

public delegate void OnVodHotSearchItemCallBack(string hotWord);
public delegate void OnVodHotSearchInitCallBack(string firstHotWord);

/// <summary>
/// 获取热搜数据
/// 逻辑：通过搜索关键字词接口获取。
/// </summary>
public class VideoHotSearchItemPanel : MonoBehaviour
{
    public OnVodHotSearchItemCallBack OnVodHotSearchItemCallBack;
    public OnVodHotSearchInitCallBack OnVodHotSearchInitCallBack;

    List<VideoHotSearchItem> CurVodHotSearchItemList = new List<VideoHotSearchItem>();
    List<string> HotSearchItemInfoList = new List<string>();

    public GameObject VodHotSearchItemPrefab;
    public Transform VodHotSearchItemParent;

    public Button NextBtn;
    public Button PreBtn;
    private int PageMaxDataNum = 5; //每页最大显示数据个数;



    private int PageNum;

    private int pageIndex;
    public int PageIndex
    {
        get
        {
            return pageIndex;
        }
        set
        {
            pageIndex = value;
            // Order matters: UpdateVodHotSearchUI sets PageNum before SetPageBtnsState reads it.
            UpdateVodHotSearchUI();
            SetPageBtnsState(value);
        }
    }

    /// <summary>
    /// E.g. with 5 words PageNum is 1 and both buttons are hidden; with 11 words page 0 shows only
    /// Next and page 2 shows only Previous.
    /// </summary>
    void SetPageBtnsState(int pageIndex)
    {
        if (PageNum <= 1)
        {
            NextBtn.gameObject.SetActive(false);
            PreBtn.gameObject.SetActive(false);
            return;
        }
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

    void Awake()
    {
        NextBtn.onClick.AddListener(OnNextBtnClick);
        PreBtn.onClick.AddListener(OnPreBtnClick);
    }

    public void Show()
    {
        // The buttons stay hidden until the response arrives and PageNum is known.
        NextBtn.gameObject.SetActive(false);
        PreBtn.gameObject.SetActive(false);
        InitHotSearchItemInfoList();
        SetHotSearchItemsInteractive(true);
    }

    private void OnDestroy()
    {
        NextBtn.onClick.RemoveListener(OnNextBtnClick);
        PreBtn.onClick.RemoveListener(OnPreBtnClick);
    }

    public void InitHotSearchItemInfoList()
    {
        // The panel is filled only when OnGetSearchHotWordResultsCallBack runs with the response.
        Singleton<APIHelper>.Instance.GetSearchHotWordResults(this.OnGetSearchHotWordResultsCallBack);
    }

    private void OnGetSearchHotWordResultsCallBack(HotKeyWordsReturnData hotKeyWordsReturnData)
    {
        // Old items are removed before the null check, so a null response leaves the panel empty,
        // keeps the previous word list in memory, and leaves the buttons hidden.
        foreach (Transform child in VodHotSearchItemParent)
        {
            if (child != null && child.gameObject.activeSelf)
            {
                Destroy(child.gameObject);
            }
        }
        if (hotKeyWordsReturnData == null||hotKeyWordsReturnData.hotKeyWords == null)
        {
            return;
        }

        List<HotKeyWordData> hotKeyWordDatas = new List<HotKeyWordData>(hotKeyWordsReturnData.hotKeyWords);

        if (HotSearchItemInfoList == null)
        {
            HotSearchItemInfoList = new List<string>();
        }
        HotSearchItemInfoList.Clear();
        for (int i = 0; i < hotKeyWordDatas.Count; i++)
        {
            HotSearchItemInfoList.Add(hotKeyWordDatas[i].hotKeyWord);
        }

        //第一个自动查询搜索结果
        if (OnVodHotSearchInitCallBack != null&&HotSearchItemInfoList.Count!=0)
        {
            OnVodHotSearchInitCallBack(HotSearchItemInfoList[0]);
        }
        //刷新显示的热搜项
        PageIndex = 0;
    }

    /// <summary>
    /// 更新当前页展示数据的UI
    /// </summary>
    private void UpdateVodHotSearchUI()
    {
        if (CurVodHotSearchItemList == null)
        {
            CurVodHotSearchItemList = new List<VideoHotSearchItem>();
        }

        foreach (Transform child in VodHotSearchItemParent)
        {
            if (child != null && child.gameObject.activeSelf)
            {
                Destroy(child.gameObject);
            }
        }
        List<string> curShowVodHotSearchItems = GetCurShowVodHotSearchItems();
        if (curShowVodHotSearchItems == null)
        {
            return;
        }
        for (int i = 0; i < curShowVodHotSearchItems.Count; i++)
        {
            GameObject itemGo = Instantiate(VodHotSearchItemPrefab);
            itemGo.transform.SetParent(VodHotSearchItemParent);
            itemGo.transform.localPosition = Vector3.zero;
            itemGo.transform.localEulerAngles = Vector3.zero;
            itemGo.transform.localScale = Vector3.one;

            VideoHotSearchItem item = itemGo.GetComponent<VideoHotSearchItem>();
            item.Init(curShowVodHotSearchItems[i], this);
        }
    }

    /// <summary>
    /// 获取当前页要展示的热搜项数据
    /// </summary>
    /// <returns></returns>
    private List<string> GetCurShowVodHotSearchItems()
    {
        if (HotSearchItemInfoList == null || HotSearchItemInfoList.Count==0)
        {
            // PageNum 0 makes SetPageBtnsState hide both buttons and OnNextBtnClick do nothing.
            PageNum = 0;
            return null;
        }
        List<string> retList = new List<string>();
        // E.g. 11 words give ceil(2.2) = 3 pages; page 2 starts at index 10 and returns only that
        // word.
        PageNum = (int)(System.Math.Ceiling((HotSearchItemInfoList.Count * 1.0) / PageMaxDataNum));
        if (PageIndex + 1 <= PageNum)
        {
            int startIndex = PageIndex * PageMaxDataNum;
            for (int i = startIndex; i < startIndex + (PageMaxDataNum); i++)
            {
                if (i < HotSearchItemInfoList.Count)
                {
                    retList.Add(HotSearchItemInfoList[i]);
                }
            }
        }
        return retList;
    }

    /// <summary>
    /// 设置当前页热搜展示项是否可点击
    /// </summary>
    /// <param name="isEnable"></param>
    public void SetHotSearchItemsInteractive(bool isEnable)
    {
        CanvasGroup canvasGroup = transform.GetComponent<CanvasGroup>();
        if (canvasGroup != null)
        {
            canvasGroup.interactable = isEnable;
            canvasGroup.blocksRaycasts = isEnable;
        }
    }

    private void OnNextBtnClick()
    {
        // Relies on PageNum from the last rebuild, so Next does nothing before the first response
        // has been processed.
        if (PageIndex + 1 < PageNum)
        {
            PageIndex += 1;
        }
    }

    private void OnPreBtnClick()
    {
        if (PageIndex > 0)
        {
            PageIndex -= 1;
        }
    }
}
