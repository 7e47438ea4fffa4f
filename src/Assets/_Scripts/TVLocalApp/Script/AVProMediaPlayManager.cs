/*
 * Wraps an AVPro MediaPlayer as a singleton for video playback. Start takes the play URL from
 * Global's current video info when it exists, otherwise it keeps the serialized default, then
 * opens and plays that URL. The state properties report 0 or false when no player or control is
 * present. The seek methods turn a 0–1 fraction into milliseconds of the duration. RePlay and
 * SetAttachedPlay stop the player and reopen it with autoplay on.
 */
using UnityEngine;

using RenderHeads.Media.AVProVideo;
using ZENNETO.StanderMobile.Utilites;
using WelvaVan;

public class AVProMediaPlayManager : Singleton<AVProMediaPlayManager>
{

    /// <summary>
    /// Default source, replaced in Start when Global holds current play info.
    /// </summary>
    [SerializeField]
    private string videoUrl = "https://media.example/TestVideoType/3602D.mp4";

    public MediaPlayer m_player;

    [SerializeField]
    private VideoFormat _currentVideoFormat;


    // Use this for initialization
    void Start()
    {
        if (Global.Instance.CurrentVideoPlayinfo != null)
        {
            videoUrl = Global.Instance.CurrentVideoPlayinfo.playURL;
        }
        StartPlayVideo(false);
    }

    /// <summary>
    /// Start passes autoplay false, but Play is still called straight after the open request.
    /// </summary>
    public void StartPlayVideo(bool autoplay = false)
    {
        m_player.OpenVideoFromFile(MediaPlayer.FileLocation.AbsolutePathOrURL, videoUrl, autoplay);
        m_player.Play();
    }

    public bool isPlaying
    {
        get
        {
            if (this.m_player != null && this.m_player.Control != null)
                return this.m_player.Control.IsPlaying();
            return false;
        }
    }

    /**当前播放到的时间ms*/
    public int CurrentTimeMs
    {
        get
        {
            // Truncated to whole milliseconds.
            if (this.m_player != null && this.m_player.Control != null)
                return (int)this.m_player.Control.GetCurrentTimeMs();
            else
                return 0;
        }
    }

    /**当前视频总时长ms*/
    public int TotalTimeMs
    {
        get
        {

            // Truncated to whole milliseconds; Seek multiplies this by its fraction.
            return (int)this.m_player.Info.GetDurationMs();

        }
    }

    /// <summary>
    /// 0-1
    /// </summary>
    public void SeekVideo(float value)
    {
        // Uses the unrounded duration; for a 120000 ms video, 0.5 seeks to 60000 ms.
        this.m_player.Control.Seek(m_player.Info.GetDurationMs() * value);
    }

    /// <summary>
    /// 暂停
    /// </summary>
    public void Pause()
    {
        this.m_player.Pause();
    }
    /// <summary>
    /// 播放
    /// </summary>
    public void Play()
    {
        this.m_player.Play();
    }
    /// <summary>
    /// 停止
    /// </summary>
    public void Stop()
    {
        this.m_player.Stop();
    }

    /// <summary>
    /// 设置播放指针
    /// progress 跳转到的位置（总时长的比例 0-1）
    /// </summary>
    public void Seek(float progress)
    {
        // Same target as SeekVideo, but built from the int-truncated TotalTimeMs.
        m_player.Control.Seek(TotalTimeMs * progress);
    }
    /// <summary>
    /// 设置音量
    /// </summary>
    /// <param name="volume"></param>
    public void SetVolume(float volume)
    {
        Debug.Log("Dev AVProPlayer SetVolume===" + volume + "  m_player.Control=" + m_player.Control);
        // Volume is passed through only when the player and its control exist.
        if (this.m_player != null && this.m_player.Control != null)
            this.m_player.Control.SetVolume(volume);
    }

    /// <summary>
    /// 设置播放速度
    /// </summary>
    /// <param name="rate"></param>
    public void SetPlaySpeed(float rate)
    {
        Debug.Log("Kai--->SetPlaySpeed = " + rate);
        if (this.m_player != null && this.m_player.Control != null)
            this.m_player.Control.SetPlaybackRate(rate);
    }

    /// <summary>
    /// 重置播放
    /// </summary>
    /// <param name="vodInfo"></param>
    /// <param name="url"></param>
    public void RePlay(PlayVodRespVo vodInfo, string url = null)
    {
        m_player.Stop();
        // An explicit url wins; a null url falls back to vodInfo.playURL.
        m_player.OpenVideoFromFile(MediaPlayer.FileLocation.AbsolutePathOrURL, url ?? vodInfo.playURL, true);
    }
    /// <summary>
    /// 播放附加视频
    /// </summary>
    /// <param name="url"></param>
    public void SetAttachedPlay(string url)
    {
        // The player's stored path is updated too, so it names the attached video being opened.
        m_player.m_VideoPath = url;
        m_player.Stop();
        m_player.OpenVideoFromFile(MediaPlayer.FileLocation.AbsolutePathOrURL, url, true);
        m_player.Play();
    }
}
