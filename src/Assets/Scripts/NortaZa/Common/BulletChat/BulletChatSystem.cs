/*
 * Runs the bullet-chat message layer for video playback as a scene singleton: it loads emoji and
 * color assets, converts between emoji IDs and TextMeshPro sprite tags, and fetches message lists
 * from two sources, VR and MiGu, in timed rounds. Each round snapshots the playback position and
 * asks APIHelper for a list. The reply's refresh value sets the next due second, which Update
 * compares with AVProMediaPlayManager time, and a request at an unchanged position is skipped.
 * Sending a message snapshots the video ids and VR position and echoes the accepted text back
 * through OnBulletMsgBySelfHandler. BulletMsgToggle gates restarts and drops replies while off,
 * and color choice is limited by the permission level fetched in Start.
 */
using LitJson;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using WelvaVan;
using static WelvaVan.APIHelper;


public delegate void OnUpdateBulletMsgHandlerFromVR(BulletListData bulletListData);
public delegate void OnUpdateBulletMsgHandlerFromMiGu(BulletListData bulletListData);
/// <summary>
/// The int says which fetch is restarting: 0 when ReStartGetBulletMsgList restarts both sources, 1
/// for a scheduled MiGu round, 2 for a scheduled VR round.
/// </summary>
public delegate void OnReStartRequestBulletMsgHandler(int type);
public delegate void OnBulletMsgBySelfHandler(BulletContentData bulletContentData);
public delegate void OnBulletMsgToggleHandler(bool isAllowed);
/// <summary>
/// Receives the result code that APIHelper reports for list requests from either source.
/// </summary>
public delegate void OnBulletMsgReqReturnCodeHandler(long code);

public class BulletChatSystem : MonoBehaviour
{
    /// <summary>
    /// Set in Awake. Other components, such as BulletMsgUI and ColorChoicePopUI, read the assets
    /// through it, so it must exist before their code runs.
    /// </summary>
    public static BulletChatSystem Instance;
    #region 表情相关
    /// <summary>
    /// Filled by LoadEmojiAsset. The key is the EmojiData object itself, and the value is null when
    /// no loaded sprite has the matching name.
    /// </summary>
    public Dictionary<EmojiData, Sprite> EmojiDic = new Dictionary<EmojiData, Sprite>();
    private EmojiAsset emojiAsset;
    public EmojiAsset EmojiAsset
    {
        get { return emojiAsset; }
        set { emojiAsset = value; }
    }
    /// <summary>
    /// Turns server text into displayable text by replacing every occurrence of each emoji ID with
    /// a TextMeshPro sprite tag, in list order. If one ID is contained in another, the earlier
    /// entry in the list wins.
    /// </summary>
    public string GetParsedContentForClient(string con)
    { 
        string parsedCon = con;
        for (int i = 0; i < EmojiAsset.EmojiDataList.Count; i++)
        {
            EmojiData emojiData = EmojiAsset.EmojiDataList[i];
            if (parsedCon.Contains(emojiData.ID))
            {
                parsedCon = parsedCon.Replace(emojiData.ID, "<sprite name=" + emojiData.SpriteName + ">");
            }
        }
        return parsedCon;
    }

    /// <summary>
    /// Reverses GetParsedContentForClient: each sprite tag built from a SpriteName is replaced by
    /// that emoji's ID, so the text sent contains IDs rather than markup.
    /// </summary>
    public string GetParsedContentForServer(string con)
    {
        string parsedCon = con;
        for (int i = 0; i < EmojiAsset.EmojiDataList.Count; i++)
        {
            EmojiData emojiData = EmojiAsset.EmojiDataList[i];
            string spriteTag = "<sprite name=" + emojiData.SpriteName + ">";
            if (con.Contains(spriteTag))
            {
                parsedCon = parsedCon.Replace(spriteTag, emojiData.ID);
            }
        }
        return parsedCon;
    }


    #endregion


    #region 颜色相关

