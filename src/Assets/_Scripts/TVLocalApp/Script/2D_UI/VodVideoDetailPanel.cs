/*
 * Shows the details of the currently selected on-demand video taken from Global. It fills the
 * title, description and credit text, and lets the user add or remove the video as a favorite
 * through APIHelper, which updates the icon and broadcasts the change through DispatchCenter.
 * Start reads the detail and fills the panel, while OnEnable refreshes visibility and the favorite
 * icon on each activation. InitTextSliding arms an auto-scroll that FixedUpdate advances every
 * physics step, moving one of two scrollbars until it reaches its end.
 */
using ZENNETO.StanderMobile.Utilites;
using SydeviaSDK.Network;
using Newtonsoft.Json;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using WelvaVan;

/// <summary>
/// vod播放详情面板
/// </summary>
public class VodVideoDetailPanel : MonoBehaviour
{
    public TextMeshProUGUI txtTitle;
    public TextMeshProUGUI txtDesc;
    public TextMeshProUGUI txtType;
    public TextMeshProUGUI txtOnlineDate;
    public TextMeshProUGUI txtCpName;
    public TextMeshProUGUI txtDirector;
    public TextMeshProUGUI txtActors;
    public RawImage imgCollection;
    public Button btnCollection;
    public Button btnLike;
    /// <summary>
    /// Read from Global in Start and shared by the methods below; UpdateVideoInfo and
    /// UpdateCollection read it and its vodInfo without null checks, so both must be non-null when
    /// they run.
    /// </summary>
    private VRVodDetailRespVo detail;

