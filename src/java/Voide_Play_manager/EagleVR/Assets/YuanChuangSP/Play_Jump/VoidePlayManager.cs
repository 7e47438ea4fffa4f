/*
 * Drives one playback scene: it listens to the media player's events, and when a video's first
 * frame is ready it reports the play start, skips the opening credits or resumes from a bookmark,
 * then polls every 31 frames to skip the closing credits and hand off to the next episode, variety
 * item or first recommended video. For live channels it turns slider values from the 3D or 2D play
 * menu into a time-shift offset kept in the Global singleton, rebuilds the stream URL with a
 * playseek parameter and refreshes the menu's time labels. Viewing time is counted once per second
 * through the viewing-time monitoring singleton. Teardown (destroy, quit or replay) reports the
 * play end and submits a bookmark for logged-in users. Much of the state it reads lives in Global:
 * the current detail, the serial, variety and VR flags, the next episode and the time-shift
 * bounds.
 */
using System;

using UnityEngine;
using RenderHeads.Media.AVProVideo;

using UnityEngine.SceneManagement;
using WelvaVan;
using ZENNETO.StanderMobile.Utilites;
using UnityEngine.UI;

public class VoidePlayManager : MonoBehaviour
{

	/// <summary>
	/// Must be assigned in the inspector: Start registers on its m_player events, and nearly every
	/// method reads times from it or seeks it.
	/// </summary>
	public AVProMediaPlayManager mediaPlayer = null;

    /// <summary>
    /// Snapshot of Global.PlaySceneCurrentVODDetail taken at each FirstFrameReady; it is null until
    /// the first frame, which the trace, bookmark and resume methods check for.
    /// </summary>
    private VRVodDetailRespVo currentDetail = null;

    /// <summary>
    /// 自动播放下一个
    /// </summary>
    public System.Action<SitcomsList> PlayNextSitcoms;
    /// <summary>
    /// Raised by PlayNextVod with Global.NextSitcomsList when no 2D serial manager handles the
    /// hand-off; PlayNextSitcoms is used for episodes, this one when Global.isVariety is set.
    /// </summary>
    public System.Action<SitcomsList> PlayNextVariety;


    /// <summary>
    /// Guards PlayNextVod so the hand-off runs once per loaded video; it is cleared at
    /// FirstFrameReady because CheckAllowJumpTail keeps calling while the tail window lasts.
    /// </summary>
    private bool isPlayNexted = false;
    // 是否播放过提示框（下一个）
    private bool isShowPrompt = false;

    // 时长
    private float durationtime = 0f;

    // 当前播放时间
    private float currentTime = 0f;

    /// <summary>
    /// Lets JudgeContinuePlay resume from a bookmark only for the first video after Init, not for
    /// later videos loaded into the same component.
    /// </summary>
    private bool isFirst = true;

    // 业务参数
    private string vodid = null;
    private string mediaId = null;
    private string subcontentid = null;

    /// <summary>
    /// isFirstCheckHead makes the bookmark test in JudgeFirstJumpHead run once; isCheckHead arms a
    /// single head skip and is public, so other code can re-arm it.
    /// </summary>
    private bool isFirstCheckHead = true;
    public bool isCheckHead = true;

    private DateTime localTime;

    private int updateUICount = 0;
    private int updateCheckCount = 0;
    /// <summary>
    /// Seconds added to the head-skip and resume targets before conversion to milliseconds; Init
    /// sets it to 0.
    /// </summary>
    private float timeOffset = 0;

    private bool isPlaying = true;

    /// <summary>
    /// Resets the Global time-shift state: currentValue 1 is the slider value that
    /// SetmAttachedPlayURL treats as the live edge, and mintimeShift 0 means no offset.
    /// </summary>
    private void Awake()
    {
        var mainUI = GameObject.Find("MainUI");
        if (mainUI)
        {
            mainUI.GetComponent<UIMainManager>().SetMainUIPosition();
        }
        Singleton<Global>.Instance.currentValue = 1;
        Singleton<Global>.Instance.mintimeShift = 0;
        Singleton<Global>.Instance.isMode = false;
    }

    private void OnEnable() {
    }

    /// <summary>
    /// Detaches the slider and next-button handlers that InitEvent added; the null checks cover
    /// menus that are already destroyed.
    /// </summary>
    private void OnDisable()
    {
        if (PlayMenuUI.Instance)
        {
            PlayMenuUI.Instance.OnPlayerTimeBarPressUpEvent -= SetSlider;
            PlayMenuUI.Instance.OnNextBtnClickEvent -= PlayNextVod;
        }

        if (Play2DMenuUI.instance)
        {
            Play2DMenuUI.instance.OnPlayerTimeBarPressUpEvent -= SetSlider;
            Play2DMenuUI.instance.OnPlayerTimeBarPressEvent -= OnDragingSlider;
            Play2DMenuUI.instance.OnNextBtnClickEvent -= PlayNextVod;
        }
    }

    /// <summary>
    /// Hooks the player events and the monitoring callback, then starts the timers in Init; the
    /// callback is removed again in OnDestroy.
    /// </summary>
    void Start()
    {
        mediaPlayer.m_player.Events.AddListener(OnMediaPlayerEvent);
        Singleton<ViewingTimeMonitoringSystem>.Instance.OnGenerateCurViewTimeRequestDataCallBack += this.OnGenerateCurViewTimeRequestDataCallBack;
        Init();
    }


