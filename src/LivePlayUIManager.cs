/*
 * Turns taps on the player's toggles and buttons into VodPlayUIEnum events for subscribers of
 * OnStatusChangeHandler. Start registers each control's listener, and each one routes through
 * ProcessStatus, which logs the change and raises the event with the control as sender and an
 * optional value. The slider methods raise seek events directly with the slider's value, while
 * SetTotalTime and SetCurrentTime pass times into the progress panel.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

public class LivePlayUIManager : MonoBehaviour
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
    /// <summary>
    /// Baseline for OnVideoSeekHandler: a Seek event fires only when the slider value differs from
    /// this field.
    /// </summary>
    private float _setVideoSeekSliderValue;

    public event VodPlayUIChange OnStatusChangeHandler;

    void Start()
    {
        PlayPauseToglle.onValueChanged.AddListener(delegate (bool arg)
        {
            // The play/pause toggle sends no value, so listeners receive null and must rely on the
            // enum alone.
            ProcessStatus(arg ? VodPlayUIEnum.Play : VodPlayUIEnum.Pause,PlayPauseToglle);


        });
        LigthToggle.onValueChanged.AddListener(delegate (bool arg)
        {
            ProcessStatus(arg ? VodPlayUIEnum.On : VodPlayUIEnum.Off,LigthToggle, arg);
        });
        LockScreenToggle.onValueChanged.AddListener(delegate (bool arg)
        {
            // Both lock states share one enum, so listeners tell them apart by the bool passed as
            // value.
            ProcessStatus(VodPlayUIEnum.LockScreen, LockScreenToggle, arg);
        });
        NextBtn.onClick.AddListener(delegate ()
        {
            ProcessStatus(VodPlayUIEnum.Next, NextBtn);
        });

        SettingBtn.onClick.AddListener(delegate ()
        {
            // The panel is flipped before activeSelf is read, so the event reports the new state:
            // a hidden panel becomes visible and raises OpenSetting with true.
            SettingPanel.gameObject.SetActive(!SettingPanel.activeSelf);
            ProcessStatus(SettingPanel.activeSelf ? VodPlayUIEnum.OpenSetting : VodPlayUIEnum.CloseSetting, SettingBtn, SettingPanel.activeSelf);
        });
        MenuBtn.onClick.AddListener(delegate ()
        {
            MenuPanel.gameObject.SetActive(!MenuPanel.activeSelf);
            ProcessStatus(MenuPanel.activeSelf ? VodPlayUIEnum.OpenMenulist : VodPlayUIEnum.CloseMenulist, MenuBtn, MenuPanel.activeSelf);
        });

        BackBtn.onClick.AddListener(delegate ()
        {
            ProcessStatus(VodPlayUIEnum.Back2Menu, BackBtn);
        });
    }

    /// <summary>
    /// Logs every status, but raises the event only when something subscribes; with no subscribers,
    /// the change goes nowhere else.
    /// </summary>
    private void ProcessStatus(VodPlayUIEnum type,object sender, object value = null)
    {
        Debug.Log(type + "   "+ sender+"  "+value);

        if (OnStatusChangeHandler != null)
        {
            OnStatusChangeHandler(type, sender,value);
    }
    }

    public void OnVideoSeekHandler()
    {
        if (_setVideoSeekSliderValue != progressPanel.slider.value)
        {
            if (OnStatusChangeHandler != null)
            {
                OnStatusChangeHandler(VodPlayUIEnum.Seek, progressPanel.slider,progressPanel.slider.value);
            }

        }
    }

    public void OnVideoProgressDown()
    {
        if (OnStatusChangeHandler != null)
        {
            OnStatusChangeHandler(VodPlayUIEnum.SeekDown, progressPanel.slider, progressPanel.slider.value);
        }

    }

    public void OnVideoProgressUp()
    {
        if (OnStatusChangeHandler != null)
        {
            OnStatusChangeHandler(VodPlayUIEnum.SeekUp, progressPanel.slider, progressPanel.slider.value);
        }

    }

    /// <summary>
    /// Passes the time straight to the progress panel without any checks.
    /// </summary>
    public void SetTotalTime(int time)
    {
        progressPanel.SetTotalTime(time);
    }

    public void SetCurrentTime(int time)
    {
        progressPanel.SetCurrentTime(time);
    }

    void Update()
    {
       
    }

    private bool _wasPlayingOnScrub = true;
}
