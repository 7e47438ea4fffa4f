/*
 * Drives the 2D playback overlay: play/pause, a seek slider with time labels, speed buttons,
 * brief/serial/speed side panels and the bullet-chat buttons. Awake caches the shared player and
 * subscribes to its events, OnEnable restores state and shows the control bar after one second,
 * and Start wires buttons and bullet-chat callbacks; Unity runs these as Awake, OnEnable, Start.
 * Update mirrors the player's play state every frame and, on a screen tap outside VR, either hides
 * the open panel or shows the control bar, with taps throttled by a frame counter. When vodType is
 * "1" and businessType is "BTV", slider input goes to the press delegates instead of seeking the
 * player, and the periodic time refresh is never started. Several name-based Invoke timers hide
 * the control bar six seconds after the last interaction.
 */
using ZENNETO.StanderMobile;
using ZENNETO.StanderMobile.AndroidInterface;
using ZENNETO.StanderMobile.Utilites;
using RenderHeads.Media.AVProVideo;
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Raised from OnPlayProgressPointerDrag in BTV mode with the slider's current value on every drag
/// event.
/// </summary>
public delegate void OnPlayerTimeBarPressEvent(float value);

public class Play2DMenuUI : MonoBehaviour
{
    /// <summary>
    /// Set once in Awake from the singleton; most callers check it for null before use.
    /// </summary>
    private AVProMediaPlayManager mediaPlayer;
    private bool showNormalUI = false;
    /// <summary>
    /// Re-armed by Update every 51 frames no matter when it was cleared, so after a handled tap the
    /// next tap waits anywhere from 1 to 51 frames.
    /// </summary>
    private bool canPoint = false;
    private int frameCount = 0;
    /// <summary>
    /// Tracks which animator panel is showing; Update's tap toggle and EndUI both branch on it.
    /// </summary>
    private Ui2DState uiState;
    /// <summary>
    /// Right-hand margin used by InPointArea: 125 while only the control bar is involved, half the
    /// screen width for the brief or serial panel and a quarter for the speed panel.
    /// </summary>
    private float screenWidth;
    /// <summary>
    /// Raised by OnPlayProgressClick in BTV mode with the committed TimeProgress.
    /// </summary>
    public OnPlayerTimeBarPressUpEvent OnPlayerTimeBarPressUpEvent;
    public OnPlayerTimeBarPressEvent OnPlayerTimeBarPressEvent;
    public OnNextBtnClickEvent OnNextBtnClickEvent;
    private Animator controllerBarAnimator = null;
    public GameObject speedPlane;
    public GameObject speedBtn;
    /// <summary>
    /// Assigned in Awake, so the most recently awakened instance wins.
    /// </summary>
    public static Play2DMenuUI instance;
    public MenuUI_XuanJiBtn xjBtn;

    public MenuUI_NextBtn nextBtn;

    public TextMeshProUGUI nextTipComText;
    public TextMeshProUGUI ShiftTimeText;
    public Button BulletBtn;
    public Button BulletToggleBtn;

    /// <summary>
    /// Found on the grandparent in Start and shares curPlayRate, so a chosen speed survives this
    /// panel being disabled and re-enabled. It is still null during the first OnEnable, which
    /// therefore skips restoring the rate.
    /// </summary>
    private ImaxUIController imaxUIController;

    /// <summary>
    /// The setter updates the button visuals and BulletChatSystem together, so toggling through
    /// this property keeps all three in step.
    /// </summary>
    public bool BullMsgToggle {
        get
        {
            return bullMsgToggle;
        }
        set
        {
            bullMsgToggle = value;
            SetBullMsgBtnState(value);
            BulletChatSystem.Instance.SetBulletMsgToggle(value);
        }
    }

