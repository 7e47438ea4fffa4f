/*
 * Turns the VOD player's toggles, buttons and progress slider into calls of the single
 * OnStatusChangeHandler event. Each call passes a VodPlayUIEnum value, the control that raised it
 * and an optional value. Start wires every listener once, the public slider methods raise seek
 * events for outside callers, and SetTotalTime and SetCurrentTime forward playback times to
 * progressPanel.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// vod播放器UIManager
/// </summary>
public class VodPlayUIManager : MonoBehaviour
{
    [Header("播放面板UI引用")]
    public Toggle PlayPauseToglle;
    public Toggle LigthToggle;
    public Toggle LockScreenToggle;
    public Button NextBtn;
    public Button SettingBtn;
    public Button MenuBtn;

    public Button BackBtn;
    public ProgressPannelUI progressPanel;
    public GameObject SettingPanel;
    public GameObject MenuPanel;

    bool _wasPlayingOnScrub = true;
    float _setVideoSeekSliderValue;

    /// <summary>
    /// Subscribers receive the kind of change, the sending control and an optional value such as a
    /// toggle state or slider position.
    /// </summary>
    public event VodPlayUIChange OnStatusChangeHandler;

    void Start()
    {
        if (PlayPauseToglle != null)
        {
            // A toggle turned on reports Pause, and turned off reports Play.
            PlayPauseToglle.onValueChanged.AddListener((arg) =>
            {
                ProcessStatus(arg ? VodPlayUIEnum.Pause : VodPlayUIEnum.Play, PlayPauseToglle);
            });
        }
        if (LigthToggle != null)
        {
            LigthToggle.onValueChanged.AddListener((arg) =>
            {
                // On reports LightNormal and off reports LightHigh, with the toggle state passed
                // as the value.
                ProcessStatus(arg ? VodPlayUIEnum.LightNormal : VodPlayUIEnum.LightHigh, LigthToggle, arg);
            });
        }
        if (LockScreenToggle != null)
        {
            LockScreenToggle.onValueChanged.AddListener((arg) =>
            {
                ProcessStatus(arg ? VodPlayUIEnum.LockScreen : VodPlayUIEnum.LockScreen, LockScreenToggle, arg);
            });
        }

        // NextBtn and BackBtn are wired without null checks, so both must be assigned before Start
        // runs.
        NextBtn.onClick.AddListener(() =>
        {
            ProcessStatus(VodPlayUIEnum.Next, NextBtn);
        });

        if (SettingBtn != null)
        {
            SettingBtn.onClick.AddListener(() =>
            {
                // The panel is flipped before reporting, so the event kind and value reflect its
                // new visibility: opening gives OpenSetting with true.
                SettingPanel.gameObject.SetActive(!SettingPanel.activeSelf);
                ProcessStatus(SettingPanel.activeSelf ? VodPlayUIEnum.OpenSetting : VodPlayUIEnum.CloseSetting, SettingBtn, SettingPanel.activeSelf);
            });
        }
        if (MenuBtn != null)
        {
            MenuBtn.onClick.AddListener(() =>
            {
                MenuPanel.gameObject.SetActive(!MenuPanel.activeSelf);
                ProcessStatus(MenuPanel.activeSelf ? VodPlayUIEnum.OpenMenu : VodPlayUIEnum.CloseMenu, MenuBtn, MenuPanel.activeSelf);
            });
        }

        BackBtn.onClick.AddListener(() =>
        {
            ProcessStatus(VodPlayUIEnum.Back2Menu, BackBtn);
        });
    }
    /// <summary>
    /// Logs every change and raises the event only when at least one subscriber exists; value stays
    /// null for plain buttons.
    /// </summary>
    void ProcessStatus(VodPlayUIEnum type, System.Object sender, System.Object value = null)
    {
        Debug.Log(type + "   " + sender + "  " + value);
        if (OnStatusChangeHandler != null)
            OnStatusChangeHandler(type, sender, value);
    }

    public void OnVideoSeekHandler()
    {
        // Seek is raised only when the slider value differs from the stored value, and the event
        // carries the slider itself and its value.
        if (_setVideoSeekSliderValue != progressPanel.slider.value)
        {
            if (null != OnStatusChangeHandler)
                OnStatusChangeHandler(VodPlayUIEnum.Seek, progressPanel.slider, progressPanel.slider.value);
        }
    }
    //进度条按下
    public void OnVideoProgressDown()
    {
        if (null != OnStatusChangeHandler)
        {
            // Press and release each carry the slider position at that moment.
            OnStatusChangeHandler(VodPlayUIEnum.SeekDown, progressPanel.slider, progressPanel.slider.value);
        }
    }
    //进度条抬起
    public void OnVideoProgressUp()
    {
        if (null != OnStatusChangeHandler)
        {
            OnStatusChangeHandler(VodPlayUIEnum.SeekUp, progressPanel.slider, progressPanel.slider.value);
        }
    }
    /// <summary>
    /// Times go to progressPanel unchanged; no conversion happens here.
    /// </summary>
    public void SetTotalTime(int time)
    {
        progressPanel.SetTotalTime(time);
    }
    public void SetCurrentTime(int time)
    {
        progressPanel.SetCurrentTime(time);
    }


    // Update is called once per frame
    void Update()
    {

    }
}
