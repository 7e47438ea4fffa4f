/*
 * Runs the episode picker shown beside a playing video and switches playback when the viewer picks
 * an entry or the player asks for the next one. Start subscribes to detail responses and
 * next-episode events, then loads a detail: the parent's, fetched when the current item has a
 * father list, or the one already stored. It routes that detail to one of three handlers: plain
 * serials (20-episode tabs in 60-episode pages), dated variety shows (three thumbnails per page)
 * and all-date variety shows (sorted, then grouped by year and month). The handlers share
 * currentEpisodesNumber, currentPageindex, episodesAtpage and videoDetail with the Global
 * singleton's CurrentSitcomsList and NextSitcomsList. A pick calls PlayVod, restarts the player on
 * success and later picks the following entry.
 */
#define USE_LOG4NET
#define ENABLE_LOG
#define Rensalia_4k



using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ZENNETO.StanderMobile.Utilites;
using WelvaVan;
using SydeviaSDK.Network;
using Newtonsoft.Json;
using TMPro;
using SydeviaSDK;
using DG.Tweening;
using RenderHeads.Media.AVProVideo;


/// <summary>
/// Each detail handler resets its own counters, but the page fields stay on the instance between
/// calls, so the order in which handlers and redraws run matters.
/// </summary>
public class VideoSerialManager : MonoBehaviour
{
    /// <summary>
    /// Its PlayNextSitcoms and PlayNextVariety events are handled by this panel, and its
    /// isCheckHead flag is set before every successful replay.
    /// </summary>
    public VoidePlayManager voidePlayManager;

    /// <summary>
    /// Shift currentPageindex by one 60-episode page in serial mode; they are hidden on the first
    /// and last page.
    /// </summary>
    public Button previousPageBtn;
    public Button nextPageBtn;
    /// <summary>
    /// The first three toggles under this parent act as range tabs; ShowEpisodesCountList indexes
    /// them 0 to 2 without checking the count.
    /// </summary>
    public Transform episodesCountParent;
    /// <summary>
    /// Must hold at least twenty item toggles, since EpisodesCountToggleClick fills slots 0 to 19
    /// by index.
    /// </summary>
    public Transform episodesItemParent;

    /// <summary>
    /// Captured once in Start with GetComponentsInChildren, which by default skips inactive
    /// objects, so every tab and item must be active at that moment.
    /// </summary>
    Toggle[] episodesCountList;
    Toggle[] episodesItemList;

    /// <summary>
    /// Detached while toggles are reset and reattached afterwards, so the group does not change
    /// which toggle is on while the state is being rewritten.
    /// </summary>
    ToggleGroup parentgroup;
    ToggleGroup itemlistgroup;

    /// <summary>
    /// Serial mode: number of 60-episode pages, e.g. 130 episodes gives 3. Dated variety: the entry
    /// count divided by three, rounded up.
    /// </summary>
    int pageCount = 1;

    /// <summary>
    /// Page shown now: a 60-episode page for serials, a three-slot page for variety, counted from
    /// the selected month's first entry in all-date mode.
    /// </summary>
    int currentPageindex = 0; //当前页索引

    /// <summary>
    /// Page that holds the current entry. Paging handlers compare it with currentPageindex to
    /// decide whether the current entry must be highlighted or recentred.
    /// </summary>
    int episodesAtpage = 0; //综艺所在页数

    /// <summary>
    /// Kept equal to Global PlaySceneCurrentVODDetail by every handler; all index lookups run
    /// against this field's sitcoms list.
    /// </summary>
    VRVodDetailRespVo videoDetail;

    Bookmark bookmark = null;

    AVProMediaPlayManager mediaPlayer;

    bool isautomatic = false;

    /// <summary>
    /// The larger of vodInfo.sitcomnum and the last entry's number (serials) or the list length
    /// (variety); tabs and items past it are hidden.
    /// </summary>
    private int episodestotal = 1; //总集数

    /// <summary>
    /// Serial mode keeps the one-based episode number here, variety modes the zero-based index into
    /// videoDetail.sitcoms.list; code that reads it must know which mode is active.
    /// </summary>
    private int currentEpisodesNumber = 1; //当前的集数

    bool isfrist = true;


    /// <summary>
    /// Filled by GroupingSitcoms in all-date mode. Each month carries startIndex and endIndex,
    /// inclusive, into the sorted list.
    /// </summary>
    private SitcomsGroup sitGroup = new SitcomsGroup();

    /// <summary>
    /// True while an all-date detail is being laid out. It makes the year and month toggle
    /// callbacks return early when the code itself turns toggles on, and RefreshMonthData clears
    /// it.
    /// </summary>
    private bool isInitVariety = true;

    //播下一集
    public static Action<SitcomsList> VarietyPlay;

    /// <summary>
    /// Holds the year row as child 0 and the month row as child 1. The all-date handler shows it
    /// and the dated handler hides it.
    /// </summary>
    public GameObject DataPanel; //  全日期界面
    public VerticalLayoutGroup vlayoutGroup;

    /// <summary>
    /// Year toggles are paged three at a time and month toggles five at a time, whatever the array
    /// lengths.
    /// </summary>
    public Toggle[] yearGRPCountList; //年 分组
    public Toggle[] mounthGRPCountList; //月 分组

    public Button previousPageYearBtn;
    public Button nextPageYearBtn;

    public Button previousPageMounthBtn;
    public Button nextPageMounthBtn;

    public Button previousPageVarietyBtn;
    public Button nextPageVarietyBtn;

    /// <summary>
    /// Unity calls OnEnable before Start. This flag stops OnEnable from redrawing until Start has
    /// loaded data once.
    /// </summary>
    private bool isFirstRun = true;

    private int curYearIndex = 0; //当前年索引
    private int curMonthIndex = 0; //当前月索引

    /// <summary>
    /// Page index of the year or month row shown now; toggle slot i on that page maps to group
    /// index page*3+i for years or page*5+i for months.
    /// </summary>
    private int curYearAtPageIndex = 0; //年所在页数索引
    private int curMonthAtPageIndex = 0; //月所在页数索引

    /// <summary>
    /// Highest year page, (year count - 1) / 3, e.g. 7 years gives 2.
    /// </summary>
    private int yearPageMaxIndex = 0; //年所有页总数索引

    /// <summary>
    /// List index of the last thumbnail filled on the current page. TurnPageShowVariety also uses
    /// it as a working index, and the paging-button checks read it.
    /// </summary>
    private int varietyAtPageMaxIndex = 0; //当前页 综艺最大索引值

    private VRVodDetailRespVo[] varietyVideoDetails = null;

    /// <summary>
    /// Thumbnail slots. The centring logic addresses slots 0, 1 and 2 by case and pages in threes,
    /// so three slots are expected.
    /// </summary>
    public VarietyVideoThumbItem[] varietyItem = null;
    private void Awake()
    {
        // Reset here so that a freshly enabled object treats its first OnEnable as the pre-Start
        // call.
        isFirstRun = true;
    }

    // Use this for initialization
    void Start()
    {
        // The same VideoDetailCallback is also passed as the explicit callback when the parent
        // detail is requested below.
        Singleton<APIHelper>.Instance.detailCallbackEvent += VideoDetailCallback;

        if (voidePlayManager != null)
        {
            voidePlayManager.PlayNextSitcoms += PlayNextSitcom;
            voidePlayManager.PlayNextVariety += PlayNextVariety;
        }

        // Both arrays must be read before any handler runs, because the handlers index them
        // directly.
        episodesCountList = episodesCountParent.GetComponentsInChildren<Toggle>();
        episodesItemList = episodesItemParent.GetComponentsInChildren<Toggle>();

        parentgroup = episodesCountParent.gameObject.GetComponent<ToggleGroup>();
        itemlistgroup = episodesItemParent.gameObject.GetComponent<ToggleGroup>();

        // The page buttons only move currentPageindex; ShowEpisodesCountList redraws the tabs and
        // hides the button at either end, which keeps the index in range.
        previousPageBtn.onClick.AddListener(() =>
        {
            EpisodesCountPageBtnClick(-1);
        });
        nextPageBtn.onClick.AddListener(() =>
        {
            EpisodesCountPageBtnClick(1);
        });


        // Hidden until a redraw decides whether another page exists.
        previousPageBtn.gameObject.SetActive(false);
        nextPageBtn.gameObject.SetActive(false);

        // Wires the year, month and variety paging buttons and the static VarietyPlay handler
        // before any data arrives.
        Init();


        // Every case in OnMediaPlayerEvent only breaks, so this subscription takes no action on
        // player events.
        mediaPlayer = Singleton<AVProMediaPlayManager>.Instance;
        mediaPlayer.m_player.Events.AddListener(OnMediaPlayerEvent);

        // A non-empty father list means the item being played is one episode. The parent's detail
        // is then requested, and its response reaches the matching handler through
        // VideoDetailCallback.
        if (Singleton<Global>.Instance.CurrentVODDetail.fathervodlist != null && Singleton<Global>.Instance.CurrentVODDetail.fathervodlist.Length > 0)
        {
            // Reset here; the handlers set it to true again when they match the played child
            // inside the parent's list.
            Singleton<Global>.Instance.currentIsSubContent = false;

            if (Singleton<Global>.Instance.isVariety)
            {
                Singleton<APIHelper>.Instance.VRVodDetail(Singleton<Global>.Instance.CurrentVODDetail.fathervodlist[0].vodid, new APIHelper.APIHelperCallback(VideoDetailCallback), "1");
            }
            else
            {
                Singleton<APIHelper>.Instance.VRVodDetail(Singleton<Global>.Instance.CurrentVODDetail.fathervodlist[0].vodid, new APIHelper.APIHelperCallback(VideoDetailCallback), "0");
            }
        }
        else
        {
            // No father list: the stored play-scene detail is already the parent, so it is handled
            // at once without a request.
            Debug.Log("YC ————————> 海报是父集");
            //挂在 父集
            if (Singleton<Global>.Instance.isVariety)
            {
                if (Singleton<Global>.Instance.isVarietyAllDate)
                {
                    Debug.Log("YC ————————> 全日期 综艺");
                    AllVarietyDetailHandler(Singleton<Global>.Instance.PlaySceneCurrentVODDetail);

                }
                else
                {
                    Debug.Log("YC ————————> 非 全日期 综艺");
                    VarietyDetailHandler(Singleton<Global>.Instance.PlaySceneCurrentVODDetail);
                }

            }
            else
            {
                VideoDetailHandler(Singleton<Global>.Instance.PlaySceneCurrentVODDetail);
            }

        }

        // Serials look up the next episode here. The variety handlers schedule their own lookup
        // through GetNextVarietyAll.
        if (!Singleton<Global>.Instance.isVariety)
        {
            GetNextSitcoms();
        }

        // From here on, re-enabling the panel calls RefreshVrTo2DData to redraw from the stored
        // data.
        isFirstRun = false;
    }

