/*
 * Shows scrolling chat messages timed to video playback. Handlers subscribed to BulletChatSystem
 * events receive arrays of BulletData keyed by video second. A coroutine per source moves each
 * second's contents, at most eight, into one shared pending list as playback reaches that second.
 * Self-sent messages jump to the front of that list. Update takes one entry every 0.35 s, spawns a
 * prefab at the right edge on a row that alternates through RowArr_VR, tweens it left at a speed
 * scaled by DefaultRate, and destroys the oldest object once it reaches PosX_Min. Restart and
 * toggle-off events clear both pending data and live objects.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class BulletChatShowUI : MonoBehaviour
{
    public static BulletChatShowUI Instance;

    public Vector3 VRMode_Pos;
    public Vector3 VRMode_Scale;
    public Vector3 NakeMode_Pos;
    public Vector3 NakeMode_Scale;
    
    
    
    [SerializeField][Tooltip("弹幕运动时长")]
    private float BulletMsgMoveTime;
    /// <summary>
    /// Spawn X and end X are both in BulletMsgParent's local space. With the defaults, each message
    /// travels 2500 units leftward.
    /// </summary>
    [SerializeField][Tooltip("弹幕的生成位置的X坐标")]
    private float PosX_Max=1200;
    [SerializeField][Tooltip("弹幕运动目标位置的X坐标")]
    private float PosX_Min=-1300;

    public Transform BulletMsgParent;
    public GameObject BulletMsgPrefab;

    /// <summary>
    /// Multiplier applied to every message's speed through SetBulletObjSpeed.
    /// </summary>
    private float defaultRate=1f;
    public float DefaultRate{
        get
        {
            return defaultRate;
        }
        set
        {
            // Live messages get new tweens only when the value actually changes. Each restarts
            // from its current X at the new speed.
            if(defaultRate!=value)
            {
                SetBulletMsgsState(value);
            }      
            defaultRate = value;
        }
    }

    #region VR弹幕数据12.15配合VR端
    /// <summary>
    /// Single pending list used by both sources and by self-sent messages. Update consumes it from
    /// the front.
    /// </summary>
    private List<WelvaVan.BulletContentData> ShowingBulletConDataListFromVR = new List<WelvaVan.BulletContentData>();
    private float Timer;
    /// <summary>
    /// Spacing between spawns, in seconds; Timer counts down from it.
    /// </summary>
    private float Timer_VR = 0.35f;
    [SerializeField][Tooltip("VR侧：弹幕的在屏幕上的行数以及对应的Y坐标值")]
    private int[] RowArr_VR=new int[] { 560, 500 };
    private int Row_Pos_VR;
    private Vector3 BulletMsgRefPositon_VR;
    private Quaternion BulletMsgRefRotation_VR;
    /// <summary>
    /// Non-generic queue of spawned GameObjects in spawn order. Every reader casts elements back to
    /// GameObject.
    /// </summary>
    private Queue BulletMsgQueue_VR = new Queue();
    private Coroutine VRCoroutine;
    /// <summary>
    /// Per-second cap: entries with more contents than this only contribute their first eight.
    /// </summary>
    private int maxBulletMsgNumBySec = 8;
    #endregion
    
    #region 另一来源的弹幕数据
    private Coroutine LormeRoCoroutine;
    #endregion

    #region 弹幕文字12.9
    public string[] DanMuStrings = new string[] {
        "<sprite=0>这个剧情也太雷人了吧！<sprite=0>",
        "还是好莱坞的电影经典啊，<sprite=0>这个太次了还是好莱坞的电影经典啊",
        "是电锯惊魂的主角，尼玛<sprite=0>",
        "这个游戏还是很良心的么<sprite=0>",
        "卧槽还要花钱，这一关也太难卧槽还要花钱，这一关也太难了卧<sprite=0>",
        "这个游戏好棒偶<sprite=0>",
        "全是傻逼<sprite=0>",
        "求约：13800000000<sprite=0>",
        "最近好寂寞啊，还是这个游戏好啊是胸再大点<sprite=0>",
        "难道玩游戏还能撸<sprite=0>",
        "办证：010- 888888<sprite=0>",
        "为什么女主角没有死？<sprite=0>",
        "好帅呦，你这个娘们儿<sprite=0>",
        "欠揍啊，东北人不知道啊<sprite=0>",
        "我去都是什么人啊，请文明用语还是好莱坞的电影经典啊，<sprite=0>",
        "这个还是不错的<sprite=0>",
        "要是胸再大点就更好了<sprite=0>",
        "这个游戏必须顶啊<sprite=0>",
        "还是好莱坞的电影经典啊，这个太次了还是好莱坞的电影经典啊 <sprite=0>",
        "好吧，这也是醉了！<sprite=0>",
        "他只想做一个安静的美男子！<sprite=0>",
        };
    #endregion

    private void Awake()
    {
        // Other scripts reach this component through this static reference.
        Instance = this;
        // The timer only runs while the pending list has entries. The first message of a batch
        // therefore appears about 0.35 s after the list fills.
        Timer = Timer_VR;
    }

    private void Start()
    {
        BulletChatSystem.Instance.OnUpdateBulletMsgHandlerFromVR += OnUpdateBulletMsgHandlerFromVR;
        BulletChatSystem.Instance.OnUpdateBulletMsgHandlerFromMiGu += OnUpdateBulletMsgHandlerFromLormeRo;
        BulletChatSystem.Instance.OnReStartRequestBulletMsgHandler += OnReStartRequestBulletMsgHandler;
        BulletChatSystem.Instance.OnBulletMsgBySelfHandler += OnBulletMsgBySelfHandler;
        BulletChatSystem.Instance.OnBulletMsgToggleHandler += OnBulletMsgToggleHandler;

        // The first message goes on the first row. Later rows come from ComputeNewBulletMsgObjPos.
        Row_Pos_VR = RowArr_VR[0];
        BulletMsgRefPositon_VR = new Vector3(PosX_Max, Row_Pos_VR, 0);
        BulletMsgRefRotation_VR.eulerAngles = new Vector3(0, 0, 0);
        // Equal to the initial value, so the setter leaves existing objects alone here.
        DefaultRate = 1;
        transform.localPosition = VRMode_Pos;
        transform.localScale = Vector3.one;
    }

    private void OnDestroy()
    {
        BulletChatSystem.Instance.OnUpdateBulletMsgHandlerFromVR -= OnUpdateBulletMsgHandlerFromVR;
        BulletChatSystem.Instance.OnUpdateBulletMsgHandlerFromMiGu -= OnUpdateBulletMsgHandlerFromLormeRo;
        BulletChatSystem.Instance.OnReStartRequestBulletMsgHandler -= OnReStartRequestBulletMsgHandler;
        BulletChatSystem.Instance.OnBulletMsgBySelfHandler -= OnBulletMsgBySelfHandler;
        BulletChatSystem.Instance.OnBulletMsgToggleHandler -= OnBulletMsgToggleHandler;
    }

    void Update()
    {
        // Fields are passed by ref so the helpers can advance the row and change the list and
        // queue in place.
        UpdateBulletMsgListShow(ref ShowingBulletConDataListFromVR, BulletMsgRefPositon_VR, BulletMsgRefRotation_VR, ref Row_Pos_VR, ref BulletMsgQueue_VR, RowArr_VR);
        // Removes at most one finished message per frame.
        CheckMsgQueueDestroy(ref BulletMsgQueue_VR);
    }

    private void SetBulletMsgsState(float rate)
    {
        // Reapplies the rate to every live message; each tween is killed and recreated.
        foreach (GameObject obj in BulletMsgQueue_VR)
        {
            SetBulletObjSpeed(obj, rate);
        }
    }

    /// <summary>
    /// 每隔指定时间生成对应的弹幕
    /// </summary>
    /// <param name="ShowingBulletConDataList">显示的弹幕数据集合</param>
    /// <param name="BulletMsgRefPositon">待生成弹幕的参考位置(Row_Pos）</param>
    /// <param name="BulletMsgRefRotation">待生成弹幕的参考角度</param>
    /// <param name="Row_Pos">指定行，即将产生的弹幕的Y轴坐标值</param>
    private void UpdateBulletMsgListShow(ref List<WelvaVan.BulletContentData> ShowingBulletConDataList, Vector3 BulletMsgRefPositon, Quaternion BulletMsgRefRotation, ref int Row_Pos, ref Queue BulletMsgQueue, int[] RowArr)
    {
        // Nothing pending leaves Timer frozen until new data arrives.
        if (null == ShowingBulletConDataList || ShowingBulletConDataList.Count == 0) return;
        Timer -= Time.deltaTime;
        if (Timer <= 0)
        {
            // Takes entries from the front, so what OnBulletMsgBySelfHandler inserts at index 0 is
            // shown next.
            WelvaVan.BulletContentData contentData = ShowingBulletConDataList.First();
            ShowingBulletConDataList.RemoveAt(0);
            CreateBulletMsgObj(contentData, BulletMsgRefPositon, BulletMsgRefRotation, Row_Pos, ref BulletMsgQueue);

            // Reset only after a spawn, so at most one message appears per 0.35 s and leftover
            // frame time is dropped.
            Timer = Timer_VR;
            Debug.LogError("LiHua>>> BulletChatShowUI UpdateBulletMsgListShow 每隔"+Timer+"秒生成一个弹幕：生成位置===》"+Row_Pos);
            //用于计算新生成的弹幕行数
            ComputeNewBulletMsgObjPos(BulletMsgQueue, RowArr, ref Row_Pos);
        }

    }

    private void SetBulletObjSpeed(GameObject BulletObj, float rateValue)
    {
        // SetSpeedBased makes DOTween read this value as units per second, not as a duration. For
        // example, 200 at rate 1.5 gives 300 units/s, so 2500 units take about 8.3 s.
        float moveTime = BulletMsgMoveTime * rateValue;

        // Without the kill, a speed change would leave two tweens fighting over X.
        BulletObj.transform.DOKill();
        BulletObj.transform.DOLocalMoveX(PosX_Min, moveTime, false).SetSpeedBased();
    }

    public void CreateBulletMsgObj(WelvaVan.BulletContentData contentData, Vector3 BulletMsgRefPositon, Quaternion BulletMsgRefRotation, int Row_Pos, ref Queue BulletMsgQueue)
    {
        // The world position passed to Instantiate is replaced by the local position set after
        // reparenting. That local position puts the message at PosX_Max on row Row_Pos.
        GameObject msg = Instantiate(BulletMsgPrefab, BulletMsgRefPositon, BulletMsgRefRotation);
        msg.SetActive(true);
        if (msg != null)
        {
            msg.transform.SetParent(BulletMsgParent);
            msg.transform.localScale = new Vector3(1, 1, 1);
            msg.transform.localRotation = BulletMsgRefRotation;

            msg.transform.localPosition = new Vector3(PosX_Max, Row_Pos, 0);
            // The prefab must carry BulletMsgUI on its root.
            msg.transform.GetComponent<BulletMsgUI>().Init(contentData);
            SetBulletObjSpeed(msg, DefaultRate);
        }
        // Enqueued after setup, so the queue stays in spawn order. Both CheckMsgQueueDestroy and
        // ComputeNewBulletMsgObjPos rely on that order.
        BulletMsgQueue.Enqueue(msg);
    }

    /// <summary>
    /// 根据右上方弹幕出现的位置并结合数组中存储的指定位置来转换得到新产生的弹幕的行数
    /// </summary>
    /// <param name="BulletMsgQueue"></param>
    /// <param name="Row_Pos"></param>
    private void ComputeNewBulletMsgObjPos(Queue BulletMsgQueue, int[] RowArr,ref int Row_Pos)
    {
        // The newest queued message on a known row picks the next row. With rows {560, 500},
        // newest at 560 gives index 1 (500), and newest at 500 wraps to 0 (560). No match leaves
        // index 0.
        int index=0;
        foreach (GameObject obj in BulletMsgQueue.ToArray())
        {
            for (int i = 0; i < RowArr.Length; i++)
            {
                // Exact comparison works because spawned Y values are set straight from these
                // integers and the tween only changes X.
                if (obj.transform.localPosition.y == RowArr[i])
                {
                    if (i < RowArr.Length - 1)
                    {
                        index = i + 1;
                    }
                    else
                    {
                        index = 0;
                    }
                }
            }
        }
        Row_Pos = RowArr[index];
    }

    private void CheckMsgQueueDestroy(ref Queue BulletMsgQueue)
    {
        if (BulletMsgQueue.Count > 0)
        {
            // Only the head is checked. Messages spawn at the same X and, absent a rate change,
            // move at the same speed, so the oldest finishes first.
            GameObject tem = (GameObject)BulletMsgQueue.Peek();
            // The tween ends exactly at PosX_Min, so this holds once a message completes its run.
            if (tem.transform.localPosition.x <= PosX_Min)
            {
                BulletMsgQueue.Dequeue();
                tem.transform.transform.DOKill();
                Destroy(tem);
            }
        }
    }

    #region 弹幕更新相关回调接口
    /// <summary>
    /// 重置弹幕响应事件
    /// </summary>
    private void OnReStartRequestBulletMsgHandler(int type = 0)
    {
        // Drops pending data and live objects. Feeding coroutines keep running and may add more.
        ShowingBulletConDataListFromVR.Clear();
        ClearQueueMsgObjs(BulletMsgQueue_VR);
    }

    /// <summary>
    /// VR侧更新弹幕响应事件
    /// </summary>
    /// <param name="bulletListData"></param>
    private void OnUpdateBulletMsgHandlerFromVR(WelvaVan.BulletListData bulletListData)
    {
        // The previous feed stops even when the new data is null, so a null update just ends
        // feeding.
        if (null != VRCoroutine)
        {
            StopCoroutine(VRCoroutine);
        }

        if (null == bulletListData || null == bulletListData.barrageData)
        {
            return;
        }

        VRCoroutine = StartCoroutine(SortShowingMsgListFromVR(bulletListData.barrageData));
    }

    /// <summary>
    /// 协程排序
    /// </summary>
    /// <param name="bulletDataArr"></param>
    /// <returns></returns>
    private IEnumerator SortShowingMsgListFromVR(WelvaVan.BulletData[] bulletDataArr)
    {
        List<WelvaVan.BulletData> variableBulletDatas = new List<WelvaVan.BulletData>();
        for (int i = 0; i < bulletDataArr.Length; i++)
        {
            // videoSecond is in seconds and CurrentTimeMs in milliseconds. At 12300 ms, second 12
            // is dropped and second 13 is kept.
            if (bulletDataArr[i].videoSecond*1000>= ZENNETO.StanderMobile.Utilites.Singleton<AVProMediaPlayManager>.Instance.CurrentTimeMs)
            {
                variableBulletDatas.Add(bulletDataArr[i]);
            }
        }
        if (variableBulletDatas.Count <= 0)
        {
            yield break;
        }

        int dataIndex = 0;
        while (true)
        {
            // Toggling off ends this coroutine; only a new data event starts feeding again.
            if (!BulletChatSystem.Instance.BulletMsgToggle)
            {
                break;//跳出本级循环
            }

            // Every entry has been queued or skipped.
            if (dataIndex >= variableBulletDatas.Count)
            {
                break;
            }

            //条件判断，只要满足条件才进行数据的塞入
            if (ZENNETO.StanderMobile.Utilites.Singleton<AVProMediaPlayManager>.Instance.CurrentTimeMs<=variableBulletDatas[dataIndex].videoSecond*1000&& (variableBulletDatas[dataIndex].videoSecond*1000-ZENNETO.StanderMobile.Utilites.Singleton<AVProMediaPlayManager>.Instance.CurrentTimeMs)<1000)
            {
                // Reached only when the entry is due within the next 1000 ms. At 12300 ms, second
                // 13 (700 ms ahead) is queued; second 14 (1700 ms ahead) matches neither branch,
                // and the loop waits 0.5 s.
                WelvaVan.BulletContentData[] contentDatas = null;
                // For example, 12 contents yield a new array of the first 8, while 5 contents are
                // used as they are.
                if (variableBulletDatas[dataIndex].contendList.Length >= maxBulletMsgNumBySec)
                {
                    contentDatas = new WelvaVan.BulletContentData[maxBulletMsgNumBySec];
                    for (int i = 0; i < contentDatas.Length; i++)
                    {
                        contentDatas[i] = variableBulletDatas[dataIndex].contendList[i];
                    }
                }
                else
                {
                    contentDatas = variableBulletDatas[dataIndex].contendList;
                }
                // Appended behind anything already pending, including the other source's entries.
                ShowingBulletConDataListFromVR.AddRange(contentDatas.ToList());
                dataIndex++;
                Debug.LogError("LiHua>>> BulletChatShowUI SortShowingMsgListFromVR 塞入待显示的弹幕数量："+ contentDatas.Length+" i==="+dataIndex+ " 当前秒数=="+variableBulletDatas[dataIndex - 1].videoSecond);
            }
            else if (ZENNETO.StanderMobile.Utilites.Singleton<AVProMediaPlayManager>.Instance.CurrentTimeMs > variableBulletDatas[dataIndex].videoSecond*1000)
            {
                dataIndex++;//播放已越过这一秒（跳转或卡顿），跳过它接着看下一条
                continue;
            }
            // The wait follows a queued entry or a not-yet-due one. Entries already passed are
            // skipped in the same frame.
            yield return new WaitForSeconds(0.5f);
        }
    }

    /// <summary>
    /// 另一来源响应
    /// </summary>
    /// <param name="bulletListData"></param>
    private void OnUpdateBulletMsgHandlerFromLormeRo(WelvaVan.BulletListData bulletListData)
    {
        Debug.Log("LiHua>>> BulletChatSystem ====> OnUpdateBulletMsgHandlerFromLormeRo  bulletListData:" + bulletListData+" bulletListData.barrageData:"+ (bulletListData != null ? bulletListData.barrageData : null));
        if (null != LormeRoCoroutine)
        {
            StopCoroutine(LormeRoCoroutine);
        }

        if (null == bulletListData || null == bulletListData.barrageData)
        {
            return;
        }

        // Runs beside the VR feed with its own handle, so new data from one source does not stop
        // the other.
        LormeRoCoroutine = StartCoroutine(SortShowingMsgListFromLormeRo(bulletListData.barrageData));
    }

    /// <summary>
    /// Same filtering, time window and per-second cap as SortShowingMsgListFromVR.
    /// </summary>
    private IEnumerator SortShowingMsgListFromLormeRo(WelvaVan.BulletData[] bulletDataArr)
    {
        Debug.LogError("LiHua>>> BulletChatSystem ====> SortShowingMsgListFromLormeRo: bulletDataArr.Length=="+ bulletDataArr.Length) ;
        List<WelvaVan.BulletData> variableBulletDatas = new List<WelvaVan.BulletData>();
        for (int i = 0; i < bulletDataArr.Length; i++)
        {
            if (bulletDataArr[i].videoSecond*1000 >= ZENNETO.StanderMobile.Utilites.Singleton<AVProMediaPlayManager>.Instance.CurrentTimeMs)
            {
                variableBulletDatas.Add(bulletDataArr[i]);
            }
        }
        if (variableBulletDatas.Count <= 0)
        {
            yield break;
        }

        int dataIndex = 0;
        while (true)
        {
            if (!BulletChatSystem.Instance.BulletMsgToggle)
            {
                break;//跳出本级循环
            }

            if (dataIndex >= variableBulletDatas.Count)
            {
                break;
            }

            //条件判断，只要满足条件才进行数据的塞入
            if (ZENNETO.StanderMobile.Utilites.Singleton<AVProMediaPlayManager>.Instance.CurrentTimeMs <= variableBulletDatas[dataIndex].videoSecond*1000 && variableBulletDatas[dataIndex].videoSecond*1000 - ZENNETO.StanderMobile.Utilites.Singleton<AVProMediaPlayManager>.Instance.CurrentTimeMs < 1000)
            {
                WelvaVan.BulletContentData[] contentDatas = null;
                if (variableBulletDatas[dataIndex].contendList.Length >= maxBulletMsgNumBySec)
                {
                    contentDatas = new WelvaVan.BulletContentData[maxBulletMsgNumBySec];
                    for (int i = 0; i < contentDatas.Length; i++)
                    {
                        contentDatas[i] = variableBulletDatas[dataIndex].contendList[i];
                    }
                }
                else
                {
                    contentDatas = variableBulletDatas[dataIndex].contendList;
                }
                // Writes into the same pending list as the VR feed, so both sources share one
                // spawn timer and row sequence.
                ShowingBulletConDataListFromVR.AddRange(contentDatas.ToList());               
                dataIndex++;
                Debug.LogError("LiHua>>> BulletChatShowUI SortShowingMsgListFromLormeRo 塞入待显示的弹幕数量："+ contentDatas.Length+" i=="+ dataIndex + " 当前秒数=="+variableBulletDatas[dataIndex - 1] .videoSecond);
            }
            else if (ZENNETO.StanderMobile.Utilites.Singleton<AVProMediaPlayManager>.Instance.CurrentTimeMs > variableBulletDatas[dataIndex].videoSecond*1000)
            {
                dataIndex++;//播放已越过这一秒（跳转或卡顿），跳过它接着看下一条
                continue;
            }
            yield return new WaitForSeconds(0.5f);
        }
    }

   
    /// <summary>
    /// 自己发送的弹幕
    /// </summary>
    /// <param name="bulletContentData"></param>
    private void OnBulletMsgBySelfHandler(WelvaVan.BulletContentData bulletContentData)
    {
        // Placed at the front so it is spawned on the next timer tick, ahead of queued data.
        ShowingBulletConDataListFromVR.Insert(0, bulletContentData);
    }

    private void OnBulletMsgToggleHandler(bool isToggle)
    {
        // Only switching off acts here; switching on waits for the next data event.
        if (!isToggle)
        {
            ShowingBulletConDataListFromVR.Clear();
            ClearQueueMsgObjs(BulletMsgQueue_VR);
        }
    }
    #endregion

    private void ClearQueueMsgObjs(Queue msgQueue)
    {
        if (null == msgQueue)
        {
            return;
        }
        // Empties the queue, destroying every live message object.
        while (msgQueue.Count > 0)
        {
            GameObject tem = (GameObject)msgQueue.Peek();
            msgQueue.Dequeue();
            Destroy(tem);
        }
    }
}
