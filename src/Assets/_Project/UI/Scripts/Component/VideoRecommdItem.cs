/*
 * Drives one recommended-video poster tile in the main UI: it shows the title, poster and badges,
 * loads the video's detail, toggles the favorite and starts playback. Awake finds the buttons by
 * child path and wires their clicks. InitData fills the UI and requests the detail, and
 * VideoDetailCallback stores it in detail and passes it, with the favorite image, to
 * PlayFavoriteManager. A play click copies the poster data into a list-item record, stores it in
 * Global and hands the vod id to PlayVideoManagr. Favorite changes arrive through the
 * DispatchCenter UpdateFavorite event and PlayFavoriteManager.UpdatePlayFavoriteData; the first is
 * wired in Awake and OnDestroy, the second in OnEnable and OnDisable.
 */
using ZENNETO.StanderMobile.Utilites;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using WelvaVan;
using SydeviaSDK.Network;
using LitJson;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

/// <summary>
/// MainUI-推荐视频海报item脚本
/// </summary>
public class VideoRecommdItem : MonoBehaviour
{

    /// <summary>
    /// Awake overwrites this field from the child path "buttons/Btn_play", so any inspector value
    /// is replaced.
    /// </summary>
    [SerializeField]
    /// <summary>
    /// 播放按钮
    /// </summary>
    private Button PlayBtn;
    /// <summary>
    /// 2D播放按钮
    /// </summary>
    private Button PlayBtn2DMode;
    /// <summary>
    /// 收藏按钮
    /// </summary>
    [SerializeField]
    private Button CollectBtn;
    /// <summary>
    /// 标题字段
    /// </summary>
    [SerializeField]
    private TextMeshProUGUI titleTxt;
    /// <summary>
    /// Image handed to PlayFavoriteManager to show favorite state; if it is left unassigned, Awake
    /// takes the collect button's third child.
    /// </summary>
    [SerializeField]
    private UnityEngine.UI.Image image;
    /// <summary>
    /// 图片加载器
    /// </summary>
    private TextureLoader loader;
    /// <summary>
    /// 当前数据类
    /// </summary>
    public HotRecommdVodData data;
    /// <summary>
    /// 视频详情
    /// </summary>
    public VRVodDetailRespVo detail;
    /// <summary>
    /// superScript shows a badge supplied with the poster data; superScript2D and superScript180
    /// are label pairs filled by SetSuperScript2D, and they are touched only when both are
    /// assigned.
    /// </summary>
    public VideoThumbSuperScript superScript;
    public Transform superScript2D;
    public Transform superScript180;
    private bool isClicked = false;

    private void Awake()
    {
        // Gives the tile a 3D box collider 420 by 233 by 1 in local units.
        gameObject.AddComponent<BoxCollider>().size = new Vector3(420, 233, 1);
        // These child paths must exist: Find returns null and the GetComponent call on it then
        // throws, stopping the rest of Awake.
        PlayBtn = transform.Find("buttons/Btn_play").GetComponent<Button>();
        CollectBtn = transform.Find("buttons/Btn_Collection").GetComponent<Button>();
        // The tile root is itself a button, the one used for 2D-mode play clicks.
        PlayBtn2DMode = transform.GetComponent<Button>();
        transform.GetComponent<Animator>().enabled = true;
        PlayBtn.onClick.AddListener(OnClick2PlayHandler);
        // Matches by the enum name, so any model whose name contains "Pico" (PicoLauncher as well
        // as Pico) or "HVR" plays only through Btn_play, not through a click on the whole tile.
        if (!SDKGlobalManager.Instance.sdkDefaultModel.ToString().Contains("Pico") && !SDKGlobalManager.Instance.sdkDefaultModel.ToString().Contains("HVR"))
        {
            PlayBtn2DMode.onClick.AddListener(OnClick2PlayHandler);
        }
        CollectBtn.onClick.AddListener(OnClick2CollectHandler);
        // The title is always looked up by path, whatever the inspector holds.
        titleTxt = transform.Find("Backgrounds/Title Text Hover").GetComponent<TextMeshProUGUI>();
        if (!image)
        {
            image = CollectBtn.transform.GetChild(2).GetComponent<Image>();
        }
        loader = transform.GetComponentInChildren<TextureLoader>();

        // Guests (empty user ID or "游客") on Pico, Skyworth or HVR lose the collect button; on GVR
        // and GVRSDK it stays so a click can show a login message; other models fall through
        // unchanged.
        if (string.IsNullOrEmpty(Global.Instance.UserID) || Global.Instance.UserID == "游客")
        {
            switch (SDKGlobalManager.Instance.sdkDefaultModel)
            {
                case EquipmentModel.Pico:
                case EquipmentModel.Skyworth:
                case EquipmentModel.HVR:
                    CollectBtn.gameObject.SetActive(false);
                    break;
                case EquipmentModel.GVR:
                case EquipmentModel.GVRSDK:
                    break;
            }
        }

        // Registered in Awake and removed only in OnDestroy, so the tile also receives favorite
        // updates while inactive.
        DispatchCenter.Instance.AddEventListener(DispatchType.UpdateFavorite, OnUpdateFavoriteStatusHandler);
    }

