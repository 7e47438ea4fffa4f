/*
 * Switches a loading indicator on and off from the shared media player's events, and passes Show
 * and Hide on to the control bar's camera follower. Awake finds the "LoadingBar" and
 * "UIControlBar" objects by name and takes the bar's CanvasGroup. On models whose name contains
 * "Pico", Awake also registers handlers on the Pico controller, which OnDestroy removes again.
 * Start adds OnMediaPlayerEvent as a listener on the AVPro player and looks up the
 * UIControlBarFollowCamera that Show and Hide drive.
 */
using ZENNETO.StanderMobile.Utilites;
using RenderHeads.Media.AVProVideo;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PlayUICanvasManager : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler {
    [SerializeField]
    CanvasGroup group;
    GameObject loadingBar;
    [SerializeField]
    GameObject uiControllerBar;
    AVProMediaPlayManager mediaPlayer;

    private UIControlBarFollowCamera uIControlBarFollowCamera;

    private void Awake()
    {
        Debug.Log("Sam---> PlayUICanvasManager Awake");
        // GameObject.Find only returns active objects, so both objects must be active and uniquely
        // named when Awake runs.
        loadingBar = GameObject.Find("LoadingBar").gameObject;
        uiControllerBar = GameObject.Find("UIControlBar").gameObject;
        group = uiControllerBar.transform.GetComponent<CanvasGroup>();

        // Tests the text of the enum name, so any model whose name contains "Pico" qualifies.
        if (Singleton<SDKGlobalManager>.Instance.sdkDefaultModel.ToString().Contains("Pico"))
        {
            Singleton<Pvr_ControllerDemo>.Instance.OnEventPointInter += this.OnPicoEventPointInter;
            Singleton<Pvr_ControllerDemo>.Instance.OnEventPointExit += this.OnPicoEventPointExit;
        }

    }

    // Use this for initialization
    void Start ()
    {
        mediaPlayer = Singleton<AVProMediaPlayManager>.Instance;
        // Subscribed in Start, so player events raised before Start are not seen here.
        mediaPlayer.m_player.Events.AddListener(OnMediaPlayerEvent);

        // May be null; Show and Hide check for that before using it.
        uIControlBarFollowCamera = FindObjectOfType<UIControlBarFollowCamera>();
    }

    public void OnMediaPlayerEvent(MediaPlayer mp, MediaPlayerEvent.EventType et, ErrorCode errorCode)
    {
        // Example sequence: MetaDataReady shows the bar, FirstFrameReady hides it,
        // StartedBuffering shows it again and FinishedBuffering hides it. Started and ReadyToPlay
        // leave it as it is.
        switch (et)
        {
            case MediaPlayerEvent.EventType.MetaDataReady:
                loadingBar.SetActive(true);
                break;
            case MediaPlayerEvent.EventType.FirstFrameReady:
                Debug.Log("Sam---> PlayUICanvasShowManager FirstFrameReady");
                loadingBar.SetActive(false);
                break;
            case MediaPlayerEvent.EventType.StartedBuffering:
                loadingBar.SetActive(true);
                break;
            case MediaPlayerEvent.EventType.FinishedBuffering:
                loadingBar.SetActive(false);
                break;
            case MediaPlayerEvent.EventType.Started:
            case MediaPlayerEvent.EventType.ReadyToPlay:
                break;


        }
    }


    public void OnPicoEventPointInter()
    {
    }

    public void OnPicoEventPointExit()
    {
    }

    /// <summary>
    /// PC Event Pointer
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerEnter(PointerEventData eventData)
    {
    }

    /// <summary>
    /// PC  Event  Pointer
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerExit(PointerEventData eventData)
    {
    }


    public void Show()
    {
        if(uIControlBarFollowCamera != null)
            uIControlBarFollowCamera.SetCtrlUIEnable(true);
    }

    public void Hide()
    {
        Debug.Log("Sam---> HidePlayMenuUI");

        if (uIControlBarFollowCamera != null)
            uIControlBarFollowCamera.SetCtrlUIEnable(false);
    }


    /// <summary>
    /// Waits the given seconds, then makes the control bar invisible through its alpha.
    /// Interactable and blocksRaycasts are not changed.
    /// </summary>
    IEnumerator OnHide(float time)
    {
        yield return new WaitForSeconds(time);
        group.alpha = 0;
    }

    private void OnDestroy()
    {
        Debug.Log("Sam---> Destory PlayUICanvasManager");

        // Uses the same test as Awake, so unsubscribing matches subscribing.
        if (Singleton<SDKGlobalManager>.Instance.sdkDefaultModel.ToString().Contains("Pico"))
        {
            Singleton<Pvr_ControllerDemo>.Instance.OnEventPointInter -= this.OnPicoEventPointInter;
            Singleton<Pvr_ControllerDemo>.Instance.OnEventPointExit -= this.OnPicoEventPointExit;
        }
    }
}