    private void Init()
    {
        previousPageYearBtn.onClick.AddListener(() =>
        {
            YearCountPageBtnClick(-1);
        });
        nextPageYearBtn.onClick.AddListener(() =>
        {
            YearCountPageBtnClick(1);
        });

        previousPageYearBtn.gameObject.SetActive(false);
        nextPageYearBtn.gameObject.SetActive(false);

        previousPageMounthBtn.onClick.AddListener(() =>
        {
            MonthCountPageBtnClick(-1);
        });
        nextPageMounthBtn.onClick.AddListener(() =>
        {
            MonthCountPageBtnClick(1);
        });

        previousPageMounthBtn.gameObject.SetActive(false);
        nextPageMounthBtn.gameObject.SetActive(false);

        previousPageVarietyBtn.onClick.AddListener(() =>
        {
            VarietyCountPageBtnClick(-1);
        });
        nextPageVarietyBtn.onClick.AddListener(() =>
        {
            VarietyCountPageBtnClick(1);
        });

        previousPageVarietyBtn.gameObject.SetActive(false);
        nextPageVarietyBtn.gameObject.SetActive(false);

        VarietyPlay += GetPlayUrlVariety;
    }

    private void OnEnable()
    {
        // Hides the panel for this vodType and businessType pair. The refresh below still runs on
        // the now inactive object.
        if (Singleton<Global>.Instance.CurrentItemVod.vodType == "1" && Singleton<Global>.Instance.businessType== "BTV")
        {
            this.gameObject.SetActive(false); //直播不显示剧集
        }

        // Redraws from data already held, without a new request, whenever the panel comes back
        // after the first Start.
        if (!isFirstRun)
        {
            RefreshVrTo2DData();
        }
    }
    private void OnDestroy()
    {
        //清除剧集界面的数据
        Singleton<Global>.Instance.CurrentSitcomsList = null;


        // Every handler added in Start and Init is removed, including the static VarietyPlay,
        // which would otherwise keep calling into this destroyed object.
        Singleton<APIHelper>.Instance.detailCallbackEvent -= VideoDetailCallback;
        if (voidePlayManager != null)
        {
            voidePlayManager.PlayNextSitcoms -= PlayNextSitcom;
            voidePlayManager.PlayNextVariety -= PlayNextVariety;
        }
        VarietyPlay -= GetPlayUrlVariety;
    }

    public void OnMediaPlayerEvent(MediaPlayer mp, MediaPlayerEvent.EventType et, ErrorCode errorCode)
    {
        switch (et)
        {
            case MediaPlayerEvent.EventType.ReadyToPlay:
                {
                    
                    break;
                }
            case MediaPlayerEvent.EventType.FirstFrameReady:
                break;
            case MediaPlayerEvent.EventType.Started:
                break;
        }
    }


    //获取详情回调
    private void VideoDetailCallback(bool success, string message, object data, HttpHelperRequest request, HttpHelperResponse response)
    {
        try
        {
            if (success)
            {
                VRVodDetailRespVo detail = (VRVodDetailRespVo)data;

                if (Singleton<Global>.Instance.isVariety)
                {
                    if (Singleton<Global>.Instance.isVarietyAllDate)
                    {
                        Debug.Log("YC ————————> 父集 挂在是子集 全日期 综艺");
                        AllVarietyDetailHandler(detail);
                    }
                    else
                    {
                        Debug.Log("YC ————————> 父集 挂在是子集 非 全日期 综艺");
                        VarietyDetailHandler(detail);
                    }
                }
                else
                {
                    VideoDetailHandler(detail);
                }
            }
        }
        catch (Exception)
        {

        }
    }

    //点击vr转2d按键 回调
    public void RefreshVrTo2DData()
    {
        Debug.Log("YC  =======>  刷新  裸眼 转 VR  综艺选集");
        if (!Singleton<Global>.Instance.isSerial) return;

        if (Singleton<Global>.Instance.isVariety)
        {
            if (Singleton<Global>.Instance.isVarietyAllDate)
            {
                Debug.Log("YC ————————> 裸眼 转 VR 全日期 综艺");
                AllVarietyDetailHandler(Singleton<Global>.Instance.PlaySceneCurrentVODDetail);

            }
            else
            {
                Debug.Log("YC ————————> 裸眼 转 VR 非 全日期 综艺");
                VarietyDetailHandler(Singleton<Global>.Instance.PlaySceneCurrentVODDetail);
            }

        }
        else
        {
            Debug.Log("YC ————————> 裸眼 转 VR 选集");
            SerialBtn();
        }

    }

    //普通选集
    private void VideoDetailHandler(VRVodDetailRespVo vodDetail)
    {
        //重置书签
        bookmark = null;

        // Stored globally before the isSerial check, so non-serial content still updates the
        // shared detail.
        Singleton<Global>.Instance.PlaySceneCurrentVODDetail = vodDetail;

        videoDetail = Singleton<Global>.Instance.PlaySceneCurrentVODDetail;

        if (!Singleton<Global>.Instance.isSerial) return;

        if (videoDetail.sitcoms.list != null && videoDetail.sitcoms.list.Length > 0)
        {
            //重置数据
            //获取总集数
            if (!string.IsNullOrEmpty(videoDetail.vodInfo.sitcomnum))
            {
                // int.Parse throws on a non-numeric count; when called from VideoDetailCallback
                // the exception is swallowed and the panel is not drawn.
                episodestotal = int.Parse(videoDetail.vodInfo.sitcomnum);
            }
            // The last list entry is taken as the highest episode, e.g. sitcomnum 40 with a last
            // entry numbered 45 gives a total of 45.
            SitcomsList sitcom = videoDetail.sitcoms.list[(videoDetail.sitcoms.list.Length - 1)];
            if (int.Parse(sitcom.sitcomnum) > episodestotal)
            {
                episodestotal = int.Parse(sitcom.sitcomnum);
            }

            Debug.Log("有剧集  总集数：" + episodestotal);

            //设置当前显示第几页
            currentPageindex = 0;
            episodesAtpage = 0;

            //计算大组总数量  60集 一组
            pageCount = Mathf.CeilToInt(episodestotal / 60f);

            // A current entry is already set when playback started from a child. Its number is
            // read first and then replaced by the index of the list entry whose vodId matches the
            // played item.
            if (Singleton<Global>.Instance.CurrentSitcomsList != null)
            {
                int.TryParse(Singleton<Global>.Instance.CurrentSitcomsList.sitcomnum, out currentEpisodesNumber);

                Debug.Log("YC ——————> EPG挂载 是子集 CurrentSitcomsList.sitcomnum: " + currentEpisodesNumber);

                foreach (var item in videoDetail.sitcoms.list)
                {
                    if (Singleton<Global>.Instance.PlaySceneCurrentVod.vodId == item.vodId)
                    {
                        Debug.Log("YC ——————> EPG vodId：" + Singleton<Global>.Instance.PlaySceneCurrentVod.vodId + " 子集索引：" + item.vodId + " 子集：" + item.vodId);
                        int.TryParse(item.index, out currentEpisodesNumber);
                        // Swaps the global entry for the object in the freshly loaded list, looked
                        // up by its sitcomnum, so later reads use the new detail's media files.
                        Singleton<Global>.Instance.CurrentSitcomsList = _GetSitcomData(item.sitcomnum);
                        Singleton<Global>.Instance.currentIsSubContent = true;
                    }
                }
            }
            else
            {
                Debug.Log("YC ——————> EPG挂载 是父集");
                // Started from the parent: only a bookmark with a subContentID can choose a resume
                // episode.
                if (videoDetail.vodInfo.bookmark != null && videoDetail.vodInfo.bookmark.subContentID != null)
                {
                    bookmark = videoDetail.vodInfo.bookmark;
                }

                bool isHave = false;
                //选集普通处理
                if (bookmark != null)
                {
                    // The loop does not stop at a match, so if several entries share the
                    // bookmarked vodId the last one wins.
                    for (int i = 0; i < videoDetail.sitcoms.list.Length; i++)
                    {
                        if (videoDetail.sitcoms.list[i].vodId == bookmark.subContentID)
                        {
                            isHave = true;
                            Debug.Log("第  ：集" + videoDetail.sitcoms.list[i].sitcomnum);
                            Singleton<Global>.Instance.CurrentSitcomsList = videoDetail.sitcoms.list[i];

                            int.TryParse(videoDetail.sitcoms.list[i].sitcomnum, out currentEpisodesNumber);

                            Debug.Log(" ------" + Singleton<Global>.Instance.CurrentSitcomsList.mediafiles.Length);
                        }
                    }
                }
                //判断当前播放的集数 当前的播放集数 为 播放的第一集
                if (!isHave)
                {
                    Debug.Log("没找到            走第 1集");
                    currentEpisodesNumber = 1;
                    Singleton<Global>.Instance.CurrentSitcomsList = videoDetail.sitcoms.list[0];
                    Debug.Log(" ------" + Singleton<Global>.Instance.CurrentSitcomsList.mediafiles.Length);
                }
            }

            //据此计算正在播放的集数是处于哪一组
            if (currentEpisodesNumber > 60)
            {
                episodesAtpage = Mathf.FloorToInt((currentEpisodesNumber - 1) / 60f);
            }
            currentPageindex = episodesAtpage;

            //显示下载的集数列表

            ShowEpisodesCountList();
        }
    }


    /// <summary>
    /// Recomputes the page from Global CurrentSitcomsList and redraws. Here episodesAtpage is only
    /// overwritten above 60, so for lower numbers its earlier value stands.
    /// </summary>
    private void SerialBtn()
    {
        Debug.Log("YC ————————> VR  CurrentSitcomsList: " + Singleton<Global>.Instance.CurrentSitcomsList.vodName);
        int.TryParse(Singleton<Global>.Instance.CurrentSitcomsList.sitcomnum, out currentEpisodesNumber);
        //据此计算正在播放的集数是处于哪一组
        if (currentEpisodesNumber > 60)
        {
            episodesAtpage = Mathf.FloorToInt((currentEpisodesNumber - 1) / 60f);
        }
        currentPageindex = episodesAtpage;

        Debug.Log("YC ————————> VR  currentEpisodesNumber: " + currentEpisodesNumber);
        //显示下载的集数列表
        ShowEpisodesCountList();
    }

    //播下一集
    private void PlayNextSitcom(SitcomsList sitcomsList)
    {
        isautomatic = true;
        if (sitcomsList != null)
        {

            SetCurrentItemVod(sitcomsList.vodId, sitcomsList.cpId, sitcomsList.vodName);
            // Plays the entry's first media file; an entry with an empty mediafiles array would
            // throw here.
            GetPlayUrl(sitcomsList.vodId, sitcomsList.mediafiles[0].mediaFileId);
        }
    }

