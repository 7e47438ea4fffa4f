using ZENNETO.StanderMobile.AndroidInterface;
using ZENNETO.StanderMobile.Utilites;
using SydeviaSDK.Network;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using WelvaVan;

public class FileUpdateMgr : MonoBehaviour
{
    private CanvasGroup group;              //面板组件

    public bool isShowUpdatePanel = false;  //是否显示 升级面板
    private string Version;                 //APP远端版本号
    private string FileName;                //文件名称
    private string AppId;                   //APP升级服务器地址 （文件夹）
    private string VersionInfo;             //APP功能介绍

    private string IsForceToUpgrade;        //是否强制升级
    private string ForceToUpgVersionList;   //强制升级版本列表
    private string unForceToUpgVersionList; //非强制升级版本列表
    private bool isShow;           //面板开关

    string appUrl;   //APP完整升级地址

    private string apkPath;                 //安装路径

    private int model = 3;                  //升级模式

    public static System.Action ShowUpdatePanelEvent;

    private void Start()
    {
        Init();
    }

    public void Init()
    {
        GetCurrentVersion();

        ShowUpdatePanelEvent += ShowUpdatePanel;
    }

    private void OnDestroy()
    {
        ShowUpdatePanelEvent -= ShowUpdatePanel;
    }

    //1、获取当前版本号
    public void GetCurrentVersion()
    {
        Debug.LogError("LOG ——————> 当前 APP版本：" + Singleton<Global>.Instance.AppVersion);
        Invoke("CheckUpdateVersion",1);
    }