    private ColorAsset colorAsset;
    public ColorAsset ColorAsset
    {
        get { return colorAsset; }
        set { colorAsset = value; }
    }
    /// <summary>
    /// Builds the cssStyle JSON that BulletMsgUI.SetContentColor parses. IDs 3 and below become a
    /// two-stop gradient (TopLeft to BottomLeft) with color left empty. Any other ID gives a solid
    /// TopLeft color with empty gradient fields. int.Parse throws if the ID is not numeric.
    /// </summary>
    public string GetCssStyle(ColorData colorData)
    { 
        JsonData jsonData = new JsonData();
        if (int.Parse(colorData.ID) <= 3)
        {
            jsonData["color"] = "";
            jsonData["startColor"] = colorData.TopLeft;
            jsonData["centerColor"] = "";
            jsonData["endColor"] = colorData.BottomLeft;
        }
        else
        {
            jsonData["color"] = colorData.TopLeft;
            jsonData["startColor"] = "";
            jsonData["centerColor"] = "";
            jsonData["endColor"] = "";
        }
        return jsonData.ToJson();
    }

    private ColorData curSelectedColor;
    public ColorData CurSelectedColor
    {
        get { return curSelectedColor; }
        set { curSelectedColor = value; }
    }
   
    #endregion

    #region 网络请求
    private Coroutine VRRequestCoroutine;
    private Coroutine MiGuRequestCoroutine;
    public OnUpdateBulletMsgHandlerFromVR OnUpdateBulletMsgHandlerFromVR;
    public OnUpdateBulletMsgHandlerFromMiGu OnUpdateBulletMsgHandlerFromMiGu;
    public OnReStartRequestBulletMsgHandler OnReStartRequestBulletMsgHandler;
    public OnBulletMsgBySelfHandler OnBulletMsgBySelfHandler;
    public OnBulletMsgToggleHandler OnBulletMsgToggleHandler;
    public OnBulletMsgReqReturnCodeHandler OnBulletMsgReqReturnCodeHandler;

    private VodIdReqData vodIdInfoData;
    public VodIdReqData VodIdInfoData
    {
        get { return vodIdInfoData; }
        set { vodIdInfoData = value; }
    }

    /// <summary>
    /// Holds the last playback snapshot for MiGu requests. Its vodSec is also the base that the
    /// next MiGu due time is added to.
    /// </summary>
    VodTimeReqData vodTimeInfoDataForMiGu = new VodTimeReqData();

    public VodTimeReqData VodTimeInfoDataForMiGu
    {
        get { return vodTimeInfoDataForMiGu; }
        set { vodTimeInfoDataForMiGu = value; }
    }



    VodTimeReqData vodTimeInfoDataForVR = new VodTimeReqData();

    public VodTimeReqData VodTimeInfoDataForVR
    {
        get { return vodTimeInfoDataForVR; }
        set { vodTimeInfoDataForVR = value; }
    }

    VodVipReqData vodVipReqData;

    public VodVipReqData VodVipReqData
    {
        get { return vodVipReqData; }
        set { vodVipReqData = value; }
    }

    /// <summary>
    /// The playback second at which Update starts the next VR round. Zero means nothing is
    /// scheduled.
    /// </summary>
    private int NextRequestBulletTimeBySecForVR = 0;
    private int NextRequestBulletTimeBySecForMiGu = 0;


    private float refreshTimeFromVR = 0.05f;

    private float refreshTimeFromMiGu = 0.05f;

    private bool isFirstRequest = true;
    private string serialParentId = "";
    /// <summary>
    /// The toggle is set to on before any restart can run, because ReStartGetBulletMsgList returns
    /// at once while it is off.
    /// </summary>
    private void Awake()
    {
        Instance = this;
        LoadEmojiAsset();
        LoadColorAsset();
        BulletMsgToggle = true;//v1.3.9.7  弹幕开关开启
        isFirstRequest = true;//v1.3.9.7 第一次请求
    }
    private void LoadColorAsset()
    {
        ColorAsset = Resources.Load<ColorAsset>("Color/ColorAsset");
        // Find returns null if the asset has no entry with ID "4", which leaves no color selected.
        CurSelectedColor = ColorAsset.colorDatas.Find(t => t.ID == "4");//为当前属性赋值，默认选中ID为4的颜色
    }
    private void LoadEmojiAsset()
    {
        EmojiAsset = Resources.Load<EmojiAsset>("Emoji/EmojiAsset");
        UnityEngine.Object[] objs = Resources.LoadAll("Emoji/TMP_Emoji");
        List<Sprite> emojiSprites = new List<Sprite>();
        // Starts at index 1, so the first object returned by LoadAll is never cast or used as an
        // emoji sprite.
        for (int i = 1; i < objs.Length; i++)
        {
            emojiSprites.Add((Sprite)objs[i]);
        }
        EmojiDic.Clear();
        for (int i = 0; i < EmojiAsset.EmojiDataList.Count; i++)
        {
            EmojiData emojiData = EmojiAsset.EmojiDataList[i];
            // Dictionary.Add throws if the same EmojiData object appears twice in the list.
            EmojiDic.Add(emojiData, emojiSprites.Find(t => t.name == emojiData.SpriteName));
        }
    }