    /// <summary>
    /// Starts a detail request and a play request for the chosen child at the same time, with no
    /// ordering between their responses. On play success it restarts the player, makes the chosen
    /// entry current and redraws the serial picker.
    /// </summary>
    private void GetPlayUrl(string vodId, string mediaFileId)
    {
        // Captured before the requests start, because GetVRVodDetail's callback reruns the
        // next-episode lookup, which resets NextSitcomsList; without this copy the wrong entry
        // could become current.
        SitcomsList playSitcoms = Singleton<Global>.Instance.NextSitcomsList;

        //先获取详情，然后获取播放地址
        GetVRVodDetail(vodId);

        // On success the play info is stored, the current page is recomputed and the picker
        // redrawn. On failure the player is restarted with the last stored play URL, which must
        // already exist.
        Singleton<APIHelper>.Instance.PlayVod(vodId, mediaFileId, new APIHelper.APIHelperCallback((bool success, string message, object data, HttpHelperRequest request, HttpHelperResponse response) =>
        {

            PlayVodRespVo playvodinfo = null;
            if (success)
            {
                playvodinfo = data as PlayVodRespVo;
                Singleton<Global>.Instance.CurrentVideoPlayinfo = playvodinfo;

                voidePlayManager.isCheckHead = true;
                mediaPlayer.RePlay(playvodinfo, playvodinfo.playURL);

                Singleton<Global>.Instance.CurrentSitcomsList = playSitcoms;

                int.TryParse(Singleton<Global>.Instance.CurrentSitcomsList.sitcomnum, out currentEpisodesNumber);
                //据此计算正在播放的集数是处于哪一组
                if (currentEpisodesNumber > 60)
                {
                    episodesAtpage = Mathf.FloorToInt((currentEpisodesNumber - 1) / 60f);
                }
                currentPageindex = episodesAtpage;
                //显示下载的集数列表
                ShowEpisodesCountList();
            }
            else
            {
                playvodinfo = new PlayVodRespVo();
                playvodinfo.playURL = Singleton<Global>.Instance.CurrentVideoPlayinfo.playURL;
                mediaPlayer.RePlay(playvodinfo, playvodinfo.playURL);

            }


        }));
    }

    /// <summary>
    /// Stores the child's detail as the global play-scene detail and then schedules the
    /// next-episode lookup. The videoDetail field is not changed, so that lookup still indexes the
    /// parent's list.
    /// </summary>
    private void GetVRVodDetail(string vodid)
    {
        Singleton<APIHelper>.Instance.VRVodDetail(vodid, new APIHelper.APIHelperCallback((bool success, string message, object data, HttpHelperRequest request, HttpHelperResponse response) =>
        {
            if (success)
            {
                Singleton<Global>.Instance.PlaySceneCurrentVODDetail = data as VRVodDetailRespVo;

                GetNextSitcoms();
            }
        }), "0");
    }

    //刷新集数列表
    private void ShowEpisodesCountList()
    {
        int yuanshicurIndex = 0;
        // Index of the 20-episode group, counted from the start: e.g. episode 85 gives ceil(4.25)
        // - 1 = 4.
        if (currentEpisodesNumber > 20)
        {
            yuanshicurIndex = Mathf.CeilToInt(currentEpisodesNumber / 20f) - 1;
        }
        //列表 显示这一组
        int index = 0;
        if (yuanshicurIndex > 0)
        {
            // Tab position inside its 60-episode page: group 4 % 3 = 1, the second tab, which
            // covers 81-100 on page 1.
            index = yuanshicurIndex % 3;
        }
        Debug.Log(" 哪个tap亮：" + (index + 1));

        // Name of the tab to select. It is set by the highlight rule below or inside a tab's click
        // listener, and compared against each tab's object name.
        string tempname = null;

        for (int i = 0; i < 3; i++)
        {
            Toggle itemtoggle = episodesCountList[i];


            // Old listeners are removed and the group detached before the reset, so switching the
            // tab off fires no earlier handler.
            itemtoggle.onValueChanged.RemoveAllListeners();
            itemtoggle.group = null;
            itemtoggle.isOn = false;

            // Zero-based offset of the tab's first episode, e.g. page 1, tab 2 gives 60 + 40 =
            // 100, labelled 101-120.
            int start = (currentPageindex * 60) + i * 20;

            Debug.Log(start);
            // Tabs starting past the total are hidden and renamed, so the name check below cannot
            // select them.
            if (start >= episodestotal)
            {   //比总数大了 就不显示


                episodesCountList[i].gameObject.SetActive(false);
                itemtoggle.gameObject.name = "空";
            }
            else
            {
                episodesCountList[i].gameObject.SetActive(true);
                //列表 显示数据
                Debug.Log(episodesCountList[i].transform.GetChild(1).name);
                // Creates the text component on the tab's second child if it is missing, so that
                // child must exist.
                var text = episodesCountList[i].transform.GetChild(1).GetComponent<TextMeshProUGUI>();
                if (text == null)
                {
                    text = episodesCountList[i].transform.GetChild(1).gameObject.AddComponent<TextMeshProUGUI>();
                }
                text.text = (start + 1) + "-" + (start + 20);
                itemtoggle.gameObject.name = (start + 1) + "-" + (start + 20);

                // start is declared inside the loop, so each listener keeps its own tab's offset.
                itemtoggle.onValueChanged.AddListener(delegate (bool bol)
                {
                    if (bol)
                    {
                        tempname = itemtoggle.gameObject.name;


                        ToggleTextHandler(itemtoggle, 1);
                        EpisodesCountToggleClick(start);
                    }
                });
                // The last tab's label is trimmed to the total, e.g. 130 episodes shows 121-130,
                // while its object name stays 121-140.
                if ((start + 1) <= episodestotal && episodestotal <= (start + 20))
                {
                    text.text = (start + 1) + "-" + episodestotal;
                }
            }
            // Chooses the tab only on the page that holds the current episode; on other pages no
            // tab is selected and the item grid keeps its previous content.
            if ((episodesAtpage == currentPageindex) && (index == i) && tempname == null)
            {
                tempname = itemtoggle.gameObject.name;
            }
            if ((itemtoggle.gameObject.name.Equals(tempname)) && tempname != null)
            {
                Debug.Log("节目所在 页：" + episodesAtpage);
                // Turning the tab on also fires the listener added above, so the item grid is
                // built by that listener as well as by the explicit call that follows.
                itemtoggle.isOn = true;
                ToggleTextHandler(itemtoggle, 1);
                EpisodesCountToggleClick(start);
            }

            // Reattached only after the state is set, so the group sees at most the one selected
            // tab.
            itemtoggle.group = parentgroup;
        }

        //翻页按钮的处理
        Debug.Log(" 显隐翻页 按钮");
        // Next is hidden on the last page and previous on the first, which keeps currentPageindex
        // within 0 to pageCount - 1.
        if ((currentPageindex + 1) >= pageCount)
        {
            nextPageBtn.gameObject.SetActive(false);
        }
        else
        {
            nextPageBtn.gameObject.SetActive(true);
        }
        if ((currentPageindex - 1) < 0)
        {
            previousPageBtn.gameObject.SetActive(false);
        }
        else
        {
            previousPageBtn.gameObject.SetActive(true);
        }
    }

    //集数列表响应处理事件
    private void EpisodesCountToggleClick(int startindex)
    {
        Debug.Log("  刷新列表  " + startindex);
        // Cleared whenever a tab's grid is drawn; the detail handlers set it to true again when
        // the played child is matched.
        Singleton<Global>.Instance.currentIsSubContent = false;

        //列表 显示数据
        for (int i = 0; i < 20; i++)
        {
            //当前集数 
            int currentnumber = startindex + 1 + i;
            Toggle itemtoggle = episodesItemList[i];
            itemtoggle.onValueChanged.RemoveAllListeners();
            itemtoggle.group = null;

            if (currentnumber > episodestotal)
            {
                itemtoggle.gameObject.SetActive(false);
            }
            else
            {
                itemtoggle.gameObject.SetActive(true);
                itemtoggle.interactable = true;
                // Collider, interactivity and background are all switched back on first, because a
                // slot disabled for a missing episode may now hold a real one.
                itemtoggle.GetComponent<BoxCollider>().enabled = true;
                itemtoggle.transform.Find("Background").gameObject.SetActive(true);

                // Highlighting happens before the click listener is added, so marking the current
                // episode does not restart its playback.
                if (currentnumber == currentEpisodesNumber)
                {
                    itemtoggle.isOn = true;

                    ToggleTextHandler(itemtoggle, 2);
                }
                else
                {
                    itemtoggle.isOn = false;
                }

                //查找该集的数据
                SitcomsList temp = _GetSitcomData(currentnumber.ToString());
                if (temp == null)
                {
                    itemtoggle.transform.Find("Label").GetComponent<TextMeshProUGUI>().text = currentnumber.ToString();

                    // Disabling the collider, the interactable flag and the label's raycast target
                    // together keeps the empty slot from being selected.
                    itemtoggle.GetComponent<BoxCollider>().enabled = false;
                    itemtoggle.interactable = false;
                    itemtoggle.transform.Find("Background").gameObject.SetActive(false);

                    itemtoggle.transform.Find("Label").GetComponent<TextMeshProUGUI>().raycastTarget = false;
                }
                else
                {
                    SitcomsList data = temp;

                    //选集类型
                    string sitcomsType = data.custContentType; //1正片 2预告片 3花絮 4片花 5洁版 6方法版 7延长版 8特殊版 9其他

                    // Expects the toggle's first child to have marker objects at child positions 1
                    // and 2. Both are hidden first, so a reused slot never keeps an old marker.
                    GameObject trailerPromotion = itemtoggle.transform.GetChild(0).GetChild(1).gameObject;
                    GameObject guideAct = itemtoggle.transform.GetChild(0).GetChild(2).gameObject;
                    //预告片 强制推荐
                    trailerPromotion.SetActive(false);
                    guideAct.SetActive(false);
                    // Only type "2" shows a marker; every other value leaves both hidden.
                    switch (sitcomsType)
                    {
                        case "1":
                            break;
                        case "2":
                            guideAct.SetActive(true);
                            break;
                        case "3":
                            break;
                        case "4":
                            break;
                        case "5":
                            break;
                        case "6":
                            break;
                        case "7":
                            break;
                        case "8":
                            break;
                        case "9":
                            break;
                        default:
                            break;
                    }

                    itemtoggle.transform.Find("Label").GetComponent<TextMeshProUGUI>().text = currentnumber.ToString();

                    // A click sets NextSitcomsList before GetPlayUrl, because GetPlayUrl reads
                    // that global to decide which entry becomes current after the play request
                    // succeeds.
                    itemtoggle.onValueChanged.AddListener(delegate (bool bol)
                    {
                        if (bol)
                        {
                            isautomatic = false;
                            //2D播放
                            Singleton<Global>.Instance.NextSitcomsList = data;
                            Debug.Log(" 点击了多少集：" + Singleton<Global>.Instance.NextSitcomsList.vodName);
                            // Updated at once so the highlight follows the click, even though the
                            // play request has not returned yet.
                            currentEpisodesNumber = currentnumber; //记录新的集数
                            ToggleTextHandler(itemtoggle, 2);

                            SetCurrentItemVod(data.vodId, data.cpId, data.vodName);
                            GetPlayUrl(data.vodId, data.mediafiles[0].mediaFileId);
                        }
                    });
                }
            }
            itemtoggle.group = itemlistgroup;
        }
    }

    //找到对应的集的播放数据
    private SitcomsList _GetSitcomData(string sitcomnum)
    {
        SitcomsList data = null;
        foreach (var item in videoDetail.sitcoms.list)
        {
            if (item.sitcomnum.Equals(sitcomnum))
            {
                data = item;
                break;
            }
        }
        return data;
    }

    //按钮-处理事件
    private void EpisodesCountPageBtnClick(int pagenumber)
    {
        currentPageindex += pagenumber;

        ShowEpisodesCountList();
    }

