/*
 * Drives an app self-update through the Android bridge. InitData stores the download URL and the
 * server version; UI code invokes UpdataEvent, IgnoreUpdataEvent or CancelUpdataEvent, which Start
 * wires to handlers that call AndroidInterface. Android reports back with pipe-delimited strings
 * through LetinUpdateCallback. It forwards progress and status text to UpdataProgressEvent and
 * UpdataMsgEvent, stores the package path and starts installation. A download error while offline
 * sets a flag; FixedUpdate polls it and restarts the download once the network returns, and
 * cancelling clears the flag.
 */
using ZENNETO.StanderMobile.AndroidInterface;
using ZENNETO.StanderMobile.Utilites;
using UnityEngine;

public class UpdateFileUpdateManager : MonoBehaviour
{
    [HideInInspector] 
    public static UpdateFileUpdateManager Instance;

    /// <summary>
    /// Path reported by the Installing message. It is kept so that a later externalPermissions
    /// callback can install the same file.
    /// </summary>
    private string apkPath;
    /// <summary>
    /// 升级模式
    /// </summary>
    public int UpdataModel { get; set; }
    /// <summary>
    /// 安装包下载地址
    /// </summary>
    public string AppUrl { get; set; }
    /// <summary>
    /// 服务器版本
    /// </summary>
    public string ServerVersion { get; set; }
    /// <summary>
    /// 版本简要介绍
    /// </summary>
    public string VersionInfo { get; set; }
    public System.Action UpdataEvent; //点击升级方法
    public System.Action IgnoreUpdataEvent; //忽略升级方法
    public System.Action CancelUpdataEvent; //取消升级方法
    public System.Action<int> UpdataProgressEvent;//升级进度方法
    public System.Action<string> UpdataMsgEvent;//升级显示状态方法

    /// <summary>
    /// Set when a download fails with no network. FixedUpdate clears it and resumes the download
    /// once the network is back.
    /// </summary>
    private bool isNoNet;