    private void Start()
    {
        SetFontColorPermission();
    }

    /// <summary>
    /// Polls every frame. A round is due once the scheduled second, converted to ms, is reached.
    /// Example: a scheduled value of 90 fires at CurrentTimeMs 90000 or later. The schedule is
    /// cleared before the coroutine starts so the same round fires only once, and any earlier
    /// coroutine for that source is stopped first.
    /// </summary>
    private void Update()
    {

        if (NextRequestBulletTimeBySecForVR > 0 && NextRequestBulletTimeBySecForVR * 1000 <= AVProMediaPlayManager.Instance.CurrentTimeMs)
        {
            if (OnReStartRequestBulletMsgHandler != null)
            {
                OnReStartRequestBulletMsgHandler(2);
            }
            NextRequestBulletTimeBySecForVR = 0;
            if (VRRequestCoroutine != null)
            {
                StopCoroutine(VRRequestCoroutine);
            }
            VRRequestCoroutine = StartCoroutine(GetBulletMsgListFromVR(0));
        }

        if (NextRequestBulletTimeBySecForMiGu > 0 && NextRequestBulletTimeBySecForMiGu * 1000 <= AVProMediaPlayManager.Instance.CurrentTimeMs)
        {
            if (OnReStartRequestBulletMsgHandler != null)
            {
                OnReStartRequestBulletMsgHandler(1);
            }
            Debug.LogError("TestUser>>> BulletChatSystem ====> 下一次请求弹幕 Update  GetBulletMsgListFromMiGu");
            NextRequestBulletTimeBySecForMiGu = 0;
            if (MiGuRequestCoroutine != null)
            {
                StopCoroutine(MiGuRequestCoroutine);
            }
            MiGuRequestCoroutine = StartCoroutine(GetBulletMsgListFromMiGu(0));
        }
    }

    private void InitVodIdInfoData()
    {
        VodIdReqData vodIdInfoData = new VodIdReqData();
        // vodId and parentVodId both come from the same choice: the series share id when playing a
        // series, otherwise the single video's code.
        vodIdInfoData.vodId = Global.Instance.isSerial ? Global.Instance.CurrentSitcomsList.vodShareId : Global.Instance.CurrentVODDetail.vodInfo.vodCode;
        serialParentId = Global.Instance.isSerial ? Global.Instance.CurrentSitcomsList.vodShareId : Global.Instance.CurrentVODDetail.vodInfo.vodCode;//v1.3.9.6  增加连续剧的parentIdvodId;
        vodIdInfoData.parentVodId = serialParentId;
        Debug.Log("BulletChatSystem ====>InitVodIdInfoData: vodId==="+ vodIdInfoData.vodId+ " parentVodId==="+ vodIdInfoData.parentVodId);
        VodIdInfoData = vodIdInfoData;
    }
    public string GetEmojiIdByName(string emojiName)
    {
        return EmojiAsset.EmojiDataList.Find(t => t.SpriteName == emojiName).ID;
    }
   

    int lastPlayerCurrentTimeMsForMiGu = 0;
    /// <summary>
    /// 如果在同一个点再次发送请求，返回 true；否则返回 false
    /// </summary>
    private bool InitVodTimeInfoDataForMiGu()
    {
        bool isSame = false;
        VodTimeReqData vodTimeInfoData = new VodTimeReqData();
        // vodMin is whole minutes and vodSec is total whole seconds, not seconds within the
        // minute. Example: 125000 ms gives vodMin 2 and vodSec 125.
        vodTimeInfoData.vodMin = AVProMediaPlayManager.Instance.CurrentTimeMs / (60 * 1000);
        vodTimeInfoData.vodSec = AVProMediaPlayManager.Instance.CurrentTimeMs / 1000;
        Debug.Log("TestUser>>> BulletChatSystem ====> InitVodTimeIndoDataForMiGu: vodMin==="+vodTimeInfoData.vodMin+ " vodSec==="+ vodTimeInfoData.vodSec);
        //当用户点击播放器时，如果恰好赶上请求弹幕的时间节点，就会出现时间相同的情况
        if (AVProMediaPlayManager.Instance.CurrentTimeMs == lastPlayerCurrentTimeMsForMiGu && lastPlayerCurrentTimeMsForMiGu != 0)
        {
            isSame = true;
            Debug.Log("TestUser>>> BulletChatSystem ====> InitVodTimeIndoDataForMiGu: isSame==="+ isSame);
        }
        VodTimeInfoDataForMiGu = vodTimeInfoData;
        // Recorded after the comparison, so each call compares against the previous call's
        // position.
        lastPlayerCurrentTimeMsForMiGu = AVProMediaPlayManager.Instance.CurrentTimeMs;
        return isSame;
    }

