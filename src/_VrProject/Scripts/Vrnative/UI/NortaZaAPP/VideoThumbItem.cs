/*
 * Drives one video poster tile. InitData takes a list item, scales the tile in with DOTween, and
 * sets the title, poster, tag and badge. Half a second later it requests the item's detail, and
 * the callback stores that detail and sets the favourite icon. Play clicks copy the item into
 * Global, then hand it to VideoContentJumpManager or PlayVideoManagr depending on vodType.
 * Favourite clicks go to PlayFavoriteManager, or to a login prompt for guests. OnEnable and
 * OnDisable pair up the subscriptions to favourite changes, detail refreshes and VR mode changes,
 * and the play and collect buttons stay disabled until Enable_PlayAndCollect turns them on.
 */
using System.Collections;
using System.Collections.Generic;
using WelvaVan;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;
using UnityEngine.SceneManagement;
using ZENNETO.StanderMobile.Utilites;
using DG.Tweening;
using SydeviaSDK.Network;
using LitJson;

public class VideoThumbItem : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    [SerializeField] private Button PlayBtn;
    
    /// <summary>
    /// 2D模式下的播放按钮（透明），为了处理从福利社收藏返回2D时，全屏播放按钮点击
    /// </summary>
    private Button PlayBtn2DMode;
    
    [SerializeField] private Button CollectBtn;

    [SerializeField] private TextMeshProUGUI titleTxt; //视频海报标题

    [SerializeField] private Image image; // 收藏状态背景图片

    #region Scripts

    private TextureLoader loader;
    private RAWImageScale RAWImageScale; //标记加载是否完成
    /// <summary>
    /// Set by InitData. Every play and detail request reads vodId and other fields from it, so
    /// InitData must run before any click or refresh reaches this tile.
    /// </summary>
    public VRContentListVodItemRespVo data;//视频海报信息
    /// <summary>
    /// Filled only by a successful VideoDetailCallback and null until then. While it is null,
    /// favourite updates are ignored and play uses display type "0".
    /// </summary>
    public VRVodDetailRespVo detail;
    
    //name = "script"
    public VideoThumbSuperScript superScript;//标签

    //角标
    public VideoThumbCorberIconScript corberIconScript;

    /// <summary>
    /// Optional pair of format tags that SetSuperScript2D shows when the item has no server tag.
    /// Both must be assigned for either one to be used.
    /// </summary>
    public Transform superScript2D;
    public Transform superScript180;

    #endregion

    private bool isClicked;
    
    private void Awake()
    {
        // These are fixed child paths, and Awake throws if the prefab lacks either one.
        PlayBtn = transform.Find("buttons/Btn_play").GetComponent<Button>();
        CollectBtn = transform.Find("buttons/Btn_Collection").GetComponent<Button>();
        
        // The tile's own Button, used as a whole-poster play target on models whose name matches
        // neither excluded substring.
        PlayBtn2DMode = transform.GetComponent<Button>();

        transform.GetComponent<Animator>().enabled = true;

        PlayBtn.onClick.AddListener(OnClick2PlayHandler);
        // Both buttons start disabled, and Enable_PlayAndCollect is what switches them on.
        PlayBtn.enabled = false;
        CollectBtn.enabled = false;

        BoxCollider playBtnBox = PlayBtn.gameObject.GetComponent<BoxCollider>();
        if (playBtnBox != null)
        {
            // Moves the button colliders to z -2, in front of the tile's own collider, which
            // OnEnable centres at z -1.
            playBtnBox.center = new Vector3(playBtnBox.center.x, playBtnBox.center.y, -2f);
        }
        BoxCollider collectBox = CollectBtn.gameObject.GetComponent<BoxCollider>();
        if (collectBox != null)
        {
            collectBox.center = new Vector3(collectBox.center.x, collectBox.center.y, -2f);
        }

        //主机模式下2d全屏播放任意视频barber需要将点击播放事件设置为本身
        if (!SDKGlobalManager.Instance.sdkDefaultModel.ToString().Contains("Pico") && !SDKGlobalManager.Instance.sdkDefaultModel.ToString().Contains("HVR"))
        {
            //海报点击播放
            PlayBtn2DMode.onClick.AddListener(OnClickPlayBtn2DModePlayHandler);
        }

        CollectBtn.onClick.AddListener(OnClick2CollectHandler);
        if (titleTxt == null)
        {
            titleTxt = transform.Find("Backgrounds/Title Text Hover").GetComponent<TextMeshProUGUI>();
        }

        if (superScript == null)
        {
            superScript = transform.GetComponentInChildren<VideoThumbSuperScript>();
        }

        if (corberIconScript == null)
        {
            corberIconScript = transform.GetComponentInChildren<VideoThumbCorberIconScript>();
        }

        if (!image)
        {
            // Falls back to the third child of the collect button, and throws if that button has
            // fewer than three children.
            image = CollectBtn.transform.GetChild(2).GetComponent<Image>();
        }

        loader = transform.GetComponentInChildren<TextureLoader>();
        if (loader != null)
        {
            this.RAWImageScale = loader.transform.GetComponent<RAWImageScale>();
        }

        // Hides the collect button for guests on the three listed models. InitUI sets the button's
        // active state again on every InitData call, so this only holds until then.
        if (string.IsNullOrEmpty(Global.Instance.UserID) || Global.Instance.UserID == "游客")
        {
            switch (SDKGlobalManager.Instance.sdkDefaultModel)
            {
                case EquipmentModel.Pico:
                case EquipmentModel.Skyworth:
                case EquipmentModel.HVR:
                    CollectBtn.gameObject.SetActive(false);
                    break;
                default: break;
            }
        }
        this.gameObject.GetComponent<Button>().onClick.AddListener(delegate() { Debug.Log("Lin----videothumbitem click"); });
    }

    //设置显示或隐藏按钮，收藏和播放按钮开关           
    public void Enable_PlayAndCollect(bool enable)
    {
        if (PlayBtn != null && CollectBtn != null)
        {
            PlayBtn.enabled = enable;
            CollectBtn.enabled = enable;

            // Also covers the tile's own BoxCollider from OnEnable, because
            // GetComponentsInChildren includes this object, so a disabled tile takes no ray hits
            // at all.
            BoxCollider[] colliders = this.GetComponentsInChildren<BoxCollider>();
            foreach (BoxCollider col in colliders)
            {
                if (col != null)
                {
                    col.enabled = enable;
                }
            }

            #region 显示或隐藏播放和收藏按钮的图片

            // The images are toggled together with the buttons, so disabled buttons are hidden as
            // well as unclickable.
            Image[] images_PlayBtn = PlayBtn.gameObject.GetComponentsInChildren<Image>();
            foreach (Image col in images_PlayBtn)
            {
                if (col != null)
                {
                    col.enabled = enable;
                }
            }

            Image[] images_CollBtn = CollectBtn.gameObject.GetComponentsInChildren<Image>();
            foreach (Image col in images_CollBtn)
            {
                if (col != null)
                {
                    col.enabled = enable;
                }
            }

            #endregion
        }
    }

    void Update()
    {
        if (SceneManager.GetActiveScene().name != "MainScene")
        {
            //下面这段是为了防止用户有偷偷摸摸冲首页背后专辑选择相关内容的

            if (!isClicked)
            {
                isClicked = true;
            }
        }
    }

    private void OnVRModeChanged(bool isVR)
    {
        if (isVR)
        {
            // The button row is the play button's parent, and it is shown only in VR mode.
            PlayBtn.transform.parent.gameObject.SetActive(true);
        }
        else
        {
            PlayBtn.transform.parent.gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// parameters[0] is a vod id and parameters[1] a status. The sprite changes only for "1"
    /// (favourite) and "0", while any other status is stored in detail without changing the icon.
    /// Updates are ignored until detail has loaded.
    /// </summary>
    private void OnUpdateFavoriteStatusHandler(DispatchType type, object[] parameters)
    {
        if (parameters != null && detail != null)
        {
            //需要进行逻辑判断更新
            string vodid = parameters[0].ToString();
            string updateStatus = parameters[1].ToString();
            Debug.LogWarning($"收藏变化  当前:id{detail.vodInfo.vodId} 变化id:{vodid}");
            if (detail.vodInfo.vodId == vodid)
            {
                detail.vodInfo.isFavorite = updateStatus;
                Debug.Log("Marco--->收藏 Status = " + updateStatus);
                if (updateStatus == "1")
                {
                    CollectBtn.transform.Find("Image").GetComponent<Image>().sprite = ResourcesManager.Instance.collect;
                }
                else if (updateStatus == "0")
                {
                    CollectBtn.transform.Find("Image").GetComponent<Image>().sprite = ResourcesManager.Instance.nocollect;
                }
            }
        }
    }

    //activeInSelf becomes enabled and active
    void OnEnable()
    {
        BoxCollider col = this.GetComponent<BoxCollider>();
        if (col == null)
        {
            col = this.gameObject.AddComponent<BoxCollider>();
        }

        RectTransform rt = transform.GetComponent<RectTransform>();
        // The collider is resized from the RectTransform on every enable, so it follows layout
        // changes made while the tile was inactive. It has depth 1 and its centre sits at z -1.
        col.size = new Vector3(rt.sizeDelta.x, rt.sizeDelta.y, 1);
        col.center = new Vector3(0, 0, 0 - 1);

        // The VR mode event is subscribed only on these two models. OnDisable removes the handler
        // unconditionally, which is a no-op for a delegate that was never added.
        if (ZENNETO.StanderMobile.Utilites.Singleton<SDKGlobalManager>.Instance.sdkDefaultModel == EquipmentModel.GVR ||
            ZENNETO.StanderMobile.Utilites.Singleton<SDKGlobalManager>.Instance.sdkDefaultModel == EquipmentModel.GVRSDK)
        {
            VRViewManager.Instance.OnVRModeChanged += OnVRModeChanged;
        }

        // Both subscriptions are undone in OnDisable, so an inactive tile gets no favourite or
        // detail-refresh callbacks.
        ZENNETO.StanderMobile.Utilites.Singleton<PlayFavoriteManager>.Instance.UpdatePlayFavoriteData += RefreshDetailData;
        DispatchCenter.Instance.AddEventListener(DispatchType.UpdateFavorite, OnUpdateFavoriteStatusHandler);
        isClicked = true;

        // Applies the same rule as OnVRModeChanged once here, because the tile may have missed
        // mode changes while it was disabled.
        if (!Global.Instance.isVR)
        {
          PlayBtn.transform.parent.gameObject.SetActive(false);
        }
        else
        {
          PlayBtn.transform.parent.gameObject.SetActive(true);
        }
    }

    //activeInSelf becomes disabled and active OR enabled and inactive
    void OnDisable()
    {
        ZENNETO.StanderMobile.Utilites.Singleton<PlayFavoriteManager>.Instance.UpdatePlayFavoriteData -= RefreshDetailData;
        DispatchCenter.Instance.RemoveListener(DispatchType.UpdateFavorite, OnUpdateFavoriteStatusHandler);

        if (VRViewManager.Instance != null)
        {
            VRViewManager.Instance.OnVRModeChanged -= OnVRModeChanged;
        }
    }


    bool currentVRMode = true;



    //收藏
    void OnClick2CollectHandler()
    {
        Debug.Log("点击收藏按钮");
        if (string.IsNullOrEmpty(Global.Instance.UserID) || Global.Instance.UserID == "游客")
        {
            // Guests on models that are not listed here get no response.
            switch (SDKGlobalManager.Instance.sdkDefaultModel)
              {
                  case EquipmentModel.Pico:
                  case EquipmentModel.Skyworth:
                  case EquipmentModel.HVR:
                      UIMainManager uiMainMgr = FindObjectOfType<UIMainManager>();
                      if (uiMainMgr != null)
                      {
                          uiMainMgr.ShowUserLoginUI();
                      }
                      break;
                  case EquipmentModel.GVR:
                  case EquipmentModel.GVRSDK:
                      Singleton<MessageBox>.Instance.ShowOneBtnBox("请登录后进行收藏!", Color.white);
                      break;
              }
        }
        else
        {
            // Passes detail, which stays null until the delayed detail request succeeds.
            ZENNETO.StanderMobile.Utilites.Singleton<PlayFavoriteManager>.Instance.FavoriteVODADDorDEL(detail, image);
        }
    }
    
    /// <summary>
    /// 2D模式下全屏播放启用时间
    /// </summary>
    /// <param name="time"></param>
    private void SetPlayBtn2DModeInteractable(float time = 0f)
    {
        if (Global.Instance.isVR)
            return;
        //解决EPG详情页点击多次播放按钮会出现混乱情况，临时通过延迟解决
        StopCoroutine(nameof(RecoverPlayBtn2DModeInteractable));
        // Locks the whole-poster button for time seconds, and only in 2D.
        StartCoroutine(RecoverPlayBtn2DModeInteractable(time));
    }

    IEnumerator RecoverPlayBtn2DModeInteractable(float time)
    {
        PlayBtn2DMode.interactable = false;
        yield return new WaitForSeconds(time);
        PlayBtn2DMode.interactable = true;
    }

    private void OnClickPlayBtn2DModePlayHandler()
    {
        if (SDKGlobalManager.Instance.sdkDefaultModel.ToString().Contains("Pico") || SDKGlobalManager.Instance.sdkDefaultModel.ToString().Contains("HVR"))
        {
            return;
        }

        //EPG首页下直接点击海报是播放
        if (!VRViewManager.Instance.VRModeEnabled)
        {
            // In 2D on MainScene, play waits 0.15 s and goes ahead only if VRViewManager still
            // reports an EPG click at that point. In VR mode or on any other scene it plays at
            // once. Invoke finds the method by its name string, so renaming DelayToPlayBtnHandler
            // stops this path.
            if (SceneManager.GetActiveScene().name.Equals("MainScene"))
            {
                //此处操作是为了解决非vr模式下，内存+海报都直接点击进入详情+播放页
                Invoke("DelayToPlayBtnHandler", 0.15f);
                return;
            }
        }

        OnClick2PlayHandler();
    }

    private void DelayToPlayBtnHandler()
    {
        Debug.Log("Peng_OnClickPlayBtn2DModePlayHandler:+VRViewManager.Instance.isEPGClicking=" +
                  VRViewManager.Instance.isEPGClicking);
        if (VRViewManager.Instance.isEPGClicking)
        {
            OnClick2PlayHandler();
        }
    }

    void OnClick2PlayHandler()
    {
        Debug.Log("点击播放按钮 开始获取详情" + data.vodId);
        Global.Instance.CurrentPlaySenceType = "0";
        // The item is stored in Global before routing, and JumpH5 later reads CurrentItemVod from
        // there.
        Global.Instance.CurrentItemVod = data;
        Global.Instance.CurrentEPGVodId = data.vodId;
        Global.Instance.CurrentEPGVodName = data.vodName;
        Global.Instance.CurrentEPGVodType = data.vodType;
        Global.Instance.CurrentEPGVodzjVrPlayType = data.zjVrPlayType;
        
        Debug.Log($"KT ——————> 海报数据：{JsonMapper.ToJson(data)}");

        // Display type falls back to "0" while detail is still loading, since InitData requests it
        // only after 0.5 s.
        string displayType = detail != null && detail.vodInfo != null ? detail.vodInfo.displayType : "0";
        // vodType "0" plays directly, and every other type goes through ContentJump, which then
        // switches on detailType.
        if (data.vodType != "0")
        {
            Debug.Log($"KT ——————> 非点播 跳转内容");
            VideoContentJumpManager.Instance.ContentJump(data, displayType);
        }
        else
        {
            Debug.Log($"KT ——————> 点播 播放视频");
            PlayVideoManagr.Instance.PlayVideo(data.vodId, displayType);
        }
    }

    public void Clear()
    {
        this.gameObject.SetActive(false);
    }


    //更新视频信息
    public void InitData(VRContentListVodItemRespVo data, string isShowCntName = "1")
    {
        Debug.Log("更新视频海报信息 " + data.vodName + " isShowCntName==" + isShowCntName);
        // The tile starts at zero scale and grows to full size over 0.5 s, and every InitData call
        // replays this.
        this.transform.localScale = Vector3.zero;
        this.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.InQuint);
        this.data = data;

        //更新名字
        if (titleTxt != null)
        {
            // "0" hides the title; any other value, including the default "1", shows it.
            if (isShowCntName == "0")
            {
                titleTxt.gameObject.SetActive(false);
            }
            else
            {
                titleTxt.gameObject.SetActive(true);
                titleTxt.text = EmojiManager.ReplaceEmojiFont(data.vodName);
            }
        }

        //加载图片
        if (loader != null)
        {
            // An existing loader is reset to its default picture, and a missing one is looked up
            // now. loadPoster and ReloadPic both call it directly.
            loader.SetDefaultPic(null);
        }
        else
        {
            loader = transform.GetComponentInChildren<TextureLoader>();
        }

        StopCoroutine("loadPoster");
        // Runs as a coroutine so that a poster check can follow one second after the download
        // starts.
        StartCoroutine(loadPoster());

        //标签
        if (this.data.superScript != null && !string.IsNullOrEmpty(this.data.superScript.scriptFont))
        {
            if (superScript != null)
            {
                superScript.Show(data.superScript);
            }

            if (superScript2D != null && superScript180 != null)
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

            if (superScript2D != null && superScript180 != null)
            {
                SetSuperScript2D();
            }
        }

        //角标
        if (corberIconScript && data.corberIconType != null && data.corberIconValue != null)
        {
            corberIconScript.Show(data.corberIconType, data.corberIconValue);
        }
        else if (corberIconScript)
        {
            corberIconScript.Hide();
        }

        if (!Global.Instance.isVR)
        {
          PlayBtn.transform.parent.gameObject.SetActive(false);
        }
        else
        {
          PlayBtn.transform.parent.gameObject.SetActive(true);
        }
        InitUI();
        // InitDetailData is invoked by its name string, so renaming that method stops the detail
        // fetch.
        Invoke("InitDetailData", 0.5f);
    }

    private IEnumerator loadPoster()
    {
        if (!string.IsNullOrEmpty(data.picUrl))
        {
            // After one second the poster is checked once. If it still shows the not-found
            // texture, ReloadPic downloads again without a callback, so RAWImageScale.Init does
            // not run for that retry.
            loader.Download(data.picUrl, 0, TextureLoaderCompleteCallback);
            yield return new WaitForSeconds(1);
            CheckPoster();
        }
    }
    /// <summary>
    /// 是否加载
    /// </summary>
    /// <param name="target"></param>
    /// <param name="success"></param>
    /// <param name="texture"></param>
    private void TextureLoaderCompleteCallback(TextureLoader target, bool success, Texture texture)
    {
        if (success && this.RAWImageScale != null)
        {
            Debug.LogError($"PengHaoran=======>{data.vodName} 影片海报加载完成！");
            this.RAWImageScale.Init();
        }
    }
    public void RefreshPic()
    {
        CheckPoster();
    }

    private void CheckPoster()
    {
        if (gameObject != null)
        {
            if (!gameObject.activeInHierarchy)
            {
                return;
            }

            // Compares by object identity against the "Images/notfound" texture loaded from
            // Resources.
            if (loader != null && loader.rawImg.texture == Resources.Load<Texture2D>("Images/notfound"))
            {
                ReloadPic();
            }
        }
    }

    private void ReloadPic()
    {
        try
        {
            StopCoroutine("loadPoster");
        }
        catch (Exception e)
        {
            Debug.LogError("KT ————————> ReloadPic 停止协程 loadPoster 错误");
        }
        if (!string.IsNullOrEmpty(data.picUrl))
        {
            loader.Download(data.picUrl, 0, null);
        }
    }

    private void InitDetailData()
    {
        //更新海报数据
        APIHelper.Instance.VRVodDetail(data.vodId, VideoDetailCallback);
    }

    /// <summary>
    /// Called through PlayFavoriteManager's UpdatePlayFavoriteData, and only the tile whose vodId
    /// matches fetches its detail again.
    /// </summary>
    private void RefreshDetailData(string vodId)
    {
        if (vodId == data.vodId)
        {
            Debug.LogError($"KT ——————> 刷新详情: {data.vodName}");
            APIHelper.Instance.VRVodDetail(data.vodId, VideoDetailCallback);
        }
    }

    /// <summary>
    /// The data parameter hides the data field here; it holds the detail response, not the list
    /// item. A failed request leaves detail as it was.
    /// </summary>
    private void VideoDetailCallback(bool success, string error, object data, HttpHelperRequest request, HttpHelperResponse response)
    {
        if (success)
        {
            detail = data as VRVodDetailRespVo;
            //更新收藏状态
            Singleton<PlayFavoriteManager>.Instance.InitUpdateFavoriteStatus(detail, image);
        }
        else
        {
            Debug.LogError("获取详情失败:" + response.message);
        }
    }


    //在界面显示时才初始化，处理Log界面用户登陆逻辑
    private void InitUI()
    {
        // Hides the collect button for guest login or vodType "1". It is also hidden when vodId is
        // not "0" and detailType is "16", "20" or "0010". Otherwise the button is shown, which can
        // undo Awake's hiding for guests.
        if (Singleton<EPGLoginManager>.Instance.loginModel == LoginModel.LoginGuest || data.vodType == "1" ||
            (data.vodId != "0" && data.zjContentOfClick.detailType == "16") || //直播隐藏收藏列表
            (data.vodId != "0" && data.zjContentOfClick.detailType == "20") || //APP端隐藏收藏列表
            (data.vodId != "0" && data.zjContentOfClick.detailType == "0010") //专题隐藏收藏
            )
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

    #region 2D角标
    /// <summary>
    /// Maps zjVrPlayType to tag text: "4" or "5" give 3D and 360°, "6" gives 2D and 360°, "7" gives
    /// 3D and 180°, and "8" gives 2D and 180°. Any other value hides both tags. Each tag's text
    /// sits on its first child.
    /// </summary>
    private void SetSuperScript2D()
    {
        superScript2D.gameObject.SetActive(true);
        superScript180.gameObject.SetActive(true);

        if (data.zjVrPlayType == "4" || data.zjVrPlayType == "5")
        {
            superScript2D.GetChild(0).GetComponent<TextMeshProUGUI>().text = "3D";
            superScript180.GetChild(0).GetComponent<TextMeshProUGUI>().text = "360°";
            return;
        }
        else if (data.zjVrPlayType == "6")
        {
            superScript2D.GetChild(0).GetComponent<TextMeshProUGUI>().text = "2D";
            superScript180.GetChild(0).GetComponent<TextMeshProUGUI>().text = "360°";
            return;
        }
        else if (data.zjVrPlayType == "7")
        {
            superScript2D.GetChild(0).GetComponent<TextMeshProUGUI>().text = "3D";
            superScript180.GetChild(0).GetComponent<TextMeshProUGUI>().text = "180°";
            return;
        }
        else if (data.zjVrPlayType == "8")
        {
            superScript2D.GetChild(0).GetComponent<TextMeshProUGUI>().text = "2D";
            superScript180.GetChild(0).GetComponent<TextMeshProUGUI>().text = "180°";
            return;
        }
        
        superScript2D.gameObject.SetActive(false);
        superScript180.gameObject.SetActive(false);
    }
    #endregion
}
