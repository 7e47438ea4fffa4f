/*
 * Shows one clickable video poster thumbnail: InitData stores a content item, re-activates the
 * object and starts the poster download through a child TextureLoader, and a click passes the
 * stored item to videoThumbItem for the large poster.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using WelvaVan;

public class VideoThumbItemContentControl : MonoBehaviour
{
    [SerializeField]
    VideoThumbItem videoThumbItem;
    [SerializeField]
    Button updateContentBtn;

    TextureLoader loader;
    VRContentListVodItemRespVo data;

    private void Awake()
    {
        // The Button on this object replaces any serialized one, so the click listener is always
        // attached here.
        updateContentBtn = transform.GetComponent<Button>();
        loader = transform.GetComponentInChildren<TextureLoader>();
        updateContentBtn.onClick.AddListener(OnClickUpdateContentHandler);
        var blockCollider = transform.GetComponent<BoxCollider>();
        if(blockCollider != null)
        {
            blockCollider.center = new Vector3(blockCollider.center.x, blockCollider.center.y, -5);
        }
    }

    public void OnClickUpdateContentHandler()
    {
        Debug.Log("点击海报按钮 更新大海报的数据");
        videoThumbItem.InitData(data, isShowCntName);
    }

    /// <summary>
    /// Sent with each click and starts as "0"; a call with only data binds to the one-argument
    /// overload, which keeps the last value, so only an explicit second argument changes it.
    /// </summary>
    string isShowCntName = "0";
    public void InitData(VRContentListVodItemRespVo data)
    {
        // Switching off and on again re-runs OnDisable and OnEnable on this object's components
        // for the new item.
        this.gameObject.SetActive(false);
        this.gameObject.SetActive(true);
        Debug.Log("更新视频海报信息 " + data.vodName);
        this.data = data;
        if(!string.IsNullOrEmpty(data.picUrl))
            this.loader.Download(data.picUrl);
    }

    /// <summary>
    /// 播放下一集
    /// </summary>
    /// <param name="data"></param>
    /// <param name="isShowCntName">是否显示人数</param>
    public void InitData(VRContentListVodItemRespVo data, string isShowCntName = "1")
    {
        this.isShowCntName = isShowCntName;
        this.gameObject.SetActive(false);
        this.gameObject.SetActive(true);
       
        Debug.Log("更新视频海报信息 " + data.vodName);
        this.data = data;
        // Growing from zero over 0.5 seconds with InBack makes the next-episode poster pop in.
        transform.localScale = Vector3.zero;
        transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.InBack);
        if (!string.IsNullOrEmpty(data.picUrl))
            this.loader.Download(data.picUrl);
    }

    public void Clear()
    {
        gameObject.SetActive(false);
    }
}
