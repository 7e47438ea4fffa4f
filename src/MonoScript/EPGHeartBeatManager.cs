using System.Threading;
using System.Timers;
using ZENNETO.StanderMobile.Utilites;
using UnityEngine;
using WelvaVan;

/// <summary>
/// EPG心跳管理器
/// </summary>
public class EPGHeartBeatManager
{
    /// <summary>
    /// EPG访问地址URL
    /// </summary>
    public static string EpgAddressURL = "";

    /// <summary>
    /// EPG认证信息
    /// </summary>
    public static string Token = "";
    public static string SessionId = "";
    private bool loop = true;

    private static EPGHeartBeatManager _instance = null;


    public static EPGHeartBeatManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new EPGHeartBeatManager();
            }
            return _instance;
        }
    }

    /// <summary>
    /// 初始化心跳
    /// </summary>
    public void Init()
    {
        Debug.Log("初始化" + GetType().Name);
    }

    private Thread m_Thread;
    private System.Timers.Timer mTimer;
    /// <summary>
    /// 开始心跳
    /// </summary>
    /// <param name="interval">间隔，单位毫秒</param>
    public void StartSendHeartBeat(int interval = 15 * 60 * 1000)
    {
        if (m_Thread != null && m_Thread.IsAlive)
        {
            m_Thread.Interrupt();
            m_Thread.Abort();
            m_Thread = null;
        }

        if (mTimer != null)
        {
            mTimer.Stop();
            mTimer.Dispose();
            mTimer = null;
        }

        Debug.LogError("LOG ——————> 心跳注册事件");

        mTimer = new System.Timers.Timer(interval);
        mTimer.AutoReset = true;
        mTimer.Elapsed += MTimer_Elapsed;
        mTimer.Start();
        SendHeartBit();
    }

    public void MTimer_Elapsed(object sender, ElapsedEventArgs e)
    {
        SendHeartBit();
    }

    /// <summary>
    /// 发送心跳
    /// </summary>
    private void SendHeartBit()
    {
       APIHelper.Instance.HeartBit((bool success, string message, object data, SydeviaSDK.Network.HttpHelperRequest request, SydeviaSDK.Network.HttpHelperResponse response) =>
       {
           if (response.text.Contains("errorCode"))
           {
               Debug.LogError("LOG ——————> 心跳失败");
               Singleton<EPGLoginManager>.Instance.isSessionAbnormal = true;
           }
           else
           {
               Debug.LogError("LOG ——————> 心跳正常");
           }
       });
    }

    /// <summary>
    /// 停止心跳
    /// </summary>
    internal void StopHeartBeat()
    {
        if (mTimer != null)
        {
            mTimer.Stop();
            mTimer.Dispose();
            mTimer = null;
            Debug.Log(":::==>停止心跳");
        }
    }
}