    //按钮-按钮处理文本事件
    private void ToggleTextHandler(Toggle toggle, int tag)
    {
        Debug.Log(" 按钮刷新");
        if (tag != 2)
        {
            for (int i = 0; i < episodesCountList.Length; i++)
            {
                var textname = episodesCountList[i].transform.GetChild(1).GetComponent<TextMeshProUGUI>();
                if (toggle == episodesCountList[i])
                {

                    textname.color = Color.white;
                    textname.fontStyle = FontStyles.Bold;
                }
                else
                {
                    textname.fontStyle = FontStyles.Normal;
                    textname.color = new Color(1, 1, 1, 0.5294118f);
                }
            }
        }
        // Item toggles are compared by GameObject, so only the toggle passed in stays bold.
        for (int i = 0; i < episodesItemList.Length; i++)
        {
            var textname = episodesItemList[i].transform.Find("Label").GetComponent<TextMeshProUGUI>();
            if (toggle.gameObject == episodesItemList[i].gameObject)
            {
                textname.color = Color.white;
                textname.fontStyle = FontStyles.Bold;
            }
            else
            {
                textname.fontStyle = FontStyles.Normal;
                textname.color = new Color(1, 1, 1, 0.5294118f);
            }
        }

        // Forces an immediate rebuild of the item parent's parent so size changes from the new
        // font styles take effect this frame.
        LayoutRebuilder.ForceRebuildLayoutImmediate((RectTransform)episodesItemParent.parent.transform);
    }

    /// <summary>
    /// Looks up the next serial episode after a 0.2-second delay, via a coroutine on this object,
    /// so it stops if the object is disabled first.
    /// </summary>
    public void GetNextSitcoms()
    {
        StartCoroutine(DelayGetNextSitcomsList(0.2f));
    }

    IEnumerator DelayGetNextSitcomsList(float time)
    {
        yield return new WaitForSeconds(time);
        GetNextSitcomsList();
    }
    //在 视频详情 获取下一集数据
    private void GetNextSitcomsList()
    {
        // Cleared first, so any early return leaves no stale next episode for the player.
        Singleton<Global>.Instance.NextSitcomsList = null;

        if (Singleton<Global>.Instance.CurrentSitcomsList == null || string.IsNullOrEmpty(Singleton<Global>.Instance.CurrentSitcomsList.index))
        {
            Debug.LogError("YC ——————————>  选集 下一集  NULL"); //监测不到 下一集
            return;
        }
        // int.Parse throws on a non-numeric index, and inside the coroutine nothing catches it.
        int temp = int.Parse(Singleton<Global>.Instance.CurrentSitcomsList.index);

        if (temp < videoDetail.sitcoms.list.Length)
        {
            Singleton<Global>.Instance.NextSitcomsList = videoDetail.sitcoms.list[temp];

            Debug.LogError("YC ——————————>  选集 获取 下一集：" + Singleton<Global>.Instance.NextSitcomsList.vodName + "   集号：" + Singleton<Global>.Instance.NextSitcomsList.sitcomnum);
        }
        else
        {
            Singleton<Global>.Instance.NextSitcomsList = null;
            Debug.LogError("YC ——————————>  选集 获取 下一集  NULL");   //监测不到 下一集
        }


    }













    //综艺===============================================================================================================



    private void VarietyDetailHandler(VRVodDetailRespVo vodDetail)
    {
        Debug.Log("YC ————————> 综艺");
        bookmark = null;

        Singleton<Global>.Instance.PlaySceneCurrentVODDetail = vodDetail;

        videoDetail = Singleton<Global>.Instance.PlaySceneCurrentVODDetail;

        // Unlike the serial handler, this also continues for content flagged as variety but not
        // serial.
        if (!Singleton<Global>.Instance.isSerial && !Singleton<Global>.Instance.isVariety) return;

        if (!Singleton<Global>.Instance.isVarietyAllDate)
        {   //重置数据
            if (videoDetail.sitcoms.list != null && videoDetail.sitcoms.list.Length > 0)
            {
                //获取总集数
                episodestotal = int.Parse(videoDetail.vodInfo.sitcomnum);
                if (videoDetail.sitcoms.list.Length > episodestotal)
                {
                    episodestotal = videoDetail.sitcoms.list.Length;
                }

                Debug.Log("有剧集  总集数：" + episodestotal);
                Debug.Log("有剧集  UI个数：" + varietyItem.Length);
                //设置当前显示第几个
                currentEpisodesNumber = 0;
                //设置当前显示第几页
                currentPageindex = 0;
                episodesAtpage = 0;

                //计算大组总数量  3集 一组
                pageCount = Mathf.CeilToInt(episodestotal / 3f);

                Debug.Log("有剧集  总页数：" + pageCount);
                if (Singleton<Global>.Instance.CurrentSitcomsList != null)
                {
                    Debug.Log("YC ——————> EPG挂载 是子集");
                    // For a played child the index is set three times: sitcomnum, then index minus
                    // one, then the position of the entry whose vodId matches the played item,
                    // which wins if found.
                    if (!string.IsNullOrEmpty(Singleton<Global>.Instance.CurrentSitcomsList.sitcomnum))
                    {
                        int.TryParse(Singleton<Global>.Instance.CurrentSitcomsList.sitcomnum, out currentEpisodesNumber);
                    }
                    if (!string.IsNullOrEmpty(Singleton<Global>.Instance.CurrentSitcomsList.index))
                    {
                        currentEpisodesNumber = (int.Parse(Singleton<Global>.Instance.CurrentSitcomsList.index) - 1);
                    }

                    for (int i = 0; i < videoDetail.sitcoms.list.Length; i++)
                    {
                        if (Singleton<Global>.Instance.PlaySceneCurrentVod.vodId == videoDetail.sitcoms.list[i].vodId)
                        {
                            Debug.Log("YC ——————> EPG 挂载 子集信息：\n" + JsonConvert.SerializeObject(videoDetail.sitcoms.list[i]));
                            currentEpisodesNumber = i;
                            Singleton<Global>.Instance.CurrentSitcomsList = _GetSitcomData(videoDetail.sitcoms.list[i].sitcomnum);

                            Singleton<Global>.Instance.currentIsSubContent = true;
                        }
                    }
                    Debug.Log("YC ——————> 当前综艺索引：" + currentEpisodesNumber);
                }
                else
                {
                    Debug.Log("YC ——————> EPG挂载 是父集");

                    Debug.Log("YC ——————> 书签记录：" + JsonConvert.SerializeObject(videoDetail.vodInfo.bookmark));
                    if (videoDetail.vodInfo.bookmark != null && videoDetail.vodInfo.bookmark.subContentID != null)
                    {
                        bookmark = videoDetail.vodInfo.bookmark;
                    }

                    bool isHave = false;
                    //选集普通处理
                    if (bookmark != null)
                    {
                        // As in the serial handler, the last entry matching the bookmark wins.
                        for (int i = 0; i < videoDetail.sitcoms.list.Length; i++)
                        {
                            if (videoDetail.sitcoms.list[i].vodId == bookmark.subContentID)
                            {
                                isHave = true;
                                Debug.Log("YC ——————> 书签记录：" + videoDetail.sitcoms.list[i].sitcomnum);
                                Singleton<Global>.Instance.CurrentSitcomsList = videoDetail.sitcoms.list[i];
                                currentEpisodesNumber = i;
                            }
                        }
                    }
                    //判断当前播放的集数 当前的播放集数 为 播放的第一集
                    if (!isHave)
                    {
                        Debug.Log("YC ——————> 读取最新一集综艺");
                        currentEpisodesNumber = 0;
                        Singleton<Global>.Instance.CurrentSitcomsList = videoDetail.sitcoms.list[0];

                    }
                }

                // Always true inside this branch, since the outer check already excludes all-date
                // content.
                if (!Singleton<Global>.Instance.isVarietyAllDate)  //不是全日期 综艺 初始化
                {
                    //据此计算正在播放的集数是处于哪一组
                    if (currentEpisodesNumber >= varietyItem.Length)
                    {
                        episodesAtpage = currentEpisodesNumber / varietyItem.Length;
                    }
                    currentPageindex = episodesAtpage;

                    //设置当前的最大索引
                    for (int i = 0; i < 3; i++)
                    {
                        int count = (currentPageindex * 3) + i;

                        if (count >= 0 && count < videoDetail.sitcoms.list.Length)
                        {
                            varietyAtPageMaxIndex = count;
                        }
                    }
                    Debug.Log("YC ——————> 当前 综艺 总页数 pageCount: " + pageCount);
                    Debug.Log("YC ——————> 当前 综艺 所在页 currentPageindex: " + currentPageindex);
                    Debug.Log("YC ——————> 当前 所在页 综艺最大索引: " + videoDetail.sitcoms.list.Length);
                    //显示综艺列表
                    InitShowVariety();

                    GetNextVarietyAll();

                }

                // The year and month rows are not used for dated variety, so they are hidden.
                if (DataPanel)
                {
                    DataPanel.gameObject.SetActive(false);
                }
            }
        }
    }

    //首页显示综艺
    private void InitShowVariety()
    {
        if (!Singleton<Global>.Instance.isVarietyAllDate)//不是全日期
        {
            int maxCount = videoDetail.sitcoms.list.Length;

            for (int i = 0; i < varietyItem.Length; i++)
            {
                varietyItem[i].gameObject.SetActive(false);

                // Every slot is hidden and its animation stopped before being refilled, so slots
                // past the list end stay empty.
                varietyItem[i].StopAnim();

                if (currentEpisodesNumber == 0 || currentEpisodesNumber == (videoDetail.sitcoms.list.Length - 1))
                {
                    Debug.Log("YC ——————> 非 中间  索引 : " + currentEpisodesNumber);


                    // Page-aligned index, e.g. page 2 with 3 slots gives indices 6, 7 and 8; 8 is
                    // skipped when the list has 8 entries.
                    int index = i + (currentPageindex * varietyItem.Length);
                    if (index < maxCount)
                    {
                        // Animates the slot whose vodId matches the current entry.
                        if (videoDetail.sitcoms.list[currentEpisodesNumber].vodId == videoDetail.sitcoms.list[index].vodId)
                        {
                            varietyItem[i].StartAnim();
                        }

                        varietyItem[i].gameObject.SetActive(true);

                        varietyItem[i].InitData(videoDetail.sitcoms.list[index]);
                    }

                }
                else
                {
                    //高亮设置
                    int current = currentEpisodesNumber;
                    Debug.Log("YC ——————> 中间  索引 : " + currentEpisodesNumber);
                    // Centred layout, e.g. current 4 shows 3, 4 and 5. Being neither first nor
                    // last keeps both neighbours inside the list.
                    switch (i)
                    {
                        case 0:
                            current = currentEpisodesNumber - 1;
                            break;
                        case 1:
                            current = currentEpisodesNumber;
                            varietyItem[i].StartAnim();
                            break;
                        case 2:
                            current = currentEpisodesNumber + 1;
                            break;
                    }
                    if (current < maxCount)
                    {
                        varietyItem[i].gameObject.SetActive(true);
                        varietyItem[i].InitData(videoDetail.sitcoms.list[current]);
                    }

                }
            }
            //综艺翻页 按钮处理显示
            VarietyPageBtnShow();
        }
    }

