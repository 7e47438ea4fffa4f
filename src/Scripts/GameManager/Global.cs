/*
 * Holds app-wide session, device and playback state in one scene-persistent singleton. Awake
 * samples network reachability, keeps the object alive across scene loads, reads BuildConfig to
 * set AppType and TerminalType, subscribes to active-scene changes and stops the screen from
 * sleeping. The Token, SessionId and EpgAddressURL setters copy each value into static fields on
 * EPGHeartBeatManager, so the heartbeat always uses the current credentials. The scene-change
 * handler restores the main UI on return to MainScene, hides order popups after leaving a
 * PlayScene, and repositions the VR view on GVR models. Start polls reachability again every three
 * seconds.
 */
using ZENNETO.StanderMobile.AndroidInterface;
using ZENNETO.StanderMobile.Utilites;
using Newtonsoft.Json;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using WelvaVan;

/// <summary>
/// token保存
/// </summary>
public class Global : Singleton<Global>
{
    #region  标准版最新规范参数

    #region 1.0.2 根据需求变更EDS请求地址

    [Header("标准版最新规范参数")]
    [Header("基本配置")]
    /// <summary>
    /// 第一次启动 ai看视频 显示 正确的地址
    /// </summary>
    private string _EDSServerURL = "http://media-server.example:8082";
    /// <summary>
    /// Pico测试
    /// </summary>
    private string _PicoEDSServerURL = "http://headset-server.example:8082";





    /// <summary>
    /// EDS SETVER的地址  
    /// </summary>
    public string EDSServerURL
    {
        // The address is chosen again on every read from SDKGlobalManager's current model. The
        // Pico branch returns the private _PicoEDSServerURL, so editing the public
        // PicoEDSServerURL field below does not change this result.
        get
        {
            //测试Pico
            if (SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.Pico || SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.PicoLauncher)
            {
                return _PicoEDSServerURL;
            }
            else
            {

                return _EDSServerURL;
            }
        }
    }

    /// <summary>
    /// 测试Pico地址
    /// </summary>
    public string PicoEDSServerURL = "http://headset-server.example:8082";

    #endregion

    /// <summary>
    /// Init overwrites this with Application.version minus its dots, so "1.0.2" becomes "102".
    /// </summary>
    public string AppVersion = "";
    /// <summary>
    /// Init overwrites this from BuildConfig, and TerminalType is derived from it there.
    /// </summary>
    public string AppType = "0";
    public string TerminalType = "VRAPP";
    public string Terminalvendor = "PC";
    public string DeviceModel = "PC";

    #endregion

    [Header("公共数据")]
    public string MacAddress = "00E04C049392";

	// 方便调试
	[System.NonSerialized]
	public bool isOnPage = true;
    [Header("测试视频类型")]
    public VideoFormat TestVideoFormat;
	public string UserID;
	//频道信息
	public int totalChannelItems = 0;
	public int oldTemplateIndex = 0;


    [Header("频道点击间隔时间")]
    //频道点击间隔时间
    public float intervalTime = 0.5f;
	[System.NonSerialized]
	public float prvOnClickTime = 0f;

    [Header("上次点击的频道")]
    public int prvChanel = 0;
    [Header("个人中心登录")]
    public bool isUserLogin;
    /// <summary>
    /// token
    /// </summary>
    [SerializeField]
    private string token = "";

    /// <summary>
    /// The setter mirrors the value into EPGHeartBeatManager.Token. Writing the serialized backing
    /// field directly, for example from the Inspector, skips that copy.
    /// </summary>
    public string Token
    {
        get
        {
            return token;
        }

        set
        {
            token = value;
            EPGHeartBeatManager.Token = value;

        }
    }


    /// <summary>
    /// sessionid
    /// </summary>
    [SerializeField]
    private string sessionId = "";
    /// <summary>
    /// Like Token, this keeps EPGHeartBeatManager.SessionId in step only when it is set through
    /// this property.
    /// </summary>
    public string SessionId
    {
        get
        {
            return sessionId;
        }

        set
        {
            sessionId = value;
            EPGHeartBeatManager.SessionId = value;

        }
    }


