/*
 * A search-result poster item: Awake wires its play and collect buttons, adds a collider and
 * subscribes to favorite-change dispatch events, and InitData then fills the title, corner badges
 * and poster and requests the VOD detail. The detail callback stores `detail` and hands it with
 * `image` to PlayFavoriteManager to set the collect icon, so any code reading `detail` must fall
 * back to `data` until that reply arrives. Clicking play copies the search data into a new
 * VRContentListVodItemRespVo, stores it in Global and passes it on to playback. Subscriptions come
 * in pairs: the dispatch listener lives from Awake to OnDestroy, while the VR-mode and
 * favorite-refresh handlers live from OnEnable to OnDisable.
 */
using ZENNETO.StanderMobile.Network;
using ZENNETO.StanderMobile.Utilites;
using DG.Tweening;
using SydeviaSDK.Network;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using WelvaVan;
using TMPro;

public class VideoSearchItem : MonoBehaviour
{

    /// <summary>
    /// Serialized, but Awake overwrites it with the "buttons/Btn_play" lookup, so the inspector
    /// value is replaced.
    /// </summary>
    [SerializeField] private Button PlayBtn;
    /// <summary>
    /// The Button on the item root itself; clicking anywhere on the poster plays, except on the
    /// device models excluded in Awake.
    /// </summary>
    private Button PlayBtn2DMode;

    [SerializeField] private Button CollectBtn;

    private bool isCurrentPlaySelf = false;

    [SerializeField] TextMeshProUGUI titleTxt;
    /// <summary>
    /// Passed to PlayFavoriteManager as the collect icon; if left empty in the inspector, Awake
    /// takes the Image on the collect button's third child.
    /// </summary>
    [SerializeField] Image image;

    /// <summary>
    /// First TextureLoader among the children; InitData resets it and loadPoster downloads into it.
    /// </summary>
    private TextureLoader loader;

    /// <summary>
    /// Set by InitData and read later by the click, poster and refresh paths.
    /// </summary>
    public WelvaVan.SearchContentData data;
    /// <summary>
    /// Reset to null by every InitData and filled only when VideoDetailCallback succeeds, so
    /// readers check it for null.
    /// </summary>
    public WelvaVan.VRVodDetailRespVo detail;

    //超级角标
    public VideoThumbSuperScript superScript;
    //2D模式
    public Transform superScript2D;
    //180模式
    public Transform superScript180;

    bool isClicked = false;

    void Awake()
    {
        // Sized 650 by 350 local units and centred on the item, added at runtime so every instance
        // has one.
        BoxCollider collider = gameObject.AddComponent<BoxCollider>();
        collider.size = new Vector3(650, 350, 1);
        collider.center = new Vector3(0, 0, 0);

        // These lookups depend on the prefab hierarchy; a missing child makes Find return null and
        // GetComponent throw.
        PlayBtn = transform.Find("buttons/Btn_play").GetComponent<Button>();
        CollectBtn = transform.Find("buttons/Btn_Collection").GetComponent<Button>();
        PlayBtn2DMode = transform.GetComponent<Button>();

        transform.GetComponent<Animator>().enabled = true;
        PlayBtn.onClick.AddListener(OnClick2PlayHandler);
        // Matches on the enum's name text, so any model whose name contains either substring gets
        // no whole-item click and plays only from PlayBtn.
        if (SDKGlobalManager.Instance.sdkDefaultModel.ToString().Contains("Pico") == false && SDKGlobalManager.Instance.sdkDefaultModel.ToString().Contains("HVR") == false)
        {
            PlayBtn2DMode.onClick.AddListener(OnClick2PlayHandler);
        }
        CollectBtn.onClick.AddListener(OnClick2CollectHandler);

        titleTxt = transform.Find("Backgrounds/Title Text Hover").GetComponent<TextMeshProUGUI>();
        if (image == null)
        {
            image = CollectBtn.transform.GetChild(2).GetComponent<Image>();
        }

        loader = transform.GetComponentInChildren<TextureLoader>();

        //处理EPG用户登录后无法收藏的问题 暂时以游客账号做判断
        if (string.IsNullOrEmpty(Global.Instance.UserID) || Global.Instance.UserID == "游客")
        {
            // For a guest (empty UserID or the guest name string) on these three models, the
            // collect button starts hidden; InitUI later sets it again from the login model on
            // every InitData.
            switch (SDKGlobalManager.Instance.sdkDefaultModel)
            {
                case EquipmentModel.Pico:
                case EquipmentModel.Skyworth:
                case EquipmentModel.HVR:
                    CollectBtn.gameObject.SetActive(false);
                    break;
                default:
                    break;
            }
        }

        // Added once and removed only in OnDestroy, so favorite changes still reach the item while
        // it is disabled.
        DispatchCenter.Instance.AddEventListener(DispatchType.UpdateFavorite, OnUpdateFavoriteStatusHandler);
    }