    //翻页显示综艺
    private void TurnPageShowVariety()
    {
        if (!Singleton<Global>.Instance.isVarietyAllDate)//不是全日期
        {
            int maxCount = videoDetail.sitcoms.list.Length;

            // Defaults to the middle slot, so a page that does not contain the current entry is
            // drawn through the page-window path below.
            int middleIndex = 1;
            for (int i = 0; i < varietyItem.Length; i++)
            {
                if ((currentPageindex * varietyItem.Length) + i < maxCount)
                {
                    if ((i + (currentPageindex * varietyItem.Length)) == currentEpisodesNumber)
                    {
                        middleIndex = i;
                    }
                }
            }

            if (middleIndex == 1)//中间
            {
                //显示原始数据 在中间
                int remainder = currentEpisodesNumber % varietyItem.Length;

                int curPageIndex = 0;
                Debug.Log("YC ——————————> remainder: " + remainder);

                for (int i = 0; i < varietyItem.Length; i++)
                {
                    varietyItem[i].gameObject.SetActive(false);

                    varietyItem[i].StopAnim();

                    if (varietyAtPageMaxIndex < maxCount && varietyAtPageMaxIndex >= 0)
                    {
                        // Remainder 0: the centred window starts one entry early (current 3 is
                        // centred as 2-4), so pages after the first are shifted back one, e.g.
                        // page 2 shows 5, 6 and 7.
                        if (remainder == 0)
                        {
                            //最顶部高亮
                            Debug.Log("YC ——————————> 顶部 高亮");

                            if (currentPageindex > 0)
                            {
                                varietyAtPageMaxIndex = i + (currentPageindex * varietyItem.Length) - 1;
                            }
                            else
                            {
                                varietyAtPageMaxIndex = i + (currentPageindex * varietyItem.Length);
                            }

                        }
                        else if (remainder == 1)
                        {
                            //中间高亮
                            Debug.Log("YC ——————————> 中间 高亮");
                            // The page-aligned window; the slot is animated when its entry is the
                            // current one.
                            varietyAtPageMaxIndex = i + (currentPageindex * varietyItem.Length);

                            if (varietyAtPageMaxIndex >= 0 && varietyAtPageMaxIndex < videoDetail.sitcoms.list.Length)
                            {
                                if (videoDetail.sitcoms.list[varietyAtPageMaxIndex] == videoDetail.sitcoms.list[currentEpisodesNumber])
                                {
                                    Debug.Log("YC ——————> 海报 显示在中间");
                                    varietyItem[i].StartAnim();
                                }

                            }
                        }
                        else if (remainder == 2)
                        {
                            //底部高亮
                            Debug.Log("YC ——————————> 底部 高亮");
                            // Remainder 2: the centred window starts one entry late (current 5 is
                            // centred as 4-6), so pages before the current one's page shift
                            // forward one, e.g. page 0 shows 1, 2 and 3.
                            if (currentPageindex < 0)
                            {
                                //海报 也是 单数
                                varietyAtPageMaxIndex = i;
                            }
                            else if (currentPageindex < episodesAtpage)
                            {
                                varietyAtPageMaxIndex = (i + (currentPageindex * varietyItem.Length) + 1);
                            }
                            else
                            {
                                varietyAtPageMaxIndex = i + (currentPageindex * varietyItem.Length);
                            }

                            if (varietyAtPageMaxIndex == currentEpisodesNumber)
                            {
                                varietyItem[i].StartAnim();
                            }
                        }

                        // Only indices inside the list are drawn. curPageIndex records the last
                        // one drawn for the next-button check.
                        if ((varietyAtPageMaxIndex < maxCount) && (varietyAtPageMaxIndex >= 0))
                        {
                            curPageIndex = varietyAtPageMaxIndex;

                            varietyItem[i].gameObject.SetActive(true);

                            varietyItem[i].InitData(videoDetail.sitcoms.list[varietyAtPageMaxIndex]);
                            Debug.Log("YC ————————————> 加载的海报 list[i]: " + varietyAtPageMaxIndex + "  list[max]: " + maxCount + "  list[curPageIndex]: " + curPageIndex);
                        }
                    }
                }

                Debug.Log("YC ————————————> 设置 按钮翻页 varietyAtPageMaxIndex: " + varietyAtPageMaxIndex);

                // Next is hidden once the page reaches the list's last entry, and previous once
                // the last drawn index is 2 or less.
                if (curPageIndex >= maxCount - 1)
                {
                    nextPageVarietyBtn.gameObject.SetActive(false);
                }

                else
                {
                    nextPageVarietyBtn.gameObject.SetActive(true);
                }

                if (varietyAtPageMaxIndex <= 2)
                {
                    previousPageVarietyBtn.gameObject.SetActive(false);
                }
                else
                {
                    previousPageVarietyBtn.gameObject.SetActive(true);
                }


            }
            else
            {
                Debug.Log("YC ——————> 海报  没有  显示在中间");
                // The current entry would sit at an edge slot of this page, so the layout is
                // rebuilt around it.
                MiddleShowVariety(videoDetail.sitcoms.list[currentEpisodesNumber]);
            }
        }
    }
    //海报 显示在中间
    private void MiddleShowVariety(SitcomsList sitcoms)
    {
        if (!Singleton<Global>.Instance.isVarietyAllDate)//不是全日期
        {
            currentEpisodesNumber = int.Parse(sitcoms.index) - 1; //集数 减1 成为索引

            InitShowVariety();
        }
    }
    //更新状态
    private void VarietyPageBtnShow()
    {
        if (!Singleton<Global>.Instance.isVarietyAllDate)//不是全日期
        {
            Debug.Log("YC ————————————> 显示翻页按钮 当前综艺索引: " + varietyAtPageMaxIndex + " 当前综艺所在页的索引: " + currentPageindex);

            if (videoDetail.sitcoms.list.Length <= 3)
            {
                previousPageVarietyBtn.gameObject.SetActive(false);
                nextPageVarietyBtn.gameObject.SetActive(false);
                return;
            }
            if (currentEpisodesNumber >= 2)
            {
                previousPageVarietyBtn.gameObject.SetActive(true);
            }
            else
            {
                previousPageVarietyBtn.gameObject.SetActive(false);
            }

            if ((videoDetail.sitcoms.list.Length - currentEpisodesNumber) <= 2)
            {
                nextPageVarietyBtn.gameObject.SetActive(false);
            }

            else
            {
                nextPageVarietyBtn.gameObject.SetActive(true);
            }
        }
    }

    //播下一集
    private void PlayNextVariety(SitcomsList sitcoms)
    {
        Debug.Log("YC ————————> 自动播放下一集 综艺");
        isautomatic = true;
        if (sitcoms != null)
        {
            GetPlayUrlVariety(sitcoms);
        }
    }



    //===============================================================================================









    //全日期 综艺播放数据处理

    private void AllVarietyDetailHandler(VRVodDetailRespVo vodDetail)
    {
        Debug.Log("YC ————————> 综艺");
        bookmark = null;

        Singleton<Global>.Instance.PlaySceneCurrentVODDetail = vodDetail;

        videoDetail = Singleton<Global>.Instance.PlaySceneCurrentVODDetail;

        if (!Singleton<Global>.Instance.isSerial && !Singleton<Global>.Instance.isVariety) return;

        // Turned on before any toggle is set, so the callbacks fired by the setup return early
        // until RefreshMonthData clears the flag.
        isInitVariety = true;

        if (Singleton<Global>.Instance.isVarietyAllDate)
        {
            Debug.Log($"YC ————————> SitcomsList 排序前：" + JsonConvert.SerializeObject(videoDetail.sitcoms.list));

            DataPanel.SetActive(true);

            if (videoDetail.sitcoms.list != null && videoDetail.sitcoms.list.Length > 0)
            {
                //有数据 
                //快速排序
                Singleton<AlgorithmSortManager>.Instance.QuickSortMaxSitcoms(videoDetail.sitcoms.list, 0, videoDetail.sitcoms.list.Length - 1);

                //按年月 分块
                sitGroup = Singleton<AlgorithmSortManager>.Instance.GroupingSitcoms(videoDetail.sitcoms.list);

                Debug.Log($"YC ————————> SitcomsList 排序后: " + JsonConvert.SerializeObject(videoDetail.sitcoms.list));
                Debug.Log($"YC ————————> SitcomsList 分组后：" + JsonConvert.SerializeObject(sitGroup));
            }
            Singleton<Global>.Instance.PlaySceneCurrentVODDetail = videoDetail;


            // The year row is shown only when there are at least two year groups; the month row is
            // always shown.
            if (sitGroup.yearGroup.Count <= 1)
            {
                DataPanel.transform.GetChild(0).gameObject.SetActive(false);
            }
            else
            {
                DataPanel.transform.GetChild(0).gameObject.SetActive(true);
            }

            DataPanel.transform.GetChild(1).gameObject.SetActive(true);

        }
        //初始化年月按钮
        if (Singleton<Global>.Instance.isVarietyAllDate && (videoDetail.sitcoms.list != null && videoDetail.sitcoms.list.Length > 0))
        {
            //获取总集数
            episodestotal = int.Parse(videoDetail.vodInfo.sitcomnum);
            if (videoDetail.sitcoms.list.Length > episodestotal)
            {
                episodestotal = videoDetail.sitcoms.list.Length;
            }

            Debug.Log("有剧集  总集数：" + episodestotal);
            Debug.Log("有剧集  UI个数：" + varietyItem.Length);
            //设置当前显示第几个
            currentEpisodesNumber = 0;
            //设置当前显示第几页
            currentPageindex = 0;
            episodesAtpage = 0;

            currentEpisodesNumber = 0;

            if (Singleton<Global>.Instance.CurrentSitcomsList != null)
            {
                Debug.Log("YC ——————> EPG挂载 是子集");

                // For a played child, an entry matches by sitcomnum or by the played vodId, and
                // the last match in sorted order wins. If nothing matches, the index stays 0.
                for (int i = 0; i < videoDetail.sitcoms.list.Length; i++)
                {
                    if (Singleton<Global>.Instance.CurrentSitcomsList.sitcomnum == videoDetail.sitcoms.list[i].sitcomnum)
                    {
                        Debug.Log("YC ——————> EPG挂载 是子集 普通");
                        currentEpisodesNumber = i;
                    }
                    else if (Singleton<Global>.Instance.PlaySceneCurrentVod.vodId == videoDetail.sitcoms.list[i].vodId)
                    {
                        Debug.Log("YC ——————> EPG挂载 是子集 特殊");
                        currentEpisodesNumber = i;

                        Singleton<Global>.Instance.currentIsSubContent = true;
                    }
                }

                Debug.Log("YC ——————> 综艺 当前索引：" + currentEpisodesNumber + " 子集信息：\n" + JsonConvert.SerializeObject(videoDetail.sitcoms.list[currentEpisodesNumber]));
            }
            else
            {
                Debug.Log("YC ——————> EPG挂载 是父集");

                Debug.Log("YC ——————> 书签记录：" + JsonConvert.SerializeObject(videoDetail.vodInfo.bookmark));
                if (videoDetail.vodInfo.bookmark != null && videoDetail.vodInfo.bookmark.subContentID != null)
                {
                    bookmark = videoDetail.vodInfo.bookmark;
                }

                bool isHave = false;
                //选集普通处理
                if (bookmark != null)
                {
                    for (int i = 0; i < videoDetail.sitcoms.list.Length; i++)
                    {
                        if (videoDetail.sitcoms.list[i].vodId == bookmark.subContentID)
                        {
                            isHave = true;
                            Debug.Log("YC ——————> 书签记录：" + videoDetail.sitcoms.list[i].sitcomnum);
                            Singleton<Global>.Instance.CurrentSitcomsList = videoDetail.sitcoms.list[i];
                            currentEpisodesNumber = i;
                        }
                    }
                }
                //判断当前播放的集数 当前的播放集数 为 播放的第一集
                if (!isHave)
                {
                    Debug.Log("YC ——————> 读取最新一集综艺");
                    currentEpisodesNumber = 0;
                    Singleton<Global>.Instance.CurrentSitcomsList = videoDetail.sitcoms.list[0];

                }
            }
            // The global is reset to the sorted list's own entry, so the Year and Month fields
            // read in InitVarietyData come from this list.
            Singleton<Global>.Instance.CurrentSitcomsList = videoDetail.sitcoms.list[currentEpisodesNumber];

            // The next lookup is scheduled with a delay. Toggles are bound before InitVarietyData
            // turns any on, so their listeners exist when they fire.
            GetNextVarietyAll();

            InitYearAndMonthEvent();
            InitVarietyData();
        }
    }

