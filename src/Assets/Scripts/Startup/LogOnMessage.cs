/*
 * Plays the startup animation and routes startup by equipment model. GVR shows the
 * privacy-agreement panel unless the stored agreement flag reads "true", and otherwise plays a 2D
 * video whose end hands control to InitUIPanelManager.InitUIPanel. Other non-SDK models preload
 * UpdateScene with activation held back and play a 3D video whose end releases it. GVRSDK skips
 * the animation and takes its session and video request from the Android host in SetLoadSDK. The
 * static PlayVideoEvent and PlayVideoTransitEvent let other code start the 2D video or the
 * transition video, whose end activates UpdateScene or, for GVRSDK, runs SetLoadSDK.
 */
using System;
using System.Collections;
using ZENNETO.StanderMobile.AndroidInterface;
using ZENNETO.StanderMobile.Utilites;
using Newtonsoft.Json;
using RenderHeads.Media.AVProVideo;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using WelvaVan;

//控制开机动画显示及跳转
public class LogOnMessage : MonoBehaviour
{
  public MediaPlayer mediaPlayer2D;
  public MediaPlayer mediaPlayer3D;
  [SerializeField] private GameObject userAgreement;
  /// <summary>
  /// Pending UpdateScene load created by AsyncLoadScene; while it is null, LoadScene only logs.
  /// </summary>
  private AsyncOperation async;
  float logotime = 2f;
  /// <summary>
  /// Starts at 0 and is never reset, so the retry limit counts across the component's whole
  /// lifetime.
  /// </summary>
  int detailRetry;   //获取详情失败后的重试次数
  bool playfinish;
  public TextMeshProUGUI title;

  /// <summary>
  /// Static, so the handlers are added in Awake and removed in OnDestroy; once this object is gone,
  /// invoking them no longer reaches it.
  /// </summary>
  public static Action PlayVideoEvent;
  public static Action PlayVideoTransitEvent;

  private void Awake()
  {
    PlayVideoEvent += Open2DVideo;
    PlayVideoTransitEvent += OpenTransitVideo;
  }

  private void OnDestroy()
  {
    PlayVideoEvent -= Open2DVideo;
    PlayVideoTransitEvent -= OpenTransitVideo;
  }

  private void Start()
  {
    // Looks the child up by name, replacing any reference set in the Inspector.
    userAgreement = transform.Find("UserAgreement").gameObject;
    userAgreement.SetActive(false);
    // Both players start hidden; the 2D player is shown and hidden through its parent object.
    mediaPlayer2D.transform.parent.gameObject.SetActive(false);
    mediaPlayer3D.gameObject.SetActive(false);
    if (Singleton<SDKGlobalManager>.Instance.sdkDefaultModel != EquipmentModel.GVRSDK)
    {
      if (Singleton<SDKGlobalManager>.Instance.sdkDefaultModel == EquipmentModel.GVR)
      {
        // The agreement flag is read as a string through AndroidInterface; only the exact value
        // "true" skips the privacy panel.
        string isAgree = Singleton<AndroidInterface>.Instance.ReadString(PlayerPrefsKeys.ZJIsAgreement.ToString());
        Debug.Log("Alan--->isAgree = " + isAgree);
        if (isAgree == "true")
        {
          Open2DVideo();
        }
        else
        {
          InitUIPanelManager.Instance.OpenPrivacyAgreementPanel();
        }
      }
      else
      {
        // Preloading starts before the 3D video so the scene can be switched in as soon as
        // playback ends.
        StartCoroutine(AsyncLoadScene());
        Open3DVideo();
      }
    }
    else
    {
      if (Singleton<SDKGlobalManager>.Instance.sdkDefaultModel == EquipmentModel.GVRSDK)
      {
        SetLoadSDK();
      }
    }
  }