    int lastPlayerCurrentTimeMsForVR = 0;
    /// <summary>
    /// 如果在同一个点再次发送请求，返回 true；否则返回 false
    /// </summary>
    private bool InitVodTimeInfoDataForVR()
    {
        bool isSame = false;
        VodTimeReqData vodTimeInfoData = new VodTimeReqData();
        vodTimeInfoData.vodMin = AVProMediaPlayManager.Instance.CurrentTimeMs / (60 * 1000);
        vodTimeInfoData.vodSec = AVProMediaPlayManager.Instance.CurrentTimeMs / 1000;
        if (AVProMediaPlayManager.Instance.CurrentTimeMs == lastPlayerCurrentTimeMsForVR && lastPlayerCurrentTimeMsForVR != 0)
        {
            isSame = true;
        }
        VodTimeInfoDataForVR = vodTimeInfoData;
        lastPlayerCurrentTimeMsForVR = AVProMediaPlayManager.Instance.CurrentTimeMs;
        return isSame;
    }

    /// <summary>
    /// Type and vipType are always 0 here, and OnSendBulletMsgHandler copies these same values into
    /// the echoed message.
    /// </summary>
    private void InitVIPInfoData()
    {
        VodVipReqData vipData = new VodVipReqData();
        vipData.type = 0;
        vipData.vipType = 0;
        VodVipReqData = vipData;
    }
    const int CHAR_LIMIT = 15;
   
    /// <summary>
    /// Returns how many characters are still allowed. Each "&lt;sprite name=" match removes 17 from
    /// the raw length and then costs 2 of the limit. Example: "ab" plus one 17-character tag has
    /// length 19, so strCount is 2 and the result is 15 - 2 - 2 = 11. An empty input returns the
    /// full 15, and the result can go negative.
    /// </summary>
    public int ComputeCanInputStr(string inputFieldStr)
    {
        if (string.IsNullOrEmpty(inputFieldStr))
        {
            return CHAR_LIMIT;
        }
        System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("<sprite name=", System.Text.RegularExpressions.RegexOptions.Compiled);
        int spriteCount = regex.Matches(inputFieldStr).Count;
        
        int strCount  =inputFieldStr.Length- spriteCount  *17 ;
        return CHAR_LIMIT - strCount - spriteCount * 2;
    }
    /// <summary>
    /// Result of a color pick: the ID actually granted, a prompt to show (empty when the pick is
    /// allowed), and the ColorData for the granted ID.
    /// </summary>
    public class ColorSelectInfo
    {
        /// <summary>
        /// 允许使用的颜色ID
        /// </summary>
        public string allowColorId;
        /// <summary>
        /// 提示内容
        /// </summary>
        public string promptCon;
        /// <summary>
        /// 颜色数据
        /// </summary>
        public ColorData colorData;
    }

    public enum FontColorPermission
    { 
        Common,
        VIP,
        SVIP
    }
    private FontColorPermission curFontColorPermission;
    /// <summary>
    /// Starts from color "4" with no prompt and only changes the ID when the user qualifies. Guests
    /// always get the login prompt. IDs 3 and below need SVIP. ID 4 is always allowed. Other IDs
    /// need VIP or SVIP. Example: a Common user picking ID 2 gets the SVIP prompt and color 4.
    /// </summary>
    public ColorSelectInfo GetSelectingColorInfo(ColorData colorData)
    {
        ColorSelectInfo info = new ColorSelectInfo();
        info.allowColorId =  "4";
        info.promptCon = "";
        if (EPGLoginManager.Instance.loginModel != LoginModel.LoginGuest)
        {
            int colorId = int.Parse(colorData.ID);
            if (colorId <= 3)//超级VIP颜色
            {
                if (curFontColorPermission != FontColorPermission.SVIP)
                    info.promptCon = "您不是超级VIP，不能使用该颜色，请前往用户中心购买!";
                else
                    info.allowColorId = colorData.ID;
            }
            else if (colorId != 4)//VIP颜色
            {
                if (curFontColorPermission == FontColorPermission.Common)
                    info.promptCon = "您不是VIP，不能使用该颜色，请前往用户中心购买!";
                else
                    info.allowColorId = colorData.ID;
            }
        }
        else
        {
            info.promptCon = "您还未登录，请去登录！";
        }

        info.colorData = ColorAsset.colorDatas.Find(t => t.ID == info.allowColorId);
        return info;
    }