    //2、检查升级
    public void CheckUpdateVersion()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        Singleton<APIHelper>.Instance.GetUpgrade(OnUpgradeResult);
    }

    private void OnUpgradeResult(bool success, string error, object data, HttpHelperRequest request, HttpHelperResponse response)
    {
        if (success)
        {
            string udp = data as string;
            Debug.LogError("LOG ——————> 升级 UDP地址：" + udp);

            GetConfigFromUPG(udp);
        }
        else
        {
            Debug.LogError("升级UDP地址获取失败");
        }
    }

    private void GetConfigFromUPG(string udp)
    {
        Singleton<APIHelper>.Instance.GetUpdateConfig(udp, OnConfigUPGResult);
    }

    private void OnConfigUPGResult(bool success, string error, object data, HttpHelperRequest request, HttpHelperResponse response)
    {
        if (success)
        {
            SetUpdate(data as string);
        }
        else
        {
            Debug.LogError("获取升级配置文件失败");
        }
    }

    private void SetUpdate(string message)
    {
        Debug.LogError("LOG ——————> 设置 升级配置文件："+ message);

        try
        {
            Dictionary<string, string> KV = new Dictionary<string, string>();
            if (string.IsNullOrEmpty(message))
            {
                return;
            }

            string[] comdatas = message.Split('\n');
            for (int i = 0; i < comdatas.Length; i++)
            {
                if (comdatas[i].Contains("="))
                {
                    string[] Meta = comdatas[i].Split(new[] { '=' }, 2);
                    KV.Add(Meta[0], Meta[1]);
                }
            }

            KV.TryGetValue("Version", out Version);
            Debug.LogError("LOG ——————> APP 远端版本：" + Version);

            KV.TryGetValue("FileName", out FileName);
            Debug.LogError("LOG ——————> APP 名称：" + FileName);

            KV.TryGetValue("AppId", out AppId);
            Debug.LogError("LOG ——————> App Id地址：" + AppId);

            //APP完整升级 下载地址
            appUrl = AppId + FileName;
            Debug.LogError("LOG ——————> App 升级地址：" + appUrl);

            KV.TryGetValue("VersionInfo", out VersionInfo);
            Debug.LogError("LOG ——————> APP 功能介绍：" + VersionInfo);

            KV.TryGetValue("IsForceToUpgrade", out IsForceToUpgrade);
            Debug.LogError("LOG ——————> APP 是否强制升级：" + IsForceToUpgrade);

            KV.TryGetValue("ForceToUpgVersionList", out ForceToUpgVersionList);
            Debug.LogError("LOG ——————> APP 强制升级 版本列表：" + ForceToUpgVersionList);

            KV.TryGetValue("unForceToUpgVersionList", out unForceToUpgVersionList);
            Debug.LogError("LOG ——————> APP 不强制升级 版本列表：" + unForceToUpgVersionList);

            #region 判断

            //默认跳过 Mode=3
            //1 -- 强制升级    （当前版本在强制升级列表里，且有升级包（长连接））  12版本             
            //2 -- 非强制升级    （当前版本在非强制升级列表里，且有升级包） 11版本

            model = 3;
            string curVersion = Application.version;

            //1、针对专属机顶盒版本 强制升级判断
            if (!string.IsNullOrEmpty(ForceToUpgVersionList))
            {
                string[] forceVersions = ForceToUpgVersionList.Split(',');
                foreach (string item in forceVersions)
                {
                    if (curVersion == item)
                    {
                        Debug.LogError("LOG ——————> APP 开启 强制升级 检测");
                        model = 1;
                    }
                }
            }

            // 非强制升级判断
            if (!string.IsNullOrEmpty(unForceToUpgVersionList))
            {
                string[] unForceVersions = unForceToUpgVersionList.Split(',');
                foreach (string item in unForceVersions)
                {
                    if (curVersion == item)
                    {
                        Debug.LogError("LOG ——————> APP 开启 非强制升级 检测");
                        model = 2;
                    }
                }
            }



            //设置忽略升级
            string ignoreVersion = Singleton<AndroidInterface>.Instance.ReadString(PlayerPrefsKeys.ZJIgnoreVersion.ToString());
            Debug.LogError("LOG ——————> App 开启 是否有 忽略的版本 检测");
            if (ignoreVersion == Version)
            {
                Debug.LogError("LOG ——————>  App 有忽略版本" + ignoreVersion);
                model = 3;
                isShow = false;
            }

            //判断是否需要升级
            bool isUpdate = JudgeUpdate(Version);
            Debug.LogError("LOG ——————> APP 当前版本: " + Application.version + "   远端版本是否高于当前版本: " + isUpdate);
            if (isUpdate)
            {

                switch (model)
                {
                    case 1:
                        Debug.LogError("LOG ——————> 模式1  App 强制升级");
                        isShow = true;
                        Debug.LogError("LOG ——————> 模式1  isShow: " + isShow);
                        break;
                    case 2:
                        Debug.LogError("LOG ——————> 模式2  App 非强制升级");
                        isShow = true;
                        Debug.LogError("LOG ——————> 模式2  isShow: " + isShow);
                        break;
                    default:
                        Debug.LogError("LOG ——————> 模式3  直接跳转场景");
                        isShow = false;
                        Debug.LogError("LOG ——————> 模式3  isShow: " + isShow);
                        break;
                }
            }
            else
            {
                Debug.LogError("LOG ——————> isUpdate No 跳转场景");
                isShow = false;
            }
            #endregion
        }
        catch (Exception e)
        {
            Debug.LogError("LOG ——————> Exception 跳转场景");
            isShow = false;
        }
    }

    /// <summary>
    /// 判断是否升级  
    ///  远端版本大于当前版本 true  
    /// </summary>
    /// <returns></returns>
    bool JudgeUpdate(string serverVersion)
    {
        //一、获取远端版本数字
        //1、拆分版本字符串 0.3.12  三位
        string[] s_versions = serverVersion.Split('.');

        //2、转换版本数字
        int s_fVersion = int.Parse(s_versions[0]);
        int s_sVersion = int.Parse(s_versions[1]);
        int s_tVersion = int.Parse(s_versions[2]);
        Debug.LogError("LOG ——————> App 远端版本  第一位: " + s_fVersion + "  第二位: " + s_sVersion + " 第三位: " + s_tVersion);



        //二、获取当前版本数组
        //1、拆分版本字符串  0.3.12    三位
        string[] c_versions = Application.version.Split('.');

        //2、转换版本数字
        int c_fVersion = int.Parse(c_versions[0]);
        int c_sVersion = int.Parse(c_versions[1]);
        int c_tVersion = int.Parse(c_versions[2]);
        Debug.LogError("LOG ——————> App 当前版本  第一位: " + c_fVersion + "  第二位: " + c_sVersion + "  第三位: " + c_tVersion);



        //三、判断E_所有情况
        bool isUpdate = false;
        if (s_fVersion > c_fVersion)
        {
            isUpdate = true;
        }
        else if (s_fVersion == c_fVersion && s_sVersion > c_sVersion)
        {
            isUpdate = true;
        }
        else if (s_fVersion == c_fVersion && s_sVersion == c_sVersion && s_tVersion > c_tVersion)
        {
            isUpdate = true;
        }

        return isUpdate;
    }

    /// <summary>
    /// 升级
    /// </summary>
    public void OnClickUpdateBtn()
    {
        Debug.LogError("LOG ————————>  带权限检查的下载接口: "+ appUrl);
        Singleton<AndroidInterface>.Instance.CheckPermission(appUrl);
    }

    /// <summary>
    /// 忽略升级
    /// </summary>
    public void OnClickNotUpdataBtn()
    {
        //保存 忽略升级 的版本号
        Singleton<AndroidInterface>.Instance.SaveString(PlayerPrefsKeys.ZJIgnoreVersion.ToString(), Version);
        Debug.LogError("LOG ——————> 本次 升级 忽略版本：" + Singleton<AndroidInterface>.Instance.ReadString(PlayerPrefsKeys.ZJIgnoreVersion.ToString()));

        Debug.LogError("LOG ——————> 忽略升级 跳转场景");
    }

    /// <summary>
    /// 显示面板
    /// </summary>
    public void ShowUpdatePanel()
    {
        Debug.LogError("LOG ——————> ShowUpdatePanel model: "+ model);


        if (isShow)
        {
            Debug.LogError("LOG ——————> 显示面板 等待升级");

            OnClickUpdateBtn();
        }
        else
        {
            Debug.LogError("LOG ——————> 不显示面板 跳转场景");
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
        }
        else if (str.Contains("Installing"))
        {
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

            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                Debug.LogError("没有网络 暂停下载");
                isNoNet = true;
                Singleton<AndroidInterface>.Instance.PauseDownload(appUrl);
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
        //1、是否有 android 安装权限
        if (Singleton<AndroidInterface>.Instance.HasInstallPermission())
        {
            Debug.LogError("LOG ——————> 有安装权限 直接调用Android安装方法");
            Singleton<AndroidInterface>.Instance.InstallApp(apkPath);
        }
        //2、没有 则直接调用申请权限方法
        else
        {
            Debug.LogError("LOG ——————> 没有权限 则直接调用申请权限方法;  权限如获取到  Android自动调用安装方法调起安装");
            Singleton<AndroidInterface>.Instance.ApplyForInstallationPermissions();
        }
    }

    bool isNoNet;   //声明一个bool来判断是否在下载过程中中断了网络
    private void FixedUpdate()
    {
        if (isNoNet && Application.internetReachability !=NetworkReachability.NotReachable)
        {
            Debug.LogError("网络链接 断点续传");
            isNoNet = false;
            Singleton<AndroidInterface>.Instance.DownloadUpdate(appUrl);
        }
    }
}
