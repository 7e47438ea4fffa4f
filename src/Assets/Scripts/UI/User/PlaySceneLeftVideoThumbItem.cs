/*
 * Drives one recommended-video thumbnail: it shows the title, poster and badges, and lets the user
 * start playback or toggle a favorite. SetData is the entry point; it fills the UI and requests
 * the item's detail, and OnVodDetailHandler caches the reply in tempDetail and then copies it into
 * CurrentItemVod. The play button publishes CurrentItemVod through Global and hands off to
 * PlayVideoManagr. The JudgeisSerial then JudgePlayTypeToPlay chain picks what to request, and
 * OnPlayVodHandler either loads a play scene chosen by zjVrPlayType or opens the login or
 * product-order flow. Much of the state passes through the shared Global singleton, so the order
 * of these steps matters.
 */
using SydeviaSDK.Network;
using System;
using System.Collections;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using WelvaVan;
using ZENNETO.StanderMobile.Utilites;

public class PlaySceneLeftVideoThumbItem : MonoBehaviour
{
    /// <summary>
    /// List entry passed to SetData; its id drives the detail request, and its displayType is the
    /// fallback when no detail has arrived yet.
    /// </summary>
    [SerializeField]
    private LikeRecommendExVideoInfo data;
    public LikeRecommendExVideoInfo Data { get { return data; } }

    public TextMeshProUGUI mtxtTitle;
    public Button btnPlay;
    public Button btnCollect;
    public TextureLoader mTextureLoader;

    public Scrollbar hScrollbar;
    private float hValue;
    private bool isSliding;

    [HideInInspector]
    public string ThumbItemName;
    public VideoThumbSuperScript superScript;
    public Transform superScript2D;
    public Transform superScript180;

    /// <summary>
    /// Null until a detail response arrives; the play flow, the favorite toggle, the icon refresh
    /// and the scene choice all read it afterwards.
    /// </summary>
    public VRVodDetailRespVo tempDetail;
    /// <summary>
    /// Last successful play response; it is published to Global just before a play scene loads.
    /// </summary>
    public PlayVodRespVo tempPlayInfo;
    CanvasGroup cg;
    private RectTransform rect;
    private Vector2 originalVec;

    /// <summary>
    /// Cache of the current item that is handed to Global when play is pressed; its fields are
    /// filled a short delay after the detail arrives.
    /// </summary>
    public VRContentListVodItemRespVo CurrentItemVod;

    void Start()
    {
        // Reuses an existing CanvasGroup or adds one, so later code can toggle raycasts and
        // interactivity without a null check.
        cg = GetComponent<CanvasGroup>();
        if (cg == null) cg = gameObject.AddComponent<CanvasGroup>();
        btnPlay.onClick.AddListener(AutoPlayVideoPlayHandler);
        btnCollect.onClick.AddListener(OnCollectHandler);
        // Fresh instance, so InitVRContentListVodItemRespVo can write into it field by field.
        CurrentItemVod = new VRContentListVodItemRespVo ();
        ThumbItemName = mtxtTitle.name;
        isSliding = false;
        if (superScript == null)
        {
            // Without an assigned reference, the child named superScript is activated and used as
            // the badge.
            Transform SuperScriptTf = transform.Find("superScript");
            SuperScriptTf.gameObject.SetActive(true);
            superScript = SuperScriptTf.GetComponent<VideoThumbSuperScript>();
        }
        // The 2D/3D and 180/360 badges start hidden; SetUI may reveal them later through
        // SetSuperScript2D.
        if (superScript2D)
        {
            superScript2D.gameObject.SetActive(false);
        }
        if (superScript180)
        {
            superScript180.gameObject.SetActive(false);
        }
        // SetTitle resizes this parent rect, and rect is assigned only here.
        rect = mtxtTitle.transform.parent.GetComponent<RectTransform>();
    }

