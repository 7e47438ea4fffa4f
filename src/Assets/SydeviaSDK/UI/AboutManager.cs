/*
 * Runs a manual update check from the About screen and shows the outcome. The check button calls
 * CheckUpdate, which chains two callback requests: the first returns an address, and the second
 * uses it to fetch a line-based key=value config. SetUpdate parses that config and weighs the
 * forced and unforced version lists and a stored ignored version. It then compares the server
 * version with Application.version part by part in JudgeUpdate. The result goes into the static
 * isUpdate and a shared global update mode, and either the new-version panel or the up-to-date tip
 * is shown.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using SydeviaSDK.Network;
using ZENNETO.StanderMobile.AndroidInterface;
using ZENNETO.StanderMobile.Utilites;
using LitJson;
using TMPro;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class AboutManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the most recently awakened instance, so other scripts can reach the panel
    /// without holding a reference.
    /// </summary>
    public static AboutManager Instance;
    
    public Button clossBtn;
    public Button checkBtn;

    public TextMeshProUGUI versionNum;

    public GameObject sydeviaUpdate;//新版本提示
    public GameObject Tips;//当前不可提示
    public GameObject VersionFoundedUI;
    public GameObject UpdateUI;
    public UpdatePanelManager updatePanelManager;
    
    private CanvasGroup cg;
    /// <summary>
    /// Static result of the last completed check: true only when the server version is numerically
    /// higher than the app version. Any exception during parsing resets it to false.
    /// </summary>
    public static bool isUpdate;
    private string ServerVersion;   //远端服务器版本
    private string FileName;   //app名称
    private string AppId;   //app下载地址
    private string VersionInfo;  //版本描述
    private string IsForceToUpgrade;//是否强制升级
    private string ForceToUpgVersionList; //强制升级 版本列表
    private string unForceToUpgVersionList; //非强制升级 版本列表

    
    /// <summary>
    /// Mode derived from the version lists and the ignored version: 1 forced, 2 unforced, 3 up to
    /// date. It starts at 2 and is only overwritten when a list or the ignored version matches, so
    /// it keeps its value from one check to the next.
    /// </summary>
    int updataModel = 2; // 1 强制更新、2 非强制更新、3 最新版本，则进入 主场景

    /// <summary>
    /// Built in SetUpdate by joining AppId and FileName, then passed to the update download manager
    /// together with the server version and description.
    /// </summary>
    private string appUrl;  //App最终完整下载路径

    private void Awake()
    {
        Instance = this;
        cg = transform.GetComponent<CanvasGroup>();
    }

    private void OnEnable()
    {
        // Each time the panel opens, its CanvasGroup is handed to a static field of the user
        // agreement manager, so that class then acts on this panel's group.
        UIUserAgreementMgr.cg = cg;
        versionNum.text = Application.version;
    }

    // Start is called before the first frame update
    void Start()
    {
        // Start only runs once the object is active. The listeners are therefore wired on the
        // first activation, and the panel then hides itself until Show is called.
        updatePanelManager.enabled = true;
        gameObject.SetActive(false);
        clossBtn.onClick.AddListener(OnBackMenuBtnClick);
        checkBtn.onClick.AddListener(CheckUpdate);
        
        
        //当前设备是hvr/pico的时候，'关于'中不显示手动检测按钮
        if (ZENNETO.StanderMobile.Utilites.Singleton<SDKGlobalManager>.Instance.sdkDefaultModel == EquipmentModel.Pico ||
            ZENNETO.StanderMobile.Utilites.Singleton<SDKGlobalManager>.Instance.sdkDefaultModel == EquipmentModel.HVR)
        {
            // Two headset models hide the manual check button, so the About screen shows only the
            // version number on them.
            checkBtn.gameObject.SetActive(false);
            Debug.LogError("LiSi-----" + ZENNETO.StanderMobile.Utilites.Singleton<SDKGlobalManager>.Instance.sdkDefaultModel + "版本的'关于'中没有检测按钮");
        }
    }

    private void OnDestroy()
    {
        clossBtn.onClick.RemoveAllListeners();
    }

    /// <summary>
    /// 显示基本信息
    /// </summary>
    public void Show()
    {
        gameObject.SetActive(true);
    }


    // 关闭界面
    private void OnBackMenuBtnClick()
    {
        // Both update panels and the tip are hidden before closing, so the next opening starts
        // without a previous result. Control then returns to the user center.
        CloseUpdateUI();
        CloseTIP();
        gameObject.SetActive(false);
        UserCenterManager.Instance.Show();
    }

    public void CloseTIP()
    {
        Tips.SetActive(false);
    }
    
    public void CloseUpdatePanel()
    {
        VersionFoundedUI.SetActive(false);
    }
    public void CloseUpdateUI()
    {
        UpdateUI.SetActive(false);
        CloseUpdatePanel();
    }
    
    public void CheckUpdate()
    {
        Init();
        
        Debug.LogError("LiSi===当前的检测结果是" + isUpdate.ToString());
    }

public void Init()
    {
        GetCurrentVersion();
    }
    
    public void GetCurrentVersion()
    {
        Debug.LogError("WangWu ——————> 当前 APP版本：" + ZENNETO.StanderMobile.Utilites.Singleton<Global>.Instance.AppVersion);
        // 1、 验证获取 升级的 UDP地址：从OME运营服务进行获取
        CheckUpdateVersion();
    }

    public void CheckUpdateVersion()
    {
        // Keeps the screen from sleeping while the requests run.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // First step: asks the operations service for the upgrade address. OnUpgradeResult
        // receives the reply.
        ZENNETO.StanderMobile.Utilites.Singleton<WelvaVan.APIHelper>.Instance.GetUpgrade(OnUpgradeResult); //正常流程
    }
    
    void OnUpgradeResult(bool success, string error, object data, HttpHelperRequest request, HttpHelperResponse response)
    {
        // On failure this callback and OnConfigUPGResult only log. No panel or tip appears, and
        // isUpdate keeps its previous value.
        if (success)
        {  
            string udp_update = data as string;
            Debug.LogError("WangWu ——————> 升级 UDP地址：" + udp_update);
            GetConfigFromUPG(udp_update);
        }
        else
        {
            Debug.LogError($"升级UDP地址获取失败: " + error );
        }
    }

    /// <summary>
    /// 2、通过 升级的 UDP地址 获取升级配置文件
    /// </summary>
    /// <param name="udp"></param>
    void GetConfigFromUPG(string udp)
    {
        // Second step: fetches the config text from the returned address. OnConfigUPGResult
        // handles the reply.
        ZENNETO.StanderMobile.Utilites.Singleton<WelvaVan.APIHelper>.Instance.GetUpdateConfig(udp, OnConfigUPGResult);
    }
    
    void OnConfigUPGResult(bool success, string error, object data, HttpHelperRequest request, HttpHelperResponse response)
    {
        if (success)
        {  
            SetUpdate(data as string);
        }
        else
        {
            Debug.LogError($"获取升级配置文件失败: " + error );
        }
    }

    /// <summary>
    /// Parses the config and decides the outcome. Anything that throws inside the try lands in the
    /// catch, which records mode 3 and no update, so the tip is shown. Examples are a duplicate
    /// key, a missing Version, or a version without three numeric parts.
    /// </summary>
    private void SetUpdate(string message)
    {
        Debug.LogError("WangWu ——————> 设置 升级配置文件：" + message);
        try
        {
            Dictionary<string, string> dataDic = new Dictionary<string, string>();
            if (string.IsNullOrEmpty(message))
            {
                // An empty config returns from inside the try and skips the final block, so
                // neither the new-version panel nor the tip appears.
                return;
            }
            // Lines without '=' are ignored. Each other line is split at its first '=' only, so
            // 'AppId=a=b' gives key 'AppId' and value 'a=b'. A key repeated on two lines makes Add
            // throw, and the whole check falls into the catch.
            string[] stringArray = message.Split('\n');
            for (int j = 0; j < stringArray.Length; j++)
            {
                if (stringArray[j].Contains("="))
                {
                    string[] sArray = stringArray[j].Split(new[] { '=' }, 2);
                    dataDic.Add(sArray[0], sArray[1]);
                }
            }

            // A、升级配置文件 字段含义
            // Version=1.0.4          - 远程服务器 app 版本信息
            // FileName=xxx.apk - 升级文件名称
            // AppId=下载App地址
            // VersionInfo=更新内容 - 版本描述信息
            // IsForceToUpgrade=0 - 【没有使用到】是否强制升级 0：否  1：是
            // ForceToUpgVersionList=1.0.0,1.0.1,1.0.2 - 强制升级列表，只要 App当前版本，存在在这个列表中，则走强制升级
            // unForceToUpgVersionList=1.0.3,1.0.4 - 非强制升级列表

            // 远程服务器 app 版本信息
            dataDic.TryGetValue("Version", out ServerVersion);
            Debug.LogError("WangWu ——————> APP 远端服务器版本：" + ServerVersion);
            
            // App 安装文件名称
            dataDic.TryGetValue("FileName", out FileName);
            Debug.LogError("WangWu ——————> APP 名称：" + FileName);
            
            // App 下载地址
            dataDic.TryGetValue("AppId", out AppId);    
            Debug.LogError("WangWu ——————> App Id地址：" + AppId);
            // A missing key leaves its field null, which concatenation treats as empty. For
            // example, AppId 'dir/' and FileName 'x.apk' give 'dir/x.apk'.
            appUrl = AppId + FileName;
            Debug.LogError("WangWu ——————> App 升级地址：" + appUrl);
            
            // 版本描述信息
            dataDic.TryGetValue("VersionInfo", out VersionInfo);
            Debug.LogError("WangWu ——————> APP 功能介绍：" + VersionInfo);
            
            // 是否强制升级   已经 废弃
            dataDic.TryGetValue("IsForceToUpgrade", out IsForceToUpgrade);
            Debug.LogError("WangWu ——————> APP 是否强制升级：" + IsForceToUpgrade);
            
            // 强制升级 版本列表
            dataDic.TryGetValue("ForceToUpgVersionList", out ForceToUpgVersionList);
            Debug.LogError("WangWu ——————> APP 强制升级 版本列表：" + ForceToUpgVersionList);
            
            // 非强制升级 版本列表
            dataDic.TryGetValue("unForceToUpgVersionList", out unForceToUpgVersionList);
            Debug.LogError("WangWu ——————> APP 不强制升级 版本列表：" + unForceToUpgVersionList);
            
            // B、比较 远端服务器 app版本、与本地App当前版本
            string curAppVersion = Application.version;
            // 是否强制升级。首先判断是否 强制升级列表中存在该版本，如果存在，则强制升级。
            if (!string.IsNullOrEmpty(ForceToUpgVersionList))
            {
                // Each comma-separated entry is matched as an exact string, so spaces around an
                // entry prevent a match.
                string[] tmpArray = ForceToUpgVersionList.Split(',');
                foreach(string strTmp in tmpArray)
                {
                    if (curAppVersion == strTmp)
                    {
                        Debug.LogError("WangWu ——————> APP 开启 强制升级 检测");
                        updataModel = 1; // 强制升级
                    }
                }
            }
            
            // 是否非强制升级。判断是否 非强制升级列表中存在该版本，如果存在，则非强制升级。
            if (!string.IsNullOrEmpty(unForceToUpgVersionList))
            {
                // This list is checked after the forced list, so a version listed in both ends up
                // in mode 2.
                string[] tmpArray = unForceToUpgVersionList.Split(',');
                foreach(string strTmp in tmpArray)
                {
                    if (curAppVersion == strTmp)
                    {
                        Debug.LogError("WangWu ——————> APP 开启 非强制升级 检测");
                        updataModel = 2; // 非强制升级
                    }
                }
            }
            
            // 判断 是否有 忽略的升级版本，如果忽略的版本与远端版本一致且不是强制升级，则不升级
            string ignoreVersion = ZENNETO.StanderMobile.Utilites.Singleton<AndroidInterface>.Instance.ReadString(PlayerPrefsKeys.ZJIgnoreVersion.ToString());
            Debug.LogError("WangWu ——————> App 开启 是否有 忽略的版本 检测");
            if (ignoreVersion == ServerVersion && updataModel != 1)  // 当有忽略版本，并且与远端版本一致，并且当前不是强制更新
            {
                Debug.LogError("WangWu ——————>  App 有忽略版本" + ignoreVersion);
                updataModel = 3;
            }
              
            // C、比较 远端服务器 App版本、与本地App当前版本
            isUpdate = JudgeUpdate(ServerVersion);
            Debug.LogError($"WangWu ——————> APP 当前版本: " + Application.version + "   远端版本是否高于当前版本: "+ isUpdate + "");
            
            // D、处理比较的结果。isUpdate 为 false， 即 远端服务器 App版本 不高于 当前App版本
            if (isUpdate)
            {
                Debug.LogError("WangWu ——————> 模式2  App 非强制升级");
                // Any newer server version is passed on as mode 2, together with the download
                // address, server version and description.
                ZENNETO.StanderMobile.Utilites.Singleton<Global>.Instance.UpdataModel = 2;
                UpdateFileUpdateManager.Instance.InitData(2, appUrl, ServerVersion, VersionInfo);
            }
            else
            {
                Debug.LogError("WangWu ——————> isUpdate No 跳转场景");
                ZENNETO.StanderMobile.Utilites.Singleton<Global>.Instance.UpdataModel = 3;
            }
        }
        catch (Exception exception)
        {
            Debug.LogError("WangWu ——————> Exception 跳转场景");
            ZENNETO.StanderMobile.Utilites.Singleton<Global>.Instance.UpdataModel = 3;
            isUpdate = false;
        }
        
        Debug.LogError("LiSi===比较之后的bool值是" + isUpdate.ToString());
        // Picks the panel from isUpdate: the new-version panel when true, otherwise the tip. The
        // tip also appears after an exception.
        if (isUpdate)
        {
            VersionFoundedUI.SetActive(true);
        }
        else
        {
            Tips.SetActive(true);
        }
    }

    /// <summary>
    /// 判断App 是否需要升级
    /// </summary>
    /// <param name="serverVersion">远端app的版本号</param>
    /// <returns></returns>
    private bool JudgeUpdate(string serverVersion)
    {
        string[] tempArray = serverVersion.Split('.');
        
        // Fewer than three parts or a non-numeric part throws here. SetUpdate catches it and
        // reports no update.
        int serverVerNum1 = int.Parse(tempArray[0]);
        int serverVerNum2 = int.Parse(tempArray[1]);
        int serverVerNum3= int.Parse(tempArray[2]);
        Debug.LogError("WangWu ——————> App 远端版本  第一位: " + serverVerNum1 + "  第二位: " + serverVerNum2 + " 第三位: " + serverVerNum3);

        // The app version is parsed the same way, so a version with fewer than three numeric parts
        // also throws into SetUpdate's catch.
        string[] appVersionArray = Application.version.Split('.'); // 注意，这个 Application.version 获取的是 App的版本号，不是 SDK 版本号
        
        int currentAppVerNum1 = int.Parse(appVersionArray[0]);
        int currentAppVerNum2 = int.Parse(appVersionArray[1]);
        int currentAppVerNum3 = int.Parse(appVersionArray[2]);
        Debug.LogError("WangWu ——————> App 当前版本  第一位: " + currentAppVerNum1 + "  第二位: " + currentAppVerNum2 + "  第三位: " + currentAppVerNum3);

        bool needUpgrade = false;
        if (serverVerNum1 > currentAppVerNum1)
        {
            needUpgrade = true;
        }
        else if (serverVerNum1 == currentAppVerNum1)
        {
            if (serverVerNum2 > currentAppVerNum2)
            {
                needUpgrade = true;
            }
            else if (serverVerNum2 == currentAppVerNum2)
            {
                if (serverVerNum3 > currentAppVerNum3)
                {
                    needUpgrade = true;
                }
            }
        }
        
        return needUpgrade;
    }
}
