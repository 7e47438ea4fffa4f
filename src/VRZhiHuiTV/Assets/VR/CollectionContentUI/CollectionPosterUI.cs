/*
 * Shows one favourited video as a poster card with a title, an image, a play button and a delete
 * button. Init fills the card from a FavoritevodList record and, half a second later, copies that
 * record's ids and name into CurrentItemVod. The play handler hands CurrentItemVod to Global and
 * asks PlayVideoManagr to start the video. The delete handler passes the card itself to
 * CollectionContentManager. Whether VR is on decides if the Animator runs, and outside VR both
 * buttons are forced visible.
 */
using ZENNETO.StanderMobile.Utilites;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using WelvaVan;
using ZENNETO.StanderMobile;

public class CollectionPosterUI : MonoBehaviour {
    public TextureLoader TextureLoader;
    public TextMeshProUGUI TitleText;
    public Button PlayBtn;
    public Button DeleteBtn;
    /// <summary>
    /// Null when the object has no Animator, which is why SetAnim checks it before use.
    /// </summary>
    Animator anim;

    FavoritevodList FavoritevodListData;
    public VRContentListVodItemRespVo CurrentItemVod;

    void Awake() {
        PlayBtn.onClick.AddListener(OnPlayBtnClick);
        DeleteBtn.onClick.AddListener(OnDeleteBtnClick);
        anim = GetComponent<Animator>();

        // Created once here and then refilled by the delayed copy that Init schedules, so until
        // that copy runs it still holds the previous record's fields or its defaults.
        CurrentItemVod = new VRContentListVodItemRespVo();
        // A zero-depth BoxCollider of 550 by 360 local units is added at runtime so physics
        // raycasts can hit the card.
        this.gameObject.AddComponent<BoxCollider>().size = new Vector3(550, 360, 0);
    }
    private void OnEnable() {
        // Runs on every activation, so the VR or non-VR state is applied again each time the card
        // is shown.
        SetAnim(Global.Instance.isVR);
    }
    void OnDestroy() {
        PlayBtn.onClick.RemoveListener(OnPlayBtnClick);
        DeleteBtn.onClick.RemoveListener(OnDeleteBtnClick);
    }

    public void Init(FavoritevodList favoritevodList) {
        FavoritevodListData = favoritevodList;

        Debug.Log("cody 收藏 vodId=" + FavoritevodListData.vodId + " 海报UI初始化");

        // Activating the card here triggers OnEnable, and therefore SetAnim, before any of the
        // data below is filled in.
        this.gameObject.SetActive(true);

        gameObject.name = FavoritevodListData.vodId;

        TitleText.text = EmojiManager.ReplaceEmojiFont(FavoritevodListData.vodName);

        if (!string.IsNullOrEmpty(FavoritevodListData.picUrl)) {
            // No download is started for a null or empty picUrl.
            TextureLoader.Download(FavoritevodListData.picUrl, 0, null);
        }
        // Invoked by name, so renaming InitVRContentListVodItemRespVo stops the copy without any
        // compile error.
        Invoke("InitVRContentListVodItemRespVo", 0.5f);
    }

    void OnPlayBtnClick() {
        Debug.Log("cody 收藏海报 vodId=" + FavoritevodListData.vodId + " 播放按钮被点击 NotDo");
        Global.Instance.CurrentPlaySenceType = "2";
        Global.Instance.CurrentItemVod = CurrentItemVod;

        // Only vodId and displayType come from the record; the other fields reach the player
        // through Global.Instance.CurrentItemVod.
        Singleton<PlayVideoManagr>.Instance.PlayVideo(FavoritevodListData.vodId, FavoritevodListData.displayType);// 为播放器传入dispalyType参数
    }

    void OnDeleteBtnClick() {
        Debug.Log("cody 收藏海报 vodId=" + FavoritevodListData.vodId + " 删除！");
        CollectionContentManager.Instance.DeleteFavoriteVodListData(FavoritevodListData.vodId, this);
    }

    void InitVRContentListVodItemRespVo() {
        CurrentItemVod.vodId = FavoritevodListData.vodId;
        CurrentItemVod.cpId = FavoritevodListData.cpId;
        CurrentItemVod.vodName = FavoritevodListData.vodName;
        CurrentItemVod.zjContentOfClick = FavoritevodListData.zjContentOfClick;
    }

    private void OnDisable() {
        // 把自己关闭的时候原来的大小给他重设成原来的大小
        RectTransform tRectTransform = (transform.Find("Backgrounds/Image_Video")) as RectTransform;
        // Find returns null when the child path Backgrounds/Image_Video is missing, so the reset
        // is skipped.
        if (tRectTransform != null) {
            tRectTransform.localScale = Vector3.one;
        }
    }

    public void SetAnim(bool isVR) {
        if (isVR) {
            if (anim) {
                anim.enabled = true;
            }
        } else {
            if (anim) {
                anim.enabled = false;
            }
            // Only the non-VR branch sets the buttons active; in VR their visibility is left as it
            // is.
            PlayBtn.gameObject.SetActive(true);
            DeleteBtn.gameObject.SetActive(true);
        }
    }
}