    /// <summary>
    /// Arms the one-time head skip and resume, registers the current vod with the monitoring
    /// system, subscribes the menu events one second later through Invoke, and starts
    /// ComputeViewTime every second from now on.
    /// </summary>
    void Init()
    {
        isFirst = true;
        isFirstCheckHead = true;
        isCheckHead = true;
        timeOffset = 0;
        InitVodViewTimeDetail();
        Invoke("InitEvent", 1f);
        InvokeRepeating("ComputeViewTime", 0f, 1f);
    }

    // 初始化计算  观看视频时间
    void InitVodViewTimeDetail()
    {
        // The type label is chosen from vodtype: "0" gives the on-demand label and any other value
        // the live label. It reads Global.CurrentVODDetail, not the play-scene detail used
        // elsewhere.
        var vodId = Singleton<Global>.Instance.CurrentVODDetail.vodInfo.vodId;
        var vodName = Singleton<Global>.Instance.CurrentVODDetail.vodInfo.vodName;
        string vodType = Singleton<Global>.Instance.CurrentVODDetail.vodInfo.vodtype == "0" ? "点播" : "直播";
        Singleton<ViewingTimeMonitoringSystem>.Instance.SetCurViewingVodDetail(vodId, vodName, vodType);
    }

    // 计算观看视频时间
    void ComputeViewTime()
    {
        // Called once per second by InvokeRepeating, passing 1 for the current vod each time.
        Singleton<ViewingTimeMonitoringSystem>.Instance.UpdateCurViewingVodDetailInfoForSecondTime(1);
    }

    /// <summary>
    /// 请求请求观看视频时间数据 回调
    /// </summary>
    private void OnGenerateCurViewTimeRequestDataCallBack()
    {
        // Runs when the monitoring system generates its request data, and registers the current
        // vod's id, name and type again.
        InitVodViewTimeDetail();
    }

    /// <summary>
    /// The 3D menu is subscribed unconditionally; the 2D menu only on the GVR and GVRSDK device
    /// models, and only if it exists at this moment.
    /// </summary>
    private void InitEvent()
    {
        PlayMenuUI.Instance.OnPlayerTimeBarPressUpEvent += SetSlider;
        PlayMenuUI.Instance.OnNextBtnClickEvent += PlayNextVod;
        if (Singleton<SDKGlobalManager>.Instance.sdkDefaultModel == EquipmentModel.GVR || Singleton<SDKGlobalManager>.Instance.sdkDefaultModel == EquipmentModel.GVRSDK)
        {
            if (Play2DMenuUI.instance)
            {
                Play2DMenuUI.instance.OnPlayerTimeBarPressUpEvent += SetSlider;
                Play2DMenuUI.instance.OnPlayerTimeBarPressEvent += OnDragingSlider;
                Play2DMenuUI.instance.OnNextBtnClickEvent += PlayNextVod;
            }
        }
    }

    /// <summary>
    /// 单片视频 重播回调
    /// </summary>
    void RePlay(PlayVodRespVo arg1, string arg2)
    {
        // Reports the play end and submits a bookmark for the video being restarted.
        EndPlayTrace();
        SubmissionBookMark();
    }

    /// <summary>
    /// Both checks are throttled by their counters to once per 31 frames.
    /// </summary>
    void Update()
    {
        JudgeUpDateJumpTail();
        JudgeUIShowTime();
    }

    /// <summary>
    /// Started seeks BTV live streams to 0; FirstFrameReady resets the per-video state and reads
    /// durationtime from TotalTimeMs before the seeks that divide by it.
    /// </summary>
    public void OnMediaPlayerEvent(MediaPlayer mp, MediaPlayerEvent.EventType et, RenderHeads.Media.AVProVideo.ErrorCode errorCode)
    {
        switch (et)
        {
            case MediaPlayerEvent.EventType.Started:
                ShiftSetVodSeek();
                break;
            case MediaPlayerEvent.EventType.FirstFrameReady:
                {
                    UnityEngine.Debug.Log("Alex---> VoidePlayManager FirstFrameReady");
                    currentDetail = Singleton<Global>.Instance.PlaySceneCurrentVODDetail;
                    isPlayNexted = false;
                    isShowPrompt = false;

                    // Milliseconds; every fraction passed to Seek divides by this, and the head
                    // skip returns early while it is 0.
                    durationtime = mediaPlayer.TotalTimeMs;

                    // Cleared so that StartPlayTrace fills the ids for this video and a live
                    // channel does not keep an earlier episode's subcontentid.
                    vodid = null;
                    mediaId = null;
                    subcontentid = null;

                    // 统计开始播放做业务
                    StartPlayTrace();
                    // 尝试跳过片头
                    JudgeFirstJumpHead();
                    // 续播
                    JudgeContinuePlay();
                    // 初始状态不展示下一个提示框
                    NextTipPanel.Instance.Hide();
                    break;
                }

        }
    }

    #region 跳过片头