    /// <summary>
    /// Asynchronous: until the callback runs, the permission stays at its default, Common. Any
    /// subscribed product gives VIP, and a subscribed product whose name contains "超级" raises it to
    /// SVIP. A failed query leaves the previous value.
    /// </summary>
    public void SetFontColorPermission()
    { 
        APIHelper.Instance.QueryProductsList((success, msg, data, req, res) =>
        {
            if(success)
            {
                List<ProductListItemVo> productList = (data as ProductListRespVo).productList;
                curFontColorPermission = productList.Find(t => t.isSubscribed == "1") == null ? FontColorPermission.Common : FontColorPermission.VIP;
                if (productList.Find(t => t.isSubscribed == "1" && t.productName.Contains("超级")) != null)
                    curFontColorPermission = FontColorPermission.SVIP;
            }
        });
    }
    private void SendMsg()
    {
        Debug.LogError("======模拟测试：发送弹幕======");
        SendBulletMsg(0, 0, //type、vipType 
        "476a16165c804d4b8893ef192b436048","e19735d1c6854704a152183cd7fff8a6" //vodId、parentVodId
        , 0, 0 //vodMin、vodSec
        , "测试用户发送的弹幕"        //inputContent
        , "{\"color\":\"#OFFF\"}"); //cssStyle
    }

    /// <summary>
    /// Fills the id, VR time and VIP request data, then passes them to the full overload, so the
    /// stored fields reflect this send when the reply arrives.
    /// </summary>
    public void SendBulletMsg(string inputContent, string cssStyle)
    {
        //这些参数是在播放器点击发射后再获取的，因为在发射后，进度条位置还会发生变化，如果等非要用的时候再获取，和实际的进度条位置会有误差
        InitVodIdInfoData();
        InitVodTimeInfoDataForVR();
        InitVIPInfoData();
        SendBulletMsg(VodVipReqData.type, VodVipReqData.vipType //type、vipType 
        , VodIdInfoData.vodId, VodIdInfoData.parentVodId //vodId、parentVodId
        , VodTimeInfoDataForVR.vodMin, VodTimeInfoDataForVR.vodSec //vodMin、vodSec
        , inputContent        //inputContent
        , cssStyle); //cssStyle
    }

    public void SendBulletMsg(int type, int vipType
        , string vodId, string parentVodId
        , int vodMin, int vodSec
        , string inputContent
        , string cssStyle)
    {
        SendedBulletReqData sendMsgReqData = new SendedBulletReqData();
        
        sendMsgReqData.vodIdInfoData = new VodIdReqData();
        sendMsgReqData.vodIdInfoData.vodId = vodId;
        sendMsgReqData.vodIdInfoData.parentVodId = parentVodId;
        sendMsgReqData.vodTimeInfoData = new VodTimeReqData();
        sendMsgReqData.vodTimeInfoData.vodMin = vodMin;
        sendMsgReqData.vodTimeInfoData.vodSec = vodSec;
        sendMsgReqData.content = inputContent;
        sendMsgReqData.cssStyle = cssStyle;
        sendMsgReqData.type = type;
        sendMsgReqData.vipType = vipType;
        
        APIHelper.Instance.SendBulletMsg(sendMsgReqData, OnSendBulletMsgHandler);
    }

