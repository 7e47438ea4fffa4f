/*
 * Shows the user's favourites as a paged grid of six reused poster slots, with previous/next
 * buttons, a page counter and a button back to the user centre. Start builds the slots once and
 * hides the panel. Show reactivates it and queries APIHelper. The query result, later deletions
 * and page turns all redraw through UpdatePageContent from the cached FavoriteData. On GVR headset
 * models the posters also follow VR mode changes.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using WelvaVan;
using Utilites = ZENNETO.StanderMobile.Utilites;

public class CollectionContentManager : MonoBehaviour
{
    public static CollectionContentManager Instance;

    public Button PreBtn;
    public Button NextBtn;
    public TextMeshProUGUI PageText;
    public Button BackMenuBtn;

    public Transform ViewGridGroup;
    public GameObject PosterPrefab;

    int CurrentPage = 0;
    int PageCount = 0;

    List<CollectionPosterUI> PosterList = new List<CollectionPosterUI>();
    int PosterNumByEachPage = 6;
    [SerializeField]
    private Favorite FavoriteData;

    private void Awake()
    {
        Instance = this;

        // Only GVR models subscribe; removing a handler that was never added, as OnDestroy may do,
        // has no effect.
        if(Utilites.Singleton<SDKGlobalManager>.Instance.sdkDefaultModel == EquipmentModel.GVR
            || Utilites.Singleton<SDKGlobalManager>.Instance.sdkDefaultModel == EquipmentModel.GVRSDK)
        {
            VRViewManager.Instance.OnVRModeChanged += OnVRModeChanged;
        }
    }
    public void Show()
    {
        this.gameObject.SetActive(true);
        // Each opening re-queries the server and restarts at the first page.
        FavoriteQuery();
    }

    public void FavoriteQuery()
    {
        

        Utilites.Singleton<APIHelper>.Instance.FavoriteQuery((success, msg, data, req, rsp) =>
        {
            if (success)
            {
                Debug.Log("xyz 获取收藏的最新数据 成功");
                this.FavoriteData = (Favorite)data;
                this.CurrentPage = 0;
                // Rounds up: 13 favourites at six per page give 3 pages.
                this.PageCount = (int) Math.Ceiling((float)FavoriteData.list.Count / PosterNumByEachPage);
                UpdatePageContent();
            }
            else
            {
                // On failure the cache becomes an empty list, so the page shows 0/0 with every
                // slot hidden.
                this.FavoriteData = new Favorite();
                this.FavoriteData.list = new List<FavoritevodList>();
                this.CurrentPage = 0;
                Debug.Log("xyz 获取收藏的最新数据 失败");
                UpdatePageContent();
            }
           
        });
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    // Start is called before the first frame update
    void Start()
    {
        PreBtn.onClick.AddListener(OnPreBtnClick);
        NextBtn.onClick.AddListener(OnNextBtnClick);
        BackMenuBtn.onClick.AddListener(OnBackMenuBtnClick);

        Init();

        Hide();
    }

    /// <summary>
    /// Toggles PreBtn's parent object, not the button itself, and does nothing when PreBtn is
    /// unassigned.
    /// </summary>
    void SetSwitchPageUIEnable(bool isShow)
    {
        if (PreBtn != null)
        {
            PreBtn.transform.parent.gameObject.SetActive(isShow);
        }
    }

    void Init()
    {
        PageCount = 0;
        // Deactivating the template makes every clone start hidden until UpdatePageContent fills
        // it.
        PosterPrefab.SetActive(false);
        for (int i = 0; i < PosterNumByEachPage; ++i)
        { 
            GameObject poster = Instantiate(PosterPrefab);
            poster.transform.SetParent(ViewGridGroup);
            RectTransform rectTransform = poster.GetComponent<RectTransform>();
            // SetParent keeps the world position, so local z and scale are reset to sit flat in
            // the grid.
            rectTransform.localPosition = new Vector3(rectTransform.localPosition.x, rectTransform.localPosition.y, 0);
            poster.transform.localScale = Vector3.one;
            PosterList.Add(poster.GetComponent<CollectionPosterUI>());

            if (poster.activeSelf)
            {
                poster.SetActive(false);
            }
        }

        SetSwitchPageUIEnable(false);
    }

    void GetFavoriteLatestData()
    {
        Debug.Log("xyz 获取收藏的最新数据");
    }

    /// <summary>
    /// Only after the server confirms the delete are three things done: the first entry with this
    /// vodId is dropped from the cache, the page is redrawn and PlayFavoriteManager is updated. A
    /// failure leaves the cache and the grid as they were.
    /// </summary>
    public void DeleteFavoriteVodListData(string vodId, CollectionPosterUI ui)
    {
        Utilites.Singleton<APIHelper>.Instance.FavoriteVODADDorDEL(vodId, FavoriteAction.DELETE, (success, msg, data, req, rsp) =>
        {
            if (success)
            {
                Debug.Log("xyz 删除收藏海报 vodId=" + vodId + " 成功");
                Debug.Log("xyz 书签海报 vodId=" + vodId + " 删除成功！");
                foreach (var item in FavoriteData.list)
                {
                    if(item.vodId == vodId)
                    {
                        FavoriteData.list.Remove(item);
                        // Leaving right after Remove keeps the foreach from continuing over the
                        // changed list.
                        break;
                    }
                }

                UpdatePageContent();
                Utilites.Singleton<PlayFavoriteManager>.Instance.UpdateEPGPlayFavoriteData(vodId);
            }
            else
            {
                Debug.Log("xyz 删除收藏海报 vodId=" + vodId + " 失败");
            }

            
        });
    }

    /// <summary>
    /// Example: 14 favourites on CurrentPage 2 give PageCount 3, start 12 and end min(17, 13) = 13,
    /// so slots 0 and 1 show entries 12 and 13 and slots 2 to 5 are hidden. An empty list gives
    /// PageCount 0, label 0/0, CurrentPage 0 and end -1, so no slot is shown.
    /// </summary>
    void UpdatePageContent()
    {
        this.PageCount = Mathf.CeilToInt((float)this.FavoriteData.list.Count / (float)PosterNumByEachPage);

        int page = CurrentPage + 1;
        page = page > PageCount ? PageCount : page;

        PageText.text = page + "/" + PageCount;

        // Pulls the page back when a deletion empties it: 7 items on page 2 with one removed leave
        // PageCount 1 and CurrentPage 0.
        if (CurrentPage > PageCount - 1)
        {
            CurrentPage = PageCount - 1;
            CurrentPage = CurrentPage <= 0 ? 0 : CurrentPage;
        }

        NextBtn.gameObject.SetActive(PageCount > 1 ? true : false);
        PreBtn.gameObject.SetActive(PageCount > 1 ? true : false);

        SetSwitchPageUIEnable(PageCount > 1 ? true : false);

        int start = CurrentPage * this.PosterNumByEachPage;
        // Last index on this page, capped at the list's last index.
        int end = (start + this.PosterNumByEachPage - 1) >= this.FavoriteData.list.Count - 1 ? this.FavoriteData.list.Count - 1 : (start + this.PosterNumByEachPage - 1);

        Debug.Log("start " + start + "  end=" + end);
        int j = 0;
        for (int i = start; i <= end; ++i)
        {
            PosterList[j].gameObject.SetActive(true);
            PosterList[j].Init(this.FavoriteData.list[i]);
            j++;
        }

        for (int k = j; k < PosterList.Count; ++k)
        {
            PosterList[k].gameObject.SetActive(false);
        }
    }

    void OnDestroy()
    {
        PreBtn.onClick.RemoveListener(OnPreBtnClick);
        NextBtn.onClick.RemoveListener(OnNextBtnClick);
        BackMenuBtn.onClick.RemoveListener(OnBackMenuBtnClick);

        if (VRViewManager.Instance != null)
        {
            VRViewManager.Instance.OnVRModeChanged -= OnVRModeChanged;
        }
    }

    /// <summary>
    /// Clamps at the first page; the grid is redrawn only when the page changes.
    /// </summary>
    void OnPreBtnClick()
    {
        int index = CurrentPage - 1 <= 0 ? 0 : CurrentPage - 1;

        if (CurrentPage != index)
                {
                    CurrentPage = index;
                    UpdatePageContent();
                }
        }

        void OnNextBtnClick()
        {
        // Clamps at the last page, so a click there changes nothing.
        int index = CurrentPage + 1 > PageCount - 1 ? PageCount -1 : CurrentPage + 1;

        if (CurrentPage != index)
        {
            CurrentPage = index;
            UpdatePageContent();
        }
    }
    private void OnBackMenuBtnClick()
    {
        this.gameObject.SetActive(false);
        UserCenterManager.Instance.Show();
    }
    /// <summary>
    /// Hides the counter and both buttons when there is at most one page, and labels pages counting
    /// from one.
    /// </summary>
    void SetPage()
    {
        if (PageCount <= 1)
        {
            PageText.gameObject.SetActive(false);
            PreBtn.gameObject.SetActive(false);
            NextBtn.gameObject.SetActive(false);
        }
        else
        {
            PageText.gameObject.SetActive(true);
            PreBtn.gameObject.SetActive(true);
            NextBtn.gameObject.SetActive(true);
        }

        PageText.text = (CurrentPage + 1).ToString() + "/" + PageCount.ToString();
    }

    public void OnVRModeChanged(bool isVR)
    {
        // Skipped while the panel is hidden; every slot, shown or not, gets the new mode.
        if (!this.gameObject.activeInHierarchy)
            return;

        for(var i = 0; i<this.PosterList.Count; ++i)
        {
            this.PosterList[i].SetAnim(isVR);
        }
    }
}