    //处理  年月单选框按钮事件
    private void InitYearAndMonthEvent()
    {
        Debug.Log("YC ————————> 初始化 年月按钮");

        if (yearGRPCountList.Length > 0)
        {
            for (int i = 0; i < yearGRPCountList.Length; i++)
            {
                var itemtoggle = yearGRPCountList[i];

                // Listeners are removed before isOn is cleared, so resetting a toggle starts no
                // selection.
                itemtoggle.onValueChanged.RemoveAllListeners();

                itemtoggle.isOn = false;
                itemtoggle.name = i.ToString();
                itemtoggle.onValueChanged.AddListener(delegate (bool bol)
                {
                    if (bol)
                    {
                        Debug.Log("YC ————————> 初始化 年 绑定事件：" + itemtoggle.name);
                        OnClickYearToggle(int.Parse(itemtoggle.name));
                    }
                });
            }
        }
        if (mounthGRPCountList.Length > 0)
        {
            for (int i = 0; i < mounthGRPCountList.Length; i++)
            {
                var itemtoggle = mounthGRPCountList[i];

                itemtoggle.onValueChanged.RemoveAllListeners();

                itemtoggle.isOn = false;
                itemtoggle.name = i.ToString();
                itemtoggle.onValueChanged.AddListener(delegate (bool bol)
                {
                    if (bol)
                    {
                        Debug.Log("YC ————————> 初始化 月 绑定事件：" + itemtoggle.name);
                        OnClickMonthToggle(int.Parse(itemtoggle.name));
                    }
                });
            }
        }
    }

    //初始化综艺数据
    private void InitVarietyData()
    {
        yearPageMaxIndex = (sitGroup.yearGroup.Count - 1) / 3; //年组最大页索引

        yearPageMaxIndex = yearPageMaxIndex > 0 ? yearPageMaxIndex : 0;
        for (int i = 0; i < sitGroup.yearGroup.Count; i++)
        {
            if (Singleton<Global>.Instance.CurrentSitcomsList.Year == sitGroup.yearGroup[i].Year)
            {
                curYearIndex = i;
                // Three years per row page and five months per row page, e.g. month 7 is on row
                // page 1.
                curYearAtPageIndex = curYearIndex / 3;

                YearGroup yearGroup = sitGroup.yearGroup[i];
                for (int j = 0; j < yearGroup.monthGroup.Count; j++)
                {
                    if (Singleton<Global>.Instance.CurrentSitcomsList.Month == yearGroup.monthGroup[j].Month)
                    {
                        curMonthIndex = j;
                        curMonthAtPageIndex = curMonthIndex / 5;

                        Debug.Log("YC —————————————> 当前：" + sitGroup.yearGroup[curYearIndex].Year + "年：" + sitGroup.yearGroup[i].monthGroup[curMonthIndex].Month + "月" + "  节目：" + Singleton<Global>.Instance.CurrentSitcomsList.vodName);
                    }
                }
            }
        }

        //据此计算正在播放的集数是处于哪一组
        int startIndex = sitGroup.yearGroup[curYearIndex].monthGroup[curMonthIndex].startIndex;
        int count = currentEpisodesNumber;

        // Page inside the month, counted as if the current entry sat in the middle slot: e.g.
        // start 10 and current 15 give ceil(4/3) = 2, while current 10 or 11 gives page 0.
        int shengxiaCount = count - startIndex - 1;

        if (shengxiaCount <= 0)
        {
            episodesAtpage = 0;
        }
        else
        {
            episodesAtpage = Mathf.CeilToInt(shengxiaCount / 3f);
        }

        currentPageindex = episodesAtpage;

        Debug.Log("YC ——————————> 初始化 当前页索引：" + currentPageindex + "  综艺所在页索引：" + episodesAtpage);

        // RefreshYearData chains into RefreshMonthData and then draws the thumbnails, so the
        // selected year and month must be set first.
        RefreshYearData();

        //年月 按钮
        YearPageBtnShow();
        MonthPageBtnShow();
    }

    //设置年月 翻页按钮显示
    private void YearPageBtnShow()
    {
        if (curYearAtPageIndex <= 0)
        {
            previousPageYearBtn.gameObject.SetActive(false);
        }
        else
        {
            previousPageYearBtn.gameObject.SetActive(true);
        }
        if ((yearPageMaxIndex - curYearAtPageIndex) > 0)
        {
            nextPageYearBtn.gameObject.SetActive(true);
        }
        else
        {
            nextPageYearBtn.gameObject.SetActive(false);
        }
    }
    private void MonthPageBtnShow()
    {

        if (curMonthAtPageIndex <= 0)
        {
            previousPageMounthBtn.gameObject.SetActive(false);
        }
        else
        {
            previousPageMounthBtn.gameObject.SetActive(true);
        }
        // Highest month page is (month count - 1) / 5, e.g. 12 months give 2.
        if ((sitGroup.yearGroup[curYearIndex].monthGroup.Count - 1) / 5 - curMonthAtPageIndex > 0)
        {
            nextPageMounthBtn.gameObject.SetActive(true);
        }
        else
        {
            nextPageMounthBtn.gameObject.SetActive(false);
        }
    }

    //翻页按钮
    private void YearCountPageBtnClick(int pagenumber)
    {
        curYearAtPageIndex += pagenumber;

        curYearIndex = curYearAtPageIndex * 3;


        //重置当前月
        curMonthAtPageIndex = 0;
        curMonthIndex = 0;


        //点击后 1.默认将当前页显示 2. 一步一步点击
        currentPageindex = 0;
        if (currentEpisodesNumber >= sitGroup.yearGroup[curYearIndex].monthGroup[curMonthIndex].startIndex && currentEpisodesNumber <= sitGroup.yearGroup[curYearIndex].monthGroup[curMonthIndex].endIndex)
        {
            Debug.Log("YC ——————> 综艺所在月 重新赋值  当前页");
            currentPageindex = episodesAtpage;
        }

        RefreshYearData();

        YearPageBtnShow();
    }
    /// <summary>
    /// Jumps to the first month on the new row page of the selected year and redraws only the month
    /// row and the thumbnails.
    /// </summary>
    private void MonthCountPageBtnClick(int pagenumber)
    {
        curMonthAtPageIndex += pagenumber;

        curMonthIndex = curMonthAtPageIndex * 5;


        //点击后 1.默认将当前页显示 2. 一步一步点击
        currentPageindex = 0;
        if (currentEpisodesNumber >= sitGroup.yearGroup[curYearIndex].monthGroup[curMonthIndex].startIndex && currentEpisodesNumber <= sitGroup.yearGroup[curYearIndex].monthGroup[curMonthIndex].endIndex)
        {
            Debug.Log("YC ——————> 综艺所在月 重新赋值  当前页");
            currentPageindex = episodesAtpage;
        }

        RefreshMonthData();

        MonthPageBtnShow();
    }

    //刷新年 月 列表 BTN
    public void RefreshYearData()
    {
        for (int i = 0; i < yearGRPCountList.Length; i++)
        {
            yearGRPCountList[i].gameObject.SetActive(false);

            int index = curYearAtPageIndex * 3 + i;

            if (index < sitGroup.yearGroup.Count)
            {
                yearGRPCountList[i].gameObject.SetActive(true);

                yearGRPCountList[i].transform.GetChild(1).GetComponent<TextMeshProUGUI>().text = sitGroup.yearGroup[index].Year;

                if (index == curYearIndex)
                {
                    yearGRPCountList[i].isOn = true;
                }
            }
        }

        RefreshMonthData();
    }

    //刷新月列表的按钮事件
    public void RefreshMonthData()
    {
        for (int i = 0; i < mounthGRPCountList.Length; i++)
        {
            mounthGRPCountList[i].gameObject.SetActive(false);

            int index = curMonthAtPageIndex * 5 + i;

            if (index < sitGroup.yearGroup[curYearIndex].monthGroup.Count)
            {
                mounthGRPCountList[i].gameObject.SetActive(true);

                mounthGRPCountList[i].transform.GetChild(1).GetComponent<TextMeshProUGUI>().text = sitGroup.yearGroup[curYearIndex].monthGroup[index].Month;

                if (index == curMonthIndex)
                {
                    mounthGRPCountList[i].isOn = true;

                }
            }
        }

        isInitVariety = false;
        InitShowVarietyAll();
    }


    //点击年响应事件
    public void OnClickYearToggle(int i)
    {
        if (isInitVariety) return;
        Debug.Log("YC ————————> 点击 年按钮：" + i);

        int index = curYearAtPageIndex * 3 + i;

        if (index < sitGroup.yearGroup.Count && index >= 0)
        {
            //点击后 1.默认将当前页显示 2. 一步一步点击 
            curYearIndex = index;
            curMonthIndex = 0;
            curMonthAtPageIndex = 0;
            currentPageindex = 0;
            if (currentEpisodesNumber >= sitGroup.yearGroup[curYearIndex].monthGroup[curMonthIndex].startIndex && currentEpisodesNumber <= sitGroup.yearGroup[curYearIndex].monthGroup[curMonthIndex].endIndex)
            {
                Debug.Log("YC ——————> 综艺所在月 重新赋值  当前页");
                currentPageindex = episodesAtpage;
            }

            Debug.Log("YC ————————> 年 索引：" + curYearIndex + "  月所在页索引：" + curMonthAtPageIndex);
            RefreshMonthData();
        }

        MonthPageBtnShow();
    }
    //点击月响应事件
    public void OnClickMonthToggle(int i)
    {
        if (isInitVariety) return;
        Debug.Log("YC ————————> 点击 月按钮：" + i);

        int index = curMonthAtPageIndex * 5 + i;
        if (index < sitGroup.yearGroup[curYearIndex].monthGroup.Count && index >= 0)
        {
            curMonthIndex = index;

            //点击后 1.默认将当前页显示 2. 一步一步点击 
            currentPageindex = 0;
            if (currentEpisodesNumber >= sitGroup.yearGroup[curYearIndex].monthGroup[curMonthIndex].startIndex && currentEpisodesNumber <= sitGroup.yearGroup[curYearIndex].monthGroup[curMonthIndex].endIndex)
            {
                Debug.Log("YC ——————> 综艺所在月 重新赋值  当前页");
                currentPageindex = episodesAtpage;
            }

            MonthGroup mon = sitGroup.yearGroup[curYearIndex].monthGroup[index];

            Debug.Log("YC ————————> 当前月：" + mon.Month + "  开始索引：" + mon.startIndex + "  结束索引：" + mon.endIndex);
            InitShowVarietyAll();
        }
    }