    private bool currentVRMode = true;
    // Update is called once per frame
    void Update()
    {
        if (SceneManager.GetActiveScene().name != "MainScene")
        {
            if (!isClicked)
            {
                isClicked = true;
            }
        }
    }

    /// <summary>
    /// vr模式改变
    /// </summary>
    /// <param name="isVR"></param>
    private void OnVRModeChanged(bool isVR)
    {
        // The parent is the "buttons" group, which holds both Btn_play and Btn_Collection, so
        // leaving VR hides play and collect together.
        if (isVR == false)
        {
            PlayBtn.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            PlayBtn.transform.parent.gameObject.SetActive(true);
        }
    }



    /// <summary>
    /// 收藏取消之后的更新UI
    /// </summary>
    /// <param name="type"></param>
    /// <param name="parameters"></param>
    private void OnUpdateFavoriteStatusHandler(DispatchType type, object[] parameters)
    {
        // Expects parameters as [vodId, status] and does nothing until a detail has been loaded.
        if (parameters != null && detail != null)
        {
            object[] temparr = parameters;
            string vodid = temparr[0].ToString();
            string collectStatus = temparr[1].ToString();//"0,否
            Debug.LogWarning("收藏变化  当前:id" + detail.vodInfo.vodId + " 变化id:" + vodid);

            // Example: status "1" for this vod sets the collect sprite, "0" the nocollect sprite;
            // any other value updates isFavorite but leaves the sprite as it was.
            if (detail.vodInfo.vodId == vodid)
            {
                detail.vodInfo.isFavorite = collectStatus;
                Debug.Log("Sam--->收藏 Status = " + collectStatus);
                if (collectStatus == "1")
                {
                    CollectBtn.transform.Find("Image").GetComponent<Image>().sprite = ResourcesManager.Instance.collect;
                }
                else if (collectStatus == "0")
                {
                    CollectBtn.transform.Find("Image").GetComponent<Image>().sprite = ResourcesManager.Instance.nocollect;
                }
            }
        }
    }
    /// <summary>
    /// 当视频推荐激活事件触发时
    /// </summary>
    void OnEnable()
    {
        // Only GVR and GVRSDK follow live VR-mode switches; other models set the button group once
        // per enable from Global.isVR.
        if (SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.GVR || SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.GVRSDK)
        {
            VRViewManager.Instance.OnVRModeChanged += OnVRModeChanged;
        }

        PlayFavoriteManager.Instance.UpdatePlayFavoriteData += RefreshDetailData;
        isClicked = true;
        // Same visibility rule as OnVRModeChanged, applied at enable so the tile matches the
        // current mode before any switch event.
        if (Global.Instance.isVR)
        {
            PlayBtn.transform.parent.gameObject.SetActive(true);
        }
        else
        {
            PlayBtn.transform.parent.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 当视频推荐失效事件触发时
    /// </summary>
	void OnDisable()
    {
        PlayFavoriteManager.Instance.UpdatePlayFavoriteData -= RefreshDetailData;
        // Uses the same model test as OnEnable so every subscription is matched by one removal.
        if (SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.GVR || SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.GVRSDK)
        {
            VRViewManager.Instance.OnVRModeChanged -= OnVRModeChanged;
        }
    }

    private void OnDestroy()
    {
        DispatchCenter.Instance.RemoveListener(DispatchType.UpdateFavorite, OnUpdateFavoriteStatusHandler);
    }

    /// <summary>
    /// 内容收藏的点击事件
    /// </summary>
    void OnClick2CollectHandler()
    {
        Debug.Log("点击收藏按钮");
        // Guests never send a favorite request: Pico, Skyworth and HVR open the login UI if a
        // UIMainManager is in the scene, GVR and GVRSDK show a message, PicoLauncher and other
        // models do nothing.
        if (string.IsNullOrEmpty(Global.Instance.UserID) || Global.Instance.UserID == "游客")
        {
            switch (SDKGlobalManager.Instance.sdkDefaultModel)
            {
                case EquipmentModel.Pico:
                case EquipmentModel.Skyworth:
                case EquipmentModel.HVR:
                    UIMainManager tempUIMainManager = FindObjectOfType<UIMainManager>();
                    if (tempUIMainManager != null)
                    {
                        tempUIMainManager.ShowUserLoginUI();
                    }
                    break;
                case EquipmentModel.GVR:
                case EquipmentModel.GVRSDK:
                    MessageBox.Instance.ShowOneBtnBox("请登录后进行收藏!", Color.white);
                    break;
                case EquipmentModel.PicoLauncher:
                    break;
            }
            return;
        }
        // Uses the detail last stored by VideoDetailCallback and the image that displays the
        // state.
        PlayFavoriteManager.Instance.FavoriteVODADDorDEL(detail, image);
    }

    /// <summary>
    /// 重置2D播放按钮的交互性
    /// </summary>
    /// <param name="time">主动等待时间</param>
    void SetPlayBtn2DModeInteractable(float time = 0)
    {
        // Acts only outside VR mode, where the tile itself is the play button.
        if (!Global.Instance.isVR)
        {
            StopCoroutine("RecoverPlayBtn2DModeInteractable");
            StartCoroutine(RecoverPlayBtn2DModeInteractable(time));
        }
    }
    /// <summary>
    /// 重置2D播放按钮的交互性携程
    /// </summary>
    /// <param name="time">主动等待时间</param>
    IEnumerator RecoverPlayBtn2DModeInteractable(float time)
    {
        // Blocks the tile button for time seconds; with the default 0 it comes back after a
        // zero-length wait.
        PlayBtn2DMode.interactable = false;
        yield return new WaitForSeconds(time);
        PlayBtn2DMode.interactable = true;
    }

    /// <summary>
    /// 播放按钮的点击事件（进入播放界面）
    /// </summary>
    void OnClick2PlayHandler()
    {
        Debug.Log("点击播放按钮 开始获取详情" + data.id);

        // Only picUrl, url, id and vodName come from the poster; every other text field is empty
        // and vodType is fixed at "0".
        VRContentListVodItemRespVo _vodItem = new VRContentListVodItemRespVo();
        _vodItem.cpId = "";
        _vodItem.isSpecialPic = "";
        _vodItem.ivopPsrcCode = "";
        _vodItem.ivopSrcCode = "";
        _vodItem.mediaFileId = "";
        _vodItem.pbsShowName = "";
        _vodItem.picUrl = data.picUrl;
        _vodItem.subName = "";
        _vodItem.url = data.url;
        _vodItem.vodId = data.id;
        _vodItem.vodName = data.vodName;
        _vodItem.vodType = "0";
        _vodItem.zjChannelInfo = null;
        _vodItem.zjContentOfClick = null;
        _vodItem.zjVrPlayType = "";

        Global.Instance.CurrentPlaySenceType = "5";//从推荐视频进入播放
        Global.Instance.CurrentItemVod = _vodItem;

        // These globals describe the item about to play and are set before the play or jump call
        // below.
        Global.Instance.CurrentEPGVodId = _vodItem.vodId;
        Global.Instance.CurrentEPGVodName = _vodItem.vodName;
        Global.Instance.CurrentEPGVodType = _vodItem.vodType;
        Global.Instance.CurrentEPGVodzjVrPlayType = _vodItem.zjVrPlayType;

        Debug.LogError("KL ——————> 海报数据：" + JsonMapper.ToJson(data));
        if (_vodItem.vodType != "0")
        {
            Debug.LogError("KL ——————> 非点播 跳转内容");
            VideoContentJumpManager.Instance.ContentJump(_vodItem, detail != null ? detail.vodInfo.displayType : data.displayType);
            return;
        }
        Debug.LogError("KL ——————> 点播 播放视频");
        // Display type comes from the detail once a detail request has succeeded, otherwise from
        // the poster data.
        PlayVideoManagr.Instance.PlayVideo(_vodItem.vodId, detail != null ? detail.vodInfo.displayType : data.displayType);
    }

    /// <summary>
    /// 刷新对象
    /// </summary>
    public void Clear()
    {
        // Only deactivates the tile; data and detail stay until the next InitData.
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 初始化视频海报数据
    /// </summary>
    /// <param name="data">当前数据</param>
    public void InitData(HotRecommdVodData data)
    {
        Debug.Log("更新搜索视频海报信息 " + data.vodName);
        this.data = data;
        // Dropped so collect and play don't use the previous item's detail before the new response
        // arrives.
        detail = null;
        // 更新UI信息
        if (titleTxt != null)
        {
            titleTxt.text = EmojiManager.ReplaceEmojiFont(data.vodName);
        }
        if (loader != null)
        {
            // Shows the default picture while the new poster loads.
            loader.SetDefaultPic(null);
        }
        StopCoroutine("loadPoster");
        StartCoroutine(loadPoster());
        // A badge font in the poster data shows superScript and hides both labels; otherwise the
        // badge is hidden and the labels are filled 0.3 s later.
        if (this.data.superScript != null && !string.IsNullOrEmpty(this.data.superScript.scriptFont))
        {
            if (superScript != null)
            {
                superScript.Show(data.superScript);
            }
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
            if (superScript2D && superScript180)
            {
                // SetSuperScript2D reads detail; if the detail response has not arrived by then,
                // zjVrPlayType is empty and both labels are hidden.
                Invoke("SetSuperScript2D", 0.3f);
            }
        }
        InitUI();
        InitDetailData();
    }
    /// <summary>
    /// 加载海报
    /// </summary>
    /// <returns></returns>
    IEnumerator loadPoster()
    {
        // The download starts half a second after the coroutine begins; an empty picUrl leaves the
        // default picture in place.
        yield return new WaitForSeconds(0.5f);
        if (!string.IsNullOrEmpty(data.picUrl))
        {
            loader.Download(data.picUrl);
        }
    }

    /// <summary>
    /// 初始化详情数据（获取收藏状态）
    /// </summary>
    void InitDetailData()
    {
        // Asynchronous: detail stays null until VideoDetailCallback succeeds.
        APIHelper.Instance.VRVodDetail(data.id, VideoDetailCallback);
    }

    /// <summary>
    /// Called by PlayFavoriteManager while the tile is enabled; it refetches only when the id
    /// matches this tile's video.
    /// </summary>
    void RefreshDetailData(string vodId)
    {
        //收到了详情刷新通知
        if (vodId == data.id)
        {
            Debug.LogError("KL ——————> 热词 刷新详情: " + data.vodName);
            //刷新详情
            APIHelper.Instance.VRVodDetail(data.id, VideoDetailCallback);
        }
    }

    /// <summary>
    /// 获取详情回调
    /// </summary>
    /// <param name="success">获取详情是否成功</param>
    /// <param name="error">获取失败描述</param>
    /// <param name="data">返回数据字典</param>
    /// <param name="request">请求体</param>
    /// <param name="response">返回体</param>
    void VideoDetailCallback(bool success, string error, object data, HttpHelperRequest request, HttpHelperResponse response)
    {
        if (success)
        {
            // The data parameter here is the response object and hides the field of the same name;
            // the as cast gives null if the response is of another type.
            detail = data as VRVodDetailRespVo;
            PlayFavoriteManager.Instance.InitUpdateFavoriteStatus(detail, image);
        }
        else
        {
            Debug.LogError("获取详情失败:" + response.message);
        }
    }

    /// <summary>
    /// 更新按钮状态（缺少收藏状态）
    /// </summary>
    private void InitUI()
    {
        // Runs on every InitData and decides by the login model alone, so it can show again a
        // button that Awake hid for a guest user ID.
        if (EPGLoginManager.Instance.loginModel == LoginModel.LoginGuest)
        {
            CollectBtn.gameObject.SetActive(false);
        }
        else
        {
            CollectBtn.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 鼠标移入
    /// </summary>
    /// <param name="eventData">事件内容</param>
    public void OnPointerEnter(PointerEventData eventData)
    {
    }

    /// <summary>
    /// 鼠标移出
    /// </summary>
    /// <param name="eventData">事件内容</param>
    public void OnPointerExit(PointerEventData eventData)
    {
    }
    private void SetSuperScript2D()
    {
        superScript2D.gameObject.SetActive(true);
        superScript180.gameObject.SetActive(true);
        // With no detail yet, the empty string falls to the last branch and hides both labels.
        string zjVrPlayType = detail != null ? detail.vodInfo.zjVrPlayType : "";
        // Mapping: "4" or "5" gives 3D and 360°, "6" gives 2D and 360°, "7" gives 3D and 180°, "8"
        // gives 2D and 180°; each text goes on the label's first child.
        if (zjVrPlayType == "4" || zjVrPlayType == "5")
        {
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