    private void Awake()
    {
        Instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        // Handlers are attached in Start and removed in OnDestroy. Callers invoke these delegates
        // rather than the private methods.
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
    /// 子节点信息同步
    /// </summary>
    /// <param name="updataModel"></param>
    /// <param name="appurl"></param>
    /// <param name="serverVersion"></param>
    /// <param name="versionInfo"></param>
    public void InitData(int updataModel, string appurl, string serverVersion, string versionInfo)
    {
        UpdataModel = updataModel;
        AppUrl = appurl;
        ServerVersion = serverVersion;
        VersionInfo = versionInfo;
    }

    /// <summary>
    /// 调用Android升级
    /// </summary>
    void AppUpdate()
    {
        Debug.LogError("ZK ————————>  带权限检查的下载接口: " + AppUrl);
        //传入下载地址 点击升级方法
        AndroidInterface.Instance.CheckPermission(AppUrl);
    }

    /// <summary>
    /// 忽略升级
    /// </summary>
    void AppIgnoreUpdate()
    {
        // Stores the current server version under the ignore-version key through the Android
        // bridge.
        AndroidInterface.Instance.SaveString(PlayerPrefsKeys.ZJIgnoreVersion.ToString(), ServerVersion);
        Debug.LogError("ZK ——————> 本次 升级 忽略版本：" + AndroidInterface.Instance.ReadString(PlayerPrefsKeys.ZJIgnoreVersion.ToString()));
    }
    /// <summary>
    /// 取消升级
    /// </summary>
    void AppCancelUpdata()
    {
        // Without a URL there is no download to pause, so cancel does nothing.
        if (!string.IsNullOrEmpty(AppUrl))
        {
            Debug.LogError("ZK ——————> 取消升级");
            AndroidInterface.Instance.PauseDownload(AppUrl);
            // Cleared so that FixedUpdate does not resume a download the user has just cancelled.
            isNoNet = false;
            // Cancelling also records this server version as ignored.
            AppIgnoreUpdate();
        }
    }

    /// <summary>
    /// Android 应用安装回调
    /// </summary>
    /// <param name="str"></param>
    public void LetinUpdateCallback(string str)
    {
        Debug.Log("android updata callack---" + str);

        // Branches test Contains in this order and only the first match runs, so a string carrying
        // several markers is handled by the earliest branch.
        if (str.Contains("Permit|1"))
        {
            Debug.LogError("ZK ——————> Permit|1");
        }
        else if (str.Contains("Permit|2"))
        {
            Debug.LogError("ZK ——————> Permit|2");
        }
        else if (str.Contains("PermissionStatus|110"))
        {
            Debug.LogError("ZK ——————> 调起提示框 110");
            AndroidInterface.Instance.PromptBox(1);
        }
        else if (str.Contains("PermissionStatus|120"))
        {
            Debug.LogError("ZK ——————> 调起提示框 120");
            AndroidInterface.Instance.PromptBox(1);
        }
        else if (str.Contains("DownloadProgress|"))
        {
            //转换进度
            int progress = int.Parse(str.Replace("DownloadProgress|", "")
                .Replace("%", ""));
            Debug.LogError($"ZK ——————> 下载进度: {progress}%");
            // Progress is the text after the marker with the percent sign removed. For example,
            // DownloadProgress|45% gives 45; int.Parse throws if anything but an integer remains.
            UpdataProgressEvent?.Invoke(progress);
        }
        else if (str.Contains("Installing"))
        {
            //正在安装
            UpdataMsgEvent?.Invoke("正在安装");
            // Everything after Installing| is taken as the package path, and installation is
            // attempted at once.
            apkPath = str.Replace("Installing|", "");
            Debug.LogError("ZK ——————> 安装包路径：" + apkPath);
            //安装App
            InstallApp();

        }
        else if (str.Contains("externalPermissions"))
        {
            // Needs at least three fields. Only 50 in the second field together with -1 in the
            // third leads to installing the path stored from the earlier Installing message.
            string[] callback = str.Split('|');

            if (int.Parse(callback[1]) == 50 && int.Parse(callback[2]) == -1)
            {
                Debug.LogError("Yes 此时已经获取到了安装权限 调用installApp方法安装apk");
                AndroidInterface.Instance.InstallApp(apkPath);
            }
            else
            {
                Debug.LogError("No 安装apk  external[1]: " + callback[1] + "  external[2]: " + callback[2]);
            }
        }

        //下载出错回调 
        else if (str.Contains("Download Error"))
        {
            Debug.LogError("下载出错啦，退出应用再试一次吧");
            UpdataMsgEvent?.Invoke("下载出错啦，退出应用再试一次吧");
            //1.判断是否网络问题暂停下载引起的下载失败
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                Debug.LogError("没有网络 暂停下载");
                isNoNet = true;
                AndroidInterface.Instance.PauseDownload(AppUrl);
                return;
            }
            else
            {
                isNoNet = false;
            }
        }
    }

    private void InstallApp()
    {
        //1.如果已经获得安装权限 直接调用Android安装应用方法
        if (AndroidInterface.Instance.HasInstallPermission())
        {
            Debug.LogError("ZK ——————> 有安装权限 直接调用Android安装方法");
            AndroidInterface.Instance.InstallApp(apkPath);
        }
        //2.如果不具有安装权限 此时应该调用Android去获取安装的权限
        else
        {
            Debug.LogError("ZK ——————> 没有权限 则直接调用申请权限方法;  权限如获取到  Android自动调用安装方法调起安装");
            AndroidInterface.Instance.ApplyForInstallationPermissions();
        }
    }
    void FixedUpdate()
    {
        // 网络正常 断点续传
        if (isNoNet && Application.internetReachability != NetworkReachability.NotReachable)
        {
            Debug.LogError("网络链接 断点续传");
            isNoNet = false;
            AndroidInterface.Instance.DownloadUpdate(AppUrl);
        }
    }
}