    /// <summary>
    /// Live items (vodType "1") never skip heads. On the first check only, a bookmark rangeTime or
    /// a non-empty vodInfo.rangeTime disables the skip, so the resume seek in ContinuePlay is not
    /// overridden.
    /// </summary>
    private void JudgeFirstJumpHead() {

        if(Singleton<Global>.Instance.CurrentItemVod.vodType == "1") {
            return;
        }
        if (isFirstCheckHead)
        {
            isFirstCheckHead = false;
            if (currentDetail.vodInfo != null && currentDetail.vodInfo.bookmark != null && currentDetail.vodInfo.bookmark.rangeTime != null)
            {
                isCheckHead = false;
            }
            if (!string.IsNullOrEmpty(currentDetail.vodInfo.rangeTime))
            {
                isCheckHead = false;
            }
        }
        CheckAllowJumpHead();
    }

    /// <summary>
    /// One attempt per arming: isCheckHead is cleared before any parsing, so a failed parse or a
    /// zero duration does not retry. The head length comes from the current episode for serials and
    /// from the vod detail otherwise.
    /// </summary>
    private void CheckAllowJumpHead() {

        if(!isCheckHead) {
            return;
        }
        isCheckHead = false;

        if(Singleton<Global>.Instance.CurrentItemVod.vodType == "1") {
            return;
        }

        UnityEngine.Debug.Log("KM ===================> 检查是否跳过片头");
        try
        {
            if (Singleton<Global>.Instance.isSerial)
            {
                UnityEngine.Debug.Log("KM ===================> 跳过片头 剧集");
                float headValue = float.Parse(Singleton<Global>.Instance.CurrentSitcomsList.headDuration);
                if (headValue <= 0 || durationtime <= 0)
                {
                    return;
                }
                // Example: headDuration "90", timeOffset 0 and durationtime 2,700,000 ms give
                // 90,000 / 2,700,000 = 0.0333, so Seek receives a fraction of the total length.
                headValue = (headValue + timeOffset) * 1000;
                float jumpHeadSize = headValue / durationtime;
                mediaPlayer.Seek(jumpHeadSize);
            }
            else
            {
                UnityEngine.Debug.Log("KM ===================> 跳过片头 单片");
                float headValue = float.Parse(currentDetail.vodInfo.headDuration);
                if (headValue <= 0 || durationtime <= 0)
                {
                    return;
                }
                headValue = (headValue + timeOffset) * 1000;
                float jumpHeadSize = headValue / durationtime;
                mediaPlayer.Seek(jumpHeadSize);
            }
        }
        catch (Exception ex)
        {
            // float.Parse throws on a null or non-numeric duration; the error is logged and
            // playback continues from where it is.
            UnityEngine.Debug.Log("KM ===================> 跳过片头 失败: " + ex);
        }

    }

    #endregion


    #region 跳过片尾

    /// <summary>
    /// Runs CheckAllowJumpTail on every 31st frame (the counter resets once it passes 30) and skips
    /// live items.
    /// </summary>
    private void JudgeUpDateJumpTail() {

        if(Singleton<Global>.Instance.CurrentItemVod.vodType == "1") {
            return;
        }
        
        updateCheckCount ++;
        if(updateCheckCount > 30 ) {
            updateCheckCount = 0;
            CheckAllowJumpTail();
        }
    }

    // 检查是否可以跳过片尾
    private void CheckAllowJumpTail() {

            if (Singleton<Global>.Instance.CurrentItemVod.vodType == "1")
            {
                return;
            }

            // Waits until the player reports positive current and total times. With a tail length
            // configured, CheckAllowToJump decides; without one, the next video starts once the
            // position reaches durationtime. Exceptions are swallowed, and the check repeats 31
            // frames later.
            try
        {
            var mediaPlayerCurrentTimeMs = mediaPlayer.CurrentTimeMs;
            if (mediaPlayerCurrentTimeMs <= 0 || mediaPlayer.TotalTimeMs <= 0)
            {
                return;
            }
            // currentTime is the position that CheckAllowToJump compares against durationtime.
            currentTime = mediaPlayer.CurrentTimeMs;
            var tailTimes = Singleton<Global>.Instance.isSerial ? Singleton<Global>.Instance.CurrentSitcomsList.tailDuration : currentDetail.vodInfo.tailDuration;
            if (!string.IsNullOrEmpty(tailTimes))
            {
                if (CheckAllowToJump())
                {
                    PlayNextVod();
                }
            }
            else
            {
                if (mediaPlayer.CurrentTimeMs >= durationtime)
                {
                    PlayNextVod();
                }
            }
        }
        catch (System.Exception)
        {
        }
    }

