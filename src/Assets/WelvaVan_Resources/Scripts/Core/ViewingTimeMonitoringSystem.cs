/*
 * Collects the seconds watched for each video and reports them in periodic batches through
 * APIHelper, keeping failed batches across runs. Awake loads the saved failed batches and
 * schedules Init, which sends them together with an empty current batch. Each server reply decides
 * whether another cycle starts, and sets its period in minutes. Each cycle turns the videos
 * gathered through SetCurViewingVodDetail and UpdateCurViewingVodDetailInfoForSecondTime into the
 * current batch, clears them, and sends that batch with all earlier failures. Failed batches are
 * written to PlayerPrefs in OnDestroy and reloaded on the next start, where only recent ones are
 * kept.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ZENNETO.StanderMobile.Utilites;
using WelvaVan;
using Newtonsoft.Json;
using LitJson;

/// <summary>
/// Invoked with no arguments right after a batch is cut and the tracked video has been reset.
/// </summary>
public delegate void OnGenerateCurViewTimeRequestDataCallBack();

/// <summary>
/// 观看时间监控系统
/// </summary>
public class ViewingTimeMonitoringSystem : Singleton<ViewingTimeMonitoringSystem>
{
    /// <summary>
    /// 上报时间数据监控频率
    /// </summary>
    int frequency = 1;

    /// <summary>
    /// 缓存视频信息
    /// </summary>
    List<ViewDetails> viewDetailList = new List<ViewDetails>();

    /// <summary>
    /// 当前时间段的数据
    /// </summary>
    ViewUploadTimeRequestData curViewUploadTimeRequestData;

    /// <summary>
    /// 未提交成功的时间段数据
    /// </summary>
    List<ViewUploadTimeRequestData> unSubmitSuccessfulViewDatas = new List<ViewUploadTimeRequestData>();

    /// <summary>
    /// 当前正在观看的视频
    /// </summary>
    ViewDetails curViewingVodDetail = null;

    /// <summary>
    /// 生成当前时间段上报数据时调用该方法来通知视频播放器更新 视频的观看时长
    /// </summary>
    public OnGenerateCurViewTimeRequestDataCallBack OnGenerateCurViewTimeRequestDataCallBack = null;

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        Singleton<APIHelper>.Instance.RequestPriviZaLogin();                            //强制登陆
        // Runs before Init so that failed batches from earlier runs join the first upload.
        LoadUnSubmitSuccessfulViewDatas();                                              //加载本地缓冲的未提交的数据
        viewDetailList.Clear();                                                         //清空缓存的视频列表
        curViewingVodDetail = null;

        // Delays the first upload by three seconds; until Init runs, curViewUploadTimeRequestData
        // stays null.
        Invoke("Init", 3);
    }

    void Init()
    {
        Debug.LogError("ViewingTimeMonitoringSystem   初始化");
        // The first batch is empty and stamped with the current time. It is still sent with the
        // saved failures, and on failure it is queued like any other batch.
        curViewUploadTimeRequestData = GetDefaultViewUploadTimeRequestData();           //获取本地时间段数据
        ViewUploadTimeRequestData[] viewUploadTimeRequestDatas = GetNeedToSubmitViewDatas();        //本地数据不为空优先将数据上报
        // Whether reporting goes on is decided entirely by the reply handled in
        // OnViewUploadTimeCallBack.
        Singleton<APIHelper>.Instance.SendViewUploadTime(viewUploadTimeRequestDatas, OnViewUploadTimeCallBack);                                 //将数据上报后台
    }

    ViewUploadTimeRequestData GetDefaultViewUploadTimeRequestData()
    {
        ViewUploadTimeRequestData viewUploadTimeRequestData = new ViewUploadTimeRequestData();
        viewUploadTimeRequestData.uploadTime = Singleton<APIHelper>.Instance.CurrentTimeStamp;
        viewUploadTimeRequestData.viewDetails = new ViewDetails[] { };
        return viewUploadTimeRequestData;
    }

    void OnViewUploadTimeCallBack(ViewUploadTimeReturnData viewUploadTimeReturnData)
    {
        // A null reply neither queues the batch nor starts another cycle, so no further upload is
        // scheduled from here.
        if (viewUploadTimeReturnData == null) return;
        if (viewUploadTimeReturnData.success == false)
        {
            // Only the current batch is added here. Older failures sent in the same request are
            // already in the list, so they stay queued for the next attempt.
            unSubmitSuccessfulViewDatas.Add(curViewUploadTimeRequestData);
            curViewUploadTimeRequestData = null;  
        }
        else
        {
            curViewUploadTimeRequestData = null;
            // A success clears every queued batch, because all of them went out in the same
            // request.
            unSubmitSuccessfulViewDatas.Clear();
        }
        //根据返回值来判定是否 要继续请求观察时间 
        if (viewUploadTimeReturnData.data.open)
        {
            // While the reply's open flag is true, another cycle is scheduled with the server's
            // frequency, which is in minutes.
            frequency = viewUploadTimeReturnData.data.frequency;
            StartCoroutine(SubmitViewTimeData());
        }
    }

    IEnumerator SubmitViewTimeData()
    {
        // frequency * 60 converts the server's minutes to seconds; for example, 5 gives a 300
        // second wait.
        yield return new WaitForSeconds(frequency * 60);//时间周期未到
        GenerateCurViewUploadTimeRequestData();

        //可以执行请求
        ViewUploadTimeRequestData[] viewUploadTimeRequestDatas = GetNeedToSubmitViewDatas();        //本地数据不为空优先将数据上报
        // The new batch is sent first, followed by every earlier failure, and the reply decides
        // whether the next cycle starts.
        Singleton<APIHelper>.Instance.SendViewUploadTime(viewUploadTimeRequestDatas, OnViewUploadTimeCallBack);                               //将数据上报后台

    }

    /// <summary>
    /// 生成当前时间的上报数据
    /// </summary>
    void GenerateCurViewUploadTimeRequestData()
    {
        ViewUploadTimeRequestData viewUploadTimeRequestData = new ViewUploadTimeRequestData();                 //声明上报结构
        viewUploadTimeRequestData.uploadTime = Singleton<APIHelper>.Instance.CurrentTimeStamp;
        viewUploadTimeRequestData.viewDetails = viewDetailList.ToArray();                                       //缓存信息转为Array
        curViewUploadTimeRequestData = viewUploadTimeRequestData;
        // Clearing the list and the current video starts the next period from zero. Second updates
        // are ignored until a video is set again.
        viewDetailList.Clear();
        curViewingVodDetail = null;

        if(OnGenerateCurViewTimeRequestDataCallBack != null)
        {
            // This fires after the reset, so any time a listener adds here only counts if it calls
            // SetCurViewingVodDetail first.
            OnGenerateCurViewTimeRequestDataCallBack();
        }
    }

    public void SetCurViewingVodDetail(string thirdVideoId, string thirdVideoName, string thirdVideoType)
    {
        // Videos are matched by thirdVideoId within the current period only. Watching the same
        // video twice in one period adds to one entry, which keeps the first name and type given.
        ViewDetails viewDetail = viewDetailList.Find((t) =>
        {
            return t.thirdVideoId == thirdVideoId;
        });

        if (viewDetail == null)
        {
            viewDetail = new ViewDetails();
            viewDetail.thirdVideoId = thirdVideoId;
            viewDetail.thirdVideoName = thirdVideoName;
            viewDetail.thirdVideoType = thirdVideoType;
            // The network flag and the phone system are fixed values, not read from the device.
            viewDetail.isMobile4G = true;
            // lastTime records when the video was first set in this period.
            viewDetail.lastTime = Singleton<APIHelper>.Instance.CurrentTimeStamp;
            viewDetail.phoneSystem = "Android";
            viewDetail.version = Singleton<Global>.Instance.AppVersion;
            viewDetail.secondTime = 0;
            viewDetailList.Add(viewDetail);
        }

        // This entry receives the calls to UpdateCurViewingVodDetailInfoForSecondTime until
        // another video is set or the period ends.
        curViewingVodDetail = viewDetail;
    }

    public void UpdateCurViewingVodDetailInfoForSecondTime(int timeOffset)
    {
        if (curViewingVodDetail == null)
            return;
        // Seconds accumulate on the current entry, and calls made with no current video are
        // dropped.
        curViewingVodDetail.secondTime += timeOffset;
    }

    /// <summary>
    /// 加载本地缓冲的未提交的时间段数据（断网 或 服务故障） 并把非当天和昨天的时间段数据清空
    /// </summary>
    void LoadUnSubmitSuccessfulViewDatas()
    {

        string viewDataJson = PlayerPrefs.GetString("ViewData", "");
        Debug.LogError("ViewingTimeMonitoringSystem  本地缓存的上报数据加载 value==" + viewDataJson);
        // An empty string, which SaveUnSubmitSuccessfulViewDatas writes when nothing was pending,
        // leaves the queue as it is.
        if (string.IsNullOrEmpty(viewDataJson))
            return;
        // Reads back the JSON written by SaveUnSubmitSuccessfulViewDatas, so the field names
        // written there must match the members of ViewUploadTimeRequestData.
        ViewUploadTimeRequestData[] viewDatas = JsonConvert.DeserializeObject<ViewUploadTimeRequestData[]>(viewDataJson);
        if (unSubmitSuccessfulViewDatas == null)
            unSubmitSuccessfulViewDatas = new List<ViewUploadTimeRequestData>();
        unSubmitSuccessfulViewDatas.Clear();
        if (viewDatas == null)
            return;
        for (int i = 0; i < viewDatas.Length; i++)
        {
            // Batches outside the recent time window are dropped here and are never resent.
            if (IsValidateDate(viewDatas[i].uploadTime))
            {
                unSubmitSuccessfulViewDatas.Add(viewDatas[i]);
            }
        }
    }


    /// <summary>
    /// 是否是当天和昨天
    /// </summary>
    /// <param name="uploadtime"></param>
    /// <returns></returns>
    bool IsValidateDate(long uploadtime)
    {
        bool isValid = false;
        // TimeSpan.Days truncates toward zero, so each check accepts a difference of under 24
        // hours either way. Together the two checks accept times from two days before now to one
        // day after. An upload from 30 hours ago fails the first check (-1) but passes the second,
        // where -6 hours gives 0.
        System.DateTime dateTimeUploadTime = Singleton<APIHelper>.Instance.GetTime(uploadtime, true);

        //当天的数据
        if (dateTimeUploadTime.Subtract(System.DateTime.Now).Days == 0)
        {
            isValid = true;
        }
        //前一天的数据
        if (dateTimeUploadTime.Subtract(System.DateTime.Now.AddDays(-1)).Days == 0)
        {
            isValid = true;
        }
        return isValid;
    }


    /// <summary>
    /// 将未提交成功的时间段数据保存到本地 （退出应用时保存）
    /// </summary>
    void SaveUnSubmitSuccessfulViewDatas()
    {
        Debug.LogError("ViewingTimeMonitoringSystem 未提交的上报数据保存到本地");
        // An empty string is written instead of deleting the key, which clears earlier saved
        // batches that have since been sent.
        if (unSubmitSuccessfulViewDatas == null || unSubmitSuccessfulViewDatas.Count == 0)
        {
            PlayerPrefs.SetString("ViewData", "");
            PlayerPrefs.Save();
            return;
        }


        //把数据转Json保存
        ViewUploadTimeRequestData[] unSubmitSuccessfulViewDatasArray = unSubmitSuccessfulViewDatas.ToArray();
        // The JSON is built by hand with LitJson, using the same field names that the load path
        // reads with Newtonsoft.
        JsonData viewUploadTimeRequestDataArray = new LitJson.JsonData();
        viewUploadTimeRequestDataArray.SetJsonType(JsonType.Array);
        for (int i = 0; i < unSubmitSuccessfulViewDatasArray.Length; i++)
        {
            JsonData viewUploadTimeRequestDataItem = new LitJson.JsonData();
            viewUploadTimeRequestDataItem["uploadTime"] = unSubmitSuccessfulViewDatasArray[i].uploadTime;

            JsonData viewDetailsArray = new LitJson.JsonData();
            viewDetailsArray.SetJsonType(JsonType.Array);
            // Each batch needs a viewDetails array here. Batches built in this class get either an
            // empty or a filled one.
            for (int j = 0; j < unSubmitSuccessfulViewDatasArray[i].viewDetails.Length; j++)
            {
                JsonData viewDetailItem = new LitJson.JsonData();
                viewDetailItem["isMobile4G"] = unSubmitSuccessfulViewDatasArray[i].viewDetails[j].isMobile4G;
                viewDetailItem["lastTime"] = unSubmitSuccessfulViewDatasArray[i].viewDetails[j].lastTime ;
                viewDetailItem["phoneSystem"] = unSubmitSuccessfulViewDatasArray[i].viewDetails[j].phoneSystem;
                viewDetailItem["secondTime"] = unSubmitSuccessfulViewDatasArray[i].viewDetails[j].secondTime;
                viewDetailItem["thirdVideoId"] = unSubmitSuccessfulViewDatasArray[i].viewDetails[j].thirdVideoId;
                viewDetailItem["thirdVideoName"] = unSubmitSuccessfulViewDatasArray[i].viewDetails[j].thirdVideoName;
                viewDetailItem["thirdVideoType"] = unSubmitSuccessfulViewDatasArray[i].viewDetails[j].thirdVideoType;
                viewDetailItem["version"] = unSubmitSuccessfulViewDatasArray[i].viewDetails[j].version;

                viewDetailsArray.Add(viewDetailItem);
            }

            viewUploadTimeRequestDataItem["viewDetails"] = viewDetailsArray;
            viewUploadTimeRequestDataArray.Add(viewUploadTimeRequestDataItem);
        }

        PlayerPrefs.SetString("ViewData", viewUploadTimeRequestDataArray.ToJson());
        PlayerPrefs.Save();
    }

    /// <summary>
    /// 退出时缓存数据
    /// </summary>
    void OnDestroy()
    {
        // Queued batches are written to PlayerPrefs only here, when this object is destroyed.
        SaveUnSubmitSuccessfulViewDatas();
    }

    /// <summary>
    /// 获取所有需要提交的数据
    /// </summary>
    ViewUploadTimeRequestData[] GetNeedToSubmitViewDatas()
    {
        List<ViewUploadTimeRequestData> viewUploadTimeRequestDatas = new List<ViewUploadTimeRequestData>();
        // The current batch goes first, followed by the queued failures.
        if (curViewUploadTimeRequestData != null)
        {
            viewUploadTimeRequestDatas.Add(curViewUploadTimeRequestData);
        }

        if (unSubmitSuccessfulViewDatas != null && unSubmitSuccessfulViewDatas.Count != 0)
        {
            viewUploadTimeRequestDatas.AddRange(unSubmitSuccessfulViewDatas);
        }
        return viewUploadTimeRequestDatas.ToArray();
    }
}
