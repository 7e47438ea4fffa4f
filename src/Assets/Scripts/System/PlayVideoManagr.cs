/*
 * Turns a programme id into a playback request and then into a player scene. PlayVideo clears the
 * cached detail and requests it. VideoDetailCallback stores the detail in the Global singleton and
 * classifies it as serial and variety. JudgePlayTypeToPlay then picks an episode, a web page, a
 * live or catch-up channel, or the programme's own media file. OnPlayVodHandler either copies the
 * result into Global's play-scene fields and loads the scene chosen by zjVrPlayType, or, when
 * playback is refused, shows a login prompt or an order popup. After a successful order, CyclePlay
 * repeats the whole request, and Global.isCyclePlayRequesting marks that retry phase.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ZENNETO.StanderMobile.Utilites;
using DG.Tweening;
using SydeviaSDK.Network;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.SceneManagement;
using WelvaVan;

/// <summary>
/// 调用播放器
/// </summary>
public class PlayVideoManagr : Singleton<PlayVideoManagr>
{
    /// <summary>
    /// Detail of the programme being resolved. VideoDetailCallback sets it, and
    /// JudgePlayTypeToPlay, OnPlayVodHandler and the retry coroutine read it. Clear resets it to
    /// null at the start of each PlayVideo call, so it is null until the detail response arrives.
    /// </summary>
    private VRVodDetailRespVo curDetail = null;

    void Awake()
    {
    }

    #region Play logic
    /// <summary>
    /// A null or empty vodId returns before Clear, so the previous detail stays cached. displayType
    /// only chooses the sort flag sent with the detail request, and the reply continues in
    /// VideoDetailCallback.
    /// </summary>
    public void PlayVideo(string vodId, string displayType = "0")
    {
        Debug.LogError("PV ————————> PlayVideo vodId: " + vodId + "  displayType: " + displayType);
        if (string.IsNullOrEmpty(vodId))
        {
            return;
        }
        // 清空 数据
        Clear();

        // Only "1005" and "1006", the two codes JudgeisVariety flags as variety, send "1". Every
        // other value, including the default "0" or "1001", sends "0".
        switch (displayType)
        {
            case "1005":
            case "1006":
                //倒序 日期降序
                Debug.LogError("PV ————————> 倒序 详情 接口");
                APIHelper.Instance.VRVodDetail(vodId, VideoDetailCallback, "1");
                break;
            default:
                //常规 升序
                Debug.LogError("PV ————————> 正序 详情 接口");
                APIHelper.Instance.VRVodDetail(vodId, VideoDetailCallback, "0");
                break;
        }
    }

    /// <summary>
    /// On success the order matters. JudgeisSerial must set Global.isSerial before
    /// JudgePlayTypeToPlay reads it. On failure the retry flag is cleared, so a later refused play
    /// can show the order popup again.
    /// </summary>
    private void VideoDetailCallback(bool success, string error, object data, HttpHelperRequest request, HttpHelperResponse response)
    {
        if (success)
        {
            curDetail = data as VRVodDetailRespVo;
            Global.Instance.CurrentVODDetail = curDetail;
            // Copies the VR play type onto the clicked item so code reading CurrentItemVod sees
            // the detail's value before the play response arrives.
            Global.Instance.CurrentItemVod.zjVrPlayType = curDetail.vodInfo.zjVrPlayType;
            JudgeisSerial(curDetail);
            JudgeisVariety(curDetail);
            JudgePlayTypeToPlay();
        }
        else
        {
            Debug.LogError("获取详情失败:" + response.message);
            Global.Instance.isCyclePlayRequesting = false;
        }
    }

    /// <summary>
    ///  判断是否是剧集 
    /// </summary>
    private void JudgeisSerial(VRVodDetailRespVo data)
    {
        // 剧集
        //是否是剧集的方法 list 不等于null 分支切换
        if (data.sitcoms != null && data.sitcoms.list != null)
        {
            // A non-null sitcoms.list counts as an episode container even when the array is empty.
            // This check runs before the fathervodlist check.
            Global.Instance.isSerial = true;
        }
        //有 剧头 集壳 在剧头中 没有集壳 所以认为 是剧集
        // 剧头
        else if (data.fathervodlist != null && data.fathervodlist.Length > 0)
        {
            // A non-empty fathervodlist means this item is itself an episode inside a series, so
            // it is still treated as serial.
            Global.Instance.isSerial = true;
        }
        else
        {
            Global.Instance.isSerial = false;
        }
        Debug.Log("PV ===================> 当前节目 是否是 剧集：" + Global.Instance.isSerial.ToString());
    }

    /// <summary>
    /// 判断是否是综艺
    /// </summary>
    void JudgeisVariety(VRVodDetailRespVo data)
    {
        Debug.Log("PV ===================> 当前 剧集详情：" + JsonConvert.SerializeObject(data));
        // Both flags are reset first so values from the previous programme never carry over.
        Global.Instance.isVariety = false;
        Global.Instance.isVarietyAllDate = false;

        // Only "1005" and "1006" set isVariety. Every other case just logs its label.
        switch (data.vodInfo.displayType)
        {
            case "1000":
                Debug.Log("PV ===================> 电影");
                break;
            case "1001":
                Debug.Log("PV ===================> 电视剧");
                break;
            case "1002":
                Debug.Log("PV ===================> 纪实");
                break;
            case "1003":
                Debug.Log("PV ===================> 体育");
                break;
            case "1004":
                Debug.Log("PV ===================> 新闻");
                break;
            case "1005":
                Debug.Log("PV ===================> 综艺");

                //当类型是综艺时，开启此条存档逻辑 2020.1.17
                Global.Instance.isVariety = true;
                break;
            case "1006":
                Debug.Log("PV ===================> 娱乐");
                //当类型是综艺时，开启此条存档逻辑 2020.1.17
                Global.Instance.isVariety = true;
                break;
            case "1007":
                Debug.Log("PV ===================> 动漫");
                break;
            case "1008":
                Debug.Log("PV ===================> 生活");
                break;
            case "1009":
                Debug.Log("PV ===================> 旅游");
                break;
            case "1010":
                Debug.Log("PV ===================> 原创");
                break;
            case "1011":
                Debug.Log("PV ===================> 教育");
                break;
            default:
                Debug.Log("PV ===================> 未知类型");
                break;
        }

        // An includeDate of "0" gives true and "1" gives false. Any other value keeps the false
        // set above, the same as "1".
        if (data.vodInfo.includeDate == "0")
        {
            Debug.Log("PV ===================> 综艺 全日期");
            Global.Instance.isVarietyAllDate = true;
        }
        else if (data.vodInfo.includeDate == "1")
        {
            Debug.Log("PV ===================> 综艺 非 全日期");
            Global.Instance.isVarietyAllDate = false;
        }

    }

    /// <summary>
    /// 判断播放类型 进行正确的播放
    /// </summary>
    void JudgePlayTypeToPlay()
    {
        // Each path in the serial branch returns before the non-serial checks below, so a serial
        // never reaches the web page or channel logic.
        if (Global.Instance.isSerial)
        {
            string vodid = null;
            string mediaid = null;

            Global.Instance.SerialName = curDetail.vodInfo.vodName;

            // An episode with a parent list plays its own first media file. CurrentSitcomsList
            // becomes a new empty SitcomsList instead of null, which tells this case apart from
            // the container path below, where it starts as null.
            if (curDetail.fathervodlist != null && curDetail.fathervodlist.Length > 0)
            {
                Global.Instance.CurrentSitcomsList = new SitcomsList();

                vodid = curDetail.vodInfo.vodId;
                mediaid = curDetail.vodInfo.mediaFiles[0].mediaFileId;

                APIHelper.Instance.PlayVod(vodid, mediaid, OnPlayVodHandler);
                return;
            }

            Debug.Log("剧集壳");

            Global.Instance.CurrentSitcomsList = null;

            Bookmark mBookmark = null;

            // A bookmark is used only when its subContentID is non-null.
            if (curDetail.vodInfo.bookmark != null && curDetail.vodInfo.bookmark.subContentID != null)
            {
                mBookmark = curDetail.vodInfo.bookmark;
            }
            if (mBookmark != null)
            {
                // Linear search for the episode whose vodId equals the bookmark's subContentID,
                // and the first match wins. For example, with list ids A, B, C and subContentID
                // "B", index 1 is played and becomes CurrentSitcomsList.
                for (int i = 0; i < curDetail.sitcoms.list.Length; i++)
                {
                    if (curDetail.sitcoms.list[i].vodId == mBookmark.subContentID)
                    {
                        Global.Instance.CurrentSitcomsList = curDetail.sitcoms.list[i];

                        vodid = curDetail.sitcoms.list[i].vodId;
                        mediaid = curDetail.sitcoms.list[i].mediafiles[0].mediaFileId;

                        APIHelper.Instance.PlayVod(vodid, mediaid, OnPlayVodHandler);
                        return;
                    }
                }

                // No episode matched the bookmark, so the first episode plays. On this path, as on
                // the no-bookmark path, CurrentSitcomsList stays null.
                Debug.Log("没服务器记录  1集");
                vodid = curDetail.sitcoms.list[0].vodId;
                mediaid = curDetail.sitcoms.list[0].mediafiles[0].mediaFileId;

                APIHelper.Instance.PlayVod(vodid, mediaid, OnPlayVodHandler);

                return;
            }

            // No bookmark: the first episode of the container plays.
            vodid = curDetail.sitcoms.list[0].vodId;
            mediaid = curDetail.sitcoms.list[0].mediafiles[0].mediaFileId;

            APIHelper.Instance.PlayVod(vodid, mediaid, OnPlayVodHandler);
            return;
        }

        // These checks read the clicked item (CurrentItemVod), not curDetail. Content with
        // detailType "0010" opens a web page instead of requesting playback.
        if (Global.Instance.CurrentItemVod.vodId != "0" && Global.Instance.CurrentItemVod.zjContentOfClick != null && Global.Instance.CurrentItemVod.zjContentOfClick.detailType == "0010")
        {
            string loadUrl = Global.Instance.CurrentItemVod.zjContentOfClick.url;
            Global.Instance.loadWebUrl = loadUrl;
            Global.Instance.webTitle = Global.Instance.CurrentItemVod.zjContentOfClick.pageName;
            // The page name is the last path segment before ".jsp". For example,
            // "a/b/page.jsp?x=1" splits to "a/b/page", then to "page", giving "page.jsp". A URL
            // without ".jsp" keeps its whole text, and ".jsp" is added to its last segment.
            string[] arrayUrl = loadUrl.Split(new string[] { ".jsp" }, StringSplitOptions.RemoveEmptyEntries)[0].Split('/');
            Global.Instance.webName = arrayUrl[arrayUrl.Length - 1] + ".jsp";
            Debug.Log("H5 真实 页面名称：" + Global.Instance.webName);

            APIHelper.Instance.AppOwnH5("4", Global.Instance.webName, Global.Instance.CurrentItemVod.ivopSrcCode, Global.Instance.CurrentItemVod.ivopPsrcCode, "0");
            SceneManager.LoadScene("ShowWebView");
            // LoadScene completes on the next frame, so the current scene's UIMainManager can
            // still be found here.
            UIMainManager mUIMainMgr = FindObjectOfType<UIMainManager>();
            if (mUIMainMgr)
            {
                mUIMainMgr.SetMainUIPosition();
            }
        }
        else if (Global.Instance.CurrentItemVod.vodType == "0")
        {
            Debug.Log("点播节目类型");
            APIHelper.Instance.PlayVod(curDetail.vodInfo.vodId, curDetail.vodInfo.mediaFiles[0].mediaFileId, OnPlayVodHandler);
        }
        else if (Global.Instance.CurrentItemVod.vodType == "1" && Global.Instance.CurrentItemVod.zjChannelInfo != null)
        {
            Debug.Log("直播节目类型");
            // Times are compared as numbers built from the yyyyMMddHHmmss form, so startTime and
            // endTime must be digit strings in that same 14-digit form. Before startTime nothing
            // is requested. After endTime minus 5, taken as a number, catch-up "CUTV" is
            // requested. Between the two, live "BTV" is requested.
            DateTime dtNow = DateTime.Now.ToLocalTime();
            // 获取当前时间
            try
            {
                if (long.Parse(dtNow.ToString("yyyyMMddHHmmss")) < long.Parse(Global.Instance.CurrentItemVod.zjChannelInfo.startTime))
                {
                    Debug.Log("直播前");
                    return;
                }
                else if (long.Parse(dtNow.ToString("yyyyMMddHHmmss")) > long.Parse(Global.Instance.CurrentItemVod.zjChannelInfo.endTime) - 5)
                {
                    Debug.Log("直播后");
                    Global.Instance.businessType = "CUTV";
                    APIHelper.Instance.PlayChannel(Global.Instance.CurrentItemVod, "CUTV", OnPlayVodHandler);
                    return;
                }
                else
                {
                    Global.Instance.businessType = "BTV";
                    APIHelper.Instance.PlayChannel(Global.Instance.CurrentItemVod, "BTV", OnPlayVodHandler);
                }
            }
            catch (Exception)
            {
                // If either time string cannot be parsed, for example because it is empty, not
                // numeric or overflows a long, live "BTV" is requested.
                Global.Instance.businessType = "BTV";
                APIHelper.Instance.PlayChannel(Global.Instance.CurrentItemVod, "BTV", OnPlayVodHandler);
            }
        }
        else
        {
            // Reached for any other vodType, or for vodType "1" without channel info. The
            // programme's first media file plays.
            Debug.Log("其他节目类型");
            APIHelper.Instance.PlayVod(curDetail.vodInfo.vodId, curDetail.vodInfo.mediaFiles[0].mediaFileId, OnPlayVodHandler);
        }
    }

    private void OnPlayVodHandler(bool success, string error, object data, HttpHelperRequest request, HttpHelperResponse response)
    {
        // Looked up once because both branches use it. It may be null, and each use checks for
        // that.
        GameObject MainUIGo = GameObject.Find("MainUI");

        if (success)
        {
            PlayVodRespVo resp = data as PlayVodRespVo;
            Debug.Log(" to play...");

            Global.Instance.CurrentVideoPlayinfo = resp;
            Global.Instance.PlaySceneCurrentVODDetail = Global.Instance.CurrentVODDetail;
            Global.Instance.PlaySceneCurrentVod = Global.Instance.CurrentItemVod;
            Global.Instance.PlaySceneCurrentVodVideoDetail = Global.Instance.CurrentVODDetail;

            // For an episode chosen from a container, these fields still come from the container's
            // vodInfo, not from the episode that was requested.
            Global.Instance.CurrentItemVod.vodId = curDetail.vodInfo.vodId;
            Global.Instance.CurrentItemVod.vodName = curDetail.vodInfo.vodName;
            Global.Instance.CurrentItemVod.vodType = curDetail.vodInfo.vodtype;
            Global.Instance.CurrentItemVod.zjVrPlayType = curDetail.vodInfo.zjVrPlayType;
            Global.Instance.CurrentVODDetail = curDetail;

            // Test mode replaces the play type and URL so each VR scene can be exercised. This
            // branch returns early, so isCyclePlayRequesting is not cleared and any retry
            // coroutine is not stopped here.
            if (Global.Instance.TestVideoFormat != VideoFormat.None)
            {
                Global.Instance.PlaySceneCurrentVODDetail = Global.Instance.CurrentVODDetail;
                // Each case sets vodtype "0" and a play type code that LoadScene maps: 1 to 3 go
                // to PlaySceneIMAX, 4 to 6 to PlayScene360, and 7 and 8 to PlayScene180. The
                // default case keeps the server values.
                switch (Global.Instance.TestVideoFormat)
                {
                    case VideoFormat.Sphere3DLR:
                        //全景56度+左右3D
                        Global.Instance.PlaySceneCurrentVODDetail.vodInfo.vodtype = "0";
                        curDetail.vodInfo.zjVrPlayType = "4";
                        Global.Instance.CurrentVideoPlayinfo.playURL = "https://media.example/TestVideoType/3603DLR.mp4";
                        break;
                    case VideoFormat.Sphere3DUD:
                        //全景56度+上下3D
                        Global.Instance.PlaySceneCurrentVODDetail.vodInfo.vodtype = "0";
                        curDetail.vodInfo.zjVrPlayType = "5";
                        Global.Instance.CurrentVideoPlayinfo.playURL = "https://media.example/TestVideoType/3603DLR.mp4";
                        break;
                    case VideoFormat.Hemi3DLR:
                        //180左右3D
                        Global.Instance.PlaySceneCurrentVODDetail.vodInfo.vodtype = "0";
                        curDetail.vodInfo.zjVrPlayType = "7";
                        Global.Instance.CurrentVideoPlayinfo.playURL = " https://media.example/TestVideoType/1803DLR.mp4";
                        break;
                    case VideoFormat.Hemi2D:
                        //180-2D
                        Global.Instance.PlaySceneCurrentVODDetail.vodInfo.vodtype = "0";
                        curDetail.vodInfo.zjVrPlayType = "8";
                        Global.Instance.CurrentVideoPlayinfo.playURL = "https://media.example/TestVideoType/1802D.mp4";
                        break;
                    case VideoFormat.Sphere2D:
                        //全景56度+2D
                        Global.Instance.PlaySceneCurrentVODDetail.vodInfo.vodtype = "0";
                        curDetail.vodInfo.zjVrPlayType = "6";
                        Global.Instance.CurrentVideoPlayinfo.playURL = "https://media.example/TestVideoType/3602D.mp4";
                        break;
                    case VideoFormat.Normal2D:
                        //2D
                        Global.Instance.PlaySceneCurrentVODDetail.vodInfo.vodtype = "0";
                        curDetail.vodInfo.zjVrPlayType = "1";
                        Global.Instance.CurrentVideoPlayinfo.playURL = "https://media.example/TestVideoType/Normal2D.mp4";
                        break;
                    case VideoFormat.Normal3DLR:
                        //普通视频5米+左右3D
                        Global.Instance.PlaySceneCurrentVODDetail.vodInfo.vodtype = "0";
                        curDetail.vodInfo.zjVrPlayType = "3";
                        Global.Instance.CurrentVideoPlayinfo.playURL = "https://media.example/Videos/Mp4/3DLRGirl.mp4";
                        break;
                    case VideoFormat.Normal3DUD:
                        //普通视频5米+上下3D
                        Global.Instance.PlaySceneCurrentVODDetail.vodInfo.vodtype = "0";
                        curDetail.vodInfo.zjVrPlayType = "2";
                        Global.Instance.CurrentVideoPlayinfo.playURL = "https://media.example/TestVideoType/Normal3DTB.mp4";
                        break;
                    default:
                        break;
                }

                if (MainUIGo)
                {
                    MainUIGo.GetComponent<UIMainManager>().SetMainUIPosition();
                }

                StartCoroutine(LoadScene(curDetail.vodInfo.zjVrPlayType, MainUIGo));
                return;
            }
            else
            {
                // Removes HDScreen both under the SDK camera and anywhere else in the scene.
                // DestroyImmediate is used so the second Find no longer sees an object destroyed
                // in the same frame.
                if (SceneManager.GetActiveScene().name.EndsWith("IMAX"))
                {
                    Transform mainCamera = SDKGlobalManager.Instance.mainCamera.transform;
                    if (mainCamera != null && mainCamera.Find("HDScreen") != null)
                    {
                        UnityEngine.Object.DestroyImmediate(mainCamera.Find("HDScreen").gameObject);
                    }
                    if (GameObject.Find("HDScreen") != null)
                    {
                        UnityEngine.Object.DestroyImmediate(GameObject.Find("HDScreen"));
                    }
                }

                StartCoroutine(LoadScene(curDetail.vodInfo.zjVrPlayType, MainUIGo));

                // OrderCor is non-null only during the retry loop after an order. The first
                // successful play stops the loop and hides the order views.
                if (OrderCor != null)
                {
                    Debug.LogError("鉴权播放订购成功   播放");
                    StopCoroutine(OrderCor);
                    OrderCor = null;

                    PopupProductOrderManager.Instance.AllOrderViewHide();
                }
            }
            // Cleared only on this normal success path, which ends the retry phase.
            Global.Instance.isCyclePlayRequesting = false;
        }
        else
        {
            Debug.LogError("播放鉴权未通过");
            // 播放鉴权未通过 1.未登录 x=>3k账户 2.未订购 ，3.订购未生效 (反复尝试播放5秒之后告知客户)
            if (response.text.Contains("ERR"))
            {
                MessageBox.Instance.ShowNoBtnBox("播放异常，请重试！", Color.white, 3);
                return;
            }

            Debug.LogError("PlayVideoManager 播放鉴权未通过");
            // A guest user, with an empty UserID or one containing the guest marker, is sent to
            // the login UI instead of the order popup.
            if (string.IsNullOrEmpty(Global.Instance.UserID) || Global.Instance.UserID.Contains("游客"))
            {
                if (MainUIGo != null)
                {
                    MainUIGo.GetComponent<UIMainManager>().ReSetMainUIPosition();
                }
                Debug.LogError("PlayVideoManager 播放鉴权未通过,游客登录，请先登录");
                if (MainUIGo != null)
                {
                    MainUIGo.GetComponent<UIMainManager>().ShowUserLoginUI();
                }
            }
            else
            {
                // During retries, refusals are expected while the order takes effect, so the popup
                // is not reopened.
                if (Global.Instance.isCyclePlayRequesting) return;

                PopupProductOrderManager mgr = PopupProductOrderManager.Instance;
                // The refusal body itself is parsed as the list of products to offer.
                PopupProductListRespVo popupProductListRespVo = JsonConvert.DeserializeObject<PopupProductListRespVo>(response.text);

                // 播放鉴权未通过 1.未登录 x=>3k账户 2.未订购 ，3.订购未生效 (反复尝试播放5秒之后告知客户)
                mgr.ShowProductList(popupProductListRespVo, curDetail);
                // The order popup reports back through this handler, which can start the retry
                // loop.
                mgr.OnActionHandler = OnOrderActionHandler;

                Debug.LogError("PlayVideoManager 播放鉴权未通过,弹出订购框");
            }
        }
    }

    /// <summary>
    /// Retries start only when both the order and the VIP purchase succeeded. Every other
    /// combination does nothing.
    /// </summary>
    void OnOrderActionHandler(bool isOrderSuccess, bool isBuyVipSuccess, PopupProductOrderManager mgr)
    {
        if (isOrderSuccess && isBuyVipSuccess)
        {
            PlayOrderVideo();
        }
    }

    private void PlayOrderVideo()
    {
        // The flag is set before the coroutine starts, so refusals during the first wait cannot
        // reopen the popup.
        Global.Instance.isCyclePlayRequesting = true;
        OrderCor = StartCoroutine(CyclePlay());
    }

    /// <summary>
    /// Handle of the running retry loop, kept so OnPlayVodHandler can stop it.
    /// </summary>
    Coroutine OrderCor = null;

    IEnumerator CyclePlay()
    {
        // Six attempts about one second apart, each a full PlayVideo call. The loop waits only for
        // the delay, not for each response. It ends after six attempts or when a successful play
        // stops it.
        for (int i = 0; i < 6; i++)
        {
            yield return StartCoroutine(DelayTimePlayVod());
        }
    }

    IEnumerator DelayTimePlayVod(float delayTime = 1f)
    {
        yield return new WaitForSeconds(delayTime);
        Debug.LogError("延迟 播放：" + delayTime);
        // Reuses the detail's own displayType, so a retry sends the same sort flag as the original
        // request.
        PlayVideo(curDetail.vodInfo.vodId, curDetail.vodInfo.displayType);
    }

    /// <summary>
    /// 检查每次进入播放器场景时 是否存在 HDScreen (直接播放不进入APP功能) 存在进行删除
    /// </summary>
    public void CheckToClearIMAXScreenObj()
    {
        // Only a direct child named HDScreen under the object tagged MainCamera is removed.
        Transform mainCamera = GameObject.FindGameObjectWithTag("MainCamera").transform;
        if (mainCamera != null)
        {
            if (mainCamera.Find("HDScreen") != null)
            {
                Transform HDScreenTransform = mainCamera.Find("HDScreen").transform;
                if (HDScreenTransform != null)
                {
                    UnityEngine.Object.DestroyImmediate(HDScreenTransform.gameObject);
                }
            }
        }
    }

    IEnumerator LoadScene(string vodmodel, GameObject MainUIGo)
    {
        if (SceneManager.GetActiveScene().name.EndsWith("IMAX"))
        {
            CheckToClearIMAXScreenObj();
        }

        string sceneName = null;
        // Codes outside 1 to 8 leave sceneName null.
        switch (vodmodel)
        {
            case "1":
            case "2":
            case "3":
                sceneName = "PlaySceneIMAX";
                break;
            case "4":
            case "5":
            case "6":
                sceneName = "PlayScene360";
                break;
            case "7":
            case "8":
                sceneName = "PlayScene180";
                break;
            default:
                break;
        }

        AsyncOperation async = null;

        //播放影院版
        if (SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.GVR)
        {
            //IMAX场景
            if (SceneManager.GetActiveScene().name.Equals("MainScene"))
            {
                if (sceneName.Equals("PlaySceneIMAX") && !Global.Instance.isVR)
                {
                    if (CopyRightPanel.Instance != null)
                    {
                        CopyRightPanel.Instance.ShowEPGCopyRightPanel(() =>
                        {
                            if (VRViewManager.Instance != null)
                            {
                                VRViewManager.Instance.SetMode(true);
                            }

                            async = LoadSceneHandler(sceneName, MainUIGo);
                        });
                    }
                }
                else
                {
                    async = LoadSceneHandler(sceneName, MainUIGo);
                }
            }
            else
            {
                async = LoadSceneHandler(sceneName, MainUIGo);
            }
        }
        else
        {
            async = LoadSceneHandler(sceneName, MainUIGo);
        }

        // Yielding an AsyncOperation waits until the load finishes. If async is still null because
        // the panel has not called back, the coroutine only waits one frame.
        yield return async;
    }

    /// <summary>
    /// The main UI is repositioned before the asynchronous load starts, and the operation is
    /// returned so LoadScene can wait on it.
    /// </summary>
    AsyncOperation LoadSceneHandler(string sceneName, GameObject MainUIGo)
    {
        Debug.LogError("Dev---> LoadScene " + sceneName);

        if (MainUIGo)
        {
            MainUIGo.GetComponent<UIMainManager>().SetMainUIPosition();
        }
        return SceneManager.LoadSceneAsync(sceneName);
    }
    #endregion

    #region private methed
    /// <summary>
    /// Only the cached detail is reset. Every Global field keeps its value until the next detail
    /// response overwrites it.
    /// </summary>
    private void Clear()
    {
        curDetail = null;
    }
    #endregion
}