    /// <summary>
    /// Expects child objects named exactly "ON" and "OFF" under the toggle button.
    /// </summary>
    void SetBullMsgBtnState(bool value) {
        BulletToggleBtn.transform.Find("ON").gameObject.SetActive(value);
        BulletToggleBtn.transform.Find("OFF").gameObject.SetActive(!value);
        BulletBtn.gameObject.SetActive(value);
    }
    void Awake()
    {
        instance = this;
        // Reads Global.CurrentItemVod, so the current item must be set before this panel awakes;
        // the InvokeRepeating it may start first fires on a later frame, after mediaPlayer is
        // assigned below.
        InitPlayTimeBar();
        mediaPlayer = Singleton<AVProMediaPlayManager>.Instance;
        Debug.Log("Alex---> PlayMenuUI AddListener OnMediaPlayerEvent");
        mediaPlayer.m_player.Events.AddListener(OnMediaPlayerEvent);
        if (controllerBarAnimator == null)
        {
            controllerBarAnimator = this.transform.GetComponent<Animator>();
        }
        // Hidden until InitRateBtnState decides from vodType whether speed control applies.
        speedBtn.SetActive(false);
    }

    /// <summary>
    /// Removes the two bullet-chat handlers that Start added.
    /// </summary>
    private void OnDestroy()
    {
        if (BulletChatSystem.Instance!=null)
        {
            BulletChatSystem.Instance.OnBulletMsgToggleHandler -= OnBulletMsgToggleHandler;
        }
        if (BulletChatSystem.Instance!=null)
        {
            BulletChatSystem.Instance.OnBulletMsgReqReturnCodeHandler -= OnBulletMsgReqReturnCodeHandler;
        }
    }

    private void OnSliderValueChanged(float value)
    {
        // The setter also writes the value back to the slider.
        TimeProgress = value;
    }

