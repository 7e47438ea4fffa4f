/*
 * Stores up to 10 search keywords in PlayerPrefs as one '%'-joined string and shows them newest
 * first, five per page. Assigning AddNewVodHisSearchInfo moves or appends the keyword to the end
 * of the in-memory list and rewrites the stored string, but does not redraw the panel. Show
 * reloads the list from PlayerPrefs and sets PageIndex to 0. Each PageIndex assignment rebuilds
 * the item objects for that page, which also recomputes PageNum, and then shows or hides the next
 * and previous buttons from it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public delegate void OnVodHisSearchItemCallBack(string keyWord);

/// <summary>
/// 获取历史搜索数据
/// </summary>
public class VideoHistorySearchPanel : MonoBehaviour
{
    public OnVodHisSearchItemCallBack OnVodHisSearchItemCallBack;

    List<VideoHistorySearchItem> CurVodHisSearchItemList = new List<VideoHistorySearchItem>();

    //历史搜索最新数据信息
    List<string> LatestVodHisSearchItemInfoList = new List<string>();

    public GameObject HisSearchItemPrefab;
    public Transform HisSearchItemsParent;
    //last added vod of the history search item
    private string addNewVodHisSearchInfo;
    /// <summary>
    /// The setter persists on every assignment, even of the same value; null or empty values are
    /// stored in the field but skipped by the update.
    /// </summary>
    public string AddNewVodHisSearchInfo
    {
        get
        {
            return addNewVodHisSearchInfo;
        }
        set
        {
            Debug.LogError("=======AddNewVodHisSearchInfo=========");
            addNewVodHisSearchInfo = value;
            UpdateLatestVodHisSearchItemInfoList(value);
        }
    }

    public Button NextBtn;
    public Button PreBtn;
    private int PageMaxDataNum = 5; //每页最大显示数据个数;

    [HideInInspector]
    public int PageIndex
    {
        get
        {
            return pageIndex;
        }
        set
        {
            // The UI must be rebuilt first because GetCurShowVodHisSearchItems sets PageNum, which
            // SetPageBtnsState reads next.
            pageIndex = value;
            UpdateVodHisSearchUI();
            SetPageBtnsState(value);
        }
    }

    int pageIndex;
    int PageNum;

    /// <summary>
    /// With 12 entries PageNum is 3: page 0 shows only Next, page 1 shows both, page 2 shows only
    /// Previous; with one page or fewer both buttons are hidden.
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

    public void Show()
    {
        // The list is reloaded from storage before paging, so the pages reflect what was last
        // saved.
        InitLatestVodHisSearchItemInfoList();
        PageIndex = 0;
        SetHisSearchItemsInteractive(true);
    }
    void Awake()
    {
        NextBtn.onClick.AddListener(OnNextBtnClick);
        PreBtn.onClick.AddListener(OnPreBtnClick);
    }

    void Start()
    {
    }

    private void OnDestroy()
    {
        NextBtn.onClick.RemoveListener(OnNextBtnClick);
        PreBtn.onClick.RemoveListener(OnPreBtnClick);
    }

    /// <summary>
    /// 初始化最新历史搜索记录信息
    /// </summary>
    private void InitLatestVodHisSearchItemInfoList()
    {
        if (LatestVodHisSearchItemInfoList == null)
        {
            LatestVodHisSearchItemInfoList = new List<string>();
        }
        LatestVodHisSearchItemInfoList.Clear();

        //获取本地最新的搜索历史记录
        string VodHisSearchItemInfoArr = PlayerPrefs.GetString("VodHisSearchItemInfoArr");
        Debug.Log("历史搜索  获取=======本地保存的用户搜索记录:"+ VodHisSearchItemInfoArr);
        // PlayerPrefs.GetString returns "" for a missing key, so with no saved history the list
        // stays empty.
        if (VodHisSearchItemInfoArr != null && !VodHisSearchItemInfoArr.Equals(""))
        {
            string[] arr = VodHisSearchItemInfoArr.Split('%');
            for (int i = 0; i < arr.Length; i++)
            {
                LatestVodHisSearchItemInfoList.Add(arr[i]);
            }
        }
    }

    /// <summary>
    /// 更新保存每次最新的搜索历史记录信息
    /// </summary>
    /// <param name="newVodHisSearchItemInfo"></param>
    private void UpdateLatestVodHisSearchItemInfoList(string newVodHisSearchItemInfo)
    {
        if (newVodHisSearchItemInfo==null||newVodHisSearchItemInfo.Equals(""))
        {
            return;
        }
        if (LatestVodHisSearchItemInfoList == null)
        {
            LatestVodHisSearchItemInfoList = new List<string>();
        }
        // Removing every existing copy first means a repeated keyword moves to the newest position
        // instead of appearing twice.
        List<string> foundVodHisSearchItems = LatestVodHisSearchItemInfoList.FindAll(t => t.Equals(newVodHisSearchItemInfo));
        if (foundVodHisSearchItems != null)
        {
            for (int t = 0; t < foundVodHisSearchItems.Count; t++)
            {
                LatestVodHisSearchItemInfoList.Remove(foundVodHisSearchItems[t]);
            }
        }

        // The history is capped at 10: when 10 entries exist, the oldest at index 0 is dropped
        // before the new one is appended.
        if (LatestVodHisSearchItemInfoList.Count < 10)
        {
            LatestVodHisSearchItemInfoList.Add(newVodHisSearchItemInfo);
        }
        else
        {
            LatestVodHisSearchItemInfoList.RemoveAt(0);
            LatestVodHisSearchItemInfoList.Add(newVodHisSearchItemInfo);
        }

        // Entries are joined with '%' and no leading separator, e.g. ["a","b","c"] becomes
        // "a%b%c", which the Split in InitLatestVodHisSearchItemInfoList reverses.
        string VodHisSearchItemInfoArr = "";
        for (int t = 0; t < LatestVodHisSearchItemInfoList.Count; t++)
        {
            if (t == 0)
            {
                VodHisSearchItemInfoArr += LatestVodHisSearchItemInfoList[t];
            }
            else
            {
                VodHisSearchItemInfoArr += ("%" + LatestVodHisSearchItemInfoList[t]);
            }
        }
        PlayerPrefs.SetString("VodHisSearchItemInfoArr", VodHisSearchItemInfoArr);
        // Save writes the preferences to disk immediately rather than waiting for application
        // quit.
        PlayerPrefs.Save();
        Debug.Log("历史搜索  保存======= 执行历史搜索记录保存:"+ VodHisSearchItemInfoArr);
    }

    /// <summary>
    /// 更新当前页展示数据的UI
    /// </summary>
    private void UpdateVodHisSearchUI()
    {
        if (CurVodHisSearchItemList == null)
        {
            CurVodHisSearchItemList = new List<VideoHistorySearchItem>();
        }

        // Only active children are destroyed, so an inactive child placed under the parent
        // survives; Destroy is deferred until the end of the frame, so removing children while
        // iterating them is allowed.
        foreach (Transform child in HisSearchItemsParent)
        {
            if (child != null && child.gameObject.activeSelf)
            {
                Destroy(child.gameObject);
            }
        }
        List<string> curShowVodHisSearchItems = GetCurShowVodHisSearchItems();
        if (curShowVodHisSearchItems == null)
        {
            return;
        }
        for (int t = 0; t < curShowVodHisSearchItems.Count; t++)
        {
            GameObject itemGo = Instantiate(HisSearchItemPrefab);
            // SetParent keeps world position by default, so local position, rotation and scale are
            // reset afterwards to place the item at the parent's origin.
            itemGo.transform.SetParent(HisSearchItemsParent);
            itemGo.transform.localPosition = Vector3.zero;
            itemGo.transform.localEulerAngles = Vector3.zero;
            itemGo.transform.localScale = Vector3.one;

            VideoHistorySearchItem item = itemGo.GetComponent<VideoHistorySearchItem>();
            item.Init(curShowVodHisSearchItems[t], this);

            CurVodHisSearchItemList.Add(item);
        }
    }

    /// <summary>
    /// 获取当前页要展示的历史搜索项数据
    /// </summary>
    /// <returns></returns>
    private List<string> GetCurShowVodHisSearchItems()
    {
        if (LatestVodHisSearchItemInfoList == null || LatestVodHisSearchItemInfoList.Count==0)
        {
            return null;
        }
        List<string> retList = new List<string>();

        List<string> LatestVodHisSearchItemInfoListTemp = new List<string>();
        for (int i = 0; i< LatestVodHisSearchItemInfoList.Count; i++)
        {
            // Reverses the order so the most recently added keyword, stored last, is shown first.
            LatestVodHisSearchItemInfoListTemp.Add(LatestVodHisSearchItemInfoList[LatestVodHisSearchItemInfoList.Count-i-1]);
        }

        // E.g. 7 entries at 5 per page gives ceil(1.4) = 2 pages; page 1 starts at index 5 and
        // returns entries 5 and 6.
        PageNum = (int)(System.Math.Ceiling((LatestVodHisSearchItemInfoListTemp.Count * 1.0) / PageMaxDataNum));
        // A page index past the last page returns an empty list, so the panel is simply left
        // cleared.
        if (PageIndex + 1 <= PageNum)
        {
            int startIndex = PageIndex * PageMaxDataNum;
            for (int t = startIndex; t < startIndex + (PageMaxDataNum); t++)
            {
                if (t < LatestVodHisSearchItemInfoListTemp.Count)
                {
                    retList.Add(LatestVodHisSearchItemInfoListTemp[t]);
                }
            }
        }
        return retList;
    }

    /// <summary>
    /// 设置当前页历史搜索展示项是否可点击
    /// </summary>
    /// <param name="isEnable"></param>
    public void SetHisSearchItemsInteractive(bool isEnable)
    {
        // Uses the CanvasGroup on this panel, so enabling or disabling affects every history item
        // under it at once.
        CanvasGroup canvasGroup = transform.GetComponent<CanvasGroup>();
        if (canvasGroup != null)
        {
            canvasGroup.interactable = isEnable;
            canvasGroup.blocksRaycasts = isEnable;
        }
    }

    private void OnNextBtnClick()
    {
        // The page count is recomputed from the list here, giving the same value as PageNum once
        // the list is loaded.
        int pageNum = (int)(System.Math.Ceiling(LatestVodHisSearchItemInfoList.Count * 1.0 / PageMaxDataNum));
        if (PageIndex + 1 < pageNum)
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