    /// <summary>
    /// 播放下一个
    /// </summary>
    void PlayNextVod()
    {

        UnityEngine.Debug.Log("播放下一个内容");

        // The next buttons on both menus call this as well as the tail check, so the flag lets the
        // first caller win until the next FirstFrameReady.
        if (isPlayNexted)
        {
            return;
        }
        isPlayNexted = true;

        // Serial without a next episode: in non-VR mode the 2D pause button is reset and a
        // recommendation is requested only in 360 or 180 scenes; in VR it is requested in every
        // case.
        if (Singleton<Global>.Instance.isSerial)
        {
            if (Singleton<Global>.Instance.NextSitcomsList == null)
            {
                if(!Singleton<Global>.Instance.isVR) {
                    UnityEngine.Debug.LogError("KM ——————> 裸眼模式 Imax 不播放 猜你喜欢  ");
                    if (Play2DMenuUI.instance)
                    {
                        Play2DMenuUI.instance.OnPlayEndChangePauseBtnStatus();
                    }
                    
                    // 360、180 播放猜你喜欢
                    var activeSceneName = SceneManager.GetActiveScene().name;
                    if(activeSceneName.Contains("360") || activeSceneName.Contains("180")) {
                        PlayFirstRecommendVideo();
                    }
                }else {
                    PlayFirstRecommendVideo();
                }
            }
            else
            {
                // Non-VR with a next episode prefers VideoSerial2DManager when it exists and
                // otherwise raises the delegate. Variety content uses the variety call and
                // episodes the sitcom call. If neither handler exists nothing plays, and
                // isPlayNexted stays set.
                if(!Singleton<Global>.Instance.isVR) {

                    if (Singleton<Global>.Instance.isVariety)
                    {
                        if (VideoSerial2DManager.Instance)
                        {
                            UnityEngine.Debug.LogError("IMAX 综艺");
                            VideoSerial2DManager.Instance.PlayNextVariety(Singleton<Global>.Instance.NextSitcomsList);
                            return;
                        }
                        if (PlayNextVariety != null)
                        {
                            UnityEngine.Debug.LogError("360、180 综艺");
                            PlayNextVariety(Singleton<Global>.Instance.NextSitcomsList);
                            return;
                        }
                    }
                    else
                    {
                        if (VideoSerial2DManager.Instance)
                        {
                            UnityEngine.Debug.LogError("IMAX 选集");
                            VideoSerial2DManager.Instance.PlayNextSitcom(Singleton<Global>.Instance.NextSitcomsList);
                            return;
                        }
                        if (PlayNextSitcoms != null)
                        {
                            UnityEngine.Debug.LogError("360、180 选集");
                            PlayNextSitcoms(Singleton<Global>.Instance.NextSitcomsList);
                            return;
                        }
                    }
                }else {
                    
                    // VR mode bypasses the 2D manager and goes straight to the delegates.
                    if (Singleton<Global>.Instance.isVariety)
                    {
                        if (PlayNextVariety != null)
                        {
                            PlayNextVariety(Singleton<Global>.Instance.NextSitcomsList);
                            return;
                        }
                    }
                    else
                    {
                        if (PlayNextSitcoms != null)
                        {
                            PlayNextSitcoms(Singleton<Global>.Instance.NextSitcomsList);
                        }
                    }
                }
                
            }
        }
        else
        {
            UnityEngine.Debug.LogError("KM ——————> 单片 isVR: " + Singleton<Global>.Instance.isVR);
            // Single film: non-VR IMAX scenes stop at the end with only the pause button updated;
            // every other case requests the first recommended video.
            if(!Singleton<Global>.Instance.isVR) {
                var activeSceneName = SceneManager.GetActiveScene().name;
                if(activeSceneName.Contains("IMAX")) {
                    if (Play2DMenuUI.instance)
                    {
                        Play2DMenuUI.instance.OnPlayEndChangePauseBtnStatus();
                    }
                    return;
                }
            }
            PlayFirstRecommendVideo();
        }
    }

    /// <summary>
    /// Starts the first thumbnail of the scene's left-hand list through its auto-play handler, and
    /// does nothing when the list or the item is missing.
    /// </summary>
    void PlayFirstRecommendVideo() {
         var playSceneLeftVideoList = FindObjectOfType<PlaySceneLeftVideoList>();
        if(playSceneLeftVideoList != null && playSceneLeftVideoList.firstVideoThumbItem != null) {
            playSceneLeftVideoList.firstVideoThumbItem.AutoPlayVideoPlayHandler();
        }
    }

    /// <summary>
    /// Uses leftTime = durationtime - currentTime against mills, the tail length in ms. It jumps
    /// when leftTime ≤ 0 or when leftTime lies in [mills - 2000, mills], and shows the prompt once
    /// when leftTime is up to 5000 ms above mills. It returns false below mills - 2000, so a
    /// position already deep in the tail plays on.
    /// </summary>
    bool CheckAllowToJump()
    {
        bool isAllowPlay = false;
        float mills = float.Parse(Singleton<Global>.Instance.isSerial ? Singleton<Global>.Instance.CurrentSitcomsList.tailDuration : currentDetail.vodInfo.tailDuration) * 1000;
        var showNextTipsTimeRange = mills + 5000;
        // Example with tail "30" (mills 30,000) and durationtime 600,000: currentTime 567,000
        // leaves 33,000 and shows the prompt; 571,000 leaves 29,000 and jumps; 590,000 leaves
        // 10,000, which is below 28,000, so playback continues.
        float leftTime = durationtime - currentTime;

        if (leftTime <= 0)
        {
            isAllowPlay = true;
        } else if(leftTime < mills - 2000) {
            isAllowPlay = false;
        }
        else if (leftTime <= mills)
        {
            isAllowPlay = true;
        }
        else if (leftTime <= showNextTipsTimeRange)
        {
            // isShowPrompt limits the prompt to one showing per video; FirstFrameReady clears it.
            if (!isShowPrompt)
            {
                isShowPrompt = true;
                Debug.Log("Jordan 当前播放时间到片尾跳过提示节点，弹出播放下一个内容提示框");
                string mContent = "";
                if (Singleton<Global>.Instance.isSerial)
                {
                    if (Singleton<Global>.Instance.NextSitcomsList == null)
                    {
                        mContent = "即将播放: " + GetFirstRecommendVideoName() + "影片";

                    }
                    else
                    {
                        string sName = Singleton<Global>.Instance.SerialName;
                        // Drops the episode suffix from the serial name before the next number is
                        // appended. For example, "剧名第3集" becomes "剧名", and with sitcomnum 4 the
                        // text reads "剧名  第4集".
                        if (sName.Contains("第") && sName.Contains("集"))
                        {
                            int index = sName.LastIndexOf("第");
                            sName = sName.Substring(0, index);
                        }
                        mContent = "即将播放: " + sName + "  第" + Singleton<Global>.Instance.NextSitcomsList.sitcomnum + "集";

                        // Variety items replace the whole text with the next item's own name.
                        if (Singleton<Global>.Instance.isVariety)
                        {
                            mContent = "即将播放: " + Singleton<Global>.Instance.NextSitcomsList.vodName;
                            UnityEngine.Debug.LogError("KM ——————————> 提示: " + mContent);
                        }
                    }

                }
                else
                {
                    mContent = "即将播放: " + GetFirstRecommendVideoName() + "影片";
                }
                ShowTipPrompt(mContent);
            }
        }

        return isAllowPlay;
    }