    /// <summary>
    /// Publishes the scene type and the cached item to Global before PlayVideoManagr runs. The
    /// display type comes from the fetched detail when it exists, otherwise from the list data.
    /// </summary>
    public void AutoPlayVideoPlayHandler()
    {
        Debug.Log("开始播放左侧猜你喜欢视频  "+ data.name);
        Singleton<Global>.Instance.CurrentPlaySenceType = "3";
        Singleton<Global>.Instance.CurrentItemVod = CurrentItemVod;
        Singleton<PlayVideoManagr>.Instance.PlayVideo(data.id, tempDetail != null ? tempDetail.vodInfo.displayType : data.displayType);
    }

    /// <summary>
    /// On success it stores the detail, makes the item clickable again, refreshes the favorite
    /// icon, then runs the serial check and the play selection in that order.
    /// </summary>
    void OnGetVodDetailHandler(bool success, string error, object data, HttpHelperRequest request, HttpHelperResponse response)
    {
        if (success)
        {
            tempDetail = data as VRVodDetailRespVo;
            cg.blocksRaycasts = true;
            cg.interactable = true;
            updateFavIconStatus();
            Debug.Log("获取到当前视频详情");
            if (cg.interactable)
            {
                JudgeisSerial(tempDetail);
                JudgePlayTypeToPlay();
            }
        }
        else
        {
            Debug.Log("播放此视频发生异常！");
        }
    }

    /// <summary>
    /// Marks the item as serial when it has an episode list or a non-empty father list.
    /// JudgePlayTypeToPlay reads the global flag, so this must run first.
    /// </summary>
    private void JudgeisSerial(VRVodDetailRespVo data)
    {
        if (data.sitcoms != null && data.sitcoms.list != null)
        {
            Singleton<Global>.Instance.isSerial = true;
        }
        else if (data.fathervodlist != null && data.fathervodlist.Length != 0)
        {
            Singleton<Global>.Instance.isSerial = true;
        }
        else
        {
            Singleton<Global>.Instance.isSerial = false;
        }
        Debug.Log("YC ===================> 当前节目 是否是 剧集：" + Singleton<Global>.Instance.isSerial);
    }

