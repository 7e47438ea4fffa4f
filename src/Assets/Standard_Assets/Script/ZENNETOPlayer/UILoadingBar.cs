/*
 * Shows or hides the loading bar by scaling it, driven by events from the shared media player:
 * shown when metadata arrives or buffering starts, hidden at the first frame or when buffering
 * ends. While shown, Update pins its RectTransform to a fixed local position each frame.
 */
using UnityEngine;
using RenderHeads.Media.AVProVideo;

public class UILoadingBar : MonoBehaviour
{
    AVProMediaPlayManager mediaPlayer;
    // Start is called before the first frame update
    void Start()
    {
        mediaPlayer = AVProMediaPlayManager.Instance;
        if (mediaPlayer != null)
        {
            // Subscribes only if the singleton exists at Start; otherwise the bar never reacts to
            // playback.
            mediaPlayer.m_player.Events.AddListener(OnMediaPlayerEvent);
        }
    }

    void SetLoadingBarEnable(bool isEnable)
    {
        // Scaling to zero hides the bar while the object stays active, so Update keeps running and
        // can test the scale.
        transform.localScale = isEnable ? Vector3.one : Vector3.zero;
    }

    public void OnMediaPlayerEvent(MediaPlayer mp, MediaPlayerEvent.EventType et, ErrorCode errorCode)
    {
        switch (et)
        {
            case MediaPlayerEvent.EventType.FirstFrameReady:
                {
                    SetLoadingBarEnable(false);
                }
                break;
            case MediaPlayerEvent.EventType.MetaDataReady:
            case MediaPlayerEvent.EventType.StartedBuffering:
                {
                    SetLoadingBarEnable(true);
                }
                break;
            case MediaPlayerEvent.EventType.FinishedBuffering:
                {
                    SetLoadingBarEnable(false);
                }
                break;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // 控制UI 是隐藏着的 不能调用这段代码
        if (transform.localScale != Vector3.zero)
        {
            transform.GetComponent<RectTransform>().localPosition = new Vector3(-1, -8.13f, 12.235f);
        }
    }
}