    /// <summary>
    /// epg地址
    /// </summary>
    [SerializeField]
    private string _epgAddressUrl;
    /// <summary>
    /// Assignments also update EPGHeartBeatManager.EpgAddressURL, so heartbeat requests go to the
    /// same EPG address.
    /// </summary>
    public string EpgAddressURL
    {
        get
        {
            return _epgAddressUrl;
        }

        set
        {
            _epgAddressUrl = value;

            EPGHeartBeatManager.EpgAddressURL = _epgAddressUrl;

        }
    }

    // 参考 user/loginAuth返回的cookie信息
    public string Cookie;
    public UserInfoData UserInfoData;

	/// <summary>
	/// GetNetWorkTpye refreshes this in Awake and then every three seconds from Start.
	/// </summary>
	public NetWorkSingleType NetWorkType;

    public string CurrentPlaySenceType = "0";
    public string businessType = "";
    public long timeShiftOld = 1;
    public long maxTimeShift = 7200; //专场最大时移长度
    public float currentValue = 1f; //快进快退的次数
    public string playseek = "";
    [Header("APP升级模式")]
    public int UpdataModel;

    [Header("频道栏目相关数据")]
    /// <summary>
    /// 当前频道内容数据
    /// </summary>
    public VRChannelListItemRespVo MainChannelData;
    public SubChannelNaviListBar CurrentSubChannelListBar;

    public VRContentListVodItemRespVo CurrentItemVod;//当前剧集条目
    public VRVodDetailRespVo CurrentVODDetail;//当前视频条目详情

    public string CurrentEPGVodId;//当前视频条目详情
    public string CurrentEPGVodName;//当前视频名称
    public string CurrentEPGVodType;//当前视频类型
    public string CurrentEPGVodzjVrPlayType;//VOD播放类型

    public float prvOnRecastClickTime;//上回看当前点击时间

    [Header("GVRSDK相关数据")]
    /// <summary>
    /// 调用类型：0:直播1:回放2:点播
    /// </summary>
    public string CurrentCallType;
    /// <summary>
    /// 跳转页面需要的ID
    /// </summary>
    public string CurrentVodID;
    /// <summary>
    /// 展示类型：0:三维视图1:二维视图
    /// </summary>
    public string CurrentVisualType;

    [Header("播放场景视频相关信息")]

    /// <summary>
    /// 点击视频条目传入的 详情信息
    /// </summary>
    public VRContentListVodItemRespVo PlaySceneCurrentVod;
    /// <summary>
    /// 单视频vodDetail 详情
    /// </summary>
    public VRVodDetailRespVo PlaySceneCurrentVODDetail;
    /// <summary>
    /// 当前点击的视频,不是子内容的详情
    /// </summary>
    public VRVodDetailRespVo PlaySceneCurrentVodVideoDetail;
    public PlayVodRespVo CurrentVideoPlayinfo;//当前视频播放信息
    /// <summary>
    /// 是否是子内容标识
    /// </summary>
    public bool currentIsSubContent = false;
    /// <summary>
    /// 频道条目详情获取的详情不是真正的详情无法播放
    /// 来着VRContentListVodItemRespVo的转变
    /// </summary>
    public VRVodDetailRespVo ChannelCurrentVODDetail;
    /// <summary>
    /// 搜索栏目传入的详情
    /// </summary>
    public VRVodDetailRespVo SearchCurrentVODDetail;
    /// <summary>
    /// 控制模式
    /// </summary>
    [Space(10)]
    [Header("控制模式")]
    public bool isVR = true;


    private bool _isSerial;
    public bool isSerial
    {
        get
        {
            return _isSerial;
        }
        set
        {
            _isSerial = value;
        }
    }

    private bool _isVariety;
    /// <summary>
    /// 是否是变成模式
    /// </summary>
    public bool isVariety
    {
        get
        {
            return _isVariety;
        }
        set
        {
            _isVariety = value;
        }
    }