    /// <summary>
    /// Set in Awake, so when several panels exist it refers to the last one awakened.
    /// </summary>
    public static VodVideoDetailPanel Instance;//记录使用

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // Must run before UpdateVideoInfo, which reads this value without checking it.
        detail = Global.Instance.PlaySceneCurrentVodVideoDetail;
        Debug.Log("RB  *************************  初始化 VodVideoDetailPanel：" + JsonConvert.SerializeObject(detail));
        btnCollection.onClick.AddListener(OnCollectionHandler);
        if (btnLike)
        {
            btnLike.onClick.AddListener(OnLikeHandler);
        }
        UpdateVideoInfo();
        if (transform.name == "Video2DBriefPlane") { }
        else
        {
            txtDesc.transform.GetComponent<BoxCollider>();
        }
        if (vScrollbar)
        {
            vScrollbar.value = sValue;
        }
        isSliding = false;
        if (Play2DMenuUI.instance && cg)
        {
            cg.alpha = 0; Play2DMenuUI.instance.OnBriefBtnOpen(); Play2DMenuUI.instance.OnBriefBtnClose();
        }
    }

    private void OnEnable()
    {
        // A vodType of "1" deactivates the panel, but the rest of this method still runs for this
        // call.
        if (Global.Instance.CurrentItemVod.vodType == "1")
        {
            gameObject.SetActive(false);
        }
        if (Play2DMenuUI.instance && cg)
        {
            cg.alpha = 1;
        }
        // Unity calls OnEnable before Start on first activation, so detail is still null then;
        // this check skips the icon until Start has filled it.
        if (detail != null && detail.vodInfo != null)
            UpdateCollection();
        // Guests never see the favorite button; if no login manager exists, its visibility is left
        // as it was.
        if (EPGLoginManager.Instance != null)
            btnCollection.gameObject.SetActive(EPGLoginManager.Instance.loginModel != LoginModel.LoginGuest ? true : false);
        // On the HVR device model, the description scroll view is switched to horizontal
        // scrolling.
        if (SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.HVR)
        {
            Transform trans = transform.Find("Scroll View");
            if (trans != null)
            {
                ScrollRect sr = trans.GetComponent<ScrollRect>();
                if (sr != null)
                {
                    sr.vertical = false;
                    sr.horizontal = true;
                }
            }
        }
    }


    public void UpdateVideoInfo()
    {
        // Reset first so that repeated calls, such as after a favorite toggle, do not compound the
        // scaling below.
        speed = 0.005f;
        txtTitle.text = detail.vodInfo.vodName;
        txtDesc.text = detail.vodInfo.introduce;
        if (transform.name == "Video2DBriefPlane")
        {
            int length = txtDesc.text.Length;
            // Height grows by 420 per 100 characters, so 250 characters give 1050.
            txtDesc.transform.parent.GetComponent<RectTransform>().sizeDelta = new Vector2(0, length / 100.0f * 420);
        }
        else
        {
            int length = txtDesc.text.Length; Debug.Log("RB ————————> 简介字数 " + length);
            // Longer descriptions scroll more slowly: 200 characters give num 4.00 and speed 0.005
            // / 4 = 0.00125, while 100 or fewer keep 0.005.
            float num = (float)Math.Round(length / 50.0f, 2);
            speed = length > 100 ? speed * (1 / num) : speed; Debug.Log("RB ————————> 滑动速度 " + speed);
            // Height is 80 per 11 characters, so 110 characters give 800.
            txtDesc.transform.parent.GetComponent<RectTransform>().sizeDelta = new Vector2(0, length / 11.0f * 80);
            vScrollbar.transform.parent.gameObject.SetActive(false);
            vScrollbar.transform.parent.gameObject.SetActive(true);
            SetTitle(detail.vodInfo.vodName);
        }
        txtOnlineDate.text = detail.vodInfo.producedate;
        txtType.text = detail.vodInfo.genres;
        txtCpName.text = detail.vodInfo.zjContentFrom;
        txtDirector.text = detail.vodInfo.director;
        txtActors.text = detail.vodInfo.performer;
        UpdateCollection();
    }

    private void OnLikeHandler()
    {
        Debug.Log("点击 喜欢按钮");
    }

    /// <summary>
    /// Chooses delete or add from detail's isFavorite flag. Only a successful response flips the
    /// flag, refreshes the panel and broadcasts UpdateFavorite with the video id and the new flag;
    /// a failure leaves everything unchanged.
    /// </summary>
    private void OnCollectionHandler()
    {

        Debug.Log("点击 收藏按钮");
        if (Singleton<Global>.Instance.PlaySceneCurrentVODDetail != null && Singleton<Global>.Instance.PlaySceneCurrentVODDetail.vodInfo != null)
        {
            if (detail.vodInfo.isFavorite == "1")
            {
                APIHelper.Instance.FavoriteVODADDorDEL(detail.vodInfo.vodId, FavoriteAction.DELETE, (bool success, string msg, object data, HttpHelperRequest req, HttpHelperResponse resp) =>
                {
                    if (success)
                    {
                        detail.vodInfo.isFavorite = "0";
                        UpdateVideoInfo();
                        DispatchCenter.Instance.Dispatch(DispatchType.UpdateFavorite, detail.vodInfo.vodId, detail.vodInfo.isFavorite);
                    }
                });
            }
            else
            {
                APIHelper.Instance.FavoriteVODADDorDEL(detail.vodInfo.vodId, FavoriteAction.ADD, (bool success, string msg, object data, HttpHelperRequest req, HttpHelperResponse resp) =>
                {
                    if (success)
                    {
                        detail.vodInfo.isFavorite = "1";
                        UpdateVideoInfo();
                        DispatchCenter.Instance.Dispatch(DispatchType.UpdateFavorite, detail.vodInfo.vodId, detail.vodInfo.isFavorite);
                    }
                });
            }
        }
    }

    void UpdateCollection()
    {
        // Only "1" counts as collected; "0", null or any other value shows the uncollected icon.
        imgCollection.texture = Resources.Load<Texture2D>(detail.vodInfo.isFavorite == "1" ? "icon/Icon_Collected" : "icon/icon_UnCollect");
    }

    private void SetTitle(string name)
    {
        // Titles of 11 characters or fewer keep their size; longer ones widen to 18 per character,
        // so 15 characters give 270 by 80.
        if (name.Length > 11)
        {
            txtTitle.transform.parent.GetComponent<RectTransform>().sizeDelta = new Vector2(name.Length * 18, 80);
        }
    }

    /// <summary>
    /// Scroll state advanced by FixedUpdate: sValue counts down from 1 for the description, and
    /// hValue counts up from 0 for the title.
    /// </summary>
    private bool isSliding = false;
    private float sValue = 1f;
    public Scrollbar vScrollbar;
    public Scrollbar vNameScrollbar;
    private bool isVertical = true;
    private float speed = 0.005f;
    private float hValue = 0f;
    public CanvasGroup cg;
    /// <summary>
    /// The name picks the axis and resets that scrollbar to its start; any other name only switches
    /// sliding on or off and keeps the current axis and position.
    /// </summary>
    public void InitTextSliding(bool isStart, string name)
    {
        isSliding = isStart;
        if (name == "TxtDesc")
        {
            isVertical = true;
            vScrollbar.value = 1f;
            sValue = 1f;
        }
        else if (name == "VideoName")
        {
            isVertical = false;
            vNameScrollbar.value = 0f;
            hValue = 0f;
        }
    }

    private void SetTextSliding()
    {
        if (isVertical)
        {
            // At the default 0.005, the description reaches 0 after 200 physics steps and then
            // stays clamped there while sliding remains on.
            sValue -= speed;
            sValue = sValue > 0 ? sValue : 0f;
            if (vScrollbar)
            {
                vScrollbar.value = sValue;
            }
        }
        else
        {
            // The title moves at a fixed 0.002 per step, so it reaches 1 after 500 steps.
            hValue += 0.002f;
            hValue = hValue <= 1 ? hValue : 1f;
            if (vNameScrollbar)
            {
                vNameScrollbar.value = hValue;
            }
        }
    }


    /// <summary>
    /// Runs at the fixed physics rate, so scroll speed does not depend on frame rate.
    /// </summary>
    private void FixedUpdate()
    {
        if (isSliding)
        {
            SetTextSliding();
        }
    }
}