    /// <summary>
    /// Chooses which id and media file to request, or opens an H5 page instead. Every playback
    /// request reports back to OnPlayVodHandler.
    /// </summary>
    private void JudgePlayTypeToPlay()
    {
        string playCode = null;
        string mediaFileId = null;
        if (Singleton<Global>.Instance.isSerial == true) //剧集类型
        {
            // A non-empty father list means this detail already describes a single episode, so its
            // own id and first media file are requested.
            Singleton<Global>.Instance.SerialName = tempDetail.vodInfo.vodName;
            //判定是父剧集还是子集
            if (tempDetail.fathervodlist != null && tempDetail.fathervodlist.Length != 0)
            {
                playCode = tempDetail.vodInfo.vodId;
                // Falls back to an empty string when the detail lists no media files.
                mediaFileId = tempDetail.vodInfo.mediaFiles.Length != 0 ? tempDetail.vodInfo.mediaFiles[0].mediaFileId : "";
            }
            else
            {
                // Cleared first, so only an episode matched from the bookmark is recorded as
                // current.
                Singleton<Global>.Instance.CurrentSitcomsList = null;
                Bookmark bookmark = null;
                if (tempDetail.vodInfo.bookmark != null && tempDetail.vodInfo.bookmark.subContentID != null)
                {
                    bookmark = tempDetail.vodInfo.bookmark;
                }

                if (bookmark != null)
                {
                    // Linear search for the bookmarked episode: with subContentID "B" and episode
                    // ids A, B, C, index 1 matches and its first media file is used.
                    for (int i = 0; i < tempDetail.sitcoms.list.Length; i++)
                    {
                        if (tempDetail.sitcoms.list[i].vodId == bookmark.subContentID)
                        {
                            Singleton<Global>.Instance.CurrentSitcomsList = tempDetail.sitcoms.list[i];
                            playCode = tempDetail.sitcoms.list[i].vodId;
                            mediaFileId = tempDetail.sitcoms.list[i].mediafiles[0].mediaFileId;
                            break;
                        }
                    }
                }
                else
                {
                    Debug.Log("没服务器记录  1集");
                    // With no bookmark, playback starts from the first episode.
                    playCode = tempDetail.sitcoms.list[0].vodId;
                    mediaFileId = tempDetail.sitcoms.list[0].mediafiles[0].mediaFileId;
                }
            }
            Singleton<APIHelper>.Instance.PlayVod(playCode, mediaFileId, OnPlayVodHandler);
        }
        else
        {
            // The H5 branch needs a click target of that detail type on an item whose vodId is not
            // "0"; anything else falls through to the VOD or live handling.
            if (Singleton<Global>.Instance.CurrentItemVod.vodId != "0" && Singleton<Global>.Instance.CurrentItemVod.zjContentOfClick != null
                && Singleton<Global>.Instance.CurrentItemVod.zjContentOfClick.detailType == "0010")
            {   //H5页面播放

                string urlpath = Singleton<Global>.Instance.CurrentItemVod.zjContentOfClick.url;
                Singleton<Global>.Instance.loadWebUrl = urlpath;

                // Takes the page name from the URL, e.g. "a/b/page.jsp?k=1" splits on ".jsp" into
                // "a/b/page" and "?k=1", the last "/" segment is "page", and webName becomes
                // "page.jsp".
                string[] strList = urlpath.Split(new string[] { ".jsp" }, StringSplitOptions.RemoveEmptyEntries);
                string[] webNameList = strList[0].Split('/');
                Singleton<Global>.Instance.webTitle = Singleton<Global>.Instance.CurrentItemVod.zjContentOfClick.pageName;
                Singleton<Global>.Instance.webName = webNameList[webNameList.Length - 1] + ".jsp";
                Debug.Log("H5 真实 页面名称：" + Singleton<Global>.Instance.webName);
                //和中心库做交互用
                Singleton<APIHelper>.Instance.AppOwnH5("4", Singleton<Global>.Instance.webName, Singleton<Global>.Instance.CurrentItemVod.ivopSrcCode, Singleton<Global>.Instance.CurrentItemVod.ivopPsrcCode, "0");

                // Switches to the web view scene, then repositions the main UI if one is present.
                SceneManager.LoadScene("ShowWebView");

                UIMainManager uimg = GameObject.FindObjectOfType(typeof(UIMainManager)) as UIMainManager;
                if (uimg)
                    uimg.SetMainUIPosition();
            }
            else
            {
                // A vodType of "0" requests the detail's own vodId. Otherwise the live branch
                // applies only when the detail's vodtype is "1" and channel info exists.
                if (Singleton<Global>.Instance.CurrentItemVod.vodType == "0")
                {  //点播节目类型
                    mediaFileId = tempDetail.vodInfo.mediaFiles.Length != 0 ? tempDetail.vodInfo.mediaFiles[0].mediaFileId : "";
                    Debug.Log("点播节目类型");
                    Singleton<APIHelper>.Instance.PlayVod(tempDetail.vodInfo.vodId, mediaFileId, OnPlayVodHandler);
                }
                else
                {
                    if (tempDetail.vodInfo.vodtype == "1" && Singleton<Global>.Instance.CurrentItemVod.zjChannelInfo != null)
                    {  //直播节目类型

                        Debug.Log("直播节目类型");

                        // Times are compared as 14-digit yyyyMMddHHmmss numbers, whose numeric
                        // order matches chronological order. Before the start time nothing is
                        // requested.
                        DateTime currentTime = DateTime.Now.ToLocalTime();
                        try
                        {
                            if (long.Parse(currentTime.ToString("yyyyMMddHHmmss")) < long.Parse(Singleton<Global>.Instance.CurrentItemVod.zjChannelInfo.startTime))
                            {
                                Debug.Log("直播前");
                            }
                            else if (long.Parse(currentTime.ToString("yyyyMMddHHmmss")) > long.Parse(Singleton<Global>.Instance.CurrentItemVod.zjChannelInfo.endTime) - 5)
                            {
                                Debug.Log("直播后");
                                Singleton<Global>.Instance.businessType = "CUTV";
                                Singleton<APIHelper>.Instance.PlayChannel(Singleton<Global>.Instance.CurrentItemVod, "CUTV", OnPlayVodHandler);
                            }
                            else
                            {
                                Singleton<Global>.Instance.businessType = "BTV";
                                Singleton<APIHelper>.Instance.PlayChannel(Singleton<Global>.Instance.CurrentItemVod, "BTV", OnPlayVodHandler);
                            }
                        }
                        catch (Exception)
                        {
                            // A start or end time that does not parse as a number lands here and
                            // is played as BTV.
                            Singleton<Global>.Instance.businessType = "BTV";
                            Singleton<APIHelper>.Instance.PlayChannel(Singleton<Global>.Instance.CurrentItemVod, "BTV", OnPlayVodHandler);
                        }
                    }
                    else
                    {  //其他

                        // Other types request CurrentItemVod's vodId together with the detail's
                        // first media file.
                        mediaFileId = tempDetail.vodInfo.mediaFiles.Length != 0 ? tempDetail.vodInfo.mediaFiles[0].mediaFileId : "";

                        Debug.Log("其他节目类型");
                        Singleton<APIHelper>.Instance.PlayVod(Singleton<Global>.Instance.CurrentItemVod.vodId, mediaFileId, OnPlayVodHandler);
                    }
                }
            }
            
        }


    }