    private bool _isVarietyAllDate;
    /// <summary>
    /// 是否是全时间轴模式
    /// </summary>
    public bool isVarietyAllDate
    {
        get
        {
            return _isVarietyAllDate;
        }
        set
        {
            _isVarietyAllDate = value;
        }
    }

    public bool OpenPopupPurchaseView = true;

    /// <summary>
    /// 集剧详情
    /// </summary>
    public SitcomsList CurrentSitcomsList;
    /// <summary>
    /// 当前视频的剧集标签属性
    /// </summary>
    public SitcomsList NextSitcomsList;
    /// <summary>
    /// 当前视频具体详情的名称
    /// </summary>
    public string SerialName;
    /// <summary>
    /// 播放场景传入webview地址
    /// </summary>
    [Header("播放场景视频相关信息")]
    public string loadWebUrl;
    /// <summary>
    /// 播放场景传入的标题
    /// </summary>
    public string webTitle;
    /// <summary>
    /// 该页面名称，用于区分页面进行传值
    /// </summary>
    public string webName;
    /// <summary>
    /// 时移直播长度
    /// </summary>
    public long mintimeShift;
    /// <summary>
    /// 当前点击的背景图片，用户播放场景背景显示
    /// </summary>
    public bool ligthIsOpen = false;

    public string playSceneBG;

    [HideInInspector]
    public static string playSceneURL;