  private void Open2DVideo()
  {
    mediaPlayer2D.transform.parent.gameObject.SetActive(true);
    // Plays Login2D.mp4 from StreamingAssets, starting on open; its end is handled by
    // OnMediaPlayerEvent.
    mediaPlayer2D.OpenVideoFromFile(MediaPlayer.FileLocation.RelativeToStreamingAssetsFolder, "Login2D.mp4", true);
    mediaPlayer2D.Events.AddListener(OnMediaPlayerEvent);
  }

  //过渡动画
  private void OpenTransitVideo()
  {
    Screen.orientation = ScreenOrientation.Landscape;
    StartCoroutine(AsyncLoadScene());
    mediaPlayer2D.transform.parent.gameObject.SetActive(true);
    // Clears OnMediaPlayerEvent from the 2D player so the end of this video reaches only
    // OnMediaPlayerTransitEvent.
    mediaPlayer2D.Events.RemoveAllListeners();
    mediaPlayer2D.OpenVideoFromFile(MediaPlayer.FileLocation.RelativeToStreamingAssetsFolder, "SDKAnim.mp4", true);
    mediaPlayer2D.Events.AddListener(OnMediaPlayerTransitEvent);
    // Hides the whole persistent startup UI while the transition plays.
    InitUIPanelManager.Instance.gameObject.SetActive(false);
  }

  private void Open3DVideo()
  {
    Screen.orientation = ScreenOrientation.Landscape;
    mediaPlayer3D.gameObject.SetActive(true);
    mediaPlayer3D.OpenVideoFromFile(MediaPlayer.FileLocation.RelativeToStreamingAssetsFolder, "EPGAnim.mp4", true);
    mediaPlayer3D.Events.AddListener(OnMediaPlayerEvent);
  }

  public void OnMediaPlayerEvent(MediaPlayer mp, MediaPlayerEvent.EventType et, ErrorCode errorCode)
  {
    switch (et)
    {
      case MediaPlayerEvent.EventType.ReadyToPlay:
        Debug.LogError("KJ ——————>  开机动画 播放");
        break;
      // For GVR the end of the video only hides it and returns control to the panels; for every
      // other model, Pico and PicoLauncher first request a recording-permission check, then the 3D
      // player is destroyed and the preloaded UpdateScene is activated.
      case MediaPlayerEvent.EventType.FinishedPlaying:
        Debug.LogError("KJ ——————>  开机动画 结束");
        Debug.LogError("wen----LogOnMessage---SDKGlobalManager.Instance:" + Singleton<SDKGlobalManager>.Instance);
        Debug.LogError("wen----LogOnMessage---SDKGlobalManager.Instance.sdkDefaultModel:" +
                       Singleton<SDKGlobalManager>.Instance.sdkDefaultModel);
        if (Singleton<SDKGlobalManager>.Instance.sdkDefaultModel == EquipmentModel.GVR)
        {
          mediaPlayer2D.transform.parent.gameObject.SetActive(false);
          InitUIPanelManager.Instance.InitUIPanel();
          return;
        }
        else if (Singleton<SDKGlobalManager>.Instance.sdkDefaultModel == EquipmentModel.Pico)
        {
          if (Singleton<AndroidInterface>.Instance != null)
          {
            Singleton<AndroidInterface>.Instance.CheckPicoRecordPermission();
          }
        }
        else if (Singleton<SDKGlobalManager>.Instance.sdkDefaultModel == EquipmentModel.PicoLauncher)
        {
          if (Singleton<AndroidInterface>.Instance != null)
          {
            Singleton<AndroidInterface>.Instance.CheckPicoRecordPermission();
          }
        }

        Destroy(mediaPlayer3D.gameObject);
        LoadScene();

        break;
    }
  }