    /// <summary>
    /// On success it stores the play info. When a test video format is set, it first overwrites
    /// tempDetail's zjVrPlayType, and that value picks the scene. Both branches then publish the
    /// detail and play info to Global and load the scene.
    /// </summary>
    void OnPlayVodHandler(bool success, string error, object data, HttpHelperRequest request, HttpHelperResponse response)
    {
        if (success)
        {
            PlayVodRespVo vod = data as PlayVodRespVo;
            Debug.Log(" to play...");
            tempPlayInfo = vod;
            if (Singleton<Global>.Instance.TestVideoFormat != VideoFormat.Default)
            {
                Singleton<Global>.Instance.PlaySceneCurrentVODDetail = Singleton<Global>.Instance.CurrentVODDetail;
                switch (Singleton<Global>.Instance.TestVideoFormat)
                {
                    case VideoFormat.Sphere3DLR:
                        Singleton<Global>.Instance.PlaySceneCurrentVODDetail.vodInfo.vodtype = "0";
                        //此处，没有在detail字段中返回zjVRPlayType
                        tempDetail.vodInfo.zjVrPlayType = "4";
                        Singleton<Global>.Instance.CurrentVideoPlayinfo.playURL = "https://media.example/TestVideoType/3603DLR.mp4";
                        break;
                    case VideoFormat.Sphere3DUD:
                        Singleton<Global>.Instance.PlaySceneCurrentVODDetail.vodInfo.vodtype = "0";
                        tempDetail.vodInfo.zjVrPlayType = "5";
                        Singleton<Global>.Instance.CurrentVideoPlayinfo.playURL = "https://media.example/TestVideoType/3603DLR.mp4";
                        break;
                    case VideoFormat.Hemi3DLR:
                        Singleton<Global>.Instance.PlaySceneCurrentVODDetail.vodInfo.vodtype = "0";
                        tempDetail.vodInfo.zjVrPlayType = "7";
                        Singleton<Global>.Instance.CurrentVideoPlayinfo.playURL = " https://media.example/TestVideoType/1803DLR.mp4";
                        break;
                    case VideoFormat.Hemi2D:
                        Singleton<Global>.Instance.PlaySceneCurrentVODDetail.vodInfo.vodtype = "0";
                        tempDetail.vodInfo.zjVrPlayType = "8";
                        Singleton<Global>.Instance.CurrentVideoPlayinfo.playURL = "https://media.example/TestVideoType/1802D.mp4";
                        break;
                    case VideoFormat.Sphere2D:
                        Singleton<Global>.Instance.PlaySceneCurrentVODDetail.vodInfo.vodtype = "0";
                        tempDetail.vodInfo.zjVrPlayType = "6";
                        Singleton<Global>.Instance.CurrentVideoPlayinfo.playURL = "https://media.example/TestVideoType/3602D.mp4";
                        break;
                    case VideoFormat.Normal2D:
                        Singleton<Global>.Instance.PlaySceneCurrentVODDetail.vodInfo.vodtype = "0";
                        tempDetail.vodInfo.zjVrPlayType = "1";
                        Singleton<Global>.Instance.CurrentVideoPlayinfo.playURL = "https://media.example/TestVideoType/Normal2D.mp4";
                        break;
                    case VideoFormat.Normal3DLR:
                        Singleton<Global>.Instance.PlaySceneCurrentVODDetail.vodInfo.vodtype = "0";
                        tempDetail.vodInfo.zjVrPlayType = "3";
                        Singleton<Global>.Instance.CurrentVideoPlayinfo.playURL = "https://media.example/Videos/Mp4/3DLRGirl.mp4";
                        break;
                    case VideoFormat.Normal3DUD:
                        Singleton<Global>.Instance.PlaySceneCurrentVODDetail.vodInfo.vodtype = "0";
                        tempDetail.vodInfo.zjVrPlayType = "2";
                        Singleton<Global>.Instance.CurrentVideoPlayinfo.playURL = "https://media.example/TestVideoType/Normal3DTB.mp4";
                        break;
                    default:
                        break;
                }

                GameObject mainui = GameObject.Find("MainUI");
                if (mainui)
                {
                    mainui.GetComponent<UIMainManager>().SetMainUIPosition();
                }
                Singleton<Global>.Instance.CurrentVODDetail = tempDetail;
                Singleton<Global>.Instance.PlaySceneCurrentVODDetail = tempDetail;
                Singleton<Global>.Instance.CurrentVideoPlayinfo = tempPlayInfo;
                StartCoroutine(LoadScene(tempDetail.vodInfo.zjVrPlayType));
            }
            else
            {
                GameObject mainui = GameObject.Find("MainUI");
                if (mainui)
                {
                    mainui.GetComponent<UIMainManager>().SetMainUIPosition();
                }
                Singleton<Global>.Instance.CurrentVODDetail = tempDetail;
                Singleton<Global>.Instance.PlaySceneCurrentVODDetail = tempDetail;
                Singleton<Global>.Instance.CurrentVideoPlayinfo = tempPlayInfo;
                StartCoroutine(LoadScene(tempDetail.vodInfo.zjVrPlayType));
            }

        }
        else
        {
            // A failed play check shows the login UI when there is no user id or the id contains
            // the guest marker. Otherwise the response body is parsed as a product list for the
            // order popup.
            Debug.Log("播放鉴权未通过" + response.text);

            //计费鉴权未通过，显示登录界面
            if (string.IsNullOrEmpty(Singleton<Global>.Instance.UserID) || Singleton<Global>.Instance.UserID.Contains("游客"))
            {
                GameObject mainui = GameObject.Find("MainUI");
                if (mainui != null)
                {
                    mainui.GetComponent<UIMainManager>().ReSetMainUIPosition();
                }
                if (mainui != null)
                {
                    mainui.GetComponent<UIMainManager>().ShowUserLoginUI();
                }
            }
            else
            {
                PopupProductOrderManager mgr = PopupProductOrderManager.Instance;
                PopupProductListRespVo obj = Newtonsoft.Json.JsonConvert.DeserializeObject<PopupProductListRespVo>(response.text);
                mgr.ShowProductList(obj, this.tempDetail);
                // The order popup reports back through OnActionHandler, which can load the scene
                // without a new play request.
                mgr.OnActionHandler += OnActionHandler;
                Debug.Log("顯示產品訂購界面");
            }

        }

    }