    /// <summary>
    /// Returns an empty string when the list, its first item or the item's data is missing, so the
    /// prompt still shows without a name.
    /// </summary>
    string  GetFirstRecommendVideoName() {
        string recommendName = "";
        var playSceneLeftVideoList = FindObjectOfType<PlaySceneLeftVideoList>();
        if(playSceneLeftVideoList != null && playSceneLeftVideoList.firstVideoThumbItem != null)  {
            if(playSceneLeftVideoList.firstVideoThumbItem.Data != null) {
                recommendName =  playSceneLeftVideoList.firstVideoThumbItem.Data.name;
            }
        }
        return recommendName;
    }   

    /// <summary>
    /// In non-VR IMAX scenes the prompt goes to the 2D menu, and only for a serial with a next
    /// episode; in every other case it uses NextTipPanel when that exists. Both are called with the
    /// duration argument 5.
    /// </summary>
    void ShowTipPrompt(string content)
    {

        Debug.Log("弹出下一集提示内容UI Global.Instance.isVR " + Singleton<Global>.Instance.isVR);
        var curActiveScene = SceneManager.GetActiveScene();
        if(!Singleton<Global>.Instance.isVR && curActiveScene.name.Contains("IMAX")) {
            if(Singleton<Global>.Instance.NextSitcomsList == null) {
                UnityEngine.Debug.LogError("KM ——————> 裸眼模式  不播放 猜你喜欢 关闭提示");
                return;
            }
            if (!Singleton<Global>.Instance.isSerial)
            {
                return;
            }
            UnityEngine.Debug.LogError("KM ——————> 裸眼模式  弹出下一集提示");
            if(Play2DMenuUI.instance && Singleton<Global>.Instance.isSerial) {
                Play2DMenuUI.instance.Show(content,5);
            }
           
        }else if (NextTipPanel.Instance != null)
        {
            NextTipPanel.Instance.Show(content, 5);
        }
    }
    #endregion

    /// <summary>
    /// Resume runs only for non-guest logins and only once per Init.
    /// </summary>
    void JudgeContinuePlay() {
        if(Singleton<EPGLoginManager>.Instance.loginModel != LoginModel.LoginGuest && isFirst) {
            isFirst = false;
            ContinuePlay();
        }
    }

    #region 播放统计 业务
    /// <summary>
    /// Resumes 2 s before the saved point. Example: a bookmark of 120 s and durationtime 600,000 ms
    /// give (120,000 - 2,000) / 600,000 = 0.1967. Points of 3 s or less are ignored, and a point
    /// within 3 s of the end seeks to 0 instead.
    /// </summary>
    void ContinuePlay()
    {        
        if (currentDetail == null)
            return;

        if (currentDetail.vodInfo.vodtype == "1")
        {
            return;
        }

        UnityEngine.Debug.Log("ContinuePlay---------读取时间----- ");
        if (Singleton<Global>.Instance.isSerial)
        {
            float pTime = 0;
            if (currentDetail.vodInfo.bookmark != null && currentDetail.vodInfo.bookmark.rangeTime != null)
            {
                pTime = float.Parse(currentDetail.vodInfo.bookmark.rangeTime) * 1000;
            }

            if (pTime <= 1000 * 3)
            {
                return;
            }

            // A serial bookmark applies only when its subContentID equals the current episode's
            // vodId. Otherwise, with Global.currentIsSubContent set, the flag is cleared and no
            // seek happens.
            if (currentDetail.vodInfo.bookmark.subContentID == Singleton<Global>.Instance.CurrentSitcomsList.vodId)
            {
                float pTimeProgress = ((pTime >= durationtime ? durationtime - 5000 : pTime - 2000) + timeOffset*1000) / durationtime;
                UnityEngine.Debug.Log("KM ===================> 续集 续播时间：" + pTime + "  总时间：" + durationtime + "  进度：" + pTimeProgress);
                if(pTime >= durationtime - 3000) {
                    pTimeProgress = 0;
                }

                mediaPlayer.Seek(pTimeProgress);
                return;
            }
            else if (pTime > 1000 * 3 && Singleton<Global>.Instance.currentIsSubContent )
            {
                Singleton<Global>.Instance.currentIsSubContent = false;

                Debug.LogError("KM ——————————————————> EPG 剧集 子集");

                return;
            }
        }
        else
        {
            // Single films read the resume point from vodInfo.rangeTime instead of a bookmark
            // object, with the same 3 s floor and end-of-video rule.
            if(currentDetail.vodInfo.rangeTime != null && currentDetail.vodInfo.rangeTime != "")
            {
                float pTime = float.Parse(currentDetail.vodInfo.rangeTime) * 1000;
                if (pTime > 1000 * 3)
                {
                    float pTimeProgress = ((pTime >= durationtime ? durationtime - 5000 : pTime - 2000) + timeOffset * 1000) / durationtime;
                    UnityEngine.Debug.Log("KM ===================> 点播 续播时间：" + pTime + "  总时间：" + durationtime + "  进度：" + pTimeProgress);
                    if (pTime >= durationtime - 3000)
                    {
                        pTimeProgress = 0;
                    }
                    mediaPlayer.Seek(pTimeProgress);
                    return;
                }
            }
            
        }

    }