  public void OnMediaPlayerTransitEvent(MediaPlayer mp, MediaPlayerEvent.EventType et, ErrorCode errorCode)
  {
    switch (et)
    {
      case MediaPlayerEvent.EventType.ReadyToPlay:
        Debug.LogError("KJ ——————>  过渡动画 播放");
        break;
      case MediaPlayerEvent.EventType.FinishedPlaying:
        Debug.LogError("KJ ——————>  过渡动画 结束");
        // GVRSDK hands off to SetLoadSDK; other models remove the video's grandparent object,
        // enable rotation on VRViewManager and activate the UpdateScene load started in
        // OpenTransitVideo.
        if (Singleton<SDKGlobalManager>.Instance.sdkDefaultModel == EquipmentModel.GVRSDK)
        {
          SetLoadSDK();
        }
        else
        {
          Destroy(mediaPlayer2D.transform.parent.parent.gameObject);
          VRViewManager.Instance.isRotation = true;
          LoadScene();
        }

        break;
    }
  }

  private void SetLoadSDK()
  {
    Debug.LogError("KJ ——————> 设置SDK");
    if (Application.platform == RuntimePlatform.Android)
    {
      //在播放视频的时候将界面转成横屏
      Screen.orientation = ScreenOrientation.Landscape;

      // Creates the host Android activity class through JNI and asks it for its initial
      // information as a JSON string.
      AndroidJavaObject jo = new AndroidJavaObject("com.fenvilin.sdk.FenviLinVRActivity");
      //请求移动sdk 初始化信息
      string strInfo = "initialInfor";
      string info = jo.Call<string>("getAndroidMessage", strInfo);
      Debug.Log("Alan---> AndroidRecvMsg length = " + (info == null ? 0 : info.Length));
      Debug.Log("Nina===> SDK 视频播放===androidMessage length：" + (info == null ? 0 : info.Length));
      // A null or empty reply skips all copying, so Global keeps its earlier values, including the
      // CurrentCallType checked below.
      if (info != null && info.Length > 0)
      {
        GVRSDKAndroidInfo androidInfo = JsonConvert.DeserializeObject<GVRSDKAndroidInfo>(info);
        if (androidInfo != null)
        {
          Singleton<Global>.Instance.SessionId = androidInfo.userInfo.sessionID;
          Singleton<Global>.Instance.UserID = androidInfo.userInfo.userID;
          Singleton<Global>.Instance.EpgAddressURL =
            androidInfo.userInfo.epgurl;
          Singleton<Global>.Instance.CurrentCallType = androidInfo.videoInfo.callType;
          Singleton<Global>.Instance.CurrentVodID = androidInfo.videoInfo.vodId;
          Singleton<Global>.Instance.CurrentVisualType = androidInfo.videoInfo.visualType;
          // Any visual type other than "1", including null, turns VR mode on.
          if (Singleton<Global>.Instance.CurrentVisualType == "1")
          {
            //裸眼模式
            VRViewManager.Instance.SetMode(false);
          }
          else
          {
            VRViewManager.Instance.SetMode(true);
          }

          // The host session is treated as a WiFi login; UpdateUserLoginInfo gets only the user
          // ID, with the other arguments null and the last false.
          Singleton<EPGLoginManager>.Instance.loginModel = LoginModel.LoginWiFi;
          Singleton<EPGLoginManager>.Instance.UserSpectialInfoLogin = false;
          Debug.LogError("KJ ——————> UpdateUserLoginInfo  SDK");
          Singleton<EPGLoginManager>.Instance.UpdateUserLoginInfo(Singleton<Global>.Instance.UserID,
            null,
            null,
            null,
            null,
            false);
        }
      }

      Debug.Log("Tom >>> 注册用户信息广播回调");
      // Registers a callback for the host's user-info update broadcast, then writes the device
      // parameter file.
      jo.Call("initUpdateBroadcast", new UserInfoUpdateCallback());
      GVRSDKWriteGoogleConfigFile();
    }
    else if (Application.platform == RuntimePlatform.WindowsEditor)
    {
      // The Windows editor has no host activity, so Global is filled with fixed values and call
      // type "0"; on any other platform Global is left unchanged.
      Singleton<Global>.Instance.UserID="10000000000";
      Singleton<Global>.Instance.SessionId= "YOUR_SESSION_ID";
      Singleton<Global>.Instance.EpgAddressURL= "http://epg.example:7139";
      Singleton<Global>.Instance.CurrentCallType= "0";
      Singleton<EPGLoginManager>.Instance.loginModel = LoginModel.LoginWiFi;
      Debug.LogError("KJ ——————> UpdateUserLoginInfo  RuntimePlatform.WindowsEditor");
      Singleton<EPGLoginManager>.Instance.UpdateUserLoginInfo(Singleton<Global>.Instance.UserID,
        null,
        null,
        null,
        null,
        false);
    }

    // Call type "0" loads UpdateScene synchronously, "1" requests the video detail first, and any
    // other value stays in the current scene.
    if (Singleton<Global>.Instance.CurrentCallType == "0")
    {
      //进入EPG场景获取数据
      Debug.Log("Nina===> SDK 跳转到EPG场景");
      SceneManager.LoadScene("UpdateScene");
    }
    else if (Singleton<Global>.Instance.CurrentCallType == "1")
    {
      //进入视频播放
      Debug.Log("Nina===> SDK 跳转到视频播放场景 获取详情");
      Singleton<APIHelper>.Instance.VRVodDetail(Singleton<Global>.Instance.CurrentVodID,
        VideoDetailCallback, "0");
    }
  }