    /// <summary>
    /// After a successful order it publishes the cached detail and play info and loads the scene.
    /// Any other outcome shows a timed message box.
    /// </summary>
    void OnActionHandler(bool action, bool success, PopupProductOrderManager mgr)
    {
        if (action && success)
        {
            Singleton<Global>.Instance.CurrentVODDetail = tempDetail;
            Singleton<Global>.Instance.PlaySceneCurrentVODDetail = tempDetail;
            Singleton<Global>.Instance.CurrentVideoPlayinfo = tempPlayInfo;
            mgr.ClosePanel();
            StartCoroutine(LoadScene(tempDetail.vodInfo.zjVrPlayType));
        }
        else
        {
            Singleton<MessageBox>.Instance.ShowNoBtnBox("订购产品失败!", Color.white, 3);
        }
    }

    /// <summary>
    /// Loading begins two frames after the coroutine starts. Play types 1-3 map to PlaySceneIMAX,
    /// 4-6 to PlayScene360, and 7-8 to PlayScene180.
    /// </summary>
    IEnumerator LoadScene(string vodmodel)
    {
        yield return null;
        yield return null;
        string SceneName = null;
        switch (vodmodel)
        {
            case "1"://2D
            case "2"://3D-上下
            case "3"://3D-左右
                SceneName = "PlaySceneIMAX";
                break;
            case "4"://3D影片-左右-360
            case "5"://3D影片-上下-360
            case "6"://2D影片-360
                SceneName = "PlayScene360";
                break;
            case "7":
            case "8"://2D&3D影片-180
                SceneName = "PlayScene180";
                break;
        }
        yield return SceneManager.LoadSceneAsync(SceneName);
    }