    //首页显示综艺
    private void InitShowVarietyAll()
    {
        int startIndex = sitGroup.yearGroup[curYearIndex].monthGroup[curMonthIndex].startIndex;
        int endIndex = sitGroup.yearGroup[curYearIndex].monthGroup[curMonthIndex].endIndex;
        int count = endIndex + 1;

        Debug.Log("YC ————————————> 初始化 显示综艺  当前页索引：" + currentPageindex + "   综艺显示个数：" + (count - startIndex));
        Debug.Log("YC ————————————> 初始化 显示综艺  currentEpisodesNumber：" + currentEpisodesNumber + "   endIndex：" + endIndex);

        for (int i = 0; i < varietyItem.Length; i++)
        {
            varietyItem[i].gameObject.SetActive(false);

            varietyItem[i].StopAnim();
            // Checked against the month on every slot; first and last entries of the month fall
            // through to the page-aligned layout.
            if (currentEpisodesNumber > startIndex && currentEpisodesNumber < endIndex)
            {
                Debug.Log("YC ————————————> 分组 综艺  中间");
                //高亮设置

                int curIndex = currentEpisodesNumber;
                switch (i)
                {
                    case 0:
                        curIndex = currentEpisodesNumber - 1;
                        break;
                    case 1:
                        curIndex = currentEpisodesNumber;
                        varietyItem[i].StartAnim();
                        break;
                    case 2:
                        curIndex = currentEpisodesNumber + 1;
                        break;
                }
                if (curIndex < count)
                {
                    varietyAtPageMaxIndex = curIndex;
                    varietyItem[i].gameObject.SetActive(true);

                    varietyItem[i].InitData(videoDetail.sitcoms.list[curIndex]);

                }
            }
            else
            {
                Debug.Log("YC ————————————> 分组 综艺  非中间");

                //向下取整
                int pageCount = (endIndex - startIndex) / 3;  //本月份所有的页数
                int groupPageIndex = currentPageindex > pageCount ? pageCount : currentPageindex;//页索引 纠正
                int index = startIndex + (groupPageIndex * varietyItem.Length) + i;
                Debug.Log("YC ————————————> 分组 综艺  非中间  每个Item的真实索引：" + index);
                if (index < count && index >= 0)
                {
                    if (videoDetail.sitcoms.list[index].vodId == videoDetail.sitcoms.list[currentEpisodesNumber].vodId)
                    {
                        varietyItem[i].StartAnim();
                    }
                    varietyItem[i].gameObject.SetActive(true);

                    varietyItem[i].InitData(videoDetail.sitcoms.list[index]);

                    varietyAtPageMaxIndex = index;
                }
            }
        }
        Debug.Log("YC ————————————> 初始化 显示综艺时  当前页的综艺最大索引：" + varietyAtPageMaxIndex);

        //综艺翻页 按钮处理显示
        VarietyPageBtnShowAll();
    }
    private void MiddleShowVarietyAll(SitcomsList sitcoms)
    {
        if (Singleton<Global>.Instance.isVarietyAllDate)//全日期
        {
            UpdateVarietyShowAll(sitcoms);
        }
    }
    //更新状态
    private void VarietyPageBtnShowAll()
    {
        int startIndex = sitGroup.yearGroup[curYearIndex].monthGroup[curMonthIndex].startIndex;
        int endIndex = sitGroup.yearGroup[curYearIndex].monthGroup[curMonthIndex].endIndex;

        if (currentEpisodesNumber >= startIndex && currentEpisodesNumber <= endIndex)
        {
            // Works out to current - 2 + 3*(page - its page), e.g. current 15 on its own page
            // gives 13; next hides when this or the last drawn index reaches the month end.
            int pageOffset = (currentPageindex - episodesAtpage) * 3 - 1;
            int maxIndex = (currentEpisodesNumber - 1) + pageOffset;
            Debug.Log("YC ——————> 综艺所在月 重新赋值  startIndex: " + startIndex + "  endIndex: " + endIndex);
            Debug.Log("YC ————————————> 综艺翻页按钮显示 maxIndex: " + maxIndex + "  currentPageindex" + currentPageindex);
            if (maxIndex >= endIndex || varietyAtPageMaxIndex >= endIndex)
            {
                nextPageVarietyBtn.gameObject.SetActive(false);
            }

            else
            {
                nextPageVarietyBtn.gameObject.SetActive(true);
            }
        }
        else
        {

            // e.g. start 10, end 17: page 1 gives 16 - 1 = 15, so next shows; page 2 gives 19 - 1
            // = 18, so next hides.
            int maxCount = startIndex + ((currentPageindex + 1) * 3);
            if (maxCount - 1 >= endIndex)
            {
                nextPageVarietyBtn.gameObject.SetActive(false);
            }

            else
            {
                nextPageVarietyBtn.gameObject.SetActive(true);
            }
        }

        if (currentPageindex <= 0)
        {
            previousPageVarietyBtn.gameObject.SetActive(false);
        }
        else
        {
            var distance = endIndex - startIndex;
            Debug.Log("YC ——————> 差值: " + distance);
            if (distance > 2)
            {
                previousPageVarietyBtn.gameObject.SetActive(true);
            }
            else
            {
                previousPageVarietyBtn.gameObject.SetActive(false);
            }

        }

    }
    //翻页显示综艺
    private void TurnPageShowVarietyAll()
    {
        Debug.Log("YC ——————> TurnPageShowVariety 翻页后 当前页的索引: " + currentPageindex);
        int startIndex = sitGroup.yearGroup[curYearIndex].monthGroup[curMonthIndex].startIndex;
        int endIndex = sitGroup.yearGroup[curYearIndex].monthGroup[curMonthIndex].endIndex;
        int count = endIndex + 1;


        // C# keeps the sign of a remainder, so an entry before the month start would give a
        // negative value; the override below replaces it.
        int remainder = (currentEpisodesNumber - startIndex) % varietyItem.Length;

        //跨月份特殊处理
        if (currentEpisodesNumber < startIndex || currentEpisodesNumber > endIndex)
        {
            Debug.Log("YC ——————> 当前翻页在其他分组");
            // For an entry in another month, any window is page-aligned from this month's start.
            remainder = 1;
        }
        Debug.Log("YC ——————> 综艺  所在页索引：" + episodesAtpage + "   YC ——————> 当前页的索引：" + currentPageindex);
        switch (remainder)
        {
            case 1:
                Debug.Log("YC ——————> 综艺  原始数据  在  中间");
                for (int i = 0; i < varietyItem.Length; i++)
                {
                    varietyItem[i].gameObject.SetActive(false);

                    varietyItem[i].StopAnim();

                    // e.g. start 10 on page 1 gives 13, 14 and 15.
                    int index = i + (currentPageindex * varietyItem.Length) + startIndex;

                    if (index < count && index >= startIndex)
                    {
                        if (index == currentEpisodesNumber)
                        {
                            Debug.Log("YC ——————————> 中间 高亮");
                            varietyItem[i].StartAnim();
                        }
                        varietyAtPageMaxIndex = index;

                        varietyItem[i].gameObject.SetActive(true);

                        varietyItem[i].InitData(videoDetail.sitcoms.list[index]);
                    }
                }

                Debug.Log("YC ——————> 设置 当前页 综艺最大索引: " + varietyAtPageMaxIndex);

                VarietyPageBtnShowAll();

                break;
            case 0:
                Debug.Log("YC ——————> 综艺  原始数据  在  顶部");

                for (int i = 0; i < varietyItem.Length; i++)
                {
                    varietyItem[i].gameObject.SetActive(false);

                    varietyItem[i].StopAnim();

                    // On page 0 the window always starts at the month start. The button refresh
                    // inside the loop runs once per slot.
                    if (currentPageindex <= 0)
                    {
                        int index = i + startIndex;
                        if (index < count && index >= startIndex)
                        {
                            if (index == currentEpisodesNumber)
                            {
                                varietyItem[i].StartAnim();
                            }
                            varietyAtPageMaxIndex = index;
                            varietyItem[i].gameObject.SetActive(true);
                            varietyItem[i].InitData(videoDetail.sitcoms.list[index]);
                        }

                        VarietyPageBtnShowAll();
                    }
                    else if (currentPageindex != episodesAtpage)
                    {
                        Debug.Log("YC ——————> 综艺  顶部  不是综艺所在页：" + i);

                        //满足条件 不处于中间

                        //当前页比综艺所在页大几倍
                        int multiple = currentPageindex - episodesAtpage;

                        // Other pages start at current - 1 plus three per page of distance, e.g.
                        // current 13 on page 1 viewed from page 2 gives 15, 16 and 17.
                        int curCount = (currentEpisodesNumber - 1) + (multiple * 3);
                        int index = i + curCount;
                        if (index < count && index >= startIndex)
                        {
                            if (index == currentEpisodesNumber)
                            {
                                varietyItem[i].StartAnim();
                            }
                            varietyAtPageMaxIndex = index;
                            varietyItem[i].gameObject.SetActive(true);
                            varietyItem[i].InitData(videoDetail.sitcoms.list[index]);
                        }

                        VarietyPageBtnShowAll();

                    }
                    else
                    {
                        Debug.Log("YC ——————> 综艺  顶部  综艺所在页：" + i);

                        // On the current entry's own page the layout is rebuilt around it. This
                        // call sits inside the slot loop, so it runs once per slot.
                        MiddleShowVarietyAll(videoDetail.sitcoms.list[currentEpisodesNumber]);
                    }
                }
                break;
            case 2:
                Debug.Log("YC ——————> 综艺  原始数据  在  底部");

                for (int i = 0; i < varietyItem.Length; i++)
                {
                    varietyItem[i].gameObject.SetActive(false);

                    varietyItem[i].StopAnim();


                    if (currentPageindex <= 0)
                    {
                        int index = i + startIndex;
                        if (index < count && index >= startIndex)
                        {
                            if (index == currentEpisodesNumber)
                            {
                                varietyItem[i].StartAnim();
                            }
                            varietyAtPageMaxIndex = index;
                            varietyItem[i].gameObject.SetActive(true);
                            varietyItem[i].InitData(videoDetail.sitcoms.list[index]);
                        }

                        VarietyPageBtnShowAll();
                    }

                    else if (currentPageindex != episodesAtpage)
                    {
                        Debug.Log("YC ——————> 综艺  底部  不是综艺所在页：" + i);
                        //满足条件 不处于中间

                        //当前页比综艺所在页大几倍
                        int multiple = currentPageindex - episodesAtpage;

                        // Same alignment as for remainder 0: the window starts three entries per
                        // page after the centred window's first entry.
                        int curCount = (currentEpisodesNumber - 1) + (multiple * 3);

                        int index = i + curCount;
                        if (index < count && index >= startIndex)
                        {
                            if (index == currentEpisodesNumber)
                            {
                                varietyItem[i].StartAnim();
                            }
                            varietyAtPageMaxIndex = index;
                            varietyItem[i].gameObject.SetActive(true);
                            varietyItem[i].InitData(videoDetail.sitcoms.list[index]);
                        }

                        VarietyPageBtnShowAll();

                    }
                    else
                    {
                        Debug.Log("YC ——————> 综艺  底部  综艺所在页：" + i);

                        MiddleShowVarietyAll(videoDetail.sitcoms.list[currentEpisodesNumber]);
                    }
                }
                break;
        }
    }

