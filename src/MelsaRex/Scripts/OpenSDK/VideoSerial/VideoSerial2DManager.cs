/*
 * Builds and drives the 2D play scene's episode picker, either a numbered grid for series or a
 * thumbnail list for variety shows. Start picks which panel to show from Global.isSerial and
 * isVariety, then VideoDataShow either requests the first parent's detail or uses the current
 * detail directly. The handlers store that detail, pick the current entry from
 * Global.CurrentSitcomsList, the bookmark or the first entry, and then build the UI. A click or an
 * autoplay call stores the item identity, requests a play URL and restarts the player. On success
 * they update the current and next entries. All state crosses to other code through
 * Singleton<Global>: CurrentSitcomsList, NextSitcomsList and PlaySceneCurrentVODDetail.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ZENNETO.StanderMobile.Utilites;
using DG.Tweening;
using Grit.Core;
using Mirevik;
using Newtonsoft.Json;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using WelvaVan;

public class VideoSerial2DManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it refers to the most recently awakened manager.
    /// </summary>
    public static VideoSerial2DManager Instance;
    public VoidePlayManager voidePlayManager;
    private AVProMediaPlayManager mediaPlayer;
    public GameObject TV_Selection;
    public GameObject Selection;

    public Transform varietyTf;
    public GameObject varietyPrefab;
    /// <summary>
    /// Mirrors Global.PlaySceneCurrentVODDetail as set by the two handlers; every index lookup
    /// below reads sitcoms.list through this field.
    /// </summary>
    private VRVodDetailRespVo videoDetail;
    bool isFirst = true;

    /// <summary>
    /// Episode number (sitcomnum, starting at 1), distinct from curEpisodesIndex, which is a
    /// position in sitcoms.list.
    /// </summary>
    int currentEpisodesNumber = 1;

    Bookmark bookmark;
    int currentVarietyIndex;
    public UnityEngine.UI.Scrollbar varietyScrollbar;
    VarietyVideoThumbItem[] varietys;

    public static Action VideoShow;
    public static Action<int> UpdateVariety;
    #region 选集
    public Transform episodesTf;
    public GameObject episodesPrefab;
    public UnityEngine.UI.Scrollbar episodesScrollbar;
    /// <summary>
    /// Holds only the enabled grid buttons, filled in ascending episode number; click indices are
    /// later used as positions in sitcoms.list, so the two line up when the list is ordered by
    /// sitcomnum without duplicates.
    /// </summary>
    private Button[] episodesBtns;
    private int episodestotal;
    private int curEpisodesIndex;
    #endregion

    public CanvasGroup cg;
    private void Awake()
    {
        Instance = this;
    }


    // Start is called before the first frame update
    void Start()
    {
        mediaPlayer = Singleton<AVProMediaPlayManager>.Instance;
        // Three outcomes: not serial hides both panels, serial variety shows Selection, serial
        // non-variety shows TV_Selection.
        if (Singleton<Global>.Instance.isSerial)
        {
            //变量存储ture,剧集存储false;
            if (Singleton<Global>.Instance.isVariety)
            {
                TV_Selection.SetActive(false);
                Selection.SetActive(true);
            }
            else
            {
                TV_Selection.SetActive(true);
                Selection.SetActive(false);
            }
        }
        else
        {
            TV_Selection.SetActive(false);
            Selection.SetActive(false);
        }

        VideoDataShow();
    }

    private void OnEnable()
    {
    }




    public void VideoDataShow()
    {
        Debug.Log("KM ————————> 2D 加载 视频数据");
        //挂在父集 
        if (Singleton<Global>.Instance.CurrentVODDetail.fathervodlist != null && Singleton<Global>.Instance.CurrentVODDetail.fathervodlist.Length > 0)
        {
            // When the current detail hangs under a parent, the first parent's detail is fetched
            // and the callback builds the UI; the variety request passes an extra "1" argument.
            Singleton<Global>.Instance.currentIsSubContent = false;
            if (Singleton<Global>.Instance.isVariety)
            {
                Singleton<APIHelper>.Instance.VRVodDetail(Singleton<Global>.Instance.CurrentVODDetail.fathervodlist[0].vodid, VideoDetailCallback, "1");
                return;
            }
            else
            {
                Singleton<APIHelper>.Instance.VRVodDetail(Singleton<Global>.Instance.CurrentVODDetail.fathervodlist[0].vodid, VideoDetailCallback);
                return;
            }
        }

        Debug.Log("KM ————————> 海报是父集");
        //海报自身是父集
        if (Singleton<Global>.Instance.isVariety)
        {
            // Without a parent list, the poster's own detail already held in Global is used
            // directly.
            VarietyDetailHandler(Singleton<Global>.Instance.PlaySceneCurrentVODDetail);
        }
        else
        {
            VideoDetailHandler(Singleton<Global>.Instance.PlaySceneCurrentVODDetail);
        }
    }



    private void VideoDetailCallback(bool success, string message, object data, SydeviaSDK.Network.HttpHelperRequest request, SydeviaSDK.Network.HttpHelperResponse response)
    {
        // A failed request does nothing, and any exception thrown while building the UI is
        // discarded here, leaving the panel as it was.
        try
        {
            if (success)
            {
                VRVodDetailRespVo vodDetail = (VRVodDetailRespVo)data;
                //视频有些是独立的 有些是挂在父集下的
                if (Singleton<Global>.Instance.isVariety)
                {
                    Debug.Log("KM ————————> 2D 父集 挂的子集 综艺");
                    VarietyDetailHandler(vodDetail);
                }
                else
                {
                    Debug.Log("KM ————————> 2D 父集 挂的子集 选集");
                    VideoDetailHandler(vodDetail);
                }
            }
        }
        catch (Exception)
        {

        }
    }

    #region 选集 
    private void VideoDetailHandler(VRVodDetailRespVo vodDetail)
    {
        // Cleared so a bookmark from an earlier detail is never reused.
        bookmark = null;
        Singleton<Global>.Instance.PlaySceneCurrentVODDetail = vodDetail;
        videoDetail = Singleton<Global>.Instance.PlaySceneCurrentVODDetail;
        // For non-serial content the detail is still stored in Global, but no grid is built.
        if (!Singleton<Global>.Instance.isSerial)
        {
            return;
        }


        if (videoDetail.sitcoms.list != null && videoDetail.sitcoms.list.Length > 0)
        {
            // The total starts from vodInfo.sitcomnum and is raised to the last entry's number if
            // that is larger, e.g. "20" with a last entry of "24" gives 24 buttons; an empty value
            // keeps the previous total, and int.Parse throws on non-numeric text.
            if (!string.IsNullOrEmpty(videoDetail.vodInfo.sitcomnum))
            {
                episodestotal = int.Parse(videoDetail.vodInfo.sitcomnum);
            }

            var lastIndex = videoDetail.sitcoms.list.Length - 1;
            var lastEpisodes = videoDetail.sitcoms.list[lastIndex];

            if (int.Parse(lastEpisodes.sitcomnum) > episodestotal)
            {
                episodestotal = int.Parse(lastEpisodes.sitcomnum);
            }

            Debug.Log("有剧集  总集数：" + episodestotal);

            // Sized to the list length; InitEpisodesData fills one slot per enabled button.
            episodesBtns = new Button[videoDetail.sitcoms.list.Length];

            // A known current entry means a child opened under its parent: the entry whose vodId
            // equals PlaySceneCurrentVod.vodId wins (the last match, since there is no break),
            // setting the number from its index and reloading CurrentSitcomsList by sitcomnum;
            // with no match, the number parsed from the existing entry stays.
            if (Singleton<Global>.Instance.CurrentSitcomsList != null)
            {
                //父集挂的子集
                int.TryParse(Singleton<Global>.Instance.CurrentSitcomsList.sitcomnum, out currentEpisodesNumber);
                Debug.Log("KM ——————> EPG挂载  子集  集号: " + currentEpisodesNumber);

                foreach (var item in videoDetail.sitcoms.list)
                {
                    if (Singleton<Global>.Instance.PlaySceneCurrentVod.vodId == item.vodId)
                    {
                        Debug.Log("KM ——————> EPG vodId：" + Singleton<Global>.Instance.PlaySceneCurrentVod.vodId + " 子集索引：" + item.vodId + " 子集：" + item.vodId);
                        int.TryParse(item.index, out currentEpisodesNumber);
                        Singleton<Global>.Instance.CurrentSitcomsList = _GetSitcomData(item.sitcomnum);
                        Singleton<Global>.Instance.currentIsSubContent = true;
                    }
                }


            }
            else
            {
                Debug.Log("KM ——————> EPG挂载  父集");
                // The bookmark counts only when subContentID is set; the loop has no break, so the
                // last matching entry wins, and with no match playback falls back to list[0] as
                // episode 1.
                if (videoDetail.vodInfo.bookmark != null && videoDetail.vodInfo.bookmark.subContentID != null)
                    bookmark = videoDetail.vodInfo.bookmark;

                bool isFound = false;
                if (bookmark != null)
                {
                    for (int i = 0; i < videoDetail.sitcoms.list.Length; i++)
                    {
                        if (videoDetail.sitcoms.list[i].vodId == bookmark.subContentID)
                        {
                            isFound = true;
                            Debug.Log("第  ：集" + videoDetail.sitcoms.list[i].sitcomnum);
                            Singleton<Global>.Instance.CurrentSitcomsList = videoDetail.sitcoms.list[i];
                            int.TryParse(videoDetail.sitcoms.list[i].sitcomnum, out currentEpisodesNumber);
                            Debug.Log(" ------" + Singleton<Global>.Instance.CurrentSitcomsList.mediafiles.Length);
                        }
                    }
                }

                if (!isFound)
                {
                    Debug.Log("没找到            走第 1集");
                    currentEpisodesNumber = 1;
                    Singleton<Global>.Instance.CurrentSitcomsList = videoDetail.sitcoms.list[0];
                    Debug.Log(" ------" + Singleton<Global>.Instance.CurrentSitcomsList.mediafiles.Length);
                }

            }


            Debug.Log("2D 选集 当前集号：" + currentEpisodesNumber);
            // The 1-based index becomes a list position clamped at zero, e.g. "3" gives 2 and "0"
            // gives 0; the next-episode lookup below reads this value, so it must be set first,
            // and the grid is built last.
            curEpisodesIndex = int.Parse(Singleton<Global>.Instance.CurrentSitcomsList.index) - 1;
            curEpisodesIndex = curEpisodesIndex >= 0 ? curEpisodesIndex : 0;
            Debug.Log("2D 选集 在列表中索引：" + currentEpisodesNumber);
            //数据准备完
            GetNextSitcoms();

            //选集  表现逻辑 最后执行 
            InitEpisodesData();

        }
    }

    private void InitEpisodesData()
    {
        // Destroy is deferred to the end of the frame, so childCount stays constant while this
        // loop walks the old buttons.
        for (int i = 0; i < episodesTf.childCount; i++)
        {
            episodesTf.GetChild(i).GetComponent<Button>().onClick.RemoveAllListeners();
            GameObject.DestroyObject(episodesTf.GetChild(i).gameObject);
        }
        //知道返回集数 没有节目信息 显示界面
        Debug.Log("按钮数量：" + episodestotal + "   后台返回集数：" + videoDetail.sitcoms.list.Length);

        int index = 0;
        // One button per number 1..episodestotal, disabled unless some entry has that sitcomnum;
        // e.g. a total of 5 with entries 1, 2 and 4 leaves buttons 3 and 5 disabled and names the
        // enabled ones "0", "1" and "2".
        for (int i = 0; i < episodestotal; i++)
        {
            GameObject episodesItem = GameObject.Instantiate(episodesPrefab, episodesTf);

            // In the prefab, child 1 is the teaser marker and child 0 holds the number label.
            Transform Teaser = episodesItem.transform.GetChild(1);
            Teaser.gameObject.SetActive(false);

            var episodesBtn = episodesItem.transform.GetComponent<Button>();
            //默认不可用
            episodesBtn.interactable = false;


            int showEpisodes = i + 1;
            for (int z = 0; z < videoDetail.sitcoms.list.Length; z++)
            {
                int sitcomnum = int.Parse(videoDetail.sitcoms.list[z].sitcomnum);
                if (showEpisodes == sitcomnum)
                {
                    //可用
                    episodesBtn.interactable = true;
                    // The button's name carries its position in episodesBtns; the click listener
                    // parses it back, so renaming the object elsewhere would change which entry
                    // plays.
                    episodesBtn.name = index.ToString();

                    var colors = episodesBtn.colors;
                    colors.normalColor = new Color32(99, 99, 99, 125);
                    // The current episode gets the orange normal colour; the others get
                    // translucent grey.
                    if (showEpisodes == currentEpisodesNumber)
                    {
                        Debug.Log(" 第：" + currentEpisodesNumber + "集高亮");
                        colors.normalColor = new Color32(233, 145, 12, 255);
                    }

                    episodesItem.transform.GetComponent<Button>().colors = colors;

                    SetTip(Teaser, videoDetail.sitcoms.list[z].custContentType);
                    //只有可用按钮 才有事件
                    episodesBtn.onClick.AddListener(() =>
                    {
                        OnClickBtnEvent(int.Parse(episodesBtn.name));
                    });

                    episodesBtns[index] = episodesBtn;
                    index++;

                }
            }
            episodesBtn.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = (i + 1).ToString();
        }
        Debug.Log($" 拥有 按钮  个数：{episodesBtns.Length}");


        // The grid is laid out four per row at 210 units per row; e.g. 10 episodes give 3 rows and
        // a height of 630, and episode 6 gives row ceil(5/4)=2, so the scrollbar value is
        // 1-2/3≈0.33.
        int lineCount = Mathf.CeilToInt(episodestotal / 4f);
        episodesTf.GetComponent<RectTransform>().sizeDelta = new Vector2(episodesTf.GetComponent<RectTransform>().sizeDelta.x, lineCount * 210);

        int lineIndex = Mathf.CeilToInt((currentEpisodesNumber - 1) / 4f);
        float value = 1 - (lineIndex / (float)lineCount);
        Debug.Log("value :" + value);
        episodesScrollbar.value = value;
    }

    /// <summary>
    /// Only "2" shows the teaser marker; every other value leaves it hidden, as it was set when the
    /// button was created.
    /// </summary>
    private void SetTip(Transform Teaser, string custContentType)
    {
        //  0 :  不可观看 
        // 1: 预告片 
        //2: 免费可看
        //  3: 已订购（包月\点播） 
        // 4: 试用包月 
        // 5: 内容所属连续包月已订购 
        //6:需要购买 
        //7:点播计费 
        // 8 :用户已乘坐飞机 
        //9:用户飞行时间不满足

        switch (custContentType)
        {
            //预告片
            case "1":
                break;
            //免费可观看
            case "2":
                Teaser.gameObject.SetActive(true);
                break;
            //已购买
            case "3":
                break;
            //试看包月
            case "4":
                break;
            //连续包月
            case "5":
                break;
            //需要购买
            case "6":
                break;
            //点播计费
            case "7":

                break;
            //乘坐飞机
            case "8":
                break;
            //飞行时间不满足    
            case "9":
                break;
            default:

                break;
        }
    }


    /// <summary>
    /// Highlights by position in episodesBtns, which is also the position used for
    /// curEpisodesIndex.
    /// </summary>
    void RefreshEpisodesShow(int index)
    {
        for (int i = 0; i < episodesBtns.Length; i++)
        {
            var colors = episodesBtns[i].colors;
            if (i == index)
            {
                colors.normalColor = new Color32(233, 145, 12, 255);
            }
            else
            {
                colors.normalColor = new Color32(99, 99, 99, 125);
            }

            episodesBtns[i].colors = colors;
        }
    }

    /// <summary>
    /// index is the position in sitcoms.list taken from the button name; playback always uses that
    /// entry's first media file.
    /// </summary>
    private void OnClickBtnEvent(int index)
    {
        Debug.Log("KM ——————————>  当前按钮索引：" + index);

        var sitcoms = videoDetail.sitcoms.list[index];

        currentEpisodesNumber = int.Parse(sitcoms.sitcomnum);
        Debug.Log("KM ——————————>  准备播放  第：" + currentEpisodesNumber + "集   节目名：" + sitcoms.vodName);
        curEpisodesIndex = index;

        //设置提审数据
        SetCurrentItemVod(sitcoms.vodId, sitcoms.cpId, sitcoms.vodName);

        GetPlayUrl(sitcoms.vodId, sitcoms.mediafiles[0].mediaFileId);
    }




    /// <summary>
    /// Only a non-null argument is played; the indices are read from Global.CurrentSitcomsList, not
    /// from the argument, and the 1-based index is stored without subtracting one, e.g. index "3"
    /// makes curEpisodesIndex 3, the fourth list position read by UpdateSitcomsData.
    /// </summary>
    public void PlayNextSitcom(SitcomsList sitcoms)
    {
        if (sitcoms != null)
        {
            int.TryParse(Singleton<Global>.Instance.CurrentSitcomsList.index, out curEpisodesIndex);
            int.TryParse(Singleton<Global>.Instance.CurrentSitcomsList.sitcomnum, out currentEpisodesNumber);
            Debug.Log("KM ——————————> 选集 自动播放下一集：" + sitcoms.vodName);

            //设置提审数据
            SetCurrentItemVod(sitcoms.vodId, sitcoms.cpId, sitcoms.vodName);

            GetPlayUrl(sitcoms.vodId, sitcoms.mediafiles[0].mediaFileId);
        }
    }

    /// <summary>
    /// On success, the play info is stored, the player head check is enabled, the player restarts,
    /// and then the current entry is updated; on failure the player is restarted with null info and
    /// a null URL.
    /// </summary>
    private void GetPlayUrl(string vodId, string mediaFileId)
    {
        Singleton<APIHelper>.Instance.PlayVod(vodId, mediaFileId, (success, message, data, request, response) =>
        {
            PlayVodRespVo playVodRespVo = null;
            if (success)
            {
                playVodRespVo = data as PlayVodRespVo;
                Singleton<Global>.Instance.CurrentVideoPlayinfo = playVodRespVo;
                voidePlayManager.isCheckHead = true;
                //新节目开始前  更新当前节目
                mediaPlayer.RePlay(playVodRespVo, playVodRespVo.playURL);

                //更新节目数据
                UpdateSitcomsData(vodId);
            }
            else
            {
                mediaPlayer.RePlay(playVodRespVo, playVodRespVo?.playURL);
            }
        });
    }

    /// <summary>
    /// A position outside the list clears CurrentSitcomsList; otherwise the entry becomes current,
    /// the grid highlight moves to it, and its detail is fetched.
    /// </summary>
    private void UpdateSitcomsData(string vodId)
    {
        if (curEpisodesIndex >= 0 && curEpisodesIndex < videoDetail.sitcoms.list.Length)
        {
            //当前的 节目数据
            Singleton<Global>.Instance.CurrentSitcomsList = videoDetail.sitcoms.list[curEpisodesIndex];
            int.TryParse(Singleton<Global>.Instance.CurrentSitcomsList.sitcomnum, out currentEpisodesNumber);
            Debug.Log("KM ——————————>  新的当前节目：" + Singleton<Global>.Instance.CurrentSitcomsList.vodName
                + "   集号：" + Singleton<Global>.Instance.CurrentSitcomsList.sitcomnum);

            //更新 选集 显示效果 
            RefreshEpisodesShow(curEpisodesIndex);


            GetVRVodDetail(vodId);
        }
        else
        {
            Singleton<Global>.Instance.CurrentSitcomsList = null;
        }
    }

    /// <summary>
    /// The fetched detail replaces Global.PlaySceneCurrentVODDetail only; the videoDetail field is
    /// not reassigned, so the next-episode lookup still reads the list held there.
    /// </summary>
    private void GetVRVodDetail(string vodid)
    {
        Singleton<APIHelper>.Instance.VRVodDetail(vodid, (success, message, data, request, response) =>
        {
            if (success)
            {
                Singleton<Global>.Instance.PlaySceneCurrentVODDetail = data as VRVodDetailRespVo;
                GetNextSitcoms();
            }
        });
    }

    public void GetNextSitcoms()
    {
        //播放开始后 询问后台下一集 
        GetNextSitcomsList();
    }

    /// <summary>
    /// Waits the given number of seconds, then computes the next episode as GetNextSitcoms does.
    /// </summary>
    IEnumerator DelayGetNextSitcomsList(float time)
    {
        yield return new WaitForSeconds(time);
        GetNextSitcomsList();
    }

    /// <summary>
    /// The next entry is the following list position, or null at the end; e.g. with 3 entries and
    /// curEpisodesIndex 2, position 3 is out of range, so NextSitcomsList becomes null.
    /// </summary>
    private void GetNextSitcomsList()
    {
        int index = curEpisodesIndex + 1;
        if (index >= 0 && index < videoDetail.sitcoms.list.Length)
        {
            Singleton<Global>.Instance.NextSitcomsList = videoDetail.sitcoms.list[index];
            Debug.Log("KM ——————————>  2D  选集 获取 下一集：" + Singleton<Global>.Instance.NextSitcomsList.vodName
                + "   集号：" + Singleton<Global>.Instance.NextSitcomsList.sitcomnum);
        }
        else
        {
            Singleton<Global>.Instance.NextSitcomsList = null;
            Debug.Log("KM ——————————>  2D  选集 获取 下一集  NULL");
        }
    }

    /// <summary>
    /// Returns the first entry with an equal sitcomnum string, or null when none matches; an entry
    /// with a null sitcomnum makes Equals throw.
    /// </summary>
    private SitcomsList _GetSitcomData(string sitcomnum)
    {
        SitcomsList sitcoms = null;
        foreach (var item in videoDetail.sitcoms.list)
        {
            if (item.sitcomnum.Equals(sitcomnum))
            {
                sitcoms = item;
                break;
            }
        }
        return sitcoms;
    }
    #endregion



    #region 综艺
    /// <summary>
    /// Runs only when serial or variety is set, and returns before allocating the thumbnail array
    /// when the list is missing or empty.
    /// </summary>
    private void VarietyDetailHandler(VRVodDetailRespVo vodDetail)
    {
        Debug.Log("KM ————————> 2D 综艺");
        bookmark = null;

        //1.有书签 找到书签播放    挂在 父集下的子集
        //2.没有书签 通过 播放记录播放  挂在 父集下的子集
        //3.综艺没用子集  默认播放最新一集


        Singleton<Global>.Instance.PlaySceneCurrentVODDetail = vodDetail;
        videoDetail = Singleton<Global>.Instance.PlaySceneCurrentVODDetail;
        if (!Singleton<Global>.Instance.isSerial && !Singleton<Global>.Instance.isVariety)
        {
            return;
        }
        if (vodDetail.sitcoms == null || vodDetail.sitcoms.list == null || vodDetail.sitcoms.list.Length < 1)
        {
            return;
        }

        varietys = new VarietyVideoThumbItem[vodDetail.sitcoms.list.Length];
        //判断综艺的类型 是否是全目录
        if (Singleton<Global>.Instance.isVarietyAllDate)
        {
            Debug.Log("KM ————————> 2D 全日期 综艺");
            // For all-date shows the list goes to QuickSortMaxSitcoms over 0..Length-1, and
            // markIndex then records each entry's position as the list stands afterwards;
            // UpdateVarietyData relies on markIndex in this mode.
            Singleton<AlgorithmSortManager>.Instance.QuickSortMaxSitcoms(videoDetail.sitcoms.list, 0, videoDetail.sitcoms.list.Length - 1);
            //为 节目重新赋值
            for (int i = 0; i < videoDetail.sitcoms.list.Length; i++)
            {
                videoDetail.sitcoms.list[i].markIndex = i;
            }

            Singleton<Global>.Instance.PlaySceneCurrentVODDetail = videoDetail;
        }
        else
        {
            Debug.Log("KM ————————> 2D 非 全日期 综艺");
        }

        if (videoDetail.sitcoms.list != null && videoDetail.sitcoms.list.Length > 0)
        {
            currentVarietyIndex = 0;

            //当前播放的综艺子集
            if (Singleton<Global>.Instance.CurrentSitcomsList != null)
            {
                //父集挂的子集
                Debug.Log("KM ——————> EPG挂载 是子集");

                // Each entry is tested against the current entry's sitcomnum and against
                // PlaySceneCurrentVod.vodId; with no break, the last match in list order wins, and
                // with no match the index stays 0.
                for (int i = 0; i < videoDetail.sitcoms.list.Length; i++)
                {
                    if (Singleton<Global>.Instance.CurrentSitcomsList.sitcomnum == videoDetail.sitcoms.list[i].sitcomnum)
                    {
                        Debug.Log("KM ——————> A 当前 播放综艺：" + videoDetail.sitcoms.list[i].vodId + " 日期：" + videoDetail.sitcoms.list[i].vodDate);
                        currentVarietyIndex = i;
                        Singleton<Global>.Instance.CurrentSitcomsList = videoDetail.sitcoms.list[i];
                    }

                    if (Singleton<Global>.Instance.PlaySceneCurrentVod.vodId == videoDetail.sitcoms.list[i].vodId)
                    {
                        Debug.Log("KM ——————> B 当前 播放综艺：" + videoDetail.sitcoms.list[i].vodId + " 日期：" + videoDetail.sitcoms.list[i].vodDate);
                        currentVarietyIndex = i;
                        Singleton<Global>.Instance.CurrentSitcomsList = videoDetail.sitcoms.list[i];
                    }
                }
            }
            else
            {
                //综艺只获取父集的信息
                Debug.Log("KM ——————> EPG挂载 是父集 书签记录：" + JsonConvert.SerializeObject(videoDetail.vodInfo.bookmark));
                // Same bookmark rule as for series: subContentID must be set, the last match wins,
                // and with no match the first list entry is used.
                if (videoDetail.vodInfo.bookmark != null && videoDetail.vodInfo.bookmark.subContentID != null)
                    bookmark = videoDetail.vodInfo.bookmark;

                bool isFound = false;
                if (bookmark != null)
                {
                    for (int i = 0; i < videoDetail.sitcoms.list.Length; i++)
                    {
                        if (videoDetail.sitcoms.list[i].vodId == bookmark.subContentID)
                        {
                            isFound = true;
                            Singleton<Global>.Instance.CurrentSitcomsList = videoDetail.sitcoms.list[i];
                            currentVarietyIndex = i;
                            Debug.Log("KM ——————> 书签记录 当前 播放综艺：" + videoDetail.sitcoms.list[i].vodId + " 日期：" + videoDetail.sitcoms.list[i].vodDate);
                        }
                    }
                }

                if (!isFound)
                {
                    Debug.Log("KM ——————> 读取最新一集综艺");
                    currentVarietyIndex = 0;
                    Singleton<Global>.Instance.CurrentSitcomsList = (videoDetail.sitcoms.list[0]);
                }

            }
            // The next entry is computed before the thumbnails are rebuilt.
            GetNextVariety();
            InitVarietyData();
        }
    }



    /// <summary>
    /// The new thumbnails are created 0.1 s later, after the deferred Destroy calls have removed
    /// the old ones; Invoke looks the method up by its name string, so renaming CreateVarietyPrefab
    /// silently stops the rebuild.
    /// </summary>
    private void InitVarietyData()
    {
        for (int i = 0; i < varietyTf.childCount; i++)
        {
            GameObject.Destroy(varietyTf.GetChild(i).gameObject);
        }
        Invoke("CreateVarietyPrefab", 0.1f);
    }


    /// <summary>
    /// Each tile is reset with StopAnim before InitData, and only the current index is highlighted;
    /// the object name holds its list position.
    /// </summary>
    void CreateVarietyPrefab()
    {
        for (int i = 0; i < videoDetail.sitcoms.list.Length; i++)
        {
            GameObject varietyItem = GameObject.Instantiate(varietyPrefab, varietyTf);
            varietyItem.transform.name = i.ToString();
            varietyItem.SetActive(true);
            var item = varietyItem.transform.GetComponent<VarietyVideoThumbItem>();
            item.StopAnim();
            item.InitData(videoDetail.sitcoms.list[i]);
            if (i == currentVarietyIndex)
            {
                item.StartAnim();
            }
            varietys[i] = item;
        }

        // Each row takes 246 + 13 units, e.g. 5 tiles give a height of 1295.
        varietyTf.GetComponent<RectTransform>().sizeDelta = new Vector2(varietyTf.GetComponent<RectTransform>().sizeDelta.x, varietys.Length * (246 + 13.0f));

        // The value is 1 minus the current index over the count, e.g. index 2 of 5 gives 0.6; it
        // is applied 0.1 s later, after the resize.
        float value = 1 - (currentVarietyIndex / (float)videoDetail.sitcoms.list.Length);
        StartCoroutine(ComputeSliderPos(value));

    }

    IEnumerator ComputeSliderPos(float value)
    {
        yield return new WaitForSeconds(0.1f);
        Debug.Log("value :" + value);
        varietyScrollbar.value = value;
    }

    public void PlayNextVariety(SitcomsList sitcoms)
    {
        Debug.Log("KM ————————> 2D 自动播放下一集 综艺");
        if (sitcoms != null)
        {
            GetPlayUrlVariety(sitcoms);
        }
    }


    /// <summary>
    /// After a successful play, CurrentSitcomsList is copied from Global.NextSitcomsList rather
    /// than from the argument, while the highlight and next lookup use the argument.
    /// </summary>
    public void GetPlayUrlVariety(SitcomsList sitcoms)
    {
        //设置提审数据
        SetCurrentItemVod(sitcoms.vodId, sitcoms.cpId, sitcoms.vodName);


        Singleton<APIHelper>.Instance.PlayVod(sitcoms.vodId, sitcoms.mediafiles[0].mediaFileId, (success, message, data, request, response) =>
        {
            PlayVodRespVo playVodRespVo = null;
            if (success)
            {
                playVodRespVo = data as PlayVodRespVo;

                Singleton<Global>.Instance.CurrentVideoPlayinfo = playVodRespVo;
                voidePlayManager.isCheckHead = true;
                //新节目开始前  更新当前节目
                mediaPlayer.RePlay(playVodRespVo, playVodRespVo.playURL);

                //更新节目
                Singleton<Global>.Instance.CurrentSitcomsList = Singleton<Global>.Instance.NextSitcomsList;
                UpdateVarietyData(sitcoms);
            }
            else
            {
                mediaPlayer.RePlay(playVodRespVo, playVodRespVo?.playURL);
            }
        });
    }

    /// <summary>
    /// All-date shows use the markIndex stored after the sort; other shows use the 1-based index
    /// minus one, clamped at zero, e.g. "1" gives 0.
    /// </summary>
    private void UpdateVarietyData(SitcomsList sitcoms)
    {
        if (Singleton<Global>.Instance.isVarietyAllDate)
        {
            currentVarietyIndex = sitcoms.markIndex;
        }
        else
        {
            currentVarietyIndex = int.Parse(sitcoms.index) - 1;
            currentVarietyIndex = currentVarietyIndex >= 0 ? currentVarietyIndex : 0;
        }



        RefreshVarietyShow(currentVarietyIndex);
        GetNextVariety();
    }


    /// <summary>
    /// The next entry is updated only while this object is active in the hierarchy; otherwise
    /// NextSitcomsList keeps its old value.
    /// </summary>
    private void GetNextVariety()
    {
        Debug.Log("获取下一集综艺 当前活动转态：" + this.gameObject.activeInHierarchy.ToString());
        if (this.gameObject.activeInHierarchy)
        {
            Debug.Log("准备获取下一集综艺 等待一会儿");
            DelayGetNextVariety();
        }
    }

    /// <summary>
    /// Both branches compute the same thing: the following position, or null past the end, e.g. 4
    /// entries with current index 3 gives null.
    /// </summary>
    void DelayGetNextVariety()
    {
        if (!Singleton<Global>.Instance.isVarietyAllDate)
        {
            int index = currentVarietyIndex + 1;
            if (index < videoDetail.sitcoms.list.Length && index > 0)
            {
                Singleton<Global>.Instance.NextSitcomsList = videoDetail.sitcoms.list[index];
                Debug.Log("2D 下一集综艺 ：" + Singleton<Global>.Instance.NextSitcomsList.vodName);
            }
            else
            {
                Singleton<Global>.Instance.NextSitcomsList = null;
                Debug.Log("2D 下一集综艺 NULL");
            }
        }
        else
        {
            int index = currentVarietyIndex + 1;
            if (index < videoDetail.sitcoms.list.Length && index > 0)
            {
                Singleton<Global>.Instance.NextSitcomsList = videoDetail.sitcoms.list[index];
                Debug.Log("2D 下一集综艺 ：" + Singleton<Global>.Instance.NextSitcomsList.vodName);
            }
            else
            {
                Singleton<Global>.Instance.NextSitcomsList = null;
                Debug.Log("2D 下一集综艺 NULL");
            }
        }

    }


    /// <summary>
    /// Indices follow the varietys array, which CreateVarietyPrefab fills in list order.
    /// </summary>
    void RefreshVarietyShow(int index)
    {
        for (int i = 0; i < varietys.Length; i++)
        {
            if (index == i)
            {
                varietys[i].StartAnim();
                Debug.LogError("LinLin>>>   选中节目 Name" + varietys[i].titleTxt.text);
            }
            else
            {
                varietys[i].StopAnim();
            }
        }
    }
    #endregion




    /// <summary>
    /// Records the identity of the item about to play in Global.CurrentItemVod, together with a
    /// play-scene type, before every play request.
    /// </summary>
    private void SetCurrentItemVod(string vodId, string cpId, string vodName)
    {
        Singleton<Global>.Instance.CurrentPlaySenceType = "4";
        Singleton<Global>.Instance.CurrentItemVod.vodId = vodId;
        Singleton<Global>.Instance.CurrentItemVod.cpId = cpId;
        Singleton<Global>.Instance.CurrentItemVod.vodName = vodName;
    }

    #region  回看数据 影馆数据的 EPGplaying  开播信息
    /// <summary>
    /// Re-enables input on the panel, then redraws the picker for the current entry.
    /// </summary>
    public void SetInteractable()
    {
        cg.interactable = true;
        RefreshSerialShow();
    }

    /// <summary>
    /// 回看管 EPG  数据
    /// </summary>
    public void RefreshSerialShow()
    {
        if (Singleton<Global>.Instance.isVariety)
        {
            Debug.Log("KM ————————> 2D RefreshSerialShow  综艺");
            VideoDataShow();
        }
        else
        {
            Debug.Log("KM ————————> 2D RefreshSerialShow  选集");
            SetSerialBtn();
        }
    }

    /// <summary>
    /// Requires Global.CurrentSitcomsList and episodesBtns to be set, as after VideoDetailHandler;
    /// it compares button i with list entry i, so the highlight is correct when each button's
    /// position matches its list entry.
    /// </summary>
    private void SetSerialBtn()
    {
        var sitcoms = Singleton<Global>.Instance.CurrentSitcomsList;
        int.TryParse(Singleton<Global>.Instance.CurrentSitcomsList.sitcomnum, out currentEpisodesNumber);
        Debug.Log("KM ————————> 2D  选集  currentEpisodesNumber: " + currentEpisodesNumber);
        curEpisodesIndex = int.Parse(Singleton<Global>.Instance.CurrentSitcomsList.index) - 1;
        curEpisodesIndex = curEpisodesIndex >= 0 ? curEpisodesIndex : 0;
        Debug.Log("KM ————————> 2D  选集  curEpisodesIndex: " + curEpisodesIndex);

        var sitcomnum = currentEpisodesNumber.ToString();

        for (int i = 0; i < episodesBtns.Length; i++)
        {
            var btn = episodesBtns[i];
            var colors = btn.colors;
            colors.normalColor = new Color32(99, 99, 99, 125);
            if (videoDetail.sitcoms.list[i].sitcomnum == sitcomnum)
            {
                Debug.LogError(" 第：" + currentEpisodesNumber + "集 ———— " + videoDetail.sitcoms.list[i].vodName + "  高亮");
                colors.normalColor = new Color32(233, 145, 12, 255);
            }
            btn.colors = colors;
        }

        // Writes back the entry read at the start, so CurrentSitcomsList ends up holding the same
        // entry it started with.
        Singleton<Global>.Instance.CurrentSitcomsList = sitcoms;


    }

    #endregion
}