    // 开始播放统计
    public void StartPlayTrace()
    {

        // Fills vodid and mediaId, which EndPlayTrace and SubmissionBookMark reuse later. For
        // on-demand ("0"), vodid is the first parent vod when one exists and the vod itself
        // otherwise; serials take the episode's first media file and set subcontentid. Live ("1")
        // uses the channel id and channel media id, and other vodtypes report nothing.
        if (currentDetail == null)
            return;

        UnityEngine.Debug.Log("KM ===================> 开始播放 行为上报");
        if (currentDetail.vodInfo.vodtype == "0")
        {
            if (currentDetail.fathervodlist != null && currentDetail.fathervodlist.Length > 0)
            {
                vodid = currentDetail.fathervodlist[0].vodid;
            }
            else
            {
                vodid = currentDetail.vodInfo.vodId;
            }

            // 业务上报逻辑要求 剧集业务上报 使用子集
            if (Singleton<Global>.Instance.CurrentSitcomsList != null && Singleton<Global>.Instance.isSerial)
            {
                UnityEngine.Debug.Log("KM ===================> 剧集");
                subcontentid = Singleton<Global>.Instance.CurrentSitcomsList.vodId;
                if (Singleton<Global>.Instance.CurrentSitcomsList != null && Singleton<Global>.Instance.CurrentSitcomsList.mediafiles != null && Singleton<Global>.Instance.CurrentSitcomsList.mediafiles.Length >= 1)
                {
                    mediaId = Singleton<Global>.Instance.CurrentSitcomsList.mediafiles[0].mediaFileId;
                }

            }
            else
            {
                UnityEngine.Debug.Log("KM ===================> 非剧集");
                mediaId = currentDetail.vodInfo.mediaFiles[0].mediaFileId;
            }
            Singleton<APIHelper>.Instance.PlayTrace(APIHelper.Submittype.Start, 3, 4, vodid, mediaId);
        }
        else if (currentDetail.vodInfo.vodtype == "1")
        {
            UnityEngine.Debug.Log("KM ===================> 直播");
            vodid = currentDetail.vodInfo.zjChannelInfo.channelId;
            mediaId = currentDetail.vodInfo.zjChannelInfo.mediaId;
            Singleton<APIHelper>.Instance.PlayTrace(APIHelper.Submittype.Start, 1, 0, vodid, mediaId);
        }

    }

    // 结束播放统计
    public void EndPlayTrace()
    {
        // Sends the end event with the ids stored by StartPlayTrace, for the same two vodtypes;
        // RePlay, OnDestroy and OnApplicationQuit call it.
        UnityEngine.Debug.Log("KM ===================> 结束播放 行为上报");
        if (currentDetail != null)
        {
            string vodType = currentDetail.vodInfo.vodtype;
            if (vodType == "0")
            {
                Singleton<APIHelper>.Instance.PlayTrace(APIHelper.Submittype.End, 3, 5, vodid, mediaId);
            }
            else if (vodType == "1")
            {
                Singleton<APIHelper>.Instance.PlayTrace(APIHelper.Submittype.End, 1, 1, vodid, mediaId);
            }
        }
    }

    // 提交点播播放书签
    public void SubmissionBookMark()
    {

        // Guests and live items get no bookmark. The position is sent in seconds as a string,
        // together with subcontentid, so a serial bookmark names the episode that ContinuePlay
        // later matches.
        if (currentDetail == null)
            return;

        if (Singleton<EPGLoginManager>.Instance.loginModel != LoginModel.LoginGuest && currentDetail.vodInfo.vodtype != "1")
        {
            double curTime = mediaPlayer.CurrentTimeMs / 1000;
            UnityEngine.Debug.Log("KM ===================> 结束时的时间节点：" + curTime);
            Singleton<APIHelper>.Instance.CreateBookMark(vodid, curTime + "", subcontentid != null ? subcontentid : null);
        }
    }
    #endregion