    /// <summary>
    /// Requires tempDetail; an isFavorite of "1" shows the collected sprite and any other value
    /// shows the uncollected one.
    /// </summary>
    void updateFavIconStatus()
    {
        Image img = btnCollect.transform.Find("Image").GetComponent<Image>();
        if (tempDetail.vodInfo.isFavorite == "1")
        {
            img.sprite = Resources.Load<Sprite>("icon/Icon_Collected");
        }
        else
        {
            img.sprite = Resources.Load<Sprite>("icon/Icon_UnCollect");
        }
    }

    /// <summary>
    /// Clicks are ignored until the detail has loaded. The local favorite flag flips only after the
    /// server reports success, and then the icon and the favorites data are refreshed.
    /// </summary>
    void OnCollectHandler()
    {
        Debug.Log("点击收藏按钮");
        if (tempDetail != null && tempDetail.vodInfo != null)
        {
            if (tempDetail.vodInfo.isFavorite == "1")
            {
                Singleton<APIHelper>.Instance.FavoriteVODADDorDEL(tempDetail.vodInfo.vodId, FavoriteAction.DELETE,
                delegate (bool success, string msg, object data, HttpHelperRequest req, HttpHelperResponse resp)
                {
                    if (success)
                    {
                        tempDetail.vodInfo.isFavorite = "0";
                        updateFavIconStatus();
                        Singleton<PlayFavoriteManager>.Instance.UpdateEPGPlayFavoriteData(tempDetail.vodInfo.vodId);
                    }
                });
            }
            else
            {
                Singleton<APIHelper>.Instance.FavoriteVODADDorDEL(tempDetail.vodInfo.vodId, FavoriteAction.ADD,
                delegate (bool success, string msg, object data, HttpHelperRequest req, HttpHelperResponse resp)
                {
                    if (success)
                    {
                        tempDetail.vodInfo.isFavorite = "1";
                        updateFavIconStatus();
                        Singleton<PlayFavoriteManager>.Instance.UpdateEPGPlayFavoriteData(tempDetail.vodInfo.vodId);
                    }
                });
            }
        }
    }