    void OnEnable()
    {
        //没有添加插件的设备，加监听 GVR SDK抽出来了
        if (SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.GVR || SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.GVRSDK) 
        {
            VRViewManager.Instance.OnVRModeChanged += OnVRModeChanged;
        }
        PlayFavoriteManager.Instance.UpdatePlayFavoriteData += RefreshDetailData;
        isClicked = true;
        // Ensures a CanvasGroup left non-interactive elsewhere is re-enabled whenever the item is
        // shown.
        SetSearchItemInteractive(true);

        //到UIMain场景OnEnable后会触发GVR重置的逻辑，所以在OnEnable后调用VR检测未是否正常
        if (!Global.Instance.isVR)
        {
            PlayBtn.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            PlayBtn.transform.parent.gameObject.SetActive(true);
        }
    }

    public void SetSearchItemInteractive(bool isEnable)
    {
        // Does nothing when the item has no CanvasGroup.
        var canvasGroup = transform.GetComponent<CanvasGroup>();
        if (canvasGroup != null)
        {
            canvasGroup.interactable = isEnable;
            canvasGroup.blocksRaycasts = isEnable;
        }
    }

    bool currentVRMode = true;

    void Update()
    {
        // Compares the scene name every frame; outside "MainScene" it only sets isClicked.
        if (SceneManager.GetActiveScene().name != "MainScene")
        {
            //进入播放场景后重置状态
            if (isClicked == false)
            {
                isClicked = true;
            }
        }
    }