  private void VideoDetailCallback(bool success, string error, object data, SydeviaSDK.Network.HttpHelperRequest request,
    SydeviaSDK.Network.HttpHelperResponse response)
  {
    if (success)
    {
      VRVodDetailRespVo vodDetailRespVo = data as VRVodDetailRespVo;
      Debug.Log("Nina===> SDK 跳转到视频播放场景，获取详情成功，跳转到对应视频播放场景== vodId==" +
                vodDetailRespVo.vodInfo.vodId + " 视频播放类型 displayType===" + vodDetailRespVo.vodInfo.displayType);
      // The detail's vodId and displayType pick the playback scene through PlayVideoManagr.
      Singleton<PlayVideoManagr>.Instance.PlayVideo(vodDetailRespVo.vodInfo.vodId,
        vodDetailRespVo.vodInfo.displayType);
    }
    else
    {
      Debug.LogError("获取详情失败:" + response.message);
      // The counter is incremented after the comparison, so failures at counts 0, 1 and 2 retry
      // and the fourth failed request only logs.
      if (detailRetry++ < 3)
      {
        Singleton<APIHelper>.Instance.VRVodDetail(Singleton<Global>.Instance.CurrentVodID,
          VideoDetailCallback, "0");
      }
    }
  }

  public void GVRSDKWriteGoogleConfigFile()
  {
    //Write google lens file
    Debug.Log("Tom  >>> GVRSDKWriteGoogleConfigFile WriteGoogleFile");
    Debug.LogError("wen----LogOnMessage---GVRSDK写入光学配置文件");
    AndroidJavaObject jo = new AndroidJavaObject("com.fenvilin.sdk.FenviLinVRActivity");
    // Writes the named device parameter file through the host activity.
    jo.Call("writeFiles", "FaceModel/current_device_params", "Cardboard");
    Debug.Log("Tom >>> 写入文件执行完毕 ---- ");
  }

  public void LoadScene()
  {
    // Activates the scene only if AsyncLoadScene has started; without it, the call just logs.
    if (async != null)
    {
      async.allowSceneActivation = true;
    }

    Debug.LogError("KJ ——————> 跳转 UpdateScene");
  }

  private IEnumerator AsyncLoadScene()
  {
    async = SceneManager.LoadSceneAsync("UpdateScene");
    // While activation is held back, Unity stops the load short of completion and isDone stays
    // false, so this loop waits until LoadScene sets allowSceneActivation.
    async.allowSceneActivation = false;
    while (!async.isDone)
    {
      yield return null;
    }
  }
}
