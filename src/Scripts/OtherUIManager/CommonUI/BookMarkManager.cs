/*
 * Shows viewing history in pages of three, using the first three children of the first child as
 * reusable slots. Each enable fetches bookmarks through APIHelper.QueryBookMark. The callback
 * computes the page count and redraws through BookMarkPageClick(0), and a successful delete
 * triggers the same path again. Each slot gets a title, a downloaded thumbnail, a delete action
 * and a click that opens the video detail object. The previous and next buttons wrap around at
 * both ends.
 */
using System;
using ZENNETO.StanderMobile.Utilites;
using SydeviaSDK.Network;
using UnityEngine;
using UnityEngine.UI;
using WelvaVan;

/// <summary>
/// 历史记录
/// </summary>
public class BookMarkManager : MonoBehaviour
{
    /// <summary>
    /// Items per page and also the number of slots read from the first child, which therefore needs
    /// at least this many children.
    /// </summary>
    int eachpagecount = 3;
    BookMark bookMark;
    public Button previousPageBtn;
    public Button nextPageBtn;
    public Text pagetext;
    public GameObject videoDetailobj;
    GameObject[] vodItemList;
    /// <summary>
    /// Not reset on enable or reload, so a redraw with offset 0 stays on the previous page, or
    /// wraps to 0 if that page no longer exists.
    /// </summary>
    int currentpage;
    int pagecount;

    void OnEnable()
    {
        if (vodItemList == null)
        {
            // Built only once; the same slots are reused across enables and redraws.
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

        Singleton<APIHelper>.Instance.QueryBookMark(QueryBookMarkCallback);
    }

    void QueryBookMarkCallback(bool success, string error, System.Object data,
        HttpHelperRequest request, HttpHelperResponse response)
    {
        bookMark = null;
        if (success && data != null)
        {
            bookMark = (BookMark)data;
            // For example, 7 entries give ceil(7/3) = 3 pages and 0 entries give 0 pages.
            pagecount = (int)Math.Ceiling(bookMark.list.Count * 1.0f / eachpagecount);
            BookMarkPageClick(0);
        }
        else
        {
            Debug.Log($" 历史返回没有数据！！ ");
            // Here bookMark is null and pagecount keeps its old value. Reading bookMark.list then
            // throws inside each slot's try, and the catch hides every slot.
            BookMarkPageClick(0);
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
            BookMarkPageClick(-1);
        });
        nextPageBtn.onClick.AddListener(() =>
        {
            BookMarkPageClick(1);
        });
    }

    void BookMarkPageClick(int number)
    {
        // The number is -1, 0 or +1. With 3 pages, page 2 plus 1 wraps to 0 and page 0 minus 1
        // wraps to 2. With 0 pages the index stays 0 and the label reads "1/0".
        currentpage += number;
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
                // Slots are reused, so old listeners are removed first; otherwise one click would
                // also fire the handlers of earlier entries.
                delete.onClick.RemoveAllListeners();
                Button show = vodItem.GetComponent<Button>();
                show.onClick.RemoveAllListeners();
                // For example, page 1, slot 2 gives 1*3+2 = 5.
                int index = currentpage * eachpagecount + i;
                if (index < bookMark.list.Count)
                {
                    BookMarkVodList currentvod = bookMark.list[index];
                    vodItem.name = currentvod.vodId;
                    vodname.text = currentvod.vodName;
                    // The download is asynchronous; its callback writes to the RawImage captured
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
                        // Deletes by vodId and queries again only when the response text contains
                        // "DeleteBookmark Succeed"; the new query redraws through
                        // QueryBookMarkCallback.
                        Singleton<APIHelper>.Instance.DeleteBookMark(currentvod.vodId, (success, error, data, request, response) =>
                        {
                            if (success)
                            {
                                try
                                {
                                    if (response.text.Contains("DeleteBookmark Succeed"))
                                    {
                                        Singleton<APIHelper>.Instance.QueryBookMark(QueryBookMarkCallback);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    throw;
                                }
                            }
                            else
                            {
                                Debug.Log($" 删除历史返回   没成功 ");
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
            // The label is 1-based, so page 0 of 3 reads "1/3".
            pagetext.text = (currentpage + 1) + "/" + pagecount;
        }
    }

    void GetVodDetail(string vodID)
    {
        // The ID is set before activation, so it is already in place when the detail object's
        // enable callbacks run.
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