    /// <summary>
    /// Builds the local copy of a sent message from the content returned by the server. cssStyle is
    /// rebuilt from the color selected when the reply arrives, not from the string that was sent. A
    /// null reply or a failed send produces nothing.
    /// </summary>
    private void OnSendBulletMsgHandler(SubmitBulletReturnData data)
    {
        if (data == null) 
            return; 
        if (data.success) 
        {
            BulletContentData curBulletData = new BulletContentData();
            curBulletData.id = 0;
            curBulletData.content = data.data.content;
            curBulletData.cssStyle = GetCssStyle(CurSelectedColor);
            curBulletData.type = VodVipReqData.type;
            curBulletData.vipType = VodVipReqData.vipType;
            curBulletData.plus = 0;
            // isSelf makes BulletMsgUI show its own-message marker for this entry.
            curBulletData.isSelf = true;
            if (OnBulletMsgBySelfHandler != null) 
            {
                OnBulletMsgBySelfHandler(curBulletData);
            }
        }
    }

    

    /// <summary>
    /// 初始化请求弹幕
    /// </summary>
    /// <param name="waitTimeBySec">等待n秒后获取弹幕</param>
    /// <returns></returns>
    IEnumerator GetBulletMsgListFromVR(float waitTimeBySec)
    {
        yield return new WaitForSeconds(waitTimeBySec);
        // When InitVodTimeInfoDataForVR reports an unchanged position, nothing is requested and
        // the due time stays zero, so Update schedules no further VR round until a restart.
        InitVodIdInfoData();
        //如果请求时间和上次请求一样，后台会不允许你拉取
        if (!InitVodTimeInfoDataForVR())//如果家在的时间不一样，向服务端发送真实的数据
        {
            NextRequestBulletTimeBySecForVR = 0;
            GetCurSendedBulletMsgListFromVR();
        }
    }

    
    /// <summary>
    /// MiGu counterpart of GetBulletMsgListFromVR, with its own snapshot and schedule.
    /// </summary>
    IEnumerator GetBulletMsgListFromMiGu(float waitTimeBySec)
    {
        yield return new WaitForSeconds(waitTimeBySec);
        InitVodIdInfoData();
        //如果请求时间和上次请求一样，后台会不允许你拉取
        if (!InitVodTimeInfoDataForMiGu())
        {
            NextRequestBulletTimeBySecForMiGu = 0;
            Debug.Log("TestUser>>> BulletChatSystem ====> 已经间隔了" + waitTimeBySec + "分钟，开始向服务器请求 咪咕爱看侧 弹幕列表数据");
            GetCurSendedBulletMsgListFromMiGu();
        }
    }
    private void GetCurSendedBulletMsgListFromVR()
    {
        // Checks the backing field of the id data, which stays null until InitVodIdInfoData has
        // run once.
        if (vodIdInfoData != null && VodTimeInfoDataForVR != null)
        {
            APIHelper.Instance.GetBulletMsgListFromVR(VodIdInfoData, VodTimeInfoDataForVR, OnGetCurSendedBulletMsgListHandlerFromVR,OnBulletMsgRequestReturnCodeHandler);
        }   
    }

    private void GetCurSendedBulletMsgListFromMiGu()
    {

        if (vodIdInfoData != null && VodTimeInfoDataForMiGu != null)
        {
            APIHelper.Instance.GetBulletMsgListFromMiGu(VodIdInfoData, VodTimeInfoDataForMiGu, OnGetCurSendedBulletMsgListHandlerFromMiGu, OnBulletMsgRequestReturnCodeHandler);
        }
    }

    private void OnBulletMsgRequestReturnCodeHandler(long code)
    {
        if (OnBulletMsgReqReturnCodeHandler != null)
        {
            OnBulletMsgReqReturnCodeHandler(code);
        }
    }

    /// <summary>
    /// Does nothing while the toggle is off. Otherwise it notifies listeners with 0 and restarts
    /// both sources immediately, stopping any coroutine still waiting so there is at most one per
    /// source.
    /// </summary>
    public void ReStartGetBulletMsgList()
    {
        if (!BulletMsgToggle)
            return;
        if (OnReStartRequestBulletMsgHandler != null)
        {
            OnReStartRequestBulletMsgHandler(0);
        }
        if (VRRequestCoroutine != null)
        {
            StopCoroutine(VRRequestCoroutine);
        }
        VRRequestCoroutine = StartCoroutine(GetBulletMsgListFromVR(0));

        Debug.LogError("TestUser>>> BulletChatSystem ====> ReStartGetBulleMsgList  GetBulletMsgListFromMiGu");
        if (MiGuRequestCoroutine != null)
        {
            StopCoroutine(MiGuRequestCoroutine);
        }
        MiGuRequestCoroutine = StartCoroutine(GetBulletMsgListFromMiGu(0));
        
    }