    void OnBulletMsgToggleHandler(bool isToggle) {
        BulletBtn.gameObject.SetActive(isToggle);
    }
    /// <summary>
    /// Only this one return code has an effect: it hides both bullet buttons. Every other code is
    /// ignored.
    /// </summary>
    void OnBulletMsgReqReturnCodeHandler(long code) {
        if (code == 100007) {
            BulletBtn.gameObject.SetActive(false);
            BulletToggleBtn.gameObject.SetActive(false);
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        PlayAndPauseBtn.onClick.AddListener(OnPlayAndPauseBtnClick);
        NextBtn.onClick.AddListener(OnNextBtnClick);
        // Needs this object to sit two levels below an ImaxUIController; if that component is
        // missing the field stays null and rate syncing is skipped.
        imaxUIController = base.transform.parent.parent.GetComponent<ImaxUIController>();
        nextTipComText.text = "";
        
        if (BulletChatSystem.Instance!=null)
        {
            BulletChatSystem.Instance.OnBulletMsgToggleHandler += OnBulletMsgToggleHandler;
        }

        if (BulletChatSystem.Instance != null)
        {

            BulletChatSystem.Instance.OnBulletMsgReqReturnCodeHandler += OnBulletMsgReqReturnCodeHandler;
        }
    }

    public void OnBulletBtnClick() {
        NakeBulletChatInputUI.Instance.Show(true);
    }

    /// <summary>
    /// Goes through the property so visuals and BulletChatSystem follow the new value.
    /// </summary>
    public void OnBulletToggleBtnClick() {
        BullMsgToggle = !BullMsgToggle;
    }

    void OnEnable()
    {
        Debug.Log("Play2DMenuUI OnEnable");
        // Rebuilt on every enable; InitRateBar clears old listeners first, so repeated enables
        // don't stack click handlers.
        InitRateBar();
        if (BulletChatSystem.Instance!=null)
        {
            SetBullMsgBtnState(BulletChatSystem.Instance.BulletMsgToggle);
        }
        
        if (mediaPlayer != null)
        {
            // The Playing setter also calls Play or Pause, so this re-issues the command matching
            // the player's actual state.
            Playing = mediaPlayer.isPlaying;
        }
        // A value of 0 hides the seek-preview label.
        PotTime = 0;
        if (imaxUIController != null)
        {
            CurPlayRate = imaxUIController.curPlayRate;
        }
        if (mediaPlayer != null)
        {
            // For BTV live items, restores the slider from Global.currentValue instead of leaving
            // the reset position.
            if (Singleton<Global>.Instance.CurrentItemVod.vodType == "1" && Singleton<Global>.Instance.businessType == "BTV")
            {
                TimeProgress = Singleton<Global>.Instance.currentValue;
            }
        }
        // Invoke is name-based, so renaming DelayShow2DUI silently breaks this call.
        Invoke("DelayShow2DUI", 1f);
    }

    void Update()
    {
        if (mediaPlayer != null)
        {
            UpdatePlayAndPauseBtnState(mediaPlayer.isPlaying);
            // Writes the field, not the Playing property, so no Play/Pause is issued every frame.
            playing = mediaPlayer.isPlaying;

        }

        // While the bullet input UI is open, only a tap in the top strip is handled, and it closes
        // the input. The early return also freezes frameCount, so canPoint stays false until
        // counting resumes.
        if (NakeBulletChatInputUI.Instance != null && NakeBulletChatInputUI.Instance.gameObject.activeSelf)
        {
            if (InUpPointArea())
            {
                NakeBulletChatInputUI.Instance.gameObject.SetActive(false);
                canPoint = false;
            }
            return;
        }
        if (VRViewManager.Instance != null && VRViewManager.Instance.IsScreenZoneClick && !Singleton<Global>.Instance.isVR && canPoint)
        {
            // Consumes the click flag so one tap is handled only once.
            VRViewManager.Instance.IsScreenZoneClick = false;

            Debug.Log("Alex---> Point Position = " + Input.mousePosition);
            // Any open panel is hidden with its matching animation; when everything is hidden, the
            // control bar is shown and a fresh six-second auto-hide is scheduled.
            switch (uiState)
            {
                case Ui2DState.ShowCtrlPlane:
                    controllerBarAnimator.Play("Hide2DCtrlPlane");
                    uiState = Ui2DState.HideAll;
                    screenWidth = 125;
                    break;
                case Ui2DState.ShowBriefPlabe:
                    controllerBarAnimator.Play("Hide2DBriefPlane");
                    uiState = Ui2DState.HideAll;
                    screenWidth = 125;
                    break;
                case Ui2DState.ShowSpeedPlane:
                    controllerBarAnimator.Play("Hide2DSpeedPlane");
                    uiState = Ui2DState.HideAll;
                    screenWidth = 125;
                    break;
                case Ui2DState.ShowSerialPlane:
                    controllerBarAnimator.Play("Hide2DSerialPlane");
                    uiState = Ui2DState.HideAll;
                    screenWidth = 125;
                    break;
                case Ui2DState.HideAll:
                    InitRateBtnState();
                    controllerBarAnimator.Play("Show2DUI");
                    uiState = Ui2DState.ShowCtrlPlane;
                    screenWidth = 125;
                    // Cancels a pending hide first so the six-second timer restarts instead of
                    // firing early.
                    CancelInvoke("Hide2DUI");
                    Invoke("Hide2DUI", 6f);
                    break;
            }
            canPoint = false;

        }
        if (frameCount > 50)
        {
            canPoint = true;
            frameCount = 0;
        }
        frameCount++;
    }

    /// <summary>
    /// vodType "0" shows the speed button and "1" hides it; any other value leaves it as it was.
    /// </summary>
    private void InitRateBtnState()
    {
        if (Singleton<Global>.Instance.CurrentItemVod.vodType == "0")
        {
            speedBtn.SetActive(true);
        } else if (Singleton<Global>.Instance.CurrentItemVod.vodType == "1")
        {
            speedBtn.SetActive(false);
        }
    }

    private void DelayShow2DUI()
    {
        InitRateBtnState();
        controllerBarAnimator.Play("Show2DUI");
        uiState = Ui2DState.ShowCtrlPlane;
        screenWidth = 125;
        CancelInvoke("Hide2DUI");
        Invoke("Hide2DUI", 6f);
    }

    /// <summary>
    /// Hides only the control bar; if a side panel is open by the time the timer fires, nothing
    /// happens.
    /// </summary>
    private void Hide2DUI()
    {
        if (uiState == Ui2DState.ShowCtrlPlane)
        {
            controllerBarAnimator.Play("Hide2DCtrlPlane");
            uiState = Ui2DState.HideAll;
            screenWidth = 125;
        }

    }
    /// <summary>
    /// Closes an open brief, speed or serial panel and returns true; in the ShowCtrlPlane or
    /// HideAll state it plays nothing and returns false.
    /// </summary>
    public bool EndUI()
    {
        bool result = true;
        switch (uiState)
        {
            case Ui2DState.ShowBriefPlabe:
                controllerBarAnimator.Play("Hide2DBriefPlane");
                uiState = Ui2DState.HideAll;
                screenWidth = 125;
                break;
            case Ui2DState.ShowSpeedPlane:
                controllerBarAnimator.Play("Hide2DSpeedPlane");
                uiState = Ui2DState.HideAll;
                screenWidth = 125;
                break;
            case Ui2DState.ShowSerialPlane:
                controllerBarAnimator.Play("Hide2DSerialPlane");
                uiState = Ui2DState.HideAll;
                screenWidth = 125;
                break;
            default:
                result = false;
                break;
        }
        return result;
    }
    /// <summary>
    /// Input.mousePosition has its origin at the bottom left, so this is a strip at the top. On a
    /// 1920x1080 screen it accepts x from 21 to 1819 and y from 776 to 1079.
    /// </summary>
    private bool InUpPointArea()
    {
        if (Input.mousePosition.x > 20 && Input.mousePosition.x < Screen.width - 100
            && Input.mousePosition.y > 775 && Input.mousePosition.y < Screen.height)
        {
            Debug.Log("Alex---> Screen witch = " + Screen.width + " height = " + Screen.height);
            return true;
        }
        return false;
    }
    private bool InPointArea()
    {
        if (Input.mousePosition.x > 20 && Input.mousePosition.x < Screen.width - screenWidth
            && Input.mousePosition.y > 200 && Input.mousePosition.y < Screen.height - 200)
        {
            Debug.Log("Alex---> Screen witch = " + Screen.width + " height = " + Screen.height);
            return true;
        }
        return false;
    }

    public void OnMediaPlayerEvent(MediaPlayer mp, MediaPlayerEvent.EventType et, ErrorCode errorCode)
    {

        switch (et)
        {
            // Each new item enables the next button only for serial content with a non-null
            // NextSitcomsList, reapplies the stored speed and resets the time bar. The reset sets
            // TotalTime to 0, so UpdateCurPlayTime fetches the new duration.
            case MediaPlayerEvent.EventType.FirstFrameReady:
                Playing = true;
                if (Singleton<Global>.Instance.isSerial)
                {
                    nextBtn.SetNextBtnEnable(Singleton<Global>.Instance.NextSitcomsList != null);
                    xjBtn.SetXuanJiBtnEnable(true);
                }
                else
                {
                    nextBtn.SetNextBtnEnable(false);
                    xjBtn.SetXuanJiBtnEnable(false);
                }
                if (imaxUIController != null)
                {
                    CurPlayRate = imaxUIController.curPlayRate;
                }
                ResetPlayTimeBar();
                break;
            case MediaPlayerEvent.EventType.FinishedBuffering:
                // Lets UpdateCurPlayTime resume writing the slider after OnPlayProgressPointerDown
                // paused it.
                isLoadingCompleted = true;
                if (!Singleton<Global>.Instance.isVR)
                {
                    // Re-issues Play or Pause from the last known state, so content paused before
                    // a seek stays paused after buffering.
                    Playing = playing;
                }
                if (BulletChatSystem.Instance != null && !Singleton<Global>.Instance.isVR)
                {
                    Debug.Log("Sam>>> BulletChatSystem ====> Play2DMenuUI FinishedBuffering ReStartGetBulleMsgList");
                    BulletChatSystem.Instance.ReStartGetBulletMsgList();
                }
                break;
            case MediaPlayerEvent.EventType.Started:     //开始播放 包括切换进度 调用这个回调

                if (!Singleton<Global>.Instance.isVR)
                {
                    Playing = playing;
                }
                break;
            default:
                break;
        }

    }

    /// <summary>
    /// The setter updates the button first, then calls Play or Pause; with no player it only
    /// changes the visuals.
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
                return;
            }
            mediaPlayer.Pause();
        }
    }

    /// <summary>
    /// Runs every frame from Update. Bullet display rate follows the play rate while playing and is
    /// set to 0 while paused.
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

        if (PlayOn.activeSelf && BulletChatShowUI.Instance) {
            BulletChatShowUI.Instance.DefaultRate = CurPlayRate;
        }

        if (PlayOff.activeSelf && BulletChatShowUI.Instance)
        {
            BulletChatShowUI.Instance.DefaultRate = 0;
        }
    }

    private void OnPlayAndPauseBtnClick()
    {
        Debug.Log("Sam 播放/暂停点击");
        Playing = !Playing;
    }

    public Button PlayAndPauseBtn;
    public GameObject PlayOn;          //播放 的按钮
    public GameObject PlayOff;         //暂停 的按钮
    private bool playing = true;          //是否播放状态
    private bool playingBeforeFocusLost;  //失去焦点前是否在播放（失去焦点后Update会把暂停状态写进playing）

    public TextMeshProUGUI Text_CurrentTime;  //显示 播放进度 时间的Text
    private TimeSpan currentTimeSpan;                 // 播放进度 时间间隔
    public TextMeshProUGUI Text_TotalTime;    //显示 影片总长 时间的Text
    private TimeSpan totalTimeSpan;                   // 影片总长 时间间隔
    [SerializeField]
    public Slider videoTimeSlider;        //进度条

    private bool isTimeSliderDraging = false;

    private float timeProgress;

    private TimeSpan potTimeSpan;

    public Button NextBtn;

    /// <summary>
    /// Called from outside when playback ends; setting Playing to false also pauses the player.
    /// </summary>
    public void OnPlayEndChangePauseBtnStatus()
    {
        Debug.LogError("Kim ——————> 播放结束 暂停");
        Playing = false;
    }

    /// <summary>
    /// Hovering the main UI cancels the auto-hide; leaving it restarts the six-second timer.
    /// </summary>
    public void OnPointerInMainUI()
    {
        CancelInvoke("Hide2DUI");
    }

    public void OnPointerOutMainUI()
    {
        CancelInvoke("Hide2DUI");
        Invoke("Hide2DUI", 6f);
    }

    /// <summary>   设置显示的 播放进度 时间
    /// 
    /// </summary>
    public long CurrentTime
    {
        // Formats the Hours, Minutes and Seconds parts; for example 3725000 ms gives 01:02:05.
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

    /// <summary>   设置总长 影片时间
    /// 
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
    /// <summary>   设置进度条的进度   0.0  ---- 1.0
    /// 
    /// </summary>
    public float TimeProgress
    {
        get { return timeProgress; }
        set
        {
            // Stores the value and moves the slider only; seeking happens in OnPlayProgressClick.
            timeProgress = value;
            if (videoTimeSlider != null)
            {
                videoTimeSlider.value = value;
            }
        }
    }
    /// <summary>
    /// Write-only. Zero or negative hides the preview label; a positive value shows it as HH:MM:SS.
    /// </summary>
    public long PotTime
    {
        set
        {
            if (value <= 0)
            {
                if (ShiftTimeText.gameObject.activeSelf)
                {
                    ShiftTimeText.text = "";
                    ShiftTimeText.gameObject.SetActive(false);
                }
                return;
            }
            potTimeSpan = TimeSpan.FromMilliseconds(value);
            if (ShiftTimeText != null)
            {
                if (!ShiftTimeText.gameObject.activeSelf)
                {
                    ShiftTimeText.gameObject.SetActive(true);
                }
                ShiftTimeText.text = string.Format("{0:D2}:{1:D2}:{2:D2}", potTimeSpan.Hours, potTimeSpan.Minutes, potTimeSpan.Seconds);
            }
        }
    }
    /// <summary>
    /// Clears isLoadingCompleted so the periodic refresh stops overwriting the slider during the
    /// drag. Outside BTV mode it shows the target time: a slider at 0.25 with TotalTime 3600000
    /// gives 900000 ms, shown as 00:15:00.
    /// </summary>
    public void OnPlayProgressPointerDown()
    {
        CancelInvoke("Hide2DUI");
        isLoadingCompleted = false;
        if (Singleton<Global>.Instance.CurrentItemVod.vodType == "1" && Singleton<Global>.Instance.businessType == "BTV")
        {
            return;
        }
        PotTime = (long)(videoTimeSlider.value * TotalTime);
    }

    /// <summary>
    /// In BTV mode only the delegate receives the value. Otherwise the preview label and the
    /// current-time label both follow the slider.
    /// </summary>
    public void OnPlayProgressPointerDrag()
    {
        if (Singleton<Global>.Instance.CurrentItemVod.vodType == "1" && Singleton<Global>.Instance.businessType == "BTV")
        {
            if (OnPlayerTimeBarPressEvent != null)
            {
                OnPlayerTimeBarPressEvent(videoTimeSlider.value);
            }
        }
        else
        {
            long time = (long)(videoTimeSlider.value * TotalTime);
            potTimeSpan = TimeSpan.FromMilliseconds(time);
            // Updates the preview only if OnPlayProgressPointerDown already made the label
            // visible.
            if (ShiftTimeText && ShiftTimeText.gameObject.activeSelf)
            {
                ShiftTimeText.text = string.Format("{0:D2}:{1:D2}:{2:D2}", potTimeSpan.Hours, potTimeSpan.Minutes, potTimeSpan.Seconds);
            }
            CurrentTime = time;
        }
    }

    /// <summary>
    /// Commits the seek, hides the preview outside BTV mode and restarts the auto-hide timer.
    /// </summary>
    public void OnPlayProgressPointerExit()
    {
        OnPlayProgressClick();
        if (!(Singleton<Global>.Instance.CurrentItemVod.vodType == "1" && Singleton<Global>.Instance.businessType == "BTV"))
        {
            PotTime = 0;
        }
        CancelInvoke("Hide2DUI");
        Invoke("Hide2DUI", 6f);
    }

    /// <summary>
    /// Outside BTV mode this passes the slider's 0–1 fraction to mediaPlayer.Seek. In BTV mode it
    /// raises OnPlayerTimeBarPressUpEvent instead, and only if a listener is attached.
    /// </summary>
    public void OnPlayProgressClick()
    {
        TimeProgress = videoTimeSlider.value;
        Debug.LogError("Kim ===================> 点击进度条事件");
        if (mediaPlayer != null)
        {
            if (!(Singleton<Global>.Instance.CurrentItemVod.vodType == "1" && Singleton<Global>.Instance.businessType == "BTV"))
            {
                Debug.Log("Kim ===================> 点播：" + TimeProgress);
                mediaPlayer.Seek(TimeProgress);
            }
        }

        if (OnPlayerTimeBarPressUpEvent != null && Singleton<Global>.Instance.CurrentItemVod.vodType == "1" && Singleton<Global>.Instance.businessType == "BTV")
        {
            Debug.Log("Kim ===================> 直播：" + TimeProgress);
            OnPlayerTimeBarPressUpEvent(TimeProgress);
        }
    }
    /// <summary>   播放时间条初始化
    /// 
    /// </summary>
    private void InitPlayTimeBar()
    {
        ResetPlayTimeBar();
        if (Singleton<Global>.Instance.CurrentItemVod.vodType == "1" && Singleton<Global>.Instance.businessType == "BTV")
        {
            TimeProgress = 1;
            return;
        }

        InvokeRepeating("UpdateCurPlayTime", 0.0f, 0.5f);
    }
    /// <summary>   重置播放时间条
    /// 
    /// </summary>
    private void ResetPlayTimeBar()
    {
        CurrentTime = 0;
        TotalTime = 0;
        if (!(Singleton<Global>.Instance.CurrentItemVod.vodType == "1" && Singleton<Global>.Instance.businessType == "BTV"))
        {
            TimeProgress = 0;
        }
        isTimeSliderDraging = false;
    }
    /// <summary>        更新播放时间条
    /// 
    /// </summary>
    private void UpdateCurPlayTime()
    {
        if (isTimeSliderDraging)
        {
            return;
        }
        if (TotalTime <= 0)
        {
            TotalTime = mediaPlayer.TotalTimeMs;
        }
        if (mediaPlayer != null && TotalTime > 0 && isLoadingCompleted)
        {
            CurrentTime = mediaPlayer.CurrentTimeMs;
            TimeProgress = (float)CurrentTime / TotalTime;
        }
    }

    /// <summary>
    /// Resets the slider to 0 before notifying listeners of the next-item request.
    /// </summary>
    public void OnNextBtnClick()
    {
        TimeProgress = 0;
        if (OnNextBtnClickEvent != null)
        {
            OnNextBtnClickEvent();
        }
    }

    /// <summary>
    /// Starts true, is cleared on slider pointer-down and is set again on FinishedBuffering; it
    /// gates slider updates from the player.
    /// </summary>
    private bool isLoadingCompleted = true;

    #region Button actions
    public void OnBriefBtnClicked()
    {
        controllerBarAnimator.Play("ShowBriefPlane");
        uiState = Ui2DState.ShowBriefPlabe;
        screenWidth = Screen.width / 2f;
    }

    /// <summary>
    /// Plays the animation without changing uiState, so the tap toggle and EndUI still act on the
    /// previous state.
    /// </summary>
    public void OnBriefBtnOpen()
    {
        controllerBarAnimator.Play("ShowBriefPlane");
    }

    public void OnBriefBtnClose()
    {
        controllerBarAnimator.Play("Hide2DBriefPlane");
    }

    public Transform speedTransform;

    private List<Button> RateArr = new List<Button>();
    public void OnSpeedBtnClicked()
    {
        if (imaxUIController != null)
        {
            CurPlayRate = imaxUIController.curPlayRate;
        }
        controllerBarAnimator.Play("ShowSpeedPlane");
        uiState = Ui2DState.ShowSpeedPlane;
        Debug.Log("Alex--->OnSpeedBtnClicked");
        screenWidth = Screen.width / 4f;
    }

    /// <summary>
    /// Also makes the serial list's items interactable each time the panel opens.
    /// </summary>
    public void OnSerialBtnClicked()
    {
        controllerBarAnimator.Play("ShowSerialPlane");
        uiState = Ui2DState.ShowSerialPlane;
        Debug.Log("Alex--->OnSerialBtnClicked");
        screenWidth = Screen.width / 2f;
        VideoSerial2DManager.Instance.SetInteractable();
    }

    public void OnSerialBtnOpen()
    {
        controllerBarAnimator.Play("ShowSerialPlane");
    }

    public void OnSerialBtnClose()
    {
        controllerBarAnimator.Play("Hide2DSerialPlane");
    }

    /// <summary>
    /// Stops playback, destroys HDScreen in the IMAX scene and loads MainScene if a UIMainManager
    /// exists, otherwise UpdateScene. On GVRSDK, call type "1" quits the SDK and any value other
    /// than "0" or "1" loads nothing. SceneManager.LoadScene completes on the next frame, so the
    /// favorites refresh and CurrentItemVod restore below still run in this frame.
    /// </summary>
    public void OnExitBtnClicked()
    {
        if (mediaPlayer != null)
        {
            mediaPlayer.Stop();
        }
        if (SceneManager.GetActiveScene().name.Equals("PlaySceneIMAX"))
        {
            Destroy(GameObject.Find("HDScreen").transform.gameObject, 0);
        }

        Debug.Log("Sam  返回主界面");
        if (Singleton<SDKGlobalManager>.Instance.sdkDefaultModel == EquipmentModel.GVRSDK)
        {
            if (Singleton<Global>.Instance.CurrentCallType == "0")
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
            else if (Singleton<Global>.Instance.CurrentCallType == "1")
            {
                Singleton<AndroidInterface>.Instance.QuitSDK();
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

        if (CollectionContentManager.Instance && CollectionContentManager.Instance.transform.gameObject.activeSelf)
        {
            Debug.LogError("Kim ————————————>  刷新收藏");
            CollectionContentManager.Instance.FavoriteQuery();
        }

        if (Singleton<Global>.Instance.CurrentItemVod.vodId != Singleton<Global>.Instance.CurrentEPGVodId)
        {
            Debug.LogError("Kim ————————————>  防止 点击猜你喜欢 覆盖EPG数据");
            Singleton<Global>.Instance.CurrentItemVod.vodId = Singleton<Global>.Instance.CurrentEPGVodId;
            Singleton<Global>.Instance.CurrentItemVod.vodName = Singleton<Global>.Instance.CurrentEPGVodName;
            Singleton<Global>.Instance.CurrentItemVod.vodType = Singleton<Global>.Instance.CurrentEPGVodType;
            Singleton<Global>.Instance.CurrentItemVod.zjVrPlayType = Singleton<Global>.Instance.CurrentEPGVodzjVrPlayType;
        }
    }

    bool bullMsgToggle = true;
    float curPlayRate= 1;

    /// <summary>
    /// The setter pushes the rate to the shared controller, the player's speed, the speed-button
    /// highlight and the bullet display rate, in that order.
    /// </summary>
    public float CurPlayRate {
        get
        {
            return curPlayRate;
        }
        set
        {
            curPlayRate = value;
            if (imaxUIController != null)
            {
                imaxUIController.curPlayRate = value;
            }
            if (mediaPlayer != null)
            {
                mediaPlayer.SetPlaySpeed(value);
            }
            UpdateRateBarState(value);
            if (BulletChatShowUI.Instance)
            {
                BulletChatShowUI.Instance.DefaultRate = value;
            }
        }
    }

    /// <summary>
    /// Each child of speedTransform needs a Button and a name like "Rate_1.25". The text after the
    /// first underscore is parsed with the invariant culture, so "Rate_1.25" selects 1.25
    /// regardless of device locale.
    /// </summary>
    void InitRateBar()
    {
        Transform rateBtnTran = speedTransform;
        if (rateBtnTran == null) { return; }
        if (RateArr == null)
        {
            RateArr = new List<Button>();
        }
        RateArr.Clear();
        foreach (Transform item in rateBtnTran)
        {
            if (item != null)
            {
                Button but = item.GetComponent<Button>();
                but.onClick.RemoveAllListeners();
                but.onClick.AddListener(() => {
                    float playRate =float.Parse(but.gameObject.name.Split( '_')[1], System.Globalization.CultureInfo.InvariantCulture);
                    Debug.Log("Sam 倍速按钮点击=="+ but.gameObject.name);
                    CurPlayRate = playRate;
                });
                RateArr.Add(but);

            }

        }
    }

    /// <summary>
    /// Compares the rate exactly against five values; any other rate leaves btnName null, so every
    /// button shows its "Off" child. Buttons need children named "On" and "Off".
    /// </summary>
    void UpdateRateBarState(float rateValue)
    {
        if (RateArr == null)
        {
            return;
        }
        string btnName = null;
        if (rateValue==0.75f)
        {
            btnName="Rate_0.75";
        }
        else if (rateValue == 1f)
        {
            btnName = "Rate_1.0";
        }
        else if (rateValue == 1.25f)
        {
            btnName = "Rate_1.25";
        }
        else if (rateValue == 1.5f)
        {
            btnName = "Rate_1.5";
        }
        else if (rateValue == 2.0f)
        {
            btnName = "Rate_2.0";
        }
        for (int i = 0; i < RateArr.Count; i++)
        {
            if (RateArr[i].gameObject.name.Equals(btnName))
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


    /// <summary>
    /// Shows the tip text and clears it after time seconds via the name-based Hide.
    /// </summary>
    public void Show(string textCon, int time)
    {
        Debug.Log("Kim ————> 2D 提示内容: " + textCon);
        nextTipComText.text = textCon;
        Invoke("Hide", time);
    }

    public void Hide()
    {
        nextTipComText.text = "";
    }
    #endregion


    /// <summary>
    /// Skipped on Pico devices and while the bullet input is switching. Losing focus records
    /// Playing and pauses the player directly; regaining focus resumes only if it was playing, and
    /// Update then syncs the button state.
    /// </summary>
    void OnApplicationFocus(bool isFocus)
    {
        if (Singleton<SDKGlobalManager>.Instance.sdkDefaultModel == EquipmentModel.Pico || Singleton<SDKGlobalManager>.Instance.sdkDefaultModel == EquipmentModel.PicoLauncher)
        {
            return;
        }
        if (NakeBulletChatInputUI.Instance && NakeBulletChatInputUI.Instance.IsSwitchingToCommomInput)
        {
            return;
        }
        if (isFocus)
        {
            Debug.LogError("Kim ——————>  Play2DMenuUI 获取焦点");
            if (playingBeforeFocusLost)
            {
                mediaPlayer.Play();
            }
        }
        else 
        {
            Debug.LogError("Kim ——————>  Play2DMenuUI 失去焦点");
            playingBeforeFocusLost = Playing;
            mediaPlayer.Pause();
        }
    }
}