    /// <summary>
    /// Entry point for a list entry. The poster downloads only while the object is active in the
    /// hierarchy. The detail request here only caches the reply and does not start playback.
    /// </summary>
    public void SetData(LikeRecommendExVideoInfo data)
    {
        this.data = data;
        SetTitle(data.name);
        Debug.Log("猜你喜欢海报 当前活动转态：" + gameObject.activeInHierarchy);
        if (gameObject.activeInHierarchy)
        {
            mTextureLoader.Download(data.picUrl.titlePicUrl);
        }
        SetUI();
        Singleton<APIHelper>.Instance.VRVodDetail(this.data.id, OnVodDetailHandler,"0");
    }

    /// <summary>
    /// The collect button is hidden for guest logins and for items whose vodtype is "1". A server
    /// badge with text replaces the 2D/180 badges; without one, those badges are filled in after a
    /// delay.
    /// </summary>
    void SetUI()
    {
        Debug.Log("YC ===================> UI 初始化  vodType：" + data.vodtype);
        if (Singleton<EPGLoginManager>.Instance.loginModel == LoginModel.LoginGuest || data.vodtype == "1")
            btnCollect.gameObject.SetActive(false);
        else
            btnCollect.gameObject.SetActive(true);

        //超级角标
        if (data.superScript != null && !string.IsNullOrEmpty(data.superScript.scriptFont))
        {
            if (superScript != null)
                superScript.Show(data.superScript);
            if (superScript2D && superScript180)
            {
                superScript2D.gameObject.SetActive(false);
                superScript180.gameObject.SetActive(false);
            }
        }
        else
        {
            if (superScript != null)
                superScript.Hide();
            if (superScript2D && superScript180)
            {
                // SetSuperScript2D reads CurrentItemVod.zjVrPlayType, which is set 0.2 s after the
                // detail reply arrives. If it is still unset when this fires, the badges end up
                // hidden.
                Invoke("SetSuperScript2D", 0.3f);
            }
        }
    }
    /// <summary>
    /// Unlike OnGetVodDetailHandler, this only caches the detail and refreshes the icon. The copy
    /// into CurrentItemVod is delayed by 0.2 s.
    /// </summary>
    void OnVodDetailHandler(bool success, string error, object data, HttpHelperRequest request, HttpHelperResponse response)
    {
        if (success)
        {
            tempDetail = data as VRVodDetailRespVo;
            updateFavIconStatus();
            Invoke("InitVRContentListVodItemRespVo", 0.2f);
        }
    }
    /// <summary>
    /// Fills the item that AutoPlayVideoPlayHandler hands to Global: ids come from the detail, and
    /// the source codes come from the list data.
    /// </summary>
    void InitVRContentListVodItemRespVo()
    {
        //缓存 当前节目的数据
        CurrentItemVod.vodId = tempDetail.vodInfo.vodId;
        CurrentItemVod.cpId = tempDetail.vodInfo.cpId;
        CurrentItemVod.vodName = tempDetail.vodInfo.vodName;
        CurrentItemVod.zjVrPlayType = tempDetail.vodInfo.zjVrPlayType;
        CurrentItemVod.ivopSrcCode = data.ivopSrcCode;
        CurrentItemVod.ivopPsrcCode = data.ivopPsrcCode;
    }

