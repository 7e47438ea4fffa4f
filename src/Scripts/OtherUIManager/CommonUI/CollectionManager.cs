/*
 * Shows the user's favorites in pages of three, reusing the first three children of the first
 * child as item slots. Each enable requests the list through APIHelper.FavoriteQuery. The callback
 * computes the page count and redraws through FavoritePageClick(0), and a successful delete
 * triggers the same path again. Filled slots show a title and a downloaded thumbnail, and can be
 * deleted or clicked to open the video detail object. The paging buttons wrap past either end.
 */
using System;
using ZENNETO.StanderMobile.Utilites;
using SydeviaSDK.Network;
using UnityEngine;
using UnityEngine.UI;
using WelvaVan;

/// <summary>
/// 收藏
/// </summary>
public class CollectionManager : MonoBehaviour
{
    /// <summary>
    /// Page size, and also the number of slot children taken from the first child.
    /// </summary>
    int eachpagecount = 3;
    Favorite favorite;
    public Button previousPageBtn;
    public Button nextPageBtn;
    public Text pagetext;
    public GameObject videoDetailobj;
    GameObject[] vodItemList;
    int currentpage;
    /// <summary>
    /// pagecount keeps its previous value when a query fails, and currentpage is never reset on
    /// enable.
    /// </summary>
    int pagecount;

    void OnEnable()
    {
        if (vodItemList == null)
        {
            // Created on first enable only; later enables reuse the same slots.
            vodItemList = new GameObject[eachpagecount];
            for (int i = 0; i < vodItemList.Length; i++)
            {
                vodItemList[i] = transform.GetChild(0).GetChild(i).gameObject;
                vodItemList[i].SetActive(false);
            }
        }
        if (pagetext)
        {
            pagetext.text = "";
        }

        Singleton<APIHelper>.Instance.FavoriteQuery(FavoriteQueryCallback);
    }

    void FavoriteQueryCallback(bool success, string error, System.Object data,
        HttpHelperRequest request, HttpHelperResponse response)
    {
        favorite = null;
        if (success && data != null)
        {
            favorite = (Favorite)data;
            // For example, 4 favorites give ceil(4/3) = 2 pages; an empty list gives 0.
            pagecount = (int)Math.Ceiling(favorite.list.Count * 1.0f / eachpagecount);
            FavoritePageClick(0);
        }
        else
        {
            Debug.Log($" 收藏返回没有数据！！ ");
            // With favorite null, favorite.list throws inside each slot's try and the catch hides
            // all three slots.
            FavoritePageClick(0);
        }
    }

    void Start()
    {
        Transform closeTran = transform.GetChild(0).Find("Btn_Close");
        if (closeTran)
        {
            closeTran.GetComponent<Button>().onClick.AddListener(OnExitClick);
        }

        previousPageBtn.onClick.AddListener(() =>
        {
            FavoritePageClick(-1);
        });
        nextPageBtn.onClick.AddListener(() =>
        {
            FavoritePageClick(1);
        });
    }

    void FavoritePageClick(int number)
    {
        currentpage += number;
        // Wrapping: with 2 pages, page 1 plus 1 becomes 0 and page 0 minus 1 becomes 1; with 0
        // pages the index stays 0.
        if (currentpage >= pagecount)
        {
            currentpage = 0;
        }
        else if (currentpage < 0)
        {
            currentpage = pagecount - 1;
        }
        for (int i = 0; i < eachpagecount; i++)
        {
            Debug.Log("*****");
            GameObject vodItem = vodItemList[i];
            try
            {
                RawImage picImage = vodItem.transform.Find("Background/Image_Video").GetComponent<RawImage>();
                if (picImage != null)
                {
                    picImage.texture = null;
                }

                Text vodname = vodItem.transform.Find("Background/Title Text Hover").GetComponent<Text>();
                if (vodname != null)
                {
                    vodname.text = "";
                }
                Button delete = vodItem.transform.Find("DeleteButton").GetComponent<Button>();
                // Cleared before rebinding because the slots are shared across redraws and
                // enables.
                delete.onClick.RemoveAllListeners();
                Button show = vodItem.GetComponent<Button>();
                show.onClick.RemoveAllListeners();
                // For example, page 1, slot 0 maps to entry 3.
                int index = currentpage * eachpagecount + i;
                if (index < favorite.list.Count)
                {
                    Debug.Log("getindex" + index);
                    FavoritevodList currentvod = favorite.list[index];
                    vodItem.name = currentvod.vodId;
                    vodname.text = currentvod.vodName;
                    // The thumbnail arrives asynchronously and is written to the RawImage captured
                    // for this slot.
                    Singleton<HttpHelper>.Instance.DownLoadTexture2D(currentvod.picUrl, texture =>
                    {
                        if (picImage != null)
                        {
                            picImage.texture = texture;
                        }
                    }, 0f, true);
                    delete.onClick.AddListener(() =>
                    {
                        // Sends a DELETE favorite action for this vodId and, on any success,
                        // queries again so the page redraws through FavoriteQueryCallback.
                        Singleton<APIHelper>.Instance.FavoriteVODADDorDEL(
                            currentvod.vodId, FavoriteAction.DELETE, (
                                success, error, data, request, response) =>
                                {
                                    if (success)
                                    {
                                        Singleton<APIHelper>.Instance.FavoriteQuery(FavoriteQueryCallback);
                                    }
                                });
                    });
                    show.onClick.AddListener(() =>
                    {
                        // Hides the panel two levels up before the detail object is shown.
                        transform.parent.parent.gameObject.SetActive(false);
                        GetVodDetail(currentvod.vodId);
                    });
                    vodItem.SetActive(true);
                }
                else
                {
                    vodItem.SetActive(false);
                }
            }
            catch (Exception ex)
            {
                vodItem.SetActive(false);
            }
        }
        if (pagetext)
        {
            // Shown 1-based, so page 1 of 2 reads "2/2".
            pagetext.text = (currentpage + 1) + "/" + pagecount;
        }
    }

    void GetVodDetail(string vodID)
    {
        // vodID is assigned before SetActive, so it is already set when the detail object enables.
        videoDetailobj.GetComponent<UIVedioDetail>().vodID = vodID;
        videoDetailobj.SetActive(true);
    }

    void OnExitClick()
    {
        UIMainManager mainManager = gameObject.transform.root.GetComponent<UIMainManager>();
        if (mainManager)
        {
            mainManager.ShowMainMenuCanvas();
        }
    }
}
