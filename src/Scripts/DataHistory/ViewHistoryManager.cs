/*
 * Shows the user's bookmark history as pages of six reusable poster tiles. Start binds the
 * buttons, builds the fixed tile pool under ViewGridGroup and hides the panel. Show activates the
 * panel and queries bookmarks, replacing BookMarkData with the result or with an empty list on
 * failure, then redraws from page 0. UpdatePageContent recomputes the page count, clamps
 * CurrentPage, binds the current slice to tiles and hides the rest; paging and deletion both end
 * in it. On GVR models it also forwards VR mode changes to every tile.
 */
using System;
using System.Collections.Generic;
using ZENNETO.StanderMobile.Utilites;
using SydeviaSDK.Network;
using LitJson;
using MintAnimation;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using WelvaVan;

public class ViewHistoryManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake; tiles reach the manager through it to request deletion.
    /// </summary>
    public static ViewHistoryManager Instance;

    List<HistoryPosterUI> PosterListUI = new List<HistoryPosterUI>();
    /// <summary>
    /// Also the size of the tile pool built in Init, so a page never needs more tiles than exist.
    /// </summary>
    int PosterNumByEachPage = 6;

    private int PageCount;
    private int CurrentPage;

    public Button PreBtn;
    public Button NextBtn;
    public TextMeshProUGUI PageText;
	public Button BackMenuBtn;

	public Transform ViewGridGroup;
	public HistoryPosterUI PosterPrefab;

    [SerializeField] private BookMark BookMarkData;

    void Awake()
    {
        Instance = this;
        // VR mode changes are subscribed only for GVR and GVRSDK; OnDestroy unsubscribes whenever
        // VRViewManager.Instance exists.
        if (Singleton<SDKGlobalManager>.Instance.sdkDefaultModel == EquipmentModel.GVR || Singleton<SDKGlobalManager>.Instance.sdkDefaultModel == EquipmentModel.GVRSDK)
        {
           VRViewManager.Instance.OnVRModeChanged += OnVRModeChanged;
		}
    }

    private void OnEnable()
    {
        var ani = GetComponent<MintAnimation_Scale>();
        if (ani != null)
        {
            // Clears the reversal flag on the scale animation each time the panel is enabled.
            ani.GetOptions().IsReversal = false;
        }
    }

    public void Show()
    {
        gameObject.SetActive(true);
        Singleton<APIHelper>.Instance.QueryBookMark((success, error, data, request, response) =>
        {
            if (success)
            {
                Debug.Log("dev  获取最新书签数据 成功");
                BookMarkData = (BookMark)data;
                CurrentPage = 0;
                // For example 13 bookmarks give ceil(13 / 6) = 3 pages.
                PageCount = Mathf.CeilToInt((float)BookMarkData.list.Count / (float)PosterNumByEachPage);
                UpdatePageContent();
            }
            else
            {
                // An empty list lets UpdatePageContent run normally: it shows 0/0 and hides every
                // tile.
                BookMarkData = new BookMark();
                BookMarkData.list = new List<BookMarkVodList>();
                CurrentPage = 0;
                UpdatePageContent();
                Debug.Log("dev  获取最新书签数据 失败");
            }
        });
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    void Start()
    {
        PreBtn.onClick.AddListener(OnPreBtnClick);
        NextBtn.onClick.AddListener(OnNextBtnClick);
         BackMenuBtn.onClick.AddListener(OnBackMenuBtnClick);

		// Tiles are created once here and reused for every page; the panel then stays hidden until
		// Show.
		Init();
        Hide();
    }

    private void Init()
    {
        PageCount = 0;
		// The prefab is deactivated first, so each clone starts inactive until UpdatePageContent
		// turns it on.
		PosterPrefab.gameObject.SetActive(false);
        for (int i = 0; i < PosterNumByEachPage; i++)
		{
			var poster = Instantiate<HistoryPosterUI>(PosterPrefab);
			poster.transform.SetParent(ViewGridGroup);
			var posterRectTransform = poster.GetComponent<RectTransform>();
			// Only the local z is reset to 0 after parenting; x and y are kept.
			posterRectTransform.localPosition = new Vector3(posterRectTransform.localPosition.x,posterRectTransform.localPosition.y,0);
            poster.transform.localScale = Vector3.one;
            PosterListUI.Add(poster);
		}
		SetSwitchPageUIEnable(false);
    }

    private void SetSwitchPageUIEnable(bool isShow)
    {
        if (PreBtn != null)
        {
            // Toggles PreBtn's parent, hiding or showing the whole paging group at once.
            PreBtn.transform.parent.gameObject.SetActive(isShow);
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

    public void DeleteBookMarkVodListData(string vodId, HistoryPosterUI ui)
    {
        Singleton<APIHelper>.Instance.DeleteBookMark(vodId, (success, error, data, request, response) =>
        {
            if (success)
            {

                try
                {
                    Debug.Log("dev 书签海报 vodId=" + vodId + " 删除成功！");
                    // The break right after Remove ends enumeration before the changed list is
                    // advanced, which would throw; only the first entry with this vodId is
                    // removed.
                    foreach (var tmp in BookMarkData.list)
                    {
                        if (tmp.vodId == vodId)
                        {
                            BookMarkData.list.Remove(tmp);
                            break;
                        }
                    }
                    UpdatePageContent();
                }
                catch (Exception)
                {
                    Debug.LogError("删除记录失败");
                }
            }
            else
            {
                Debug.Log("dev 书签海报 vodId=" + vodId + " 删除失败！");
            }
        });

    }

    void UpdatePageContent()
    {
        Debug.Log("历史记录数:" + BookMarkData.list.Count);
        // Worked case: with 7 bookmarks and CurrentPage 1, PageCount is 2, the label reads 2/2,
        // start is 6 and end is min(11, 6) = 6, so one tile is shown. After deleting it, 6 remain,
        // PageCount is 1 and CurrentPage clamps to 0.
        PageCount = Mathf.CeilToInt((float)BookMarkData.list.Count / (float)PosterNumByEachPage);

        int currentPage = CurrentPage + 1;
        // The label's page number is capped at PageCount before CurrentPage itself is clamped, so
        // it stays in range after a deletion empties the last page.
        currentPage = currentPage > PageCount ? PageCount : currentPage;

        PageText.text = currentPage + "/" + PageCount;

        if (CurrentPage > PageCount - 1)
        {
            CurrentPage = PageCount - 1;
            // With no bookmarks PageCount - 1 is -1, so CurrentPage is floored at 0.
            CurrentPage = CurrentPage <= 0 ? 0 : CurrentPage;
        }
        NextBtn.gameObject.SetActive(PageCount <= 1 ? false : true);
        PreBtn.gameObject.SetActive(PageCount <= 1 ? false : true);
        SetSwitchPageUIEnable(PageCount <= 1 ? false : true);

      
        int startPage = CurrentPage * PosterNumByEachPage;
        // endPage is the last index on this page, capped at Count - 1; with an empty list it is -1
        // and the loop binds nothing.
        int endPage = (startPage + PosterNumByEachPage - 1) >= BookMarkData.list.Count -1 ? BookMarkData.list.Count - 1 : startPage + PosterNumByEachPage - 1;

        Debug.Log("start " + startPage + "  end=" + endPage);
        int uiIndex = 0;
        for (int i = startPage; i <= endPage; i++)
        {
            PosterListUI[uiIndex].gameObject.SetActive(true);
            PosterListUI[uiIndex].Init(BookMarkData.list[i]);
            uiIndex++;
        }

        // Tiles after the bound ones are hidden, so a short last page shows only its own items.
        for (int i = uiIndex; i < PosterListUI.Count; i++)
        {
            PosterListUI[i].gameObject.SetActive(false);
        }

    }
    void OnPreBtnClick()
    {
        // On page 0 the target is also 0, and the equality check skips the redraw.
        int targetPage = CurrentPage - 1 <= 0 ? 0 : CurrentPage - 1;
        if (CurrentPage != targetPage)
        {
            CurrentPage = targetPage;
            UpdatePageContent();
        }   
    }

    void OnNextBtnClick()
    {
        // On the last page the target equals CurrentPage and nothing redraws.
        int targetPage = CurrentPage + 1 > PageCount - 1 ? PageCount - 1 : CurrentPage + 1;

        if (CurrentPage != targetPage)
        {
            CurrentPage = targetPage;
            UpdatePageContent();
        }
    }

    void OnBackMenuBtnClick()
    {
        gameObject.SetActive(false);
        UserCenterManager.Instance.Show();
    }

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
        // The label is CurrentPage + 1 over PageCount, for example 1/3 on the first page.
        PageText.text = (CurrentPage + 1).ToString() + "/" + PageCount.ToString();
    }

    void OnDisable()
    {
        // Resets the scale of the Backgrounds/Image_Video child, if present, each time the panel
        // is disabled.
        var targetRectTransform = transform.Find("Backgrounds/Image_Video") as RectTransform;
        if (targetRectTransform != null)
        {
            targetRectTransform.localScale = Vector3.one;
        }
    }

	public void OnVRModeChanged(bool isVR)
	{
        // An inactive panel ignores the change; tiles read Global's isVR again in their own
        // OnEnable.
        if (!this.gameObject.activeInHierarchy)
        { 
            return;
        }
        for (int i = 0; i < PosterListUI.Count; i++)
        {
            PosterListUI[i].SetAnim(isVR);
        }

    }
}