    /// <summary>
    /// Clearing both due times stops Update from starting new rounds. The toggle, already off when
    /// called from SetBulletMsgToggle, makes the list handlers drop replies that were still in
    /// flight.
    /// </summary>
    private void StopGetBulletMsgList()
    {
        NextRequestBulletTimeBySecForVR = 0;
        if (VRRequestCoroutine != null)
        {
            StopCoroutine(VRRequestCoroutine);
        }
        NextRequestBulletTimeBySecForMiGu = 0;
        if (MiGuRequestCoroutine != null)
        {
            StopCoroutine(MiGuRequestCoroutine);
        }
    }

    /// <summary>
    /// Ignores empty replies and any reply arriving while the toggle is off.
    /// </summary>
    private void OnGetCurSendedBulletMsgListHandlerFromMiGu(BulletListReturnData bulletListReturnData)
    {
        if (bulletListReturnData == null ||  bulletListReturnData.data == null || !BulletMsgToggle)
        {
            return;
        }
        Debug.Log("TestUser>>> BulletChatSystem ====> OnGetCurSendedBulletMsgListHandlerFromMiGu bulletListReturnData.data:" + bulletListReturnData.data);
        // refresh is multiplied by 60 and added to the snapshot second. Example: refresh 2 with
        // vodSec 30 schedules the next round at second 150.
        NextRequestBulletTimeBySecForMiGu = bulletListReturnData.data.refresh * 60+ VodTimeInfoDataForMiGu.vodSec;
        Debug.LogError("TestUser>>> BulletChatSystem ====>  设置下一次请求的弹幕的时间节点 OnGetCurSendedBulletMsgListHandlerFromMiGu bulletListReturnData.data.refresh:"+ bulletListReturnData.data.refresh + "  NextRequestBulletTimeBySecForMiGu*1000====" + NextRequestBulletTimeBySecForMiGu*1000);
        if (OnUpdateBulletMsgHandlerFromMiGu != null)
        {
            OnUpdateBulletMsgHandlerFromMiGu(bulletListReturnData.data);
        }
    }

    private void OnGetCurSendedBulletMsgListHandlerFromVR(BulletListReturnData bulletListReturnData)
    {
        if (bulletListReturnData == null || bulletListReturnData.data == null || !BulletMsgToggle)
        {
            return;
        }
        if (OnUpdateBulletMsgHandlerFromVR != null)
        {
            OnUpdateBulletMsgHandlerFromVR(bulletListReturnData.data);
        }
        // Scheduled after listeners have run. Like the MiGu handler, it is based on the position
        // captured when the request was made, not the current one.
        NextRequestBulletTimeBySecForVR = bulletListReturnData.data.refresh * 60+ VodTimeInfoDataForVR.vodSec;
        StopCoroutine("GetBulletMsgListFromVR");
    }
    #endregion

    #region 弹幕显示和隐藏
    private bool bulletMsgToggle;
    public bool BulletMsgToggle
    {
        get { return bulletMsgToggle; }
        set { bulletMsgToggle = value; }
    }

    /// <summary>
    /// The toggle is assigned before restarting because ReStartGetBulletMsgList returns early while
    /// it is off, and listeners are told only after the fetch state has changed.
    /// </summary>
    public void SetBulletMsgToggle(bool isAllowed)
    {
        BulletMsgToggle = isAllowed;
        if (isAllowed)
        {
            ReStartGetBulletMsgList();
        }
        else
        {
            StopGetBulletMsgList();
        }
        if (OnBulletMsgToggleHandler != null)
        {
            OnBulletMsgToggleHandler(isAllowed);
        }
    }

    public void SetBulletMsgToggle(string vodId, string parentVodId)
    {
        VodIdReqData vodData = new VodIdReqData();
        vodData.vodId = vodId;
        vodData.parentVodId = parentVodId;
    }
    private void OnSetBulletMsgToggleHandler(SetMsgToggleReturnData setMsgToggleReturnData)
    {

    }
    #endregion

    #region 统计弹幕数
    public void GetBulletMsgCount(string vodId, string parentVodId)
    {
        VodIdReqData vodData = new VodIdReqData();
        vodData.vodId = vodId;
        vodData.parentVodId = parentVodId;
    }

    private void OnGetBulletMsgCountHandler(GetMsgCountReturnData getMsgCountReturnData)
    {

    }

    #endregion
}
