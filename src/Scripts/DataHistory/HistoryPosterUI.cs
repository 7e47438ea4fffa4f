/*
 * Shows one bookmarked video as a poster tile and routes its play and delete buttons. Init copies
 * the bookmark's title, picture URL and terminal mark into the UI. It also mirrors id, cpId, name
 * and zjContentOfClick into CurrentItemVod. Play hands that object to Global and then asks
 * PlayVideoManagr to start the video. Delete defers to ViewHistoryManager, passing this tile.
 * SetAnim switches the Animator by VR mode.
 */
using ZENNETO.StanderMobile.Utilites;
using UnityEngine;
using UnityEngine.UI;
using WelvaVan;
using TMPro;

public class HistoryPosterUI : MonoBehaviour
{
    public TextureLoader TextureLoader;
    public TextMeshProUGUI TitleText;
    public Button PlayBtn;
    public Button DeleteBtn;

    private Animator anim;
    public HistoryConnerMarkUI HistoryConnerMarkUI;

    BookMarkVodList BookMarkVodListData;
    public VRContentListVodItemRespVo CurrentItemVod;

    void Awake()
    {
        // Adds a flat box collider, 550 by 360 with zero depth, to the tile's object at wake-up.
        this.gameObject.AddComponent<BoxCollider>().size = new Vector3(550, 360, 0);
        PlayBtn.onClick.AddListener(OnPlayBtnClick);
        DeleteBtn.onClick.AddListener(OnDeleteBtnClick);
        anim = GetComponent<Animator>();
        // Created once here and refilled by each Init, so the same object is reused across
        // rebinds; Global receives this very reference on play.
        CurrentItemVod = new VRContentListVodItemRespVo();
    }

    private void OnEnable()
    {
        SetAnim(Singleton<Global>.Instance.isVR);
    }

    void OnDestroy()
    {
        PlayBtn.onClick.RemoveListener(OnPlayBtnClick);
        DeleteBtn.onClick.RemoveListener(OnDeleteBtnClick);
    }


    public void Init(BookMarkVodList bookMarkVodList)
    {
        BookMarkVodListData = bookMarkVodList;
        Debug.Log("dev 书签 vodId=" + BookMarkVodListData.vodId + " 海报UI初始化");
        gameObject.SetActive(true);
        // The object is renamed to the vodId, so tiles in the hierarchy can be told apart by
        // bookmark.
        name = BookMarkVodListData.vodId;

        TitleText.text = EmojiManager.ReplaceEmojiFont(BookMarkVodListData.vodName);
        // The picture download and corner mark are skipped for empty values, so a reused tile
        // keeps what an earlier bookmark set there.
        if (!string.IsNullOrEmpty(BookMarkVodListData.picUrl))
            TextureLoader.Download(BookMarkVodListData.picUrl, 0, null, null);
        if (!string.IsNullOrEmpty(BookMarkVodListData.playFromTerminal))
            HistoryConnerMarkUI.Init(BookMarkVodListData.playFromTerminal);
        InitVRContentListVodItemRespVo();
    }

    void OnPlayBtnClick()
    {
        Debug.Log("dev 书签海报 vodId=" + BookMarkVodListData.vodId + " 播放按钮被点击 NotDo");

        // Global's scene type and current item are filled in before PlayVideo is called.
        Singleton<Global>.Instance.CurrentPlaySenceType = "1";
        Singleton<Global>.Instance.CurrentItemVod = CurrentItemVod;
        Singleton<PlayVideoManagr>.Instance.PlayVideo(BookMarkVodListData.vodId, BookMarkVodListData.displayType);
    }

    void OnDeleteBtnClick()
    {
        Debug.Log("dev 书签海报 vodId=" + BookMarkVodListData.vodId + " 删除！");
        ViewHistoryManager.Instance.DeleteBookMarkVodListData(BookMarkVodListData.vodId, this);
    }

    private void InitVRContentListVodItemRespVo()
    {
        CurrentItemVod.vodId = BookMarkVodListData.vodId;
        CurrentItemVod.cpId = BookMarkVodListData.cpId;
        CurrentItemVod.vodName = BookMarkVodListData.vodName;
        CurrentItemVod.zjContentOfClick = BookMarkVodListData.zjContentOfClick;
    }

    public void SetAnim(bool isVR)
    {
        if (isVR)
        {
            if (anim) anim.enabled = true;
        }
        else
        {
            // Outside VR the animator is off and both buttons are forced visible; in VR their
            // visibility is left untouched.
            if (anim) anim.enabled = false;
            PlayBtn.gameObject.SetActive(true);
            DeleteBtn.gameObject.SetActive(true);
        }
    }
}