    // 更新数据
    private void UpdateVarietyShowAll(SitcomsList sitcoms)
    {
        if (Singleton<Global>.Instance.isVarietyAllDate)
        {
            currentEpisodesNumber = sitcoms.markIndex;
            Singleton<Global>.Instance.CurrentSitcomsList = videoDetail.sitcoms.list[currentEpisodesNumber];

            InitVarietyData();

            OnClickRefreshVarietyData();
        }
    }

    /// <summary>
    /// Redraws the selected month with the current entry visible. It is centred inside the month,
    /// in the first slot at the month start, or in the last slot at the month end. It then sets
    /// both paging buttons and recomputes the current entry's page.
    /// </summary>
    private void OnClickRefreshVarietyData()
    {
        int startIndex = sitGroup.yearGroup[curYearIndex].monthGroup[curMonthIndex].startIndex;
        int endIndex = sitGroup.yearGroup[curYearIndex].monthGroup[curMonthIndex].endIndex;

        int distance = endIndex - startIndex;

        // An entry past the selected month's end sends everything back through InitVarietyData to
        // reselect its month.
        if (currentEpisodesNumber > endIndex)//超过 选中月最大值
        {
            InitVarietyData();

            return;
        }

        for (int i = 0; i < varietyItem.Length; i++)
        {
            varietyItem[i].gameObject.SetActive(false);

            varietyItem[i].StopAnim();


            int curIndex = currentEpisodesNumber;

            if (currentEpisodesNumber > startIndex && currentEpisodesNumber < endIndex)
            {
                Debug.Log("YC ——————> 分组 综艺 中间索引 currentEpisodesNumber: " + currentEpisodesNumber);
                //在中间
                switch (i)
                {
                    case 0:
                        curIndex = currentEpisodesNumber - 1;
                        break;
                    case 1:
                        curIndex = currentEpisodesNumber;
                        break;
                    case 2:
                        curIndex = currentEpisodesNumber + 1;
                        break;
                }
            }
            else
            {
                // At the month start the window is start, start+1 and start+2, and anything past
                // the end is skipped below.
                if ((currentEpisodesNumber - startIndex) == 0)
                {
                    curIndex = startIndex + i;
                }
                else if (currentEpisodesNumber == endIndex)
                {
                    Debug.Log("currentEpisodesNumber：" + currentEpisodesNumber);
                    // At the month end the window is shifted back, e.g. end 17 with 8 entries
                    // shows 15, 16 and 17. With two entries it shows 16 and 17, and the third
                    // slot's index falls past the end.
                    curIndex = currentEpisodesNumber + i;

                    if (distance <= 1 && i <= 1)//只有2个综艺
                    {
                        curIndex = curIndex - 1;
                    }
                    else if (distance >= 2)
                    {
                        curIndex = curIndex - 2;
                    }
                    Debug.Log("i：" + i + "  curIndex：" + curIndex);
                }

            }

            if (curIndex == currentEpisodesNumber)
            {
                varietyItem[i].StartAnim();
            }


            // Only an upper bound is checked; lower indices come from the shifts above, which stay
            // at or after the month start.
            if (curIndex <= endIndex)
            {
                varietyAtPageMaxIndex = curIndex;

                varietyItem[i].gameObject.SetActive(true);

                varietyItem[i].InitData(videoDetail.sitcoms.list[curIndex]);
            }
        }

        //显示按钮 左右翻页
        if (distance <= 2)
        {
            previousPageVarietyBtn.gameObject.SetActive(false);
            nextPageVarietyBtn.gameObject.SetActive(false);
        }
        else
        {
            if (currentEpisodesNumber - startIndex <= 1)
            {
                previousPageVarietyBtn.gameObject.SetActive(false);
            }
            else
            {
                previousPageVarietyBtn.gameObject.SetActive(true);
            }

            if (currentEpisodesNumber >= endIndex - 1)
            {
                nextPageVarietyBtn.gameObject.SetActive(false);
            }
            else
            {
                nextPageVarietyBtn.gameObject.SetActive(true);
            }
        }

        //综艺所在页也改变
        int shengxiaCount = currentEpisodesNumber - startIndex - 1;

        if (shengxiaCount <= 0)
        {
            episodesAtpage = 0;
        }
        else
        {
            episodesAtpage = Mathf.CeilToInt(shengxiaCount / 3f);
        }

        currentPageindex = episodesAtpage;

        Debug.Log("YC ——————————> 当前页索引：" + currentPageindex + "  综艺所在页索引：" + episodesAtpage);
    }















    /// <summary>
    /// Dated mode moves both the page and varietyAtPageMaxIndex by one before redrawing. All-date
    /// mode moves only the page and lets TurnPageShowVarietyAll pick the window.
    /// </summary>
    private void VarietyCountPageBtnClick(int pagenumber)
    {
        if (!Singleton<Global>.Instance.isVarietyAllDate)
        {
            varietyAtPageMaxIndex += pagenumber;
            currentPageindex += pagenumber;

            //当前页
            TurnPageShowVariety();
        }
        else
        {
            //全日期 综艺
            Debug.Log("综艺 翻页");
            currentPageindex += pagenumber;

            //当前页
            TurnPageShowVarietyAll();
        }

    }

    //点击回调
    private void GetPlayUrlVariety(SitcomsList sitcoms)
    {
        Debug.Log("YC ——————> 综艺播放 回调：" + sitcoms.vodName);
        SetCurrentItemVod(sitcoms.vodId, sitcoms.cpId, sitcoms.vodName);
        Singleton<APIHelper>.Instance.PlayVod(sitcoms.vodId, sitcoms.mediafiles[0].mediaFileId, new APIHelper.APIHelperCallback((bool success, string message, object data, HttpHelperRequest request, HttpHelperResponse response) =>
        {
            PlayVodRespVo playvodinfo = null;

            if (success)
            {
                playvodinfo = data as PlayVodRespVo;
                Singleton<Global>.Instance.CurrentVideoPlayinfo = playvodinfo;

                voidePlayManager.isCheckHead = true;
                mediaPlayer.RePlay(playvodinfo, playvodinfo.playURL);

                Singleton<Global>.Instance.CurrentSitcomsList = Singleton<Global>.Instance.NextSitcomsList;

                // In dated mode both calls move the current index: UpdateVarietyShow finds it by
                // vodId, then MiddleShowVariety sets it from the entry's index and recentres. In
                // all-date mode the second call does nothing.
                UpdateVarietyShow(sitcoms);
                MiddleShowVariety(sitcoms);
            }
            else
            {
                playvodinfo = new PlayVodRespVo();
                playvodinfo.playURL = Singleton<Global>.Instance.CurrentVideoPlayinfo.playURL;
                mediaPlayer.RePlay(playvodinfo, playvodinfo.playURL);
            }
        }));
    }


    //更新数据
    private void UpdateVarietyShow(SitcomsList sitcoms)
    {
        if (!Singleton<Global>.Instance.isVarietyAllDate)//不是全日期
        {
            Debug.Log("YC ——————> 非全日期   计算当前页综艺索引,更新综艺显示");

            for (int i = 0; i < videoDetail.sitcoms.list.Length; i++)
            {
                if (videoDetail.sitcoms.list[i].vodId == sitcoms.vodId)
                {
                    currentEpisodesNumber = i;
                    varietyAtPageMaxIndex = i;
                }
            }
            // e.g. index 7 with 3 slots gives page 2.
            episodesAtpage = currentEpisodesNumber / varietyItem.Length;
            currentPageindex = episodesAtpage;

            VarietyPageBtnShow();

            GetNextVarietyAll();
        }
        else
        {   //全日期
            Debug.Log("YC ——————> 全日期   计算当前页综艺索引,更新综艺显示");

            UpdateVarietyShowAll(sitcoms);
            GetNextVarietyAll();
        }
    }



    //处理 下一集数据
    private void GetNextVarietyAll()
    {
        StartCoroutine(DelayGetNextVariety(1.0f));
    }

    /// <summary>
    /// Both branches set NextSitcomsList to the list entry after the current index, or to null at
    /// the end of the list. In all-date mode this is the next entry in sorted order, not in the
    /// original order.
    /// </summary>
    IEnumerator DelayGetNextVariety(float time)
    {
        yield return new WaitForSeconds(time);

        if (!Singleton<Global>.Instance.isVarietyAllDate)
        {
            int index = currentEpisodesNumber + 1;
            Debug.Log("YC ————————> 非全日期  获取下一集综艺 索引：" + index);

            if (index < videoDetail.sitcoms.list.Length && index > 0)
            {
                Singleton<Global>.Instance.NextSitcomsList = videoDetail.sitcoms.list[index];
                Debug.Log("YC ————————> 非全日期 下一集综艺：" + Singleton<Global>.Instance.NextSitcomsList.vodName);
            }
            else
            {
                Singleton<Global>.Instance.NextSitcomsList = null;
                Debug.Log("YC ————————> 非全日期 没有 下一集综艺");
            }
        }
        else
        {
            //全日期 综艺
            int index = currentEpisodesNumber + 1;
            Debug.Log("YC ————————> 全日期 下一集综艺 索引：" + index);

            if (index < videoDetail.sitcoms.list.Length && index > 0)
            {
                Singleton<Global>.Instance.NextSitcomsList = videoDetail.sitcoms.list[index];
                Debug.Log("YC ————————> 全日期 下一集综艺：" + Singleton<Global>.Instance.NextSitcomsList.vodDate);

            }
            else
            {
                Singleton<Global>.Instance.NextSitcomsList = null;
                Debug.Log("YC ————————> 全日期 没有 下一集综艺");

            }
        }
    }


    //====================================================================================================================
    private void SetCurrentItemVod(string vodId, string cpId, string vodName)
    {
        Singleton<Global>.Instance.CurrentPlaySenceType = "4";
        Singleton<Global>.Instance.CurrentItemVod.vodId = vodId;
        Singleton<Global>.Instance.CurrentItemVod.cpId = cpId;
        Singleton<Global>.Instance.CurrentItemVod.vodName = vodName;
    }





















}
