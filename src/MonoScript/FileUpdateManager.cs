using ZENNETO.StanderMobile.AndroidInterface;
using ZENNETO.StanderMobile.Utilites;
using SydeviaSDK.Network;
using System;
using UnityEngine;
using WelvaVan;

public class FileUpdateManager : MonoBehaviour
{
    [HideInInspector]
    public static FileUpdateManager Instance; //实例化
    public int UpdataModel { get; set; }                                //升级模式
    public string AppUrl { get; set; }
    public string ServerVersion { get; set; }
    public string VersionInfo { get; set; }

    private string apkPath;                                             //安装包路径


    public Action UpdataEvent;                  //升级事件           
    public Action IgnoreUpdataEvent;            //忽略事件
    public Action CancelUpdataEvent;            //取消升级

    public Action<int> UpdataProgressEvent;     //进度事件
    public Action<string> UpdataMsgEvent;       //msg事件

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        UpdataEvent += AppUpdate;
        IgnoreUpdataEvent += AppIgnoreUpdate;
        CancelUpdataEvent += AppCancelUpdata;
    }

    private void OnDestroy()
    {
        UpdataEvent -= AppUpdate;
        IgnoreUpdataEvent -= AppIgnoreUpdate;
        CancelUpdataEvent -= AppCancelUpdata;
    }

    /// <summary>
    /// 初始化数据
    /// </summary>
    public void InitData(int updataModel,string appurl, string serverVersion, string versionInfo) 
    {
        UpdataModel = updataModel;
        AppUrl = appurl;
        ServerVersion = serverVersion;
        VersionInfo = versionInfo;
    }

    /// <summary>
    /// APP升级
    /// </summary>
    private void AppUpdate()
    {
        Debug.LogError("LOG ————————>  带权限检查的下载接口: " + AppUrl);
        Singleton<AndroidInterface>.Instance.CheckPermission(AppUrl);
    }

    /// <summary>
    /// APP忽略升级
    /// </summary>
    private void AppIgnoreUpdate()
    {
        Singleton<AndroidInterface>.Instance.SaveString(PlayerPrefsKeys.ZJIgnoreVersion.ToString(), ServerVersion);
        Debug.LogError("LOG ——————> 本次 升级 忽略版本："+ Singleton<AndroidInterface>.Instance.ReadString(PlayerPrefsKeys.ZJIgnoreVersion.ToString()));
    }

    /// <summary>
    /// APP取消升级
    /// </summary>
    private void AppCancelUpdata()
    {
        if (!string.IsNullOrEmpty(AppUrl))
        {
            Debug.LogError("LOG ——————> 取消升级");
            Singleton<AndroidInterface>.Instance.PauseDownload(AppUrl);
            isNoNet = false;
            AppIgnoreUpdate();
        }
    }

    /// <summary>
    /// 升级回调
    /// </summary>
    /// <param name="str"></param>
    public void SydeviaUpdateCallback(string str)
    {
        Debug.Log("android updata callack---" + str);
        

        if (str.Contains("Permit|1"))
        {
            Debug.LogError("LOG ——————> Permit|1");
        }
        else if (str.Contains("Permit|2"))
        {
            Debug.LogError("LOG ——————> Permit|2");
        }
        else if (str.Contains("PermissionStatus|110"))
        {
            Debug.LogError("LOG ——————> 调起提示框 110");
            Singleton<AndroidInterface>.Instance.PromptBox(1);
        }
        else if (str.Contains("PermissionStatus|120"))
        {
            Debug.LogError("LOG ——————> 调起提示框 120");
            Singleton<AndroidInterface>.Instance.PromptBox(1);
        }
        else if (str.Contains("DownloadProgress|"))
        {
            //下载进度
            int progress = int.Parse(str.Replace("DownloadProgress|", "").Replace("%", ""));
            Debug.LogError("LOG ——————> 下载进度: " + progress + "%");
            UpdataProgressEvent?.Invoke(progress);
        }
        else if (str.Contains("Installing"))
        {

            UpdataMsgEvent?.Invoke("正在安装...");
            apkPath = str.Replace("Installing|", "");
            Debug.LogError("LOG ——————> 安装包路径：" + apkPath);
            InstallApp();
        }
        else if (str.Contains("externalPermissions"))
        {
            var externals = str.Split('|');
            // external[2] -1 成功 ， 0 失败
            if (int.Parse(externals[1]) == 50 && int.Parse(externals[2]) == -1)
            {
                Debug.LogError("Yes 此时已经获取到了安装权限 调用installApp方法安装apk");
                Singleton<AndroidInterface>.Instance.InstallApp(apkPath);
            }
            else
            {
                Debug.LogError("No 安装apk  external[1]: " + externals[1] + "  external[2]: " + externals[2]);
            }
        }
        else if (str.Contains("Download Error"))
        {
            Debug.LogError("下载出错啦，退出应用再试一次吧");

            UpdataMsgEvent?.Invoke( "下载出错啦，退出应用再试一次吧");

            if (Application.internetReachability ==NetworkReachability.NotReachable)
            {
                Debug.LogError("没有网络 暂停下载");
                isNoNet = true;
                Singleton<AndroidInterface>.Instance.PauseDownload(AppUrl);
            }
            else
            {
                isNoNet = false;
            }
        }
    }

    /// <summary>
    /// 安装APP
    /// </summary>
    private void InstallApp()
    {
        if (Singleton<AndroidInterface>.Instance.HasInstallPermission())
        {
            Debug.LogError("LOG ——————> 有安装权限 直接调用Android安装方法");
            Singleton<AndroidInterface>.Instance.InstallApp(apkPath);
        }
        else
        {
            Debug.LogError("LOG ——————> 没有权限 则直接调用申请权限方法;  权限如获取到  Android自动调用安装方法调起安装");
            Singleton<AndroidInterface>.Instance.ApplyForInstallationPermissions();
        }
    }

    bool isNoNet; //声明一个bool来判断是否在下载过程中中断了网络
    private void FixedUpdate()
    {
        if (isNoNet && Application.internetReachability !=NetworkReachability.NotReachable)
        {
            Debug.LogError("网络链接 断点续传");
            isNoNet = false;
            Singleton<AndroidInterface>.Instance.DownloadUpdate(AppUrl);
        }
    }
}