    /// <summary>
    /// Reachability is sampled first so NetWorkType holds a real value before the rest of startup
    /// runs. DontDestroyOnLoad keeps this object, and its activeSceneChanged subscription, alive
    /// through every later scene change.
    /// </summary>
    private void Awake()
    {
        GetNetWorkTpye();

        DontDestroyOnLoad(this);
        Init();
        SceneManager.activeSceneChanged += SceneManager_activeSceneChanged;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    /// <summary>
    /// Holds the name of the last active scene. It stays empty until the first change and is used
    /// to detect leaving a PlayScene.
    /// </summary>
    string prevScene = "";
    private void SceneManager_activeSceneChanged(Scene arg0, Scene arg1)
    {

        if (VRKeyboardUtil.Instance != null)
        {
            // The VR keyboard is hidden on every scene change by scaling it to zero, not by
            // deactivating it.
            VRKeyboardUtil.Instance.transform.localScale = Vector3.zero;
        }

        if (arg1.name == "MainScene")
        {
            Debug.Log("YC ——————> 返回主场景");

            //主页面跟随摄像头
            if (FollowCamera.FollowCameraEvent != null)
            {
                FollowCamera.FollowCameraEvent();
            }

            currentIsSubContent = false;

            // MainScene must contain a UIMainManager, because the result is used below without a
            // null check.
            UIMainManager uIMainManager = FindObjectOfType<UIMainManager>();
            uIMainManager.ReSetMainUIPosition();

            // When the collection or history panel is open, that panel is left showing. Because
            // this returns from the whole handler, prevScene is not updated and the GVR
            // repositioning below does not run for this change.
            if ((CollectionContentManager.Instance && CollectionContentManager.Instance.transform.gameObject.activeSelf) ||
                 (ViewHistoryManager.Instance && ViewHistoryManager.Instance.transform.gameObject.activeSelf))
            {
                return;
            }

            if (uIMainManager.GetSearchUIEnable())
            {
                uIMainManager.ShowSearchUI();
            }
            else
            {
                uIMainManager.ShowMainMenuCanvas();
            }

        }

        // This tests the scene being left, not the one entered, and matches any name that starts
        // with "PlayScene".
        if (prevScene.StartsWith("PlayScene"))
        {
            if (PopupProductOrderManager.Instance != null)
                PopupProductOrderManager.Instance.AllOrderViewHide();
        }

        Debug.Log("WFA切换场景From " + prevScene + "  to " + arg1.name);

        // The name is updated only after the PlayScene check, so that check still sees the scene
        // that was just left.
        prevScene = arg1.name;

        if (SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.GVR || SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.GVRSDK)
        {
            VRViewManager.Instance.SettingPosition();

        }
    }


    /// <summary>
    /// Reads the BuildConfig text asset as a flat JSON string map. A missing asset or a missing
    /// "AppType" key throws here. The value "1" maps to VrGlass, "2" to VR_HMT, and anything else
    /// to VRAPP.
    /// </summary>
    void Init()
    {
        AppVersion = Application.version.Replace(".", "");
        var sceneConfigJson = Resources.Load<TextAsset>("BuildConfig").ToString();
        var sceneTempConfig = JsonConvert.DeserializeObject<Dictionary<string, string>>(sceneConfigJson);
        AppType = sceneTempConfig["AppType"];

        Debug.Log("YC ——————> APP类型：" + AppType);

        if (AppType == "1")
        {
            TerminalType = "VrGlass";
        }
        else if (AppType == "2")
        {
            TerminalType = "VR_HMT";
        }
        else
        {
            TerminalType = "VRAPP";
        }

        Debug.Log("YC ——————> 终端类型：" + TerminalType);
    }

    private void Start()
    {
        // InvokeRepeating finds the method by its string name, so renaming GetNetWorkTpye silently
        // stops the polling. The first call runs immediately, then one follows every three
        // seconds.
        InvokeRepeating("GetNetWorkTpye", 0, 3);
        Screen.fullScreen = true;
        if (Application.platform == RuntimePlatform.Android)
        {
            // On Android the Inspector test format is discarded, so TestVideoFormat only applies
            // on other platforms such as the editor.
            TestVideoFormat = VideoFormat.None;
        }
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {

        }

    }

    /// <summary>
    /// The three cases cover every NetworkReachability value. Any carrier data connection is
    /// reported as NWST_4G, whatever its generation.
    /// </summary>
    void GetNetWorkTpye()
    {
        switch (Application.internetReachability)
        {
            case NetworkReachability.NotReachable:
                NetWorkType = NetWorkSingleType.NWST_None;
                break;
            case NetworkReachability.ReachableViaLocalAreaNetwork:
                NetWorkType = NetWorkSingleType.NWST_Wifi;
                break;
            case NetworkReachability.ReachableViaCarrierDataNetwork:
                NetWorkType = NetWorkSingleType.NWST_4G;
                break;
        }
    }

    /// <summary>
    /// 获取当前时间戳
    /// </summary>
    public long CurrentTimeStamp
    {
        // Both DateTimes are local, so the tick difference approximates Unix-epoch time. A
        // DateTime tick is 100 ns, so dividing by 10,000 gives milliseconds: one second is
        // 10,000,000 ticks, which becomes 1000.
        get
        {
            System.DateTime nowTime = System.DateTime.Now;
            System.DateTime startTime = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1, 0, 0, 0, 0));
            return (nowTime.Ticks - startTime.Ticks) / 10000;
        }
    }

    /// <summary>
    /// 退出程序
    /// </summary>
    public void OnAppQuit()
    {
        Debug.Log(" 退出 程序");
        Application.Quit();
    }

    /// <summary>
    /// app卸载成功的包名
    /// </summary>
    /// <param name="packName"></param>
    public void OnAppUninstallCompleteCallBack(string packName)
    {
        // Expects a "prefix:package" string and uses the part after the first colon, so "a:b"
        // yields "b". An input with no colon makes packs[1] throw IndexOutOfRangeException.
        string[] packs = packName.Split(':');
        Debug.LogError("LiuMing  OnAppUninstallCompleteCallBack  包名：" + packs[1]);
        if (AllAppsPanel.Instance != null)
        {
            AllAppsPanel.Instance.UpdateAppInfosAfterDelete(packs[1]);
        }
    }


    /// <summary>
    /// 测试订购页面，测试数据
    /// </summary>
    [Header("H5订购测试开关")]
    public bool isWebPructuder = false;

    public bool isMode = false;

    public bool isCyclePlayRequesting = false;
}
