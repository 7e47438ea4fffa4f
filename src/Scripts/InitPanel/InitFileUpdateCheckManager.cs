/*
 * Runs the startup upgrade check, and skips it entirely on the Pico, PicoLauncher and GVRSDK
 * models. Control passes through a chain: Init calls GetCurrentVersion, which after a two-second
 * Invoke delay calls CheckUpdateVersion. That method requests an upgrade address, whose callback
 * fetches a config text. SetUpdate parses the text's key=value lines, picks mode 1 (forced), 2
 * (optional) or 3 (no prompt), and compares the server version with Application.version. It then
 * stores the mode in Global.UpdataModel and passes modes 1 and 2 to FileUpdateManager. Any
 * exception during parsing falls back to mode 3.
 */
using System.Collections.Generic;
using ZENNETO.StanderMobile.AndroidInterface;
using ZENNETO.StanderMobile.Utilites;
using UnityEngine;
using WelvaVan;

public class InitFileUpdateCheckManager : MonoBehaviour
{
    private string ServerVersion; //服务器上的版本
    private string FileName; //文件名
    private string AppId; //filename对应的路径
    private string VersionInfo; //版本信息
    private string IsForceToUpgrade; //是否需要强制升级
    private string ForceToUpgVersionList; //需要强制升级的版本列表
    private string unForceToUpgVersionList; //不需要强制升级的版本列表
    private string appUrl; //apk下载地址

    /// <summary>
    /// Holds 1 for a forced upgrade, 2 for an optional one and 3 for none. SetUpdate resets it to 3
    /// before each evaluation.
    /// </summary>
    private int updataModel = 3;

    void Start()
    {
        Init();
    }

    public void Init()
    {
        if (SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.Pico ||
            SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.PicoLauncher || SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.GVRSDK)
        {
            //PicoSDK或者GVRSDK刷新EDS请求地址
            return;
        }

        //先检查是否有升级更新
        GetCurrentVersion();


    }



    private void OnDestroy()
    {

    }

    /// <summary>
    /// 获取当前版本
    /// </summary>
    public void GetCurrentVersion()
    {
        Debug.LogError("YC ——————> 当前 APP版本：" + Global.Instance.AppVersion);
        // Invoke finds CheckUpdateVersion by its string name, so renaming the method breaks this
        // call without an error.
        Invoke("CheckUpdateVersion", 2);
    }

