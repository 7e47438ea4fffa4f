/*
 * Shows the detail page of one video, given by vodID, and handles its play, favorite and close
 * buttons. Each time the page is enabled it clears the previous texts and icons, then asks
 * APIHelper for the detail. The callback deserializes the response into detail, stores it in
 * Global.CurrentVODDetail, fills the name, introduction and favorite icon, and starts the cover
 * download. The play and favorite handlers read detail, so they have effect only after that
 * callback has succeeded. Closing deactivates the page and reactivates showGameobj.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SydeviaSDK.Network;
using ZENNETO.StanderMobile.Utilites;
using UnityEngine;
using UnityEngine.UI;
using WelvaVan;
using UnityEngine.SceneManagement;
using Newtonsoft.Json;

public class UIVedioDetail : MonoBehaviour
{

    //影片详情页
    public RawImage videoImage;//图片
    TextureLoader coverloader;//封面
    public Text videoName;//名称
    public Text videoDetail;//详情
    public Button playButton;//播放按钮
    public Button collectionButton;//收藏按钮按钮
    public RawImage collectImage;
    public Button likedButton;//喜欢按钮
    public RawImage likedImage;
    public Text likedText;//点赞数
    public GameObject recommend;//推荐视频位置
    public Button closeButton;//关闭按钮
    /// <summary>
    /// Must be set before the page is enabled, because OnEnable sends the detail request with
    /// whatever value it holds.
    /// </summary>
    [HideInInspector]
    public string vodID;

    public GameObject[] showGameobj;

    Coroutine getDetailcor;
    VRVodDetailRespVo detail;
    /// <summary>
    /// Icons loaded once in Awake: the favorite pair follows vodInfo.isFavorite, and dianzanUn is
    /// the like icon's default.
    /// </summary>
    private Texture2D shoucangUn, shoucanged, dianzanUn, dianzaned;

    private void Awake()
    {
        coverloader = videoImage.GetComponent<TextureLoader>();
        shoucangUn = Resources.Load<Texture2D>("Images/shoucangUn");
        shoucanged = Resources.Load<Texture2D>("Images/shoucanged");
        dianzanUn = Resources.Load<Texture2D>("Images/dianzanUn");
        dianzaned = Resources.Load<Texture2D>("Images/dianzaned");
    }

    private void OnEnable()
    {
        ResetDefault();
        // A request started by an earlier enable is stopped before a new one starts, so only one
        // GetVideoDetail coroutine runs at a time.
        if (getDetailcor != null)
        {
            StopCoroutine(getDetailcor);

        }
        getDetailcor = StartCoroutine(GetVideoDetail(vodID));
    }

    /// <summary>
    /// Clears the page so the previous video's details are not visible while the new request is
    /// pending; the icons fall back to the unselected textures.
    /// </summary>
    void ResetDefault()
    {
        if (this.videoImage != null)
        {
            this.videoImage.texture = null;
        }
        videoName.text = null;
        videoDetail.text = null;
        if (this.collectImage)
        {
            this.collectImage.texture = shoucangUn;
        }

        if (this.likedImage)
        {
            this.likedImage.texture = dianzanUn;
        }
    }

    void Start()
    {
        playButton.onClick.AddListener(OnPlayButtonClick);
        collectionButton.onClick.AddListener(OncollectButtonClick);
        likedButton.onClick.AddListener(OnlikeButtonClick);
        closeButton.onClick.AddListener(OnCloseButtonClick);
    }

    IEnumerator GetVideoDetail(string id)
    {

        Singleton<APIHelper>.Instance.VRVodDetail(id, VideoDetailCallback, "0");
        yield return null;
    }

    void VideoDetailCallback(bool success, string message, object data, HttpHelperRequest request, HttpHelperResponse response)
    {
        if (success)
        {
            // Parses response.text rather than using data; isFavorite is a string where "1" means
            // favorited and any other value shows the unfavorited icon.
            detail = JsonConvert.DeserializeObject<VRVodDetailRespVo>(response.text);
            Singleton<Global>.Instance.CurrentVODDetail = detail;
            Debug.Log("内容详情页接口" + success + " " + message + "  " + JsonConvert.SerializeObject(detail.vodInfo));
            videoName.text = detail.vodInfo.vodName;
            videoDetail.text = detail.vodInfo.introduce;

            if (this.collectImage)
            {
                this.collectImage.texture = detail.vodInfo.isFavorite == "1" ? shoucanged : shoucangUn;
            }

            Debug.Log("coverloader=" + coverloader + "   detail=" + detail.vodInfo.picUrl);
            coverloader.Download(detail.vodInfo.picUrl);
        }
    }


    /// <summary>
    /// Sets the current item in Global, then asks PlayVideoManagr to play by vodId and displayType.
    /// Any exception, for example when detail is still null because the callback has not succeeded,
    /// is caught and the click does nothing.
    /// </summary>
    void OnPlayButtonClick()
    {
        try
        {
            Singleton<Global>.Instance.CurrentItemVod = new VRContentListVodItemRespVo { vodId = detail.vodInfo.vodId, cpId = detail.vodInfo.cpId, vodName = detail.vodInfo.vodName };
            Singleton<PlayVideoManagr>.Instance.PlayVideo(detail.vodInfo.vodId, detail.vodInfo.displayType);
        }
        catch (Exception)
        {

            //播放错误
        }
    }

    void Check()
    {
    }


    public void OncollectButtonClick()
    {
        if (detail != null)
        {
            if (detail.vodInfo != null)
            {
                // The action sent follows the local flag: "1" sends DELETE, and any other value
                // sends ADD.
                if (detail.vodInfo.isFavorite == "1")
                {
                    Singleton<APIHelper>.Instance.FavoriteVODADDorDEL(detail.vodInfo.vodId, FavoriteAction.DELETE, OnFavoriteHandler);
                }
                else
                {
                    Singleton<APIHelper>.Instance.FavoriteVODADDorDEL(detail.vodInfo.vodId, FavoriteAction.ADD, OnFavoriteHandler);
                }

            }
        }
    }

    void OnFavoriteHandler(bool success, string message, object data, HttpHelperRequest request, HttpHelperResponse response)
    {
        if (success)
        {
            // On success the local flag is flipped rather than re-read from the server: "1"
            // becomes "0" and the unfavorited icon shows, while any other value becomes "1". The
            // new state is then dispatched as UpdateFavorite with the video id.
            detail.vodInfo.isFavorite = detail.vodInfo.isFavorite == "1" ? "0" : "1";
            this.collectImage.texture = detail.vodInfo.isFavorite == "1" ? shoucanged : shoucangUn;
            DispatchCenter.Instance.Dispatch(DispatchType.UpdateFavorite, detail.vodInfo.vodId, detail.vodInfo.isFavorite);
        }
    }

    public void OnlikeButtonClick()
    {
        if (detail != null)
        {
            VodInfo vodInfo = detail.vodInfo;
        }
    }

    /// <summary>
    /// Maps the display type code to a play scene: "1" to "3" load PlaySceneIMAX, "4" to "6" load
    /// PlayScene360, and "7" and "8" load PlayScene180; other codes leave sceneName null.
    /// </summary>
    IEnumerator LoadScene(string vodmodel)
    {
        string sceneName = null;
        switch (vodmodel)
        {
            case "1":
            case "2":
            case "3":
                //平面
                sceneName = "PlaySceneIMAX";
                break;
            case "4":
            case "5":
            case "6":
                //360VR
                sceneName = "PlayScene360";
                break;
            case "7":
            case "8":
                //180SBS
                sceneName = "PlayScene180";
                break;
        }
        yield return SceneManager.LoadSceneAsync(sceneName);

    }


    /// <summary>
    /// 关闭按钮
    /// </summary>
    void OnCloseButtonClick()
    {
        this.gameObject.SetActive(false);

        // Null entries in showGameobj are skipped; the rest are turned back on after this page is
        // turned off.
        foreach (GameObject item in showGameobj)
        {
            if (item != null)
            {
                item.SetActive(true);
            }
        }
    }

    private void OnDisable()
    {
        Singleton<APIHelper>.Instance.detailCallbackEvent -= VideoDetailCallback;
    }


    //判断是否是剧集
    string[] JudgeisVideoSerial()
    {
        //第一集
        string[] playIds = new string[2];
        // These two default lookups sit outside the try, so a failure here reaches the caller.
        playIds[0] = detail.vodInfo.vodId;
        playIds[1] = detail.vodInfo.mediaFiles[0].mediaFileId;

        if (Singleton<Global>.Instance.isSerial == false)
        {
            return playIds;
        }

        try
        {
            bool isFound = false;
            if (detail.vodInfo.bookmark != null)
            {
                if (detail.vodInfo.bookmark.subContentID != null)
                {
                    Bookmark book = detail.vodInfo.bookmark;
                    // The loop does not stop at a match, so if several episodes share the bookmark
                    // id, the last one wins.
                    for (int i = 0; i < detail.sitcoms.list.Length; i++)
                    {
                        if (detail.sitcoms.list[i].vodId == book.subContentID)
                        {
                            Debug.Log(" ---剧集有记录---");
                            Debug.Log("第  ：集" + detail.sitcoms.list[i].sitcomnum);
                            isFound = true;
                            playIds[0] = detail.sitcoms.list[i].vodId;
                            playIds[1] = detail.sitcoms.list[i].mediafiles[0].mediaFileId;
                        }
                    }
                }
            }
            // Example: with no bookmark, or with a subContentID matching none of the episodes,
            // playIds takes sitcoms.list[0]'s vodId and first media file id.
            if (isFound == false)
            {
                Debug.Log("没找到            走第 1集" );
                playIds[0] = detail.sitcoms.list[0].vodId;
                playIds[1] = detail.sitcoms.list[0].mediafiles[0].mediaFileId;
            }
            return playIds;
        }
        catch (System.Exception)
        {
            return playIds;
        }
    }  
}