    /// <summary>
    /// Only the GVR device models adjust the layout. Each character in U+4E00–U+9FA5 counts as one
    /// unit, other characters count as half a unit rounded up, and any of the listed brackets adds
    /// 2 once.
    /// </summary>
    void SetTitle(string name)
    {
        mtxtTitle.text = name;
        if (Singleton<SDKGlobalManager>.Instance.sdkDefaultModel != EquipmentModel.GVR && Singleton<SDKGlobalManager>.Instance.sdkDefaultModel != EquipmentModel.GVRSDK)
            return;

        MatchCollection results = Regex.Matches(name, @"[\u4E00-\u9FA5]+");
        int size = 0;
        foreach (var result in results)
        {
            size += result.ToString().Length;
        }
        // Example: 10 CJK characters plus 5 others gives 10 + ceil(5/2) = 13, which exceeds 12, so
        // the title is left-aligned in a 65 by 50 rect.
        int extraLength = mtxtTitle.text.Length - size;
        if (extraLength > 0)
        {
            extraLength = Mathf.CeilToInt(extraLength / 2f);
            size += extraLength;
        }
        //特殊符号2字符
        if (name.Contains("（") || name.Contains("）") ||
            name.Contains("《") || name.Contains("》"))
        {
            size += 2;
        }

        if (size > 12)
        {
            mtxtTitle.alignment = TextAlignmentOptions.Left;
            rect.sizeDelta = new Vector2(size * 5f, 50f);
        }
        else
        {
            mtxtTitle.alignment = TextAlignmentOptions.Center;
        }
        originalVec = rect.sizeDelta;
        ResetTextSliding(Singleton<Global>.Instance.isVR);
    }

    /// <summary>
    /// Starts or stops the VR title scroll and rewinds it to the beginning.
    /// </summary>
    public void InitTextSliding(bool isStart)
    {
        isSliding = isStart;
        hScrollbar.value = 0;
        hValue = 0;
    }

    public void ResetTextSliding(bool isVR)
    {
        if(isVR)
        {
            if (hScrollbar)
            {
                hScrollbar.value = 0;
            }
        }
        else
        {
            if (hScrollbar)
            {
                hScrollbar.value = 0;
            }
        }
    }

    /// <summary>
    /// Advances 0.01 per call and clamps at 1, so a scroll from 0 reaches the end after 100 fixed
    /// steps and then stays there.
    /// </summary>
    void SetTextSliding()
    {
        hValue += 0.01f;
        hValue = hValue <= 1.0f ? hValue : 1.0f;
        if (hScrollbar)
        {
            hScrollbar.value = hValue;
        }
    }

    /// <summary>
    /// Scrolling advances only while sliding is enabled and the global VR flag is set.
    /// </summary>
    private void FixedUpdate()
    {
        if(isSliding && Singleton<Global>.Instance.isVR)
        {
            SetTextSliding();
        }
    }

    /// <summary>
    /// Badge texts by play type: 4 or 5 shows 3D and 360°, 6 shows 2D and 360°, 7 shows 3D and
    /// 180°, 8 shows 2D and 180°. Any other value hides both badges.
    /// </summary>
    void SetSuperScript2D()
    {
        superScript2D.gameObject.SetActive(true);
        superScript180.gameObject.SetActive(true);

        if (CurrentItemVod.zjVrPlayType == "4" || CurrentItemVod.zjVrPlayType == "5")
        {
            superScript2D.GetChild(0).GetComponent<TextMeshProUGUI>().text = "3D";
            superScript180.GetChild(0).GetComponent<TextMeshProUGUI>().text = "360°";
        }
        else if (CurrentItemVod.zjVrPlayType == "6")
        {
            superScript2D.GetChild(0).GetComponent<TextMeshProUGUI>().text = "2D";
            superScript180.GetChild(0).GetComponent<TextMeshProUGUI>().text = "360°";
        }
        else if (CurrentItemVod.zjVrPlayType == "7")
        {
            superScript2D.GetChild(0).GetComponent<TextMeshProUGUI>().text = "3D";
            superScript180.GetChild(0).GetComponent<TextMeshProUGUI>().text = "180°";
        }
        else if (CurrentItemVod.zjVrPlayType == "8")
        {
            superScript2D.GetChild(0).GetComponent<TextMeshProUGUI>().text = "2D";
            superScript180.GetChild(0).GetComponent<TextMeshProUGUI>().text = "180°";
        }
        else
        {
            superScript2D.gameObject.SetActive(false);
            superScript180.gameObject.SetActive(false);
        }
    }
}