    public void CheckUpdateVersion()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        APIHelper.Instance.GetUpgrade(OnUpgradeResult);
    }

    private void OnUpgradeResult(bool success, string error, System.Object data, SydeviaSDK.Network.HttpHelperRequest request, SydeviaSDK.Network.HttpHelperResponse response)
    {
        if (success)
        {
            // A non-string payload becomes null here and is passed on as the config address.
            string configUrl = data as string;
            Debug.LogError("YC ——————> 升级 UDP地址：" + configUrl);
            GetConfigFromUPG(configUrl);
        }
        else
        {
            Debug.LogError("升级UDP地址获取失败: " + error);
        }
    }

    void GetConfigFromUPG(string udp)
    {
        APIHelper.Instance.GetUpdateConfig(udp, OnConfigUPGResult);
    }

    private void OnConfigUPGResult(bool success, string error, System.Object data, SydeviaSDK.Network.HttpHelperRequest request, SydeviaSDK.Network.HttpHelperResponse response)
    {
        if (success)
        {
            SetUpdate(data as string);
        }
        else
        {
            Debug.LogError("获取升级配置文件失败: " + error);
        }
    }

    //同EDS配置文件类似，来解析文件信息。
    void SetUpdate(string message)
    {
        try
        {
            Dictionary<string, string> values = new Dictionary<string, string>();
            // An empty config returns before Global.UpdataModel is assigned, so Global keeps
            // whatever mode it already held.
            if (string.IsNullOrEmpty(message))
            {
                return;
            }

            string[] pieces = message.Split('\n');
            for (int index = 0; index < pieces.Length; index++)
            {
                if (pieces[index].Contains("="))
                {
                    // Splitting with a count of 2 keeps later '=' characters in the value, so
                    // "AppId=a=b" gives the key "AppId" and the value "a=b". Lines are split only
                    // on '\n', so a trailing '\r' stays in the values. A duplicate key makes Add
                    // throw, which the catch turns into mode 3.
                    string[] kv = pieces[index].Split(new[] { '=' }, 2);
                    values.Add(kv[0], kv[1]);
                }
            }

            //版本信息
            values.TryGetValue("Version", out ServerVersion);
            Debug.LogError("YC ——————> APP 远端服务器版本：" + ServerVersion);

            //值得注意是FileName,每次服务器上发布新包的时候，需要服务器上修改这个配置。
            values.TryGetValue("FileName", out FileName);
            Debug.LogError("YC ——————> APP 名称：" + FileName);

            //文件下载的路径
            values.TryGetValue("AppId", out AppId);
            Debug.LogError("YC ——————> App Id地址：" + AppId);

            //拼接文件下载的路径，来下载最新的包
            appUrl = AppId + FileName;
            Debug.LogError("YC ——————> App 升级地址：" + appUrl);

            values.TryGetValue("VersionInfo", out VersionInfo);
            Debug.LogError("YC ——————> APP 功能介绍：" + VersionInfo);
            //是否强制升级
            values.TryGetValue("IsForceToUpgrade", out IsForceToUpgrade);
            Debug.LogError("YC ——————> APP 是否强制升级：" + IsForceToUpgrade);
            //强制升级版本列表
            values.TryGetValue("ForceToUpgVersionList", out ForceToUpgVersionList);
            Debug.LogError("YC ——————> APP 强制升级 版本列表：" + ForceToUpgVersionList);
            //非强制升级版本列表
            values.TryGetValue("unForceToUpgVersionList", out unForceToUpgVersionList);
            Debug.LogError("YC ——————> APP 不强制升级 版本列表：" + unForceToUpgVersionList);

            //————————————————————————
            updataModel = 3;

            //当前版本
            string curVersion = Application.version;

            if (!string.IsNullOrEmpty(ForceToUpgVersionList))
            {
                //如果日志显示 强制更新升级，那么就打开 强制更新升级开关
                string[] ForceToUpgVersions = ForceToUpgVersionList.Split(',');
                // The loop does not break, and the optional list is checked after this one. A
                // version listed in both therefore ends in mode 2.
                for (int i = 0; i < ForceToUpgVersions.Length; i++)
                {
                    if (curVersion == ForceToUpgVersions[i])
                    {
                        Debug.LogError("YC ——————> APP 开启 强制升级 检测");
                        updataModel = 1;
                    }
                }
            }

            if (!string.IsNullOrEmpty(unForceToUpgVersionList))
            {
                //如果日志显示 非强制更新升级，那么就打开 非强制更新升级开关
                string[] UnForceToUpgVersions = unForceToUpgVersionList.Split(',');
                for (int i = 0; i < UnForceToUpgVersions.Length; i++)
                {
                    if (curVersion == UnForceToUpgVersions[i])
                    {
                        Debug.LogError("YC ——————> APP 开启 非强制升级 检测");
                        updataModel = 2;
                    }
                }
            }

            //获取 是否忽略升级 版本
            string curIgnoreVersion = AndroidInterface.Instance.ReadString(PlayerPrefsKeys.ZJIgnoreVersion.ToString());
            Debug.LogError("YC ——————> App 开启 是否有 忽略的版本 检测");

            //如果有 忽略版本 而且忽略版本与服务器版本一样，那么跳转 打开场景
            if (curIgnoreVersion == ServerVersion && updataModel != 1)
            {
                Debug.LogError("YC ——————>  App 有忽略版本" + curIgnoreVersion);

                updataModel = 3;
            }

            //判断远端版本是否高于当前版本
            bool isUpdate = JudgeUpdate(ServerVersion);

            Debug.LogError("YC ——————> APP 当前版本: " + Application.version + "   远端版本是否高于当前版本: " + isUpdate);

            //如果更新成功
            if (isUpdate)
            {
                // Mode 3, and any other value, stores 3 without calling FileUpdateManager.
                switch (updataModel)
                {
                    case 1:
                        Debug.LogError("YC ——————> 模式1  App 强制升级");
                        Global.Instance.UpdataModel = 1;

                        FileUpdateManager.Instance.InitData(1, appUrl, ServerVersion, VersionInfo);
                        break;
                    case 2:
                        Debug.LogError("YC ——————> 模式2  App 非强制升级");
                        Global.Instance.UpdataModel = 2;
                        FileUpdateManager.Instance.InitData(2, appUrl, ServerVersion, VersionInfo);
                        break;
                    default:
                        Debug.LogError("YC ——————> 模式3  直接跳转场景");
                        Global.Instance.UpdataModel = 3;
                        break;
                }
            }
            else
            {
                Debug.LogError("YC ——————> isUpdate No 跳转场景");
                Global.Instance.UpdataModel = 3;
            }

        }
        catch (System.Exception)
        {
            Debug.LogError("YC ——————> Exception 跳转场景");
            Global.Instance.UpdataModel = 3;
        }
    }

    /// <summary>
    /// 判定是否可以升级(服务器上的版本大于当前的版本就可以升级)
    /// </summary>
    /// <param name="serverVersion"></param>
    /// <returns></returns>
    private bool JudgeUpdate(string serverVersion)
    {
        // Both versions need at least three dot-separated integer parts. Fewer parts throw
        // IndexOutOfRangeException, non-numbers throw FormatException, and any fourth part is
        // ignored. The comparison goes part by part: a server "1.2.0" against a current "1.1.9"
        // gives true from the second part, while equal versions give false.
        string[] numSplit1 = serverVersion.Split('.');
        int num1One = int.Parse(numSplit1[0]);
        int num1Two = int.Parse(numSplit1[1]);
        int num1Three = int.Parse(numSplit1[2]);
        Debug.LogError("YC ——————> App 远端版本  第一位: " + num1One + "  第二位: " + num1Two + " 第三位: " + num1Three);

        string[] numSplit2 = Application.version.Split('.');
        int num2One = int.Parse(numSplit2[0]);
        int num2Two = int.Parse(numSplit2[1]);
        int num2Three = int.Parse(numSplit2[2]);
        Debug.LogError("YC ——————> App 当前版本  第一位: " + num2One + "  第二位: " + num2Two + "  第三位: " + num2Three);

        //不管几位数，先比大小就完事
        bool isUpgrade = false;
        if (num1One > num2One)
        {
            isUpgrade = true;
        }
        else if (num1One == num2One && num1Two > num2Two)
        {
            isUpgrade = true;
        }
        else if (num1One == num2One && num1Two == num2Two && num1Three > num2Three)
        {
            isUpgrade = true;
        }
        return isUpgrade;
    }
}
