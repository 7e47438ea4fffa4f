/*
 * Fills a fixed set of child thumbnail items with recommendation data fetched for the video that
 * is current when Awake runs. Awake records that video id, collects the thumbnail items (inactive
 * ones included) and sends the request. It also subscribes to the static TextSlidingEvent and, on
 * GVR models, to VR mode changes; OnDestroy removes both subscriptions. The response callback
 * stores the list, and ShowVideolist activates one item per entry and hides the rest. Enabling the
 * object asks again with the stored id, except when the vod type is "1", which hides the whole
 * list.
 */
using ZENNETO.StanderMobile.Utilites;
using SydeviaSDK.Network;
using System;
using System.Collections.Generic;
using UnityEngine;
using WelvaVan;

public class PlaySceneLeftVideoList : MonoBehaviour {
    public List<PlaySceneLeftVideoThumbItem> mThumbUIList;
    public LikeRecommendExRespVo likeResponeData;
    public List<LikeRecommendExVideoInfo> mThubListData;

    /// <summary>
    /// Static, so one invocation reaches every subscribed list: the named item starts scrolling and
    /// all other items reset.
    /// </summary>
    public static Action<bool, string> TextSlidingEvent;

    /// <summary>
    /// Captured once, so later refreshes ask for the video that opened the scene even if the
    /// current detail changes.
    /// </summary>
    string InitVodId;

    void Awake() {
        InitVodId = Singleton<Global>.Instance.PlaySceneCurrentVODDetail.vodInfo.vodId;
        Debug.LogError("Lee ——————> 获取猜你喜欢接口  videoId: " + InitVodId);
        // Items land in mThumbUIList in hierarchy order, and that order decides which item shows
        // which entry.
        GetComponentsInChildren<PlaySceneLeftVideoThumbItem>(true, mThumbUIList);

        Singleton<APIHelper>.Instance.GetLikeRecommendEx(Singleton<Global>.Instance.PlaySceneCurrentVODDetail.vodInfo.vodId, OnCallbackHandler, 0, 4);

        // Awake runs before OnEnable, so the check in OnEnable already sees false on the first
        // enable.
        isFirstRun = false;

        TextSlidingEvent += SetTextSliding;

        if (Singleton<SDKGlobalManager>.Instance.sdkDefaultModel == EquipmentModel.GVR ||
            Singleton<SDKGlobalManager>.Instance.sdkDefaultModel == EquipmentModel.GVRSDK)
        {
            VRViewManager.Instance.OnVRModeChanged += this.OnVRModeChanged;
        }
    }

    // Use this for initialization
    void Start() {
        if (Singleton<Global>.Instance.PlaySceneCurrentVod.vodType == "1")
        {
            gameObject.SetActive(false);
            return;
        }
    }

    void OnEnable() {
        // Deactivating does not end this method, so the refresh below still runs and applies its
        // own check on PlaySceneCurrentVod.
        if (Singleton<Global>.Instance.CurrentItemVod.vodType == "1")
        {
            this.gameObject.SetActive(false);
        }

        if (!isFirstRun)
        {
            RefreshVrTo2DData();
        }
    }

    private void OnDestroy()
    {
        TextSlidingEvent -= SetTextSliding;

        // Unsubscribes only while the manager instance exists. Removing a handler that was never
        // added, as on non-GVR models, has no effect.
        if (VRViewManager.Instance != null)
        {
            VRViewManager.Instance.OnVRModeChanged -= this.OnVRModeChanged;
        }
    }

    /// <summary>
    /// 获取猜你喜欢列表的第一个item
    /// </summary>
    public PlaySceneLeftVideoThumbItem firstVideoThumbItem
    {
        get
        {
            // No entries means ShowVideolist has hidden every item, so there is no first item;
            // otherwise item 0 holds the first entry.
            if (mThubListData.Count == 0)
            {
                return null;
            }

            return mThumbUIList[0];
        }
    }

    private void OnCallbackHandler(bool success,
        string error,
        object data,
        HttpHelperRequest request,
        HttpHelperResponse response)
    {
        // On failure nothing changes, and the items keep whatever they showed before.
        if (success)
        {
            if (!string.IsNullOrEmpty(response.text))
            {
                likeResponeData = data as LikeRecommendExRespVo;
                mThubListData = likeResponeData.videoInfo;

                ShowVideolist();
            }
            else
            {
                // An empty body becomes an empty list, so every item is hidden.
                mThubListData = new List<LikeRecommendExVideoInfo>();
                ShowVideolist();
            }
        }
    }

    bool isFirstRun = true;

    void ShowVideolist()
    {
        Debug.Log("显示推荐列表");

        // Example: with 6 items and 4 entries, items 0 to 3 are shown and filled, and items 4 and
        // 5 are hidden.
        for (int i = 0; i < mThumbUIList.Count; i++)
        {
            if (i < mThubListData.Count)
            {
                mThumbUIList[i].gameObject.SetActive(true);
                mThumbUIList[i].SetData(mThubListData[i]);
            }
            else
            {
                mThumbUIList[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// VR 裸眼转换 后 刷新猜你喜欢界面
    /// </summary>
    public void RefreshVrTo2DData()
    {
        Debug.LogError("Lee ——————> 裸眼 转 VR  刷新  猜你喜欢" );
        if (Singleton<Global>.Instance.PlaySceneCurrentVod.vodType == "1")
        {
            gameObject.SetActive(false);
            return;
        }
        Debug.LogError("Lee ——————> 裸眼 转 VR  GetLikeRecommendEx InitVodId：" + InitVodId);
        Singleton<APIHelper>.Instance.GetLikeRecommendEx(InitVodId, OnCallbackHandler, 0, 4);
    }

    /// <summary>
    /// 设置 UI 字体 滚动后 复位
    /// </summary>
    /// <param name="isEnter"></param>
    /// <param name="name"></param>
    public void SetTextSliding(bool isEnter, string name)
    {
        for (int i = 0; i < mThumbUIList.Count; i++)
        {
            // Example: isEnter true with the name of item 2 starts scrolling on item 2 and resets
            // all others; isEnter false resets every item.
            if (isEnter && name == mThumbUIList[i].ThumbItemName)
            {
                mThumbUIList[i].InitTextSliding(true);
            }
            else
            {
                mThumbUIList[i].InitTextSliding(false);
            }
        }
    }


    public void OnVRModeChanged(bool isVR)
    {
        for (int i = 0; i < mThumbUIList.Count; i++)
        {
            // Each item gets the new mode so it can reset its scrolling text.
            mThumbUIList[i].ResetTextSliding(isVR);
        }
    }
}