    /// <summary>
    /// Same show/hide rule as OnEnable, driven by the VR-mode event for the models subscribed
    /// there.
    /// </summary>
    void OnVRModeChanged(bool isVR)
    {
        //刷新按钮显示隐藏
        if (!isVR)
        {
            PlayBtn.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            PlayBtn.transform.parent.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Expects parameters as [vodId, isFavorite]; fewer than two elements throws. The flag is
    /// stored on any match, but only "1" and "0" change the sprite, e.g. "1" shows the collected
    /// sprite.
    /// </summary>
    private void OnUpdateFavoriteStatusHandler(DispatchType type, params object[] parameters)
    {
        if (parameters != null && detail != null)
        {
            object[] paramsList = parameters;

            string vodid = paramsList[0].ToString();
            string isFavorite = paramsList[1].ToString();

            Debug.LogWarning("收藏变化  当前:id" + detail.vodInfo.vodId + " 变化id:" + vodid);

            // Ignores changes for other videos, and all changes before the detail has arrived.
            if (detail.vodInfo.vodId == vodid)
            {
                detail.vodInfo.isFavorite = isFavorite;
                Debug.Log("Nemo--->收藏 Status = " + isFavorite);
                if (isFavorite == "1")
                {
                    // Looks up the child named "Image" under the collect button, independent of
                    // the `image` field.
                    CollectBtn.transform.Find("Image").GetComponent<Image>().sprite = ResourcesManager.Instance.collect;
                }
                else if (isFavorite == "0")
                {
                    CollectBtn.transform.Find("Image").GetComponent<Image>().sprite = ResourcesManager.Instance.nocollect;
                }
            }
        }
    }

    void OnDisable()
    {
        PlayFavoriteManager.Instance.UpdatePlayFavoriteData -= RefreshDetailData;
        if (SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.GVR || SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.GVRSDK) 
        {
            VRViewManager.Instance.OnVRModeChanged -= OnVRModeChanged;
        }
        SetSearchItemInteractive(true);
    }

    void OnDestroy()
    {
        DispatchCenter.Instance.RemoveListener(DispatchType.UpdateFavorite, OnUpdateFavoriteStatusHandler);
    }

    void OnClick2CollectHandler()
    {
        Debug.Log("点击收藏按钮");

        // Guests never toggle a favorite: three models open the login UI if a UIMainManager
        // exists, two models show a one-button message, others do nothing, and all return.
        if (string.IsNullOrEmpty(Global.Instance.UserID) || Global.Instance.UserID == "游客")
        {
            switch (SDKGlobalManager.Instance.sdkDefaultModel)
            {
                case EquipmentModel.Pico:
                case EquipmentModel.Skyworth:
                case EquipmentModel.HVR:
                    {
                        UIMainManager uIMainManager = GameObject.FindObjectOfType<UIMainManager>();
                        if (uIMainManager != null)
                        {
                            uIMainManager.ShowUserLoginUI();
                        }
                        break;
                    }
                case EquipmentModel.GVR:
                case EquipmentModel.GVRSDK:
                    MessageBox.Instance.ShowOneBtnBox("请登录后进行收藏!", Color.white, null, null);
                    break;
                default:
                    break;
            }
            return;
        }

        // Logged-in users hand the current detail and icon to the favorite manager; detail is
        // still null if the detail request has not returned.
        PlayFavoriteManager.Instance.FavoriteVODADDorDEL(detail, image);
    }

    private void SetPlayBtn2DModeInteractable(float time = 0)
    {
        // Acts only outside VR mode, disabling the whole-item button for `time` seconds before
        // re-enabling it.
        if (!Global.Instance.isVR)
        {
            StopCoroutine("RecoverPlayBtn2DModeInteractable");
            StartCoroutine(RecoverPlayBtn2DModeInteractable(time));
        }
    }

    IEnumerator RecoverPlayBtn2DModeInteractable(float time)
    {
        PlayBtn2DMode.interactable = false;
        yield return new WaitForSeconds(time);
        PlayBtn2DMode.interactable = true;
    }

    void OnClick2PlayHandler()
    {
        Debug.Log("点击播放按钮 开始获取详情" + data.vodId);
        // Fields not held by the search data are blanked; vodType is set to "0" here, so the test
        // below takes the play branch.
        VRContentListVodItemRespVo vodData = new VRContentListVodItemRespVo();
        vodData.cpId = data.cpId;
        vodData.isSpecialPic = "";
        vodData.ivopPsrcCode = data.ivopPsrcCode;
        vodData.ivopSrcCode = data.ivopSrcCode;
        vodData.mediaFileId = "";
        vodData.pbsShowName = "";
        vodData.picUrl = data.picUrl;
        vodData.subName = data.subName;
        vodData.url = "";
        vodData.vodId = data.vodId;
        vodData.vodName = data.vodName;
        vodData.vodType = "0";
        vodData.zjChannelInfo = null;
        ZJContentOfClick zjoc = new ZJContentOfClick();
        zjoc.detailType = "";
        // Copies the click-target block field by field, so data.zjContentOfClick must be non-null;
        // detailType is blanked rather than copied.
        zjoc.url = data.zjContentOfClick.url;
        zjoc.homeChannelId = data.zjContentOfClick.homeChannelId;
        zjoc.seriesCode = data.zjContentOfClick.seriesCode;
        zjoc.albumId = data.zjContentOfClick.albumId;
        zjoc.CPID = data.zjContentOfClick.CPID;
        zjoc.vipChannelId = data.zjContentOfClick.vipChannelId;
        zjoc.tvCategoryId = data.zjContentOfClick.tvCategoryId;
        zjoc.programmeDate = data.zjContentOfClick.programmeDate;
        zjoc.seekTime = data.zjContentOfClick.seekTime;
        zjoc.channelId = data.zjContentOfClick.channelId;
        zjoc.programmeId = data.zjContentOfClick.programmeId;
        zjoc.channelCode = data.zjContentOfClick.channelCode;
        zjoc.programmeCode = data.zjContentOfClick.programmeCode;
        zjoc.id = data.zjContentOfClick.id;
        zjoc.vodId = data.zjContentOfClick.vodId;
        zjoc.isExternalId = data.zjContentOfClick.isExternalId;
        zjoc.zjcolum1080flag = data.zjContentOfClick.zjcolum1080flag;
        zjoc.specifyMediaId = data.zjContentOfClick.specifyMediaId;
        zjoc.pageName = data.zjContentOfClick.pageName;
        vodData.zjContentOfClick = zjoc;
        vodData.zjVrPlayType = "";

        Global.Instance.CurrentPlaySenceType = "5";
        // The item and its id, name, type and VR play type are stored in Global before the jump or
        // play call below.
        Global.Instance.CurrentItemVod = vodData;
        Global.Instance.CurrentEPGVodId = vodData.vodId;
        Global.Instance.CurrentEPGVodName = vodData.vodName;
        Global.Instance.CurrentEPGVodType = vodData.vodType;
        Global.Instance.CurrentEPGVodzjVrPlayType = vodData.zjVrPlayType;

        Debug.LogError($"QZ ——————> 海报数据：{LitJson.JsonMapper.ToJson(data)}");

        if (vodData.vodType != "0")
        {
            Debug.LogError("QZ ——————> 非点播 跳转内容");

            // displayType comes from the detail once it has arrived, otherwise from the search
            // data.
            VideoContentJumpManager.Instance.ContentJump(vodData, detail != null ? detail.vodInfo.displayType : data.displayType);
        }
        else
        {
            Debug.LogError("QZ ——————> 点播 播放视频");

            PlayVideoManagr.Instance.PlayVideo(vodData.vodId, detail != null ? detail.vodInfo.displayType : data.displayType);
        }
    }

    public void Clear()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Order matters: data is stored and detail cleared before the poster coroutine, badges and
    /// detail request read them.
    /// </summary>
    public void InitData(SearchContentData data)
    {
        Debug.Log("更新搜索视频海报信息 " + data.vodName);
        this.data = data;
        detail = null;

        if (titleTxt != null)
        {
            // The name passes through EmojiManager.ReplaceEmojiFont before display.
            titleTxt.text = EmojiManager.ReplaceEmojiFont(data.vodName);
        }
        if (loader != null)
        {
            // Resets the poster to the default picture so a reused item does not show the previous
            // poster while the new one loads.
            loader.SetDefaultPic(null);
        }
        StopCoroutine("loadPoster");
        StartCoroutine(loadPoster());

        //设置角标
        if (this.data.superScript != null && !string.IsNullOrEmpty(this.data.superScript.scriptFont))
        {
            if (superScript != null)
            {
                superScript.Show(data.superScript);
            }

            //2D模式
            if (superScript2D && superScript180)
            {
                superScript2D.gameObject.SetActive(false);
                superScript180.gameObject.SetActive(false);
            }
        }
        else
        {
            if (superScript != null)
            {
                superScript.Hide();
            }

            //2D模式
            if (superScript2D && superScript180)
            {
                // If the detail reply takes longer than 0.3 s, SetSuperScript2D sees a null
                // detail, reads "", and hides both badges.
                Invoke("SetSuperScript2D", 0.3f);
            }
        }

        InitUI();

        InitDetailData();
    }

    /// <summary>
    /// Reads `data` after the half-second wait, so a newer InitData's picUrl is the one downloaded;
    /// an empty URL leaves the default picture.
    /// </summary>
    IEnumerator loadPoster()
    {
        yield return new WaitForSeconds(0.5f);
        if (!string.IsNullOrEmpty(data.picUrl))
        {
            loader.Download(data.picUrl);
        }
    }

    /// <summary>
    /// 获取详情接口
    /// </summary>
    void InitDetailData()
    {
        //请求点播详情数据 来更新收藏按钮
        APIHelper.Instance.VRVodDetail(data.vodId, VideoDetailCallback, "0");
    }

    void RefreshDetailData(string vodId)
    {
        // Only refreshes when the manager's vodId matches this item's video.
        if (vodId == data.vodId)
        {
            Debug.LogError($"QZ ——————> 搜索 刷新详情: {data.vodName}");

            APIHelper.Instance.VRVodDetail(data.vodId, VideoDetailCallback, "0");
        }
    }

    /// <summary>
    /// The `data` parameter shadows the field; on success the result is cast, and a non-matching
    /// type leaves `detail` null.
    /// </summary>
    void VideoDetailCallback(bool success, string error, System.Object data, HttpHelperRequest request, HttpHelperResponse response)
    {
        if (success)
        {
            detail = data as WelvaVan.VRVodDetailRespVo;

            //初始化点播收藏相关
            PlayFavoriteManager.Instance.InitUpdateFavoriteStatus(detail, image);
        }
        else
        {
            Debug.LogError("获取详情失败:" + response.message);
        }
    }

    void InitUI()
    {
        // Guest logins hide the collect button; any other login model shows it, whatever Awake
        // decided.
        if (EPGLoginManager.Instance.loginModel == LoginModel.LoginGuest)
        {
            CollectBtn.gameObject.SetActive(false);
        }
        else
        {
            CollectBtn.gameObject.SetActive(true);
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        
    }

    /// <summary>
    /// Maps zjVrPlayType to the two labels: "4" or "5" gives 3D and 360°, "6" gives 2D and 360°,
    /// "7" gives 3D and 180°, "8" gives 2D and 180°, and anything else, including "" with no
    /// detail, hides both.
    /// </summary>
    void SetSuperScript2D()
    {
        superScript2D.gameObject.SetActive(true);
        superScript180.gameObject.SetActive(true);
        string zjVrPlayType = detail != null ? detail.vodInfo.zjVrPlayType : "";

        if (zjVrPlayType == "4" || zjVrPlayType == "5")
        {
            // Each label is the TextMeshProUGUI on the badge's first child.
            superScript2D.GetChild(0).GetComponent<TextMeshProUGUI>().text = "3D";
            superScript180.GetChild(0).GetComponent<TextMeshProUGUI>().text = "360°";
        }
        else if (zjVrPlayType == "6")
        {
            superScript2D.GetChild(0).GetComponent<TextMeshProUGUI>().text = "2D";
            superScript180.GetChild(0).GetComponent<TextMeshProUGUI>().text = "360°";
        }
        else if (zjVrPlayType == "7")
        {
            superScript2D.GetChild(0).GetComponent<TextMeshProUGUI>().text = "3D";
            superScript180.GetChild(0).GetComponent<TextMeshProUGUI>().text = "180°";
        }
        else if (zjVrPlayType == "8")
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