    #region 直播 时移
    /// <summary>
    /// value 1 returns to the live stream with a plain replay. Other values build a time-shifted
    /// URL from attachedPlayURL + endUrl + playseek, after clamping mintimeShift to maxTimeShift.
    /// </summary>
    public void SetmAttachedPlayURL(float value)
    {
        if (value == 1)
        {
            UnityEngine.Debug.Log("时移 To 直播");
            mediaPlayer.RePlay(Singleton<Global>.Instance.CurrentVideoPlayinfo, null);
            return;
        }
        if (Singleton<Global>.Instance.mintimeShift > Singleton<Global>.Instance.maxTimeShift)
        {
            Singleton<Global>.Instance.mintimeShift = Singleton<Global>.Instance.maxTimeShift;
        }

        string endUrl = Singleton<Global>.Instance.CurrentVideoPlayinfo.endUrl;

        // The playseek format depends on the URL. With "accountinfo" it is a start time (now minus
        // the offset) followed by "-"; otherwise it is the offset as HHmmss, or a fixed value when
        // the offset equals the maximum.
        var accountInfo = Singleton<Global>.Instance.CurrentVideoPlayinfo.attachedPlayURL.Contains("accountinfo");
        if (accountInfo)
        {
            Singleton<Global>.Instance.playseek = "&playseek=" + Singleton<TimeConversionMgr>.Instance.GetDateTimeStr(Singleton<TimeConversionMgr>.Instance.DateToTick(DateTime.Now.ToLocalTime()) - Singleton<Global>.Instance.mintimeShift) + "-";
            UnityEngine.Debug.Log("KM ===================> 时移 非咪咕节目 playseek：" + Singleton<Global>.Instance.playseek);
        }
        else
        {
            //  暂时处理 最后一段时间
            if (Singleton<Global>.Instance.mintimeShift == Singleton<Global>.Instance.maxTimeShift)
            {
                Singleton<Global>.Instance.playseek = "&playseek=" + "020000";
            }
            else
            {
                Singleton<Global>.Instance.playseek = "&playseek=" + Singleton<TimeConversionMgr>.Instance.GetHHmmssTime(Singleton<Global>.Instance.mintimeShift);
            }
            UnityEngine.Debug.Log("KM ===================> 时移 咪咕节目 playseek：" + Singleton<Global>.Instance.playseek);
        }

        var playUpdateUrl = Singleton<Global>.Instance.playseek;

        string attachedPlayURL = Singleton<Global>.Instance.CurrentVideoPlayinfo.attachedPlayURL;
        UnityEngine.Debug.Log("时移 URL:  " + attachedPlayURL);
        UnityEngine.Debug.Log("KM ===================> 时移 URL：" + attachedPlayURL);
        string playUrl = attachedPlayURL + endUrl + playUpdateUrl;
        UnityEngine.Debug.Log("KM ===================> 时移 真实URL：" + playUrl);
        mediaPlayer.SetAttachedPlay(playUrl);
    }

    /// <summary>
    /// On Started, BTV live streams are sought to position 0 through SeekVideo.
    /// </summary>
    void ShiftSetVodSeek()
    {
        if (mediaPlayer != null)
        {
            if (Singleton<Global>.Instance.CurrentItemVod.vodType == "1")
            {
                if (Singleton<Global>.Instance.businessType == "BTV")
                {

                    mediaPlayer.SeekVideo(0);
                }
            }
        }
    }

    /// <summary>
    /// Turns slider value v (1 is live) into the offset mintimeShift = maxTimeShift * (1 - v); for
    /// example, max 7200 and v 0.25 give 5400. The offset is computed before snapping, so snapping
    /// v above 0.9 to 1 and below 0.1 to 0 changes only the menu and Global.currentValue.
    /// </summary>
    void ComputeShiftTimeProgress(float v) {

        if (mediaPlayer != null)
        {
            if (Singleton<Global>.Instance.CurrentItemVod.vodType == "1")
            {
                if (Singleton<Global>.Instance.businessType == "BTV")
                {
                    UnityEngine.Debug.Log("KM ===================> 时移 进度：" + v);
                    Singleton<Global>.Instance.mintimeShift = (long)(Singleton<Global>.Instance.maxTimeShift * (1f - v));
                    
                    if(v > 0.9) {
                        v = 1;
                    }else if(v < 0.1) {
                        v = 0;
                    }
                    
                    // At either end the menu's progress is set directly and the shift label is
                    // hidden; IMAX scenes pick the 3D or 2D menu by the VR flag.
                    if (v == 0 || v == 1)
                    {
                        var activeName = SceneManager.GetActiveScene().name;
                        if (activeName.EndsWith("IMAX"))
                        {
                            if(Singleton<Global>.Instance.isVR) {
                                if (PlayMenuUI.Instance) {
                                    PlayMenuUI.Instance.TimeProgress = v;
                                    PlayMenuUI.Instance.ShowShiftTextObj(false);
                                }
                            }else {
                                if (Play2DMenuUI.instance) {
                                    Play2DMenuUI.instance.TimeProgress = v;
                                    Play2DMenuUI.instance.PotTime = 0;
                                }
                            }
                        }else {
                            if (PlayMenuUI.Instance)
                            {
                                PlayMenuUI.Instance.TimeProgress = v;
                                PlayMenuUI.Instance.ShowShiftTextObj(false);
                            }
                        }
                        
                    }
                    Singleton<Global>.Instance.currentValue = v;
                }
            }
        }
    }

