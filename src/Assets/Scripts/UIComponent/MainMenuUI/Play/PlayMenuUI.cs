/*
 * Runs the control menu shown over a playing video: a time bar, a tool bar and a settings panel
 * for screen distance, volume, playback rate and bullet chat. Awake caches scene objects and the
 * shared AVProMediaPlayManager and subscribes to its player events. Start wires the buttons and
 * sets the initial state through property setters, and those setters pass each value on to the
 * player, the scene or other singletons. A 0.5 s repeating poll, the player event callback and
 * Update keep the time bar and play icon in step with the player. When vodType is "1" and
 * businessType is "BTV", a press on the time bar raises OnPlayerTimeBarPressUpEvent instead of
 * seeking.
 */
using ZENNETO.StanderMobile.AndroidInterface;
using ZENNETO.StanderMobile.Utilites;
using RenderHeads.Media.AVProVideo;
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Callback types the menu raises to its subscribers: slider pressed, slider released, time bar
/// released (with the 0-1 progress), and next episode clicked.
/// </summary>
public delegate void OnSliderComDownEvent();
public delegate void OnSliderComExitEvent();
public delegate void OnPlayerTimeBarPressUpEvent(float value);
public delegate void OnNextBtnClickEvent();

/// <summary>
/// 2D播放界面菜单
/// </summary>
public class PlayMenuUI : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it points at whichever menu instance woke most recently.
    /// </summary>
    public static PlayMenuUI Instance;

    /// <summary>
    /// These delegates are invoked after a null check, so a subscriber is optional; they are plain
    /// delegate fields, so assigning with = replaces any earlier subscriber.
    /// </summary>
    public OnSliderComDownEvent OnSliderComDownEvent;
    public OnSliderComExitEvent OnSliderComExitEvent;
    public OnPlayerTimeBarPressUpEvent OnPlayerTimeBarPressUpEvent;
    public OnNextBtnClickEvent OnNextBtnClickEvent;

    private AVProMediaPlayManager mediaPlayer;//媒体播放器
    public Button BackBtn;//退返回按钮（沉浸式）
    public Button BackBtn2DFor180Or360;//退回按钮（180/360）
    private Transform VideoScreenTran;//视频屏幕
    /// <summary>
    /// Screen transform to restore when the screen is unlocked; UpdateVideoScreenPos overwrites
    /// these three values each time the distance changes.
    /// </summary>
    private Vector3 ScreenBeforeLockPos = new Vector3(0, -2.5f, 0.5f);
    private Vector3 ScreenBeforeLockRot = Vector3.zero;
    private Vector3 ScreenBeforeLockScal = Vector3.one;
    /// <summary>
    /// Toggled active and inactive by the light button; found lazily by name if Awake did not cache
    /// it.
    /// </summary>
    private GameObject SceneModel;//场景模型 IMAX
    /// <summary>
    /// These three SceneModelBeforeLock values are not read anywhere in this class.
    /// </summary>
    private Vector3 SceneModelBeforeLockPos = new Vector3(0, -11.72f, 0);
    private Vector3 SceneModelBeforeLockRot = Vector3.zero;
    private Vector3 SceneModelBeforeLockScal = Vector3.one * 2.4f;
    private GameObject ResetBtn;// IMAX 的重置按钮
    /// <summary>
    /// Local transform that LockScreen gives back to this menu's parent on unlock; nothing in this
    /// class changes them, so the parent returns to zero offset, zero rotation and unit scale.
    /// </summary>
    private Vector3 CtrlUIBeforeLockPos = Vector3.zero;
    private Vector3 CtrlUIBeforeLockRot = Vector3.zero;
    private Vector3 CtrlUIBeforeLockScal = Vector3.one;


    #region 播放时间条
    public GameObject PlayTimeBar;
    public TextMeshProUGUI Text_CurrentTime;
    private TimeSpan currentTimeSpan;
    public TextMeshProUGUI Text_TotalTime;
    private TimeSpan totalTimeSpan;
    public Slider TimeSlider;
    /// <summary>
    /// Checked by UpdateCurPlayTime, but only ResetPlayTimeBar assigns it in this class, and it
    /// sets it to false.
    /// </summary>
    private bool isTimeSliderDraging;
    private float timeProgress;
    /// <summary>
    /// Public flag for other code: true between a press on a time slider and its release.
    /// </summary>
    public bool isDraging;
    public TextMeshProUGUI Text_ShiftTime;
    private TimeSpan potTimeSpan;
    private TimeSpan shiftTimeSpan;
    /// <summary>
    /// Clears the bar and then starts the 0.5 s poll. For the vodType "1"/BTV case the bar is
    /// pinned full at 1 and no poll is started, so nothing moves it except OnEnable and presses.
    /// InvokeRepeating finds the method by its string name, so renaming UpdateCurPlayTime silently
    /// stops the poll.
    /// </summary>
    private void InitPlayTimeBar()
    {
        PlayTimeBar.SetActive(true);
        ResetPlayTimeBar();
        if (Global.Instance.CurrentItemVod.vodType == "1" && Global.Instance.businessType == "BTV")
        {
            TimeProgress = 1;
            return;
        }
        InvokeRepeating("UpdateCurPlayTime", 0, 0.5f);
    }
    /// <summary>
    /// 更新当前播放时间
    /// </summary>
    private void UpdateCurPlayTime()
    {
        // The progress written below would override the knob while the user holds it.
        if (isTimeSliderDraging)
        {
            //滑动条正在拖动不做处理
            return;
        }

        // The total can still be 0 before the media reports a duration, so the poll keeps asking
        // until a positive value arrives.
        if (TotalTime <= 0)
        {
            TotalTime = mediaPlayer.TotalTimeMs;
        }

        // isLoadingCompleted is cleared when the player slider is pressed and set again on
        // MetaDataReady or FinishedSeeking. The poll therefore pauses during a seek and does not
        // pull the knob back to the old position. Example: 30000 ms of 120000 ms gives progress
        // 0.25.
        if (mediaPlayer != null && TotalTime > 0 && isLoadingCompleted)
        {
            CurrentTime = mediaPlayer.CurrentTimeMs;
            TimeProgress = (float)CurrentTime / TotalTime;
        }
    }
    /// <summary>
    /// 重置播放时间条
    /// </summary>
    private void ResetPlayTimeBar()
    {
        // Each setter also rewrites its label, so this resets the on-screen text to 00:00:00 as
        // well as the stored values.
        CurrentTime = 0;
        TotalTime = 0;
        TimeProgress = 0;
        ShowShiftTextObj(false);
        isTimeSliderDraging = false;
    }
    /// <summary>
    /// 当前播放时间  单位 ms
    /// </summary>
    public long CurrentTime
    {
        // Milliseconds are stored as a TimeSpan so the setter can format hours, minutes and
        // seconds. Example: 3725000 ms shows as 01:02:05. Hours is the hour-of-day part, so whole
        // days do not appear in the label.
        get { return (long)currentTimeSpan.TotalMilliseconds; }
        set
        {
            currentTimeSpan = TimeSpan.FromMilliseconds(value);
            if (Text_CurrentTime != null)
            {
                Text_CurrentTime.text = string.Format("{0:D2}:{1:D2}:{2:D2}", currentTimeSpan.Hours, currentTimeSpan.Minutes, currentTimeSpan.Seconds);
            }
        }
    }
    /// <summary>
    /// 总播放时间  单位 ms
    /// </summary>
    public long TotalTime
    {
        get { return (long)totalTimeSpan.TotalMilliseconds; }
        set
        {
            totalTimeSpan = TimeSpan.FromMilliseconds(value);
            if (Text_TotalTime != null)
            {
                Text_TotalTime.text = string.Format("{0:D2}:{1:D2}:{2:D2}", totalTimeSpan.Hours, totalTimeSpan.Minutes, totalTimeSpan.Seconds);
            }
        }
    }
    /// <summary>
    /// 播放时间条进度值
    /// 范围 0-1
    /// </summary>
    public float TimeProgress
    {
        get { return timeProgress; }
        set
        {
            timeProgress = value;
            // Setting Slider.value invokes the slider's onValueChanged if the value changes, so
            // any handlers wired to TimeSlider in the scene run here too.
            TimeSlider.value = value;
        }
    }
    public void OnSliderDragingExit()
    {
        isDraging = false;
        if (OnSliderComExitEvent != null)
        {
            OnSliderComExitEvent();
        }
    }
    public void OnSliderDragingDown()
    {
        isDraging = true;
        if (OnSliderComDownEvent != null)
        {
            OnSliderComDownEvent();
        }
    }
    /// <summary>
    /// Release handler for the player's own slider. Setting PotTime to 0 hides the shift-time label
    /// that the press showed.
    /// </summary>
    public void OnSliderDragingExitForPlayerSlider()
    {
        isDraging = false;
        if (OnSliderComExitEvent != null)
        {
            OnSliderComExitEvent();
        }
        PotTime = 0;
    }
    /// <summary>
    /// Shows where the knob currently points. Example: value 0.5 with a 600000 ms total shows
    /// 00:05:00 in the shift label.
    /// </summary>
    public void OnSliderDragingDownForPlayerSlider()
    {
        isDraging = true;
        //防止播放器被切换到暂停，而视频还会继续播放
        isLoadingCompleted = false;

        if (OnSliderComDownEvent != null)
        {
            OnSliderComDownEvent();
        }
        PotTime = (long)(TimeSlider.value * TotalTime);
    }
    /// <summary>
    /// While the knob moves, the shift label and the current-time label follow it. Example: 0.25 of
    /// 7200000 ms gives 00:30:00. The player is not seeked until OnPlayProgressClick. The vodType
    /// "1"/BTV case does nothing here.
    /// </summary>
    public void OnTimeSliderDraging()
    {
        if (Global.Instance.CurrentItemVod.vodType == "1" && Global.Instance.businessType == "BTV")
        {

        }
        else
        {
            long time = (long)(TimeSlider.value * TotalTime);
            potTimeSpan = TimeSpan.FromMilliseconds(time);
            if (Text_ShiftTime && Text_ShiftTime.gameObject.activeSelf)
            {
                Text_ShiftTime.text = string.Format("{0:D2}:{1:D2}:{2:D2}", potTimeSpan.Hours, potTimeSpan.Minutes, potTimeSpan.Seconds);
            }
            CurrentTime = time;
        }
    }
    /// <summary>
    /// Entry point for GVR/GVRSDK devices; it is ignored while in VR mode.
    /// </summary>
    public void OnPlayProgressClick2()
    {
        if (SDKGlobalManager.Instance != null)
        {
            if (SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.GVR || SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.GVRSDK)
            {
                if (Global.Instance.isVR)
                {
                    return;
                }
                OnPlayProgressClick();
            }
        }
    }

    public void OnPlayProgressByPico()
    {
        if (SDKGlobalManager.Instance != null)
        {
            if (SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.Pico || SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.PicoLauncher)
            {
                Debug.Log("DevB>>> Pico设备 播放进度条操作回调");
                OnPlayProgressClick();
            }
        }
    }

    /// <summary>
    /// Commits a time-bar press. The shift label is hidden, the settings panel is closed and
    /// progress is synced to the knob. The player is then seeked by the 0-1 fraction, or for
    /// vodType "1"/BTV the fraction goes to OnPlayerTimeBarPressUpEvent. The seek needs a media
    /// player; the event needs a subscriber.
    /// </summary>
    public void OnPlayProgressClick()
    {
        PotTime = 0;
        HideSettingsPanel();
        TimeProgress = TimeSlider.value;

        Debug.LogError("DevC ===================> 点击进度条事件");
        if (mediaPlayer != null)
        {
            if (!(Global.Instance.CurrentItemVod.vodType == "1" && Global.Instance.businessType == "BTV"))
            {
                Debug.Log("DevC ===================> 点播：" + TimeProgress);
                mediaPlayer.Seek(TimeProgress);
            }
        }
        if (OnPlayerTimeBarPressUpEvent != null && Global.Instance.CurrentItemVod.vodType == "1" && Global.Instance.businessType == "BTV")
        {
            Debug.Log("DevC ===================> 直播：" + TimeProgress);
            OnPlayerTimeBarPressUpEvent(TimeProgress);
        }
    }
    /// <summary>
    /// 移动进度条的时间
    /// </summary>
    private long PotTime
    {
        set
        {
            if (Global.Instance.CurrentItemVod.vodType == "1" && Global.Instance.businessType == "BTV")
            {
                return;
            }
            // This branch reads Text_ShiftTime without a null check, so the label must be assigned
            // for a release or a zero value to work.
            if (value <= 0)
            {
                if (Text_ShiftTime.gameObject.activeSelf)
                {
                    Text_ShiftTime.gameObject.SetActive(false);
                }
            }
            else
            {
                potTimeSpan = TimeSpan.FromMilliseconds(value);
                if (Text_ShiftTime != null)
                {
                    if (!Text_ShiftTime.gameObject.activeSelf)
                    {
                        Text_ShiftTime.gameObject.SetActive(true);
                    }
                    Text_ShiftTime.text = string.Format("{0:D2}:{1:D2}:{2:D2}", potTimeSpan.Hours, potTimeSpan.Minutes, potTimeSpan.Seconds);
                }
            }
        }
    }
    /// <summary>
    /// 计划播放时间
    /// </summary>
    public long ShiftTime
    {
        get { return (long)shiftTimeSpan.TotalMilliseconds; }
        set
        {
            shiftTimeSpan = TimeSpan.FromMilliseconds(value);
            ShowShiftTextObj(true);
            if (Text_ShiftTime != null)
            {
                Text_ShiftTime.text = string.Format("{0:D2}:{1:D2}:{2:D2}", shiftTimeSpan.Hours, shiftTimeSpan.Minutes, shiftTimeSpan.Seconds);
            }
        }
    }
    /// <summary>
    /// 设置预计播放时间的显示隐藏
    /// </summary>
    public void ShowShiftTextObj(bool isShow)
    {
        Text_ShiftTime.gameObject.SetActive(isShow);
    }
    #endregion

    #region 播放操作条
    public GameObject PlayToolBar;

    public Button LightBtn;//灯开关按钮
    public GameObject LightOn;
    public GameObject LightOff;
    private bool lighting;

    public Button LockScreenBtn;//锁屏开关按钮
    public GameObject LockOn;
    public GameObject LockOff;
    private bool locking;

    public Button PlayAndPauseBtn;//播放暂停按钮
    public GameObject PlayOn;
    public GameObject PlayOff;
    private bool playing;
    private bool playingBeforeFocusLost;//失去焦点前是否在播放（失去焦点后Update会把暂停状态写进playing）

    public Button NextBtn;//下一集按钮
    private bool isSetted;
    private bool nexting;

    public Button VodMenuBtn;
    public Button SetBtn;
    private bool setting;
    public GameObject Settings;
    /// <summary>
    /// Adds each button listener once here; ResetPlayToolBar removes the same ones in OnDestroy, so
    /// calling this twice would double every click.
    /// </summary>
    private void InitPlayToolBar()
    {
        PlayToolBar.SetActive(true);
        LightBtn.onClick.AddListener(OnLightBtnClick);
        LockScreenBtn.onClick.AddListener(OnLockScreenBtnClick);
        PlayAndPauseBtn.onClick.AddListener(OnPlayAndPauseBtnClick);
        NextBtn.onClick.AddListener(OnNextBtnClick);
        SetBtn.onClick.AddListener(OnSetBtnClick);
        VodMenuBtn.onClick.AddListener(OnVodMenuBtnClick);

        // Setting Locking to false runs LockScreen(false). If a screen and a camera are found,
        // that resets their transforms and turns the lights on. The 180/360 branch below runs
        // afterwards, so its Lighting = false wins for those scenes.
        Locking = false;
        Nexting = false;
        Setting = false;

        if (SceneManager.GetActiveScene().name.Equals("PlayScene180") || SceneManager.GetActiveScene().name.Equals("PlayScene360"))
        {
            Lighting = false;
            SetLightBtnEnable(false);
            SetLockScreenBtnEnable(false);
        }
        else
        {
            Lighting = true;
        }
        if (Global.Instance.CurrentItemVod.vodType == "1" && Global.Instance.businessType == "BTV")
        {
            SetPlayAndPauseBtnEnable(false);
        }
        // The bullet-chat input button stays usable only in scenes whose name ends with IMAX;
        // OnBulletMsgToggleHandler can change it later.
        if (!SceneManager.GetActiveScene().name.EndsWith("IMAX"))
        {
            SetVodMenuBtnClickEnable(false);
        }
        // Starts from the device volume. The CurVolume setter writes that same value back to the
        // system and to the player.
        if (AndroidInterface.Instance != null)
        {
            CurVolume = AndroidInterface.Instance.GetVolume();
        }
    }
    private void ResetPlayToolBar()
    {
        LightBtn.onClick.RemoveListener(OnLightBtnClick);
        LockScreenBtn.onClick.RemoveListener(OnLockScreenBtnClick);
        PlayAndPauseBtn.onClick.RemoveListener(OnPlayAndPauseBtnClick);
        NextBtn.onClick.RemoveListener(OnNextBtnClick);
        SetBtn.onClick.RemoveListener(OnSetBtnClick);
        VodMenuBtn.onClick.RemoveListener(OnVodMenuBtnClick);
    }
    /// <summary>
    /// Turning the lights off hides the whole IMAXCinema model; turning them on shows it again.
    /// </summary>
    public bool Lighting
    {
        get { return lighting; }
        set
        {
            lighting = value;
            UpdateLightBtnState(value);
            SetSceneLightState(value);
        }
    }
    private void SetSceneLightState(bool lighting)
    {
        Debug.Log("DevA SetSceneLightState===" + lighting);
        if (SceneModel == null)
        {
            SceneModel = GameObject.Find("IMAXCinema");
        }
        if (SceneModel == null)
        {
            return;
        }
        SceneModel.SetActive(lighting);
    }
    private void UpdateLightBtnState(bool isOn)
    {
        if (LightOn != null)
        {
            LightOn.SetActive(isOn);
        }
        if (LightOff != null)
        {
            LightOff.SetActive(!isOn);
        }
    }
    /// <summary>
    /// Disables the button completely. It stops being interactable, its off icon turns grey, and
    /// its background Image and BoxCollider are switched off. The button object must carry a
    /// BoxCollider, or GetComponent returns null and the last line throws. The same pattern is used
    /// for lock, play/pause, next and menu buttons.
    /// </summary>
    private void SetLightBtnEnable(bool isEnable)
    {
        LightBtn.interactable = isEnable;
        Image image = LightOff.GetComponent<Image>();
        if (image != null)
        {
            image.color = isEnable ? Color.white : Color.grey;
        }
        LightBtn.GetComponent<Image>().enabled = isEnable;
        LightBtn.GetComponent<BoxCollider>().enabled = isEnable;
    }
    private void OnLightBtnClick()
    {
        Debug.Log("DevA 灯开关点击");
        Lighting = !Lighting;
    }
    /// <summary>
    /// Locking also disables the light button's Button component, so lights cannot be toggled while
    /// the screen follows the head.
    /// </summary>
    public bool Locking
    {
        get { return locking; }
        set
        {
            locking = value;
            UpdateLockScreenBtnState(value);
            LightBtn.enabled = !value;
            LockScreen(value);
        }
    }
    private GameObject HDScreenAnchor;
    /// <summary>
    /// Attaches the video screen to the viewing camera or detaches it. The camera depends on the
    /// SDK model. GVR/GVRSDK uses the VR rig's "Main Camera" in VR mode and the UI camera
    /// otherwise. Pico uses Camera.main. HVR uses "Left Camera" under "HVRCamera". Any other model
    /// finds no camera and returns with nothing changed.
    /// </summary>
    private void LockScreen(bool locking)
    {
        if (VideoScreenTran == null)
        {
            if (GameObject.Find("HDScreen") != null)
            {
                VideoScreenTran = GameObject.Find("HDScreen").transform;
            }
        }
        if (VideoScreenTran == null)
        {
            return;
        }
        Camera camera = null;
        // SDKGlobalManager.Instance is dereferenced without a null check, so it must exist before
        // locking or unlocking.
        if (SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.GVR || SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.GVRSDK)
        {
            camera = Global.Instance.isVR ? VRViewManager.Instance.vrCamera.transform.Find("Main Camera").GetComponentInChildren<Camera>() : VRViewManager.Instance.uiCamera.GetComponent<Camera>();
        }
        else if (SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.Pico || SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.PicoLauncher)
        {
            camera = Camera.main;
        }
        else if (SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.HVR)
        {
            GameObject obj = GameObject.Find("HVRCamera");
            if (obj != null)
            {
                if (obj.transform.Find("Left Camera") != null)
                {
                    camera = obj.transform.Find("Left Camera").GetComponent<Camera>();
                }
            }
        }
        Transform cameraTran = null;
        if (camera != null)
        {
            cameraTran = camera.transform;
        }
        if (cameraTran == null)
        {
            return;
        }
        if (locking)
        {
            Debug.LogError("DevA 锁住屏幕");
            // Keeps the current eye-to-screen distance. Example: a screen 6 units from the camera
            // is re-placed 6 units along the view direction and 1 unit lower.
            Vector3 oldPos = VideoScreenTran.transform.position;
            float distance = (cameraTran.position - oldPos).magnitude;

            VideoScreenTran.SetParent(cameraTran);

            VideoScreenTran.transform.position = cameraTran.position + cameraTran.forward * distance + new Vector3(0,-1,0);
            // After the world placement, local x and y are replaced by HDScreenAnchor's local
            // position and only the computed local z is kept. HDScreenAnchor is created in Awake
            // only for PlaySceneIMAX, so locking in other scenes reaches this line with no anchor.
            Vector3 tPos = HDScreenAnchor.transform.localPosition;
            tPos.z = VideoScreenTran.transform.localPosition.z;
            VideoScreenTran.transform.localPosition = tPos;
            VideoScreenTran.localRotation = Quaternion.identity;
            VideoScreenTran.localScale = Vector3.one;

            // The follow-camera control bar is switched off while locked, and lights are forced
            // off with their button disabled.
            UIControlBarFollowCamera folObj = GameObject.FindObjectOfType<UIControlBarFollowCamera>();
            if (folObj != null)
            {
                folObj.SetCtrlUIEnable(false);
            }

            Lighting = false;
            SetLightBtnEnable(false);
        }
        else
        {
            Debug.LogError("DevA 屏幕解锁");
            // After unparenting, localPosition is the world position, so the saved
            // ScreenBeforeLock values place the screen in world space. The menu's parent and the
            // camera's local transform are also reset here.
            VideoScreenTran.transform.SetParent(null);
            VideoScreenTran.transform.localPosition = ScreenBeforeLockPos;
            VideoScreenTran.localEulerAngles = ScreenBeforeLockRot;
            VideoScreenTran.localScale = ScreenBeforeLockScal;
            transform.parent.localPosition = CtrlUIBeforeLockPos;
            transform.parent.localEulerAngles = CtrlUIBeforeLockRot;
            transform.parent.localScale = CtrlUIBeforeLockScal;

            cameraTran.localPosition = Vector3.zero;
            cameraTran.localEulerAngles = Vector3.zero;
            cameraTran.localScale = Vector3.one;
            SetLightBtnEnable(true);
            //恢复灯光效果
            Lighting = true;
        }
        // The IMAX reset button is hidden while locked and shown again on unlock.
        if (ResetBtn != null)
        {
            ResetBtn.SetActive(!locking);
        }
    }
    private void UpdateLockScreenBtnState(bool isLocking)
    {
        if (LockOn != null)
        {
            LockOn.SetActive(isLocking);
        }
        if (LockOff != null)
        {
            LockOff.SetActive(!isLocking);
        }
    }
    private void SetLockScreenBtnEnable(bool isEnable)
    {
        LockScreenBtn.interactable = isEnable;
        Image image = LockOff.GetComponent<Image>();
        if (image != null)
        {
            image.color = isEnable ? Color.white : Color.grey;
        }
        LockScreenBtn.GetComponent<Image>().enabled = isEnable;
        LockScreenBtn.GetComponent<BoxCollider>().enabled = isEnable;
    }
    /// <summary>
    /// The panel is closed before toggling. On GVR devices, unlocking also recenters the Cardboard
    /// view after the screen returns to its fixed place.
    /// </summary>
    private void OnLockScreenBtnClick()
    {
        HideSettingsPanel();//先隐藏设置面板
        Debug.Log("DevA 锁屏开关点击");
        Locking = !Locking;

        if (!Locking)
        {
            if (SDKGlobalManager.Instance != null)
            {
                if (SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.GVR || SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.GVRSDK)
                {
                    GvrCardboardHelpers.Recenter();
                }
            }
        }
    }

    /// <summary>
    /// 视频播放暂停
    /// </summary>
    public bool Playing
    {
        get { return playing; }
        set
        {
            playing = value;
            UpdatePlayAndPauseBtnState(value);
            if (mediaPlayer == null)
            {
                return;
            }
            if (value)
            {
                mediaPlayer.Play();
            }
            else
            {
                mediaPlayer.Pause();
            }
        }
    }
    /// <summary>
    /// Bullet chat follows the icon. While playing it runs at the current playback rate; while
    /// paused its rate is 0. PlayOn and PlayOff must be assigned for these activeSelf reads.
    /// </summary>
    private void UpdatePlayAndPauseBtnState(bool isPlaying)
    {
        if (PlayOn != null)
        {
            PlayOn.SetActive(isPlaying);
        }
        if (PlayOff != null)
        {
            PlayOff.SetActive(!isPlaying);
        }
        if (PlayOn.activeSelf && BulletChatShowUI.Instance)
        {
            BulletChatShowUI.Instance.DefaultRate = CurRateValue;
        }
        if (PlayOff.activeSelf && BulletChatShowUI.Instance)
        {
            BulletChatShowUI.Instance.DefaultRate = 0;
        }
    }
    private void SetPlayAndPauseBtnEnable(bool isEnable)
    {
        PlayAndPauseBtn.interactable = isEnable;
        Image image = PlayOn.GetComponent<Image>();
        if (image != null)
        {
            image.color = isEnable ? Color.white : Color.grey;
        }
        PlayAndPauseBtn.GetComponent<Image>().enabled = isEnable;
        PlayAndPauseBtn.GetComponent<BoxCollider>().enabled = isEnable;
    }
    private void OnPlayAndPauseBtnClick()
    {
        HideSettingsPanel();
        Debug.Log("DevA 播放/暂停点击");
        Playing = !Playing;
    }
    /// <summary>
    /// Progress is zeroed before OnNextBtnClickEvent fires, so the bar starts empty for the next
    /// episode.
    /// </summary>
    private void OnNextBtnClick()
    {
        HideSettingsPanel();
        TimeProgress = 0;
        Debug.Log("DevA 下一集按钮点击");
        if (OnNextBtnClickEvent != null)
        {
            OnNextBtnClickEvent();
        }
    }
    public bool Nexting
    {
        get { return nexting; }
        set
        {
            nexting = value;
            SetNextBtnState(value);
        }
    }
    /// <summary>
    /// NextBtn needs a child named "NextImage" with an Image; Find returns null otherwise and
    /// GetComponent throws.
    /// </summary>
    private void SetNextBtnState(bool isEnable)
    {
        Debug.Log("DevA  SetNextBtnState isEnable===" + isEnable);
        NextBtn.interactable = isEnable;
        Image image = NextBtn.transform.Find("NextImage").GetComponent<Image>();
        if (image != null)
        {
            image.color = isEnable ? Color.white : Color.grey;
        }
        NextBtn.GetComponent<Image>().enabled = isEnable;
        NextBtn.GetComponent<BoxCollider>().enabled = isEnable;
    }
    private void OnVodMenuBtnClick()
    {
        HideSettingsPanel();
        BulletChatInputUI.Instance.Show(true);

        Debug.LogError("DevA 视频菜单按钮点击");
    }
    private void SetVodMenuBtnClickEnable(bool isEnable)
    {
        VodMenuBtn.interactable = isEnable;
        Image image = VodMenuBtn.transform.Find("Image").GetComponent<Image>();
        if (image != null)
        {
            image.color = isEnable ? new Color(255, 255, 255, 255) : new Color(255, 255, 255, 0);
        }
        VodMenuBtn.GetComponent<Image>().enabled = isEnable;
        VodMenuBtn.GetComponent<BoxCollider>().enabled = isEnable;
    }
    /// <summary>
    /// Toggled only by the settings button. HideSettingsPanel, called from other buttons, closes
    /// the panel without changing this flag.
    /// </summary>
    public bool Setting
    {
        get { return setting; }
        set
        {
            setting = value;
            if (value)
            {
                ShowSettingsPanel();
            }
            else
            {
                HideSettingsPanel();
            }
        }
    }
    private void OnSetBtnClick()
    {
        Debug.Log("DevA 设置面板打开按钮点击");
        Setting = !Setting;
    }
    #endregion

    #region 设置面板
    /// <summary>
    /// 显示设置面板
    /// </summary>
    private void ShowSettingsPanel()
    {
        Settings.SetActive(true);
        if (BulletChatSystem.Instance != null)
        {
            SetBullMsgBtnState(BulletChatSystem.Instance.BulletMsgToggle);
        }

        var scene = SceneManager.GetActiveScene();
        switch (scene.name)
        {
            case "PlaySceneIMAX":
                if (Global.Instance.CurrentItemVod.vodType == "0")
                {
                    Settings_Rate.SetActive(true);
                    // The rate buttons get fresh listeners on every show, because
                    // HideSettingsPanel strips them. Reassigning CurRateValue then highlights the
                    // button for the current rate.
                    InitRateBar();
                    CurRateValue = curRateValue;
                }
                else if (Global.Instance.CurrentItemVod.vodType == "1")
                {
                    Settings_Rate.SetActive(false);
                }
                Settings_ScreenSize.SetActive(true);
                // Reapplies the stored distance so the slider knob and the screen agree when the
                // panel opens.
                ScreenSize = screenSize;

                Settings_Volume.SetActive(true);
                Settings_BulletToggle.SetActive(true);
                break;
            case "PlayScene180":
            case "PlayScene360":
                Settings_Rate.SetActive(false);
                Settings_ScreenSize.SetActive(false);
                if (Settings_BulletToggle != null)
                {
                     Settings_BulletToggle.SetActive(false);
                }
                Settings_Volume.SetActive(true);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// 隐藏设置面板
    /// </summary>
    public void HideSettingsPanel()
    {
        ResetRateBar();
        Settings.SetActive(false);
    }

    /// <summary>
    /// 计算屏幕的位置
    /// </summary>
    /// <param name="progressValue"></param>
    private float ScreenPosZ_Min = -5;
    private void UpdateVideoScreenPos(float progressValue)
    {
        //                  ---------------------------
        //progressValue :   0                        1
        Debug.Log("DevA 更新屏幕的位置:" + progressValue);
        if (VideoScreenTran == null)
        {
            VideoScreenTran = GameObject.Find("HDScreen").transform;
        }
        if (VideoScreenTran == null)
        {
            return;
        }
        // Inverts the slider so 0 is far and 1 is near. ScreenPosZ_Max is never assigned in this
        // class, so it stays 0. Example: progressValue 0.25 gives progress 0.75 and Z = -5 + (0 -
        // (-5)) * 0.75 = -1.25. Only world z changes; x and y are kept.
        float progress = 1 - progressValue;
        float ScreenPosZ = ScreenPosZ_Min + (ScreenPosZ_Max - ScreenPosZ_Min) * progress;
        Debug.Log("DevA 更新屏幕的位置2: ScreenPosZ=" + ScreenPosZ);
        VideoScreenTran.position = new Vector3(VideoScreenTran.position.x, VideoScreenTran.position.y, ScreenPosZ);
        // The result becomes the transform that LockScreen restores on unlock.
        ScreenBeforeLockPos = VideoScreenTran.localPosition;
        ScreenBeforeLockRot = VideoScreenTran.localEulerAngles;
        ScreenBeforeLockScal = VideoScreenTran.localScale;
        Debug.Log("DevA 更新屏幕的位置3: VideoScreenTran.position=" + VideoScreenTran.position);
    }

    #region IMAX屏幕大小设置
    public GameObject Settings_ScreenSize;
    public Slider ScreenSlider;

    private float ScreenPosZ_Max;
    private float screenSize;
    /// <summary>
    /// Writing ScreenSlider.value also fires its onValueChanged, which Start wired to
    /// UpdateVideoScreenPos. The screen is then positioned twice with the same value and the same
    /// result.
    /// </summary>
    public float ScreenSize
    {
        get { return screenSize; }
        set
        {
            screenSize = value;
            ScreenSlider.value = value;
            UpdateVideoScreenPos(value);
        }
    }

    public void OnScreen_ValueChange()
    {
        Debug.Log("DevA 屏幕远近滑动条点击==" + ScreenSlider.value);
        ScreenSize = ScreenSlider.value;
    }
    public void OnScreen_Drag()
    {
    }
    public void OnScreen_Down()
    {
    }
    #endregion

    #region 弹幕开关
    /// <summary>
    /// 弹幕发送里的弹幕开关
    /// </summary>
    public GameObject Settings_BulletToggle;
    public Button BulletTogBtn;
    private bool bullMsgToggle = true;
    /// <summary>
    /// Updates the ON/OFF children and forwards the choice to BulletChatSystem, which must exist
    /// when this is set.
    /// </summary>
    public bool BullMsgToggle
    {
        get { return bullMsgToggle; }
        set
        {
            bullMsgToggle = value;
            SetBullMsgBtnState(value);
            BulletChatSystem.Instance.SetBulletMsgToggle(value);
        }
    }
    /// <summary>
    /// BulletTogBtn needs children named "ON" and "OFF".
    /// </summary>
    private void SetBullMsgBtnState(bool value)
    {
        BulletTogBtn.transform.Find("ON").gameObject.SetActive(value);
        BulletTogBtn.transform.Find("OFF").gameObject.SetActive(!value);
    }
    public void OnBulletTogBtnClick()
    {
        BullMsgToggle = !BullMsgToggle;
    }
    #endregion

    #region 音量控制设置
    public GameObject Settings_Volume;
    public Slider VolumeSlider;
    public GameObject m_VolumeSlider_GameObject;
    private float curVolume;
    /// <summary>
    /// One value drives three places: the slider knob, the Android system volume, and the AVPro
    /// player volume. Each external call is skipped when its target is missing.
    /// </summary>
    public float CurVolume
    {
        get { return curVolume; }
        set
        {
            curVolume = value;
            VolumeSlider.value = value;

            Debug.Log("DevA 系统音量设置=====" + value);
            if (AndroidInterface.Instance != null)
            {
                AndroidInterface.Instance.SetVolume(value);
            }
            Debug.Log("DevA AVProPlayer音量设置=====" + value);
            if (mediaPlayer != null)
            {
                mediaPlayer.SetVolume(value);
            }
        }
    }
    public void OnVolume_ValueChange()
    {
        Debug.Log("DevE  音量条按下拖动==" + VolumeSlider.value);
        CurVolume = VolumeSlider.value;
    }
    public void OnVolumeDrag() { }
    public void OnVolumeBarPressDown() { }

    #endregion

    #region 播放倍速设置
    /// <summary>
    /// 播放倍速设置
    /// </summary>
    public GameObject Settings_Rate;//播放速率相关
    private float curRateValue = 1;
    /// <summary>
    /// The rate is stored in ImaxUIController as well, so OnEnable and FirstFrameReady can reapply
    /// it after the menu is hidden or new media starts. If there is no media player, the setter
    /// stops after updating the buttons and the controller, and the speed and bullet-chat rate are
    /// not set.
    /// </summary>
    public float CurRateValue
    {
        get { return curRateValue; }
        set
        {
            curRateValue = value;
            UpdateRateBarState(value);
            if (imaxUIController != null)
            {
                imaxUIController.curPlayRate = value;
            }
            if (mediaPlayer == null)
            {
                return;
            }
            mediaPlayer.SetPlaySpeed(value);
            if (BulletChatShowUI.Instance)
            {
                BulletChatShowUI.Instance.DefaultRate = value;
            }
        }
    }
    private List<Button> RateArr = new List<Button>();
    /// <summary>
    /// Each child of "LevelGroup" must carry a Button and be named prefix_value. A click on
    /// "Rate_1.25" splits at '_' and parses "1.25" with the invariant culture into 1.25. rateBtn is
    /// declared inside the loop, so each lambda keeps its own button.
    /// </summary>
    private void InitRateBar()
    {
        Transform rateGroup = Settings_Rate.transform.Find("LevelGroup");
        if (rateGroup == null)
        {
            return;
        }
        if (RateArr == null)
        {
            RateArr = new List<Button>();
        }
        RateArr.Clear();
        foreach (Transform item in rateGroup)
        {
            if (item != null)
            {
                Button rateBtn = item.GetComponent<Button>();
                rateBtn.onClick.AddListener(() =>
                {
                    string[] arr = rateBtn.gameObject.name.Split('_');
                    float value = float.Parse(arr[1], System.Globalization.CultureInfo.InvariantCulture);
                    Debug.Log("DevA 倍速按钮点击==" + rateBtn.gameObject.name);
                    CurRateValue = value;
                });
                RateArr.Add(rateBtn);
            }
        }
    }
    /// <summary>
    /// Only 0.75, 1, 1.25, 1.5 and 2 map to a button name. Any other rate leaves targetName null,
    /// no name matches, and every button shows Off. Each button needs "On" and "Off" children.
    /// </summary>
    private void UpdateRateBarState(float rateValue)
    {
        if (RateArr == null)
        {
            return;
        }
        string targetName = null;
        if (rateValue == 0.75f)
        {
            targetName = "Rate_0.75";
        }
        else if (rateValue == 1f)
        {
            targetName = "Rate_1.0";
        }
        else if (rateValue == 1.25f)
        {
            targetName = "Rate_1.25";
        }
        else if (rateValue == 1.5f)
        {
            targetName = "Rate_1.5";
        }
        else if (rateValue == 2f)
        {
            targetName = "Rate_2.0";
        }
        for (int i = 0; i < RateArr.Count; i++)
        {
            if (RateArr[i].gameObject.name.Equals(targetName))
            {
                RateArr[i].transform.Find("On").gameObject.SetActive(true);
                RateArr[i].transform.Find("Off").gameObject.SetActive(false);
            }
            else
            {
                RateArr[i].transform.Find("On").gameObject.SetActive(false);
                RateArr[i].transform.Find("Off").gameObject.SetActive(true);
            }
        }
    }
    private void ResetRateBar()
    {
        Transform rateGroup = Settings_Rate.transform.Find("LevelGroup");
        if (rateGroup == null)
        {
            return;
        }
        foreach (Transform item in rateGroup)
        {
            if (item != null)
            {
                Button rateBtn = item.GetComponent<Button>();
                // RemoveAllListeners removes only listeners added from code, such as those from
                // InitRateBar; persistent listeners set in the scene stay.
                rateBtn.onClick.RemoveAllListeners();
            }
        }
    }
    #endregion
    #endregion

    private ImaxUIController imaxUIController;
    /// <summary>
    /// Awake runs before OnEnable and Start. Cached objects, the media player and the event
    /// subscription are therefore ready for later setup. "Btn_Reset" must exist two levels up, or
    /// .gameObject throws.
    /// </summary>
    private void Awake()
    {
        //进行初始化
        Instance = this;
        ResetBtn = transform.parent.parent.Find("Btn_Reset").gameObject;
        if (SceneManager.GetActiveScene().name.Equals("PlaySceneIMAX"))
        {
            SceneModel = GameObject.Find("IMAXCinema");
            VideoScreenTran = GameObject.Find("HDScreen").transform;
            Transform mainCamera = GameObject.FindGameObjectWithTag("MainCamera").transform;
            // An empty object at the world origin, parented to the main camera. Its local position
            // then holds the origin in camera space, and LockScreen reuses that local x and y.
            HDScreenAnchor = new GameObject("HDScreenAnchor");
            HDScreenAnchor.transform.position = Vector3.zero;
            HDScreenAnchor.transform.parent = mainCamera;
        }

        // This runs before mediaPlayer is assigned two lines below. The repeating poll starts
        // through InvokeRepeating rather than being called directly.
        InitPlayTimeBar();

        mediaPlayer = Singleton<AVProMediaPlayManager>.Instance;
        Debug.Log("DevD---> PlayMenuUI AddListener OnMediaPlayerEvent");
        mediaPlayer.m_player.Events.AddListener(OnMediaPlayerEvent);
        if (SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.GVR || SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.GVRSDK)
        {
            VRViewManager.Instance.OnVRModeChanged += OnVRModeChanged;
        }
    }
    private void OnSliderValueChanged(float value)
    {
        TimeProgress = value;
    }
    /// <summary>
    /// imaxUIController is looked up three parents up in IMAX scenes. OnEnable runs before Start,
    /// so on the first enable the rate is not restored from it yet.
    /// </summary>
    private void Start()
    {
        if (SceneManager.GetActiveScene().name.EndsWith("IMAX"))
        {
            imaxUIController = transform.parent.parent.parent.GetComponent<ImaxUIController>();
        }
        if (BackBtn != null)
        {
            BackBtn.onClick.AddListener(OnBackBtnClick);
        }
        if (BackBtn2DFor180Or360 != null)
        {
            BackBtn2DFor180Or360.onClick.AddListener(OnBackBtnClick);
        }
        InitBackBtnState();
        ScreenSlider.onValueChanged.AddListener(UpdateVideoScreenPos);
        isSetted = false;
        // isSetted is cleared before the tool bar is built, so Update enables the next button once
        // Global reports a serial.
        InitPlayToolBar();
        if (BulletChatSystem.Instance != null)
        {
            BulletChatSystem.Instance.OnBulletMsgToggleHandler += OnBulletMsgToggleHandler;
        }
        if (BulletChatSystem.Instance != null)
        {
            BulletChatSystem.Instance.OnBulletMsgReqReturnCodeHandler += OnBulletMsgReqReturnCodeHandler;
        }
    }
    /// <summary>
    /// Only non-IMAX scenes change these buttons: VR mode shows BackBtn and 2D mode shows
    /// BackBtn2DFor180Or360.
    /// </summary>
    private void InitBackBtnState()
    {
        if (!SceneManager.GetActiveScene().name.EndsWith("IMAX"))
        {
            if (BackBtn != null)
            {
                BackBtn.gameObject.SetActive(Global.Instance.isVR);
            }
            if (BackBtn2DFor180Or360 != null)
            {
                BackBtn2DFor180Or360.gameObject.SetActive(!Global.Instance.isVR);
            }
        }
    }
    /// <summary>
    /// Runs each time the menu is shown. It syncs the play icon to the player, hides the shift
    /// label, restores the saved rate, and for vodType "1"/BTV places the bar at
    /// Global.Instance.currentValue.
    /// </summary>
    private void OnEnable()
    {
        if (mediaPlayer != null )
        {
            Playing = mediaPlayer.isPlaying;
        }
        this.PotTime = 0;
        if (imaxUIController != null)
        {
            CurRateValue = imaxUIController.curPlayRate;
        }
        if (mediaPlayer != null && Global.Instance.CurrentItemVod.vodType == "1" && Global.Instance.businessType == "BTV")
        {
            TimeProgress = Global.Instance.currentValue;
        }
    }
    private void Update()
    {
        // A one-time latch. Once Global reports a serial, the next button is enabled and the check
        // stops.
        if (!isSetted)
        {
            if (Global.Instance != null && Global.Instance.isSerial)
            {
                isSetted = true;
                Nexting = Global.Instance.isSerial;
            }
        }

        if (VolumeSlider != null)
        {
            if (AndroidInterface.Instance != null)
            {
                if (m_VolumeSlider_GameObject == null)
                {
                    m_VolumeSlider_GameObject = VolumeSlider.gameObject;
                }
                if(m_VolumeSlider_GameObject != null && m_VolumeSlider_GameObject.activeSelf)
                {
                    // Polls the device volume into the slider each frame while the slider is
                    // visible, so hardware volume keys show on the bar.
                    VolumeSlider.value = AndroidInterface.Instance.GetVolume();
                }
            }
        }

        if (mediaPlayer != null)
        {
            // Mirrors the player's real state into the icon and the field every frame without
            // calling Play or Pause. External changes such as buffering or focus loss therefore
            // show up here.
            UpdatePlayAndPauseBtnState(mediaPlayer.isPlaying);
            playing = mediaPlayer.isPlaying;
        }
    }
    /// <summary>
    /// Stops playback and, in PlaySceneIMAX, destroys the HDScreen. It then leaves the scene. For
    /// GVRSDK, CurrentCallType "0" loads MainScene or UpdateScene, "1" quits through the Android
    /// SDK, and any other value loads nothing. Other SDK models go to MainScene when a
    /// UIMainManager exists and to UpdateScene otherwise.
    /// </summary>
    private void OnBackBtnClick()
    {
        if (mediaPlayer != null)
        {
            mediaPlayer.Stop();
        }
        if (SceneManager.GetActiveScene().name.Equals("PlaySceneIMAX"))
        {
            VideoScreenTran = GameObject.Find("HDScreen").transform;
            Destroy(VideoScreenTran.gameObject, 0f);
        }
        Debug.Log("DevA  返回主界面");

        if (SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.GVRSDK)
        {
            if (Global.Instance.CurrentCallType == "0")
            {
                if (FindObjectOfType<UIMainManager>() != null)
                {
                    SceneManager.LoadScene("MainScene");
                }
                else
                {
                    SceneManager.LoadScene("UpdateScene");
                }
            }
            else if (Global.Instance.CurrentCallType == "1")
            {
                AndroidInterface.Instance.QuitSDK();
            }
        }
        else
        {
            if (FindObjectOfType<UIMainManager>() != null)
            {
                SceneManager.LoadScene("MainScene");
            }
            else
            {
                SceneManager.LoadScene("UpdateScene");
            }
        }

        // SceneManager.LoadScene completes on a later frame, so the favorites refresh and the
        // Global writes below still run in this scene.
        if (CollectionContentManager.Instance && CollectionContentManager.Instance.transform.gameObject.activeSelf)
        {
            Debug.Log("DevC ————————————>  刷新收藏");
            CollectionContentManager.Instance.FavoriteQuery();
        }

        // If the item now playing differs from the one opened from the EPG, CurrentItemVod gets
        // its id, name, type and play type back from the saved EPG values.
        if(Global.Instance.CurrentItemVod.vodId != Global.Instance.CurrentEPGVodId)
        {
            Debug.Log("DevC ————————————>  防止 点击猜你喜欢 覆盖EPG数据");
            //播放EPG时，记录的资产信息
            Global.Instance.CurrentItemVod.vodId = Global.Instance.CurrentEPGVodId;
            Global.Instance.CurrentItemVod.vodName = Global.Instance.CurrentEPGVodName;
            Global.Instance.CurrentItemVod.vodType = Global.Instance.CurrentEPGVodType;
            Global.Instance.CurrentItemVod.zjVrPlayType = Global.Instance.CurrentEPGVodzjVrPlayType;
        }
    }
    private bool isLoadingCompleted = true;
    /// <summary>
    /// 播放视频事件回调
    /// </summary>
    /// <param name="et"></param>
    public void OnMediaPlayerEvent(MediaPlayer mp, MediaPlayerEvent.EventType et, ErrorCode errorCode)
    {
        switch (et)
        {
            case MediaPlayerEvent.EventType.FirstFrameReady:
                TotalTime = mediaPlayer.TotalTimeMs;
                Playing = true;
                if (imaxUIController != null)
                {
                    CurRateValue = imaxUIController.curPlayRate;
                }
                break;
            case MediaPlayerEvent.EventType.MetaDataReady:
                TotalTime = mediaPlayer.TotalTimeMs;
                isLoadingCompleted = true;
                break;
            case MediaPlayerEvent.EventType.FinishedSeeking:
                TotalTime = mediaPlayer.TotalTimeMs;
                isLoadingCompleted = true;
                break;
            case MediaPlayerEvent.EventType.FinishedBuffering:
                if (Global.Instance.isVR)
                {
                    // Assigning the flag to itself makes the setter issue Play or Pause again to
                    // match the stored state after buffering ends.
                    Playing = Playing;
                }
                // Bullet messages are re-requested after buffering in non-IMAX scenes, and in IMAX
                // scenes only in VR mode.
                if (SceneManager.GetActiveScene().name.EndsWith("IMAX"))
                {
                    if (Global.Instance.isVR)
                    {
                        Debug.Log("DevA>>> BulletChatSystem ====> PlayMenuUI FinishedBuffering ReStartGetBulleMsgList");
                        if (BulletChatSystem.Instance != null)
                        {
                            BulletChatSystem.Instance.ReStartGetBulletMsgList();
                        }
                    }
                }
                else
                {
                    Debug.Log("DevA>>> BulletChatSystem ====> PlayMenuUI FinishedBuffering ReStartGetBulleMsgList");
                    if (BulletChatSystem.Instance != null)
                    {
                        BulletChatSystem.Instance.ReStartGetBulletMsgList();
                    }
                }

                break;
        }
    }
    /// <summary>
    /// Subscribed in Awake only for GVR/GVRSDK. When entering VR in an IMAX scene the stored
    /// distance is reapplied; the back buttons are refreshed in both directions.
    /// </summary>
    private void OnVRModeChanged(bool isVR)
    {
        //大屏模式切换自定义屏幕的远近（由于小屏的时候设置好远近就可以了，在调用大屏的时候就会用远近值放入调用，造成屏幕变小）
        if (isVR)
        {
            if (SceneManager.GetActiveScene().name.EndsWith("IMAX"))
            {
                ScreenSize = screenSize;
            }
        }
        InitBackBtnState();
    }

    /// <summary>
    /// Undoes what Awake and Start added: player events, back-button listeners, tool-bar listeners,
    /// the VR-mode handler and both BulletChatSystem handlers. It also clears the time bar.
    /// </summary>
    private void OnDestroy()
    {
        if (mediaPlayer != null)
        {
            mediaPlayer.m_player.Events.RemoveListener(OnMediaPlayerEvent);
        }
        if (BackBtn != null)
        {
            BackBtn.onClick.RemoveListener(OnBackBtnClick);
        }
        if (BackBtn2DFor180Or360 != null)
        {
            BackBtn2DFor180Or360.onClick.RemoveListener(OnBackBtnClick);
        }
        ResetPlayToolBar();
        ResetPlayTimeBar();
        if (SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.GVR || SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.GVRSDK)
        {
            VRViewManager.Instance.OnVRModeChanged -= OnVRModeChanged;
        }
        if (BulletChatSystem.Instance != null)
        {
            BulletChatSystem.Instance.OnBulletMsgToggleHandler -= OnBulletMsgToggleHandler;
        }
        if (BulletChatSystem.Instance != null)
        {
            BulletChatSystem.Instance.OnBulletMsgReqReturnCodeHandler -= OnBulletMsgReqReturnCodeHandler;
        }
    }
    /// <summary>
    /// The bullet-chat input button follows the global bullet-message toggle.
    /// </summary>
    private void OnBulletMsgToggleHandler(bool isToggle)
    {
        SetVodMenuBtnClickEnable(isToggle);
    }
    /// <summary>
    /// Any other return code changes nothing here.
    /// </summary>
    private void OnBulletMsgReqReturnCodeHandler(long code)
    {
        if (code == 100007)
        {//该弹幕影片不支持发送弹幕
            Settings_BulletToggle.gameObject.SetActive(false);
            SetVodMenuBtnClickEnable(false);
        }
    }
    /// <summary>
    /// Pico models skip this handler. On other devices, losing focus records Playing and then
    /// pauses the player directly. Regaining focus resumes only if playback was on before, so a
    /// video paused by the user stays paused.
    /// </summary>
    void OnApplicationFocus(bool isFocus)
    {
        if (SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.Pico || SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.PicoLauncher)
        {
            return;
        }

        if (isFocus)
        {
            Debug.LogError("DevC ——————>  Play2DMenuUI 获取焦点");
            if (playingBeforeFocusLost)
            {
                mediaPlayer.Play();
            }
        }
        else
        {
            Debug.LogError("DevC ——————>  Play2DMenuUI 失去焦点");
            playingBeforeFocusLost = Playing;
            mediaPlayer.Pause();
        }
    }
}