    /// <summary>
    /// Called while the 2D bar is being dragged, so only the offset and labels change; SetSlider,
    /// on release, also rebuilds the URL.
    /// </summary>
    void OnDragingSlider(float v) {
        ComputeShiftTimeProgress(v);
    }

    /// <summary>
    /// Passes the same, unsnapped v to both calls.
    /// </summary>
    void  SetSlider(float v) {
        ComputeShiftTimeProgress(v);
        SetmAttachedPlayURL(v);
    }

    #endregion

    #region 界面展示时间  |  直播时间
    /// <summary>
    /// Updates the live time labels on every 31st frame.
    /// </summary>
    void JudgeUIShowTime()
    {
        updateUICount ++;
        if(updateUICount > 30 ) {
            updateUICount = 0;
            UpdateUIShowTime();
        }
    }

    /// <summary>
    /// Applies only to BTV live items. Times are in ms: TotalTime is now, CurrentTime is the start
    /// of the shift window (now - maxTimeShift * 1000), and ShiftTime or PotTime is the played
    /// position (now - mintimeShift * 1000). Example: maxTimeShift 7200 and mintimeShift 1800 put
    /// the window start 2 h back and the position 30 min back.
    /// </summary>
    protected void UpdateUIShowTime()
    {
        if (mediaPlayer != null)
        {

            if (Singleton<Global>.Instance.CurrentItemVod.vodType == "1")
            {
                if(Singleton<Global>.Instance.businessType != "BTV")   {
                    return;
                }
                localTime = DateTime.Now.ToLocalTime();
                // 毫秒
                long currTime = Singleton<TimeConversionMgr>.Instance.DateToTicks(localTime);
                // 毫秒
                long min_timeShift = currTime - Singleton<Global>.Instance.maxTimeShift * 1000;

                var activeName = SceneManager.GetActiveScene().name;
                // IMAX scenes choose the 3D or 2D menu by the VR flag; other scenes use the 3D
                // menu.
                if (activeName.EndsWith("IMAX"))
                {
                    if (Singleton<Global>.Instance.isVR)
                    {
                        if (PlayMenuUI.Instance)
                        {
                            PlayMenuUI.Instance.TotalTime = currTime;
                        }
                        if (PlayMenuUI.Instance)
                        {
                            PlayMenuUI.Instance.CurrentTime = min_timeShift;
                        }

                        long time = currTime - Singleton<Global>.Instance.mintimeShift * 1000;
                        if (PlayMenuUI.Instance)
                        {
                            PlayMenuUI.Instance.ShiftTime = time;
                        }

                    }
                    else
                    {
                        if (Play2DMenuUI.instance)
                        {
                            Play2DMenuUI.instance.TotalTime = currTime;
                        }
                        if (Play2DMenuUI.instance)
                        {
                            Play2DMenuUI.instance.CurrentTime = min_timeShift;
                        }


                        long time = currTime - Singleton<Global>.Instance.mintimeShift * 1000;
                        if (Play2DMenuUI.instance)
                        {
                            Play2DMenuUI.instance.PotTime = time;
                        }

                    }
                }
                else
                {
                    if (PlayMenuUI.Instance)
                    {
                        PlayMenuUI.Instance.TotalTime = currTime;
                    }
                    if (PlayMenuUI.Instance)
                    {
                        PlayMenuUI.Instance.CurrentTime = min_timeShift;
                    }

                    long time = currTime - Singleton<Global>.Instance.mintimeShift * 1000;
                    if (PlayMenuUI.Instance)
                    {
                        PlayMenuUI.Instance.ShiftTime = time;
                    }
                }
            }
        }
    }
    #endregion

    /// <summary>
    /// Removes the monitoring callback, reports the end, saves a bookmark, then restores
    /// currentValue to the live value 1 also set in Awake.
    /// </summary>
    void OnDestroy()
    {
        Singleton<ViewingTimeMonitoringSystem>.Instance.OnGenerateCurViewTimeRequestDataCallBack -= this.OnGenerateCurViewTimeRequestDataCallBack;
        EndPlayTrace();
        SubmissionBookMark();

        Singleton<Global>.Instance.currentValue = 1;
    }
    /// <summary>
    /// Reports the end and saves a bookmark on application quit as well.
    /// </summary>
    private void OnApplicationQuit()
    {
        EndPlayTrace();
        SubmissionBookMark();
    }

    /// <summary>
    /// Returns at once on the Pico and PicoLauncher models; on other models it only logs the player
    /// state.
    /// </summary>
    private void OnApplicationPause(bool pause)
    {
        if (Singleton<SDKGlobalManager>.Instance.sdkDefaultModel == EquipmentModel.Pico || Singleton<SDKGlobalManager>.Instance.sdkDefaultModel == EquipmentModel.PicoLauncher)
        {
            return;
        }

        UnityEngine.Debug.LogError("KM ——————>  程序暂停处理  播放器状态: " + mediaPlayer.isPlaying);
    }
}
