/*
 * Runs the startup login against remote services and keeps the session alive afterwards. Start
 * gathers device identity into Global, loads saved credentials, then picks a login chain by
 * network type. The guest and 4G chains each run an EDS login, an EPG login and an authenticate
 * call, with each callback starting the next step. The Wi-Fi chain does the same by phone number
 * and authenticates with a DES-encrypted token built from the password. When the server reports a
 * device limit, the device list is fetched, one device is replaced and the interrupted step is
 * retried. Success ends in UpdateUserLoginInfo, which stores the user in Global, may persist it
 * and starts the EPG heartbeat.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using ZENNETO.StanderMobile.AndroidInterface;
using ZENNETO.StanderMobile.Utilites;
using DG.Tweening;
using SydeviaSDK.Network;
using WelvaVan;
using LitJson;
using UnityEngine;
using UnityEngine.SceneManagement;
using Debug = UnityEngine.Debug;
using Newtonsoft.Json;

/// <summary>
/// 登录初始化类
/// </summary>
public class EPGLoginManager : Singleton<EPGLoginManager>
{
    #region a公共指定数据

    /// <summary>
    /// When true, Start swaps the saved record for the inspector test account of the current device
    /// model, and UpdateUserLoginInfo skips persisting the result. This only drives a login when
    /// the network is Wi-Fi.
    /// </summary>
    [Header("是否使用指定信息登录")]
    public bool UserSpectialInfoLogin = false;

    #endregion

    #region b账号数据

    /// <summary>
    /// Backing fields that the Test* getters overwrite on every read. Until a getter runs they hold
    /// no value.
    /// </summary>
    private string testAccount;

    private string testPassword;

    private string testAuthenticate;

    #endregion

    #region c 测试账号数据

    /// <summary>
    /// The Pico and PicoLauncher models read the _Pico set; every other model reads the _Other set.
    /// </summary>
    [Header("Pico 设备:PC端测试登录账号数据")] 
    public string TestAccount_Pico;

    public string TestPassword_Pico;

    public string TestAuthenticate_Pico;
    
    [Header("GVR/HVR/Sky 设备:PC端测试登录账号数据")]
    public string TestAccount_Other;
    
    public string TestPassword_Other;

    public string TestAuthenticate_Other;

    /// <summary>
    /// Invoked from UpdateUserLoginInfo after Global.Instance.UserInfoData has been replaced, so
    /// subscribers see the new user.
    /// </summary>
    public System.Action UpdateUserInfo;

    /// <summary>
    /// Set only on a successful login path. The heartbeat and SessionAbnormal read it to choose
    /// which chain to repeat; before the first success it holds the enum's default value.
    /// </summary>
    [HideInInspector]
    public LoginModel loginModel;

    /// <summary>
    /// Records which chain hit the device limit, so OnReplaceDeviceV3Result knows which step to
    /// resume after a replacement.
    /// </summary>
    [HideInInspector]
    public ReplaceDeviceModel replaceDeviceModel;

    /// <summary>
    /// Current phone number for the Wi-Fi, token and device-list calls. It is set by WIFILoginEDS
    /// or, on 4G, from the authenticate response's userID.
    /// </summary>
    [HideInInspector]
    public string phonenumber;

    /// <summary>
    /// The Wi-Fi verification code, kept so MD5Encrypt can rebuild the token after a device
    /// replacement and so re-logins can reuse it.
    /// </summary>
    [HideInInspector]
    public string password;

    /// <summary>
    /// A request flag polled in FixedUpdate. Any code can set it to trigger one SessionAbnormal
    /// re-login on the next physics step.
    /// </summary>
    [HideInInspector]
    public bool isSessionAbnormal;

    /// <summary>
    /// The choice is made on every read from SDKGlobalManager's current model, so a model change
    /// takes effect on the next read.
    /// </summary>
    public string TestAccount
    {
        get
        {
            if (SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.Pico ||
                SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.PicoLauncher)
            {
                testAccount = TestAccount_Pico;
            }
            else
            {
                testAccount = TestAccount_Other;
            }
            
            return testAccount;
        }
    }

    /// <summary>
    /// Uses the same model rule as TestAccount, picking between the _Pico and _Other passwords.
    /// </summary>
    public string TestPassword
    {
        get
        {
            if (SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.Pico ||
                SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.PicoLauncher)
            {
                testPassword = TestPassword_Pico;
            }
            else
            {
                testPassword = TestPassword_Other;
            }


            return testPassword;
        }
    }

    public string TestAuthenticate
    {
        get
        {
            if (SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.Pico ||
                SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.PicoLauncher)
            {
                testAuthenticate = TestAuthenticate_Pico;
            }
            else
            {
                testAuthenticate = TestAuthenticate_Other;
            }


            return testAuthenticate;
        }
    }
    #endregion

    /// <summary>
    /// 获取物理地址
    /// </summary>
    private string Physicaladdress()
    {
        string MACAddress = null;
        // Takes the first interface in the order the OS returns, whichever adapter that is.
        // PhysicalAddress.ToString yields hex digits without separators.
        NetworkInterface[] nis = NetworkInterface.GetAllNetworkInterfaces();
        if (nis.Length != 0)
        {
            MACAddress = nis[0].GetPhysicalAddress().ToString();
        }

        // Returns null when no interface exists. Start calls this only when the Android MAC lookup
        // gave null or empty.
        return MACAddress;

    }


    #region d 登录核心逻辑

    void Start()
    {

        phonenumber = null;
        password = null;
        int.Parse(Application.version.Replace(".", ""));
        // Prefers the MAC reported by the Android side and falls back to Physicaladdress when that
        // is null or empty. When the lookup succeeds, the Android call runs twice.
        Global.Instance.MacAddress =
            string.IsNullOrEmpty(AndroidInterface.Instance.GetMacFromAndroid())
                ? Physicaladdress()
                : AndroidInterface.Instance.GetMacFromAndroid();
        // Joins brand and model with one space; for example, brand X and model Y give "X Y".
        Global.Instance.Terminalvendor =
            AndroidInterface.Instance.Getphonebrand() + " " + AndroidInterface.Instance.GetDeviceModel();
        Global.Instance.DeviceModel = AndroidInterface.Instance.GetDeviceModel();
        
    
        //GVR不需要直接加载场景
        if (SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.GVRSDK)   
        {
            // GVRSDK builds stop here after filling in device info, so no login runs and no saved
            // record is loaded.
            return;
        }

        //获取上次保存的数据
        string LocalUserInfo = AndroidInterface.Instance.ReadString(PlayerPrefsKeys.ZJUserInfo.ToString());//json
        
        //是否使用指定账户密码登录
        if (UserSpectialInfoLogin)
        {
            // Builds an in-memory record from the test account, so the Wi-Fi branch below logs in
            // with it instead of the stored one. The stored string itself is not rewritten here.
            UserInfoData mData = new UserInfoData();
            mData.userAccount = TestAccount;
            mData.password = TestPassword;
            DateTime dt = System.DateTime.Now;
            dt = dt.ToLocalTime();
            // lastlogintime is kept as a Windows FILETIME count of 100 ns ticks since 1601 UTC, in
            // string form. UpdateUserLoginInfo writes the same format.
            mData.lastlogintime = dt.ToFileTime().ToString();
            // Overrides the MAC gathered above, so TokenProcess later embeds this fixed value.
            Global.Instance.MacAddress = "02:00:00:00:00:01";
            LocalUserInfo = JsonMapper.ToJson(mData);
        }

        Debug.Log("Robin---> 是否有保存数据==="+(LocalUserInfo != null ? " 有 " : " 空 "));
        
        try
        {
            // Parse errors are caught and only logged, which leaves Global.Instance.UserInfoData
            // as it was before.
            if (LocalUserInfo != null)
            {
                Global.Instance.UserInfoData = JsonMapper.ToObject<UserInfoData>(LocalUserInfo);
                Debug.LogError("KW ——————> 登录数据: " + Global.Instance.UserInfoData?.userAccount);
            }
        }
        catch (Exception e)
        {
            Debug.LogError("KW ——————> 获取上次登录的数据 错误");
        }



        Debug.Log("Robin---> 网络状态："+Global.Instance.NetWorkType);
        //根据网络状态判断登录模式
        switch (Global.Instance.NetWorkType)
        {
            // No network starts no login, and this class does not retry later.
            case NetWorkSingleType.NWST_None:
                //没有网络
                Debug.LogError("KW ——————> 没有网络");
                break;
            // The 4G branch ignores saved credentials; the identity comes from the carrier's
            // authenticate response.
            case NetWorkSingleType.NWST_4G:
                Debug.LogError("KW ——————> 4G/5G网络");
                LoginEDS4G();
                break;
            case NetWorkSingleType.NWST_Wifi:
                Debug.LogError("KW ——————> Wifi网络");

                // Saved data is used when the stored string is non-empty. UseSaveDataLogin still
                // falls back to guest if parsing left UserInfoData null.
                if (!string.IsNullOrEmpty(LocalUserInfo))
                {
                    UseSaveDataLogin();
                }
                else
                {
                    LoginEDSGuest();
                }

                break;

        }
    }


    #endregion

    // 使用保存的账号密码登录
    private void UseSaveDataLogin()
    {

        // Covers a stored string that failed to parse.
        if (Global.Instance.UserInfoData == null)
        {
            LoginEDSGuest();
            return;
        }
        // On this path the stored password field is passed as the verification code, so the
        // encrypted token later derives from it.
        WIFILoginEDS(Global.Instance.UserInfoData.userAccount, Global.Instance.UserInfoData.password);
    }

    #region e 心跳


    /// <summary>
    /// 心跳  每60s一次
    /// </summary>
    IEnumerator SendHeartBit()
    {
        // Loops until the coroutine is stopped or its GameObject is deactivated or destroyed. The
        // first request goes out only after the initial 60 s wait.
        while (true)
        {
            yield return new WaitForSeconds(60);
            APIHelper.Instance.HeartBit((bool success, string message, object data, HttpHelperRequest request, HttpHelperResponse response) =>
            {
                Debug.Log(" 心跳返回" + response.text);
                // Any reply text containing errorCode triggers a re-login in the current mode,
                // whatever the success flag says. The 4G and 5G modes take no action.
                if (response.text.Contains("errorCode"))
                {
                    switch (loginModel)
                    {
                        case LoginModel.Login4G:
                        case LoginModel.Login5G:
                            break;
                        case LoginModel.LoginWiFi:
                            WIFILoginEDS(phonenumber, password);//wifi登录
                            break;
                        case LoginModel.LoginGuest:
                            LoginEDSGuest();//游客登录
                            break;
                    }
                }
            });
            
        }
    }


    #endregion

    #region f 游客登录

    /// <summary>
    ///游客登录
    /// </summary>
    public void LoginEDSGuest()
    {    

        Debug.LogError("KW ——————> 游客模式 登录");

        // Guest chain: an EDS login, then an EPG login, then Authenticate, each started from the
        // previous callback. Every failure calls InitSceneLoadFailure(true), which never starts
        // another guest login, so a failing guest login cannot loop.
        APIHelper.Instance.LoginEDS((bool success, string message, object data, HttpHelperRequest request,
            HttpHelperResponse response) =>
        {
            if (success)
            {
                
                APIHelper.Instance.LoginEPG(OnLoginEPGResult);
            }
            else
            {
                Debug.LogError("KW ——————> 游客模式 EDS登录失败");
                InitSceneLoadFailure(true);
            }
        });
    }

    //游客EPG登录
    private void OnLoginEPGResult(bool success, string message, object data, HttpHelperRequest request,
        HttpHelperResponse response)
    {
        if (success)
        {
            APIHelper.Instance.Authenticate(AuthenticateResult);
        }
        else
        {
            Debug.LogError("KW ——————> 游客  EPG  登录失败");
            InitSceneLoadFailure(true);
        }
    }

    //游客认证结果
    private void AuthenticateResult(bool success, string message, object data, HttpHelperRequest request,
        HttpHelperResponse response)
    {
        if (success)
        {
            // loginModel must be set before UpdateUserLoginInfo, because that method decides from
            // it whether to persist; guest logins are therefore never saved.
            replaceDeviceModel = ReplaceDeviceModel.ReplaceGuest;
            loginModel = LoginModel.LoginGuest;

            Debug.LogError("KW ——————> UpdateUserLoginInfo  游客");
            // For guests, the literal account name becomes Global.Instance.UserID.
            UpdateUserLoginInfo("游客");

            InitSceneLoadSuccess();
        }
        else
        {
            Debug.LogError("KW ——————> 游客  认证失败");
            InitSceneLoadFailure(true);
        }
    }

    #endregion


    #region f 4G登录
    /// <summary>
    ///eds 登录 4G
    /// </summary>
    private void LoginEDS4G()
    {

        Debug.LogError("KW ——————> 4G/5G模式 登录");

        // Mirrors the guest chain on the 4G endpoints. Failures pass false, so
        // InitSceneLoadFailure may fall back to a guest login.
        APIHelper.Instance.LoginEDS4G((bool success, string message, object data, HttpHelperRequest request,
            HttpHelperResponse response) =>
        {
            if (success)
            {
                
                APIHelper.Instance.LoginEPG4G(OnLoginEPG4GResult);
            }
            else
            {
                Debug.LogError("KW ——————> 4G/5G  EDS  登录失败");
                InitSceneLoadFailure(false);
            }
        });
    }

    /// <summary>
    ///EPG 登录 4G
    /// </summary>
    private void OnLoginEPG4GResult(bool success, string message, object data, HttpHelperRequest request,
        HttpHelperResponse response)
    {
        if (success)
        {
            
            APIHelper.Instance.Authenticate4G(Authenticate4GResult);
        }
        else
        {
            Debug.LogError("KW ——————> 4G/5G  EPG  登录失败");
            InitSceneLoadFailure(false);
        }
    }

    /// <summary>
    ///认证 登录 4G
    /// </summary>
    private void Authenticate4GResult(bool success, string message, object data, HttpHelperRequest request,
        HttpHelperResponse response)
    {
        if (success)
        {

            if (data != null)
            {
                DalnoLioAuthentiateRespVo zJData = data as DalnoLioAuthentiateRespVo;
                // The phone number comes from the authenticate response rather than user input.
                // GetDeviceList needs it if the device limit was hit.
                phonenumber = zJData.userID;
            }


            // A maximum marker anywhere in the reply means the device limit was reached. The chain
            // pauses here, and OnReplaceDeviceV3Result restarts it at LoginEPG4G once a device has
            // been replaced.
            if (response.text.Contains("maximum"))
            {
                Debug.Log("KW ——————> 4G/5G模式 浙江用户认证 有 maximum字段 需要 替换设备");
                replaceDeviceModel = ReplaceDeviceModel.Replace4G;
                GetDeviceList();
                return;
            }
            else
            {
                Debug.Log("KW ——————> 4G/5G模式 浙江用户认证 无 maximum字段 不需 替换设备");
            }

            // This chain always records Login4G; SessionAbnormal treats Login4G and Login5G alike.
            loginModel = LoginModel.Login4G;

            Debug.LogError("KW ——————> UpdateUserLoginInfo  4G/5G");
            // Only the phone number is passed, so the password and profile fields end up null in
            // the saved record.
            UpdateUserLoginInfo(phonenumber);

            InitSceneLoadSuccess();
        }
        else
        {
            Debug.LogError("KW ——————> 4G/5G  认证失败");
            InitSceneLoadFailure(false);
        }
    }
    
    #endregion


    #region g Wifi模式登录
    /// <summary>
    /// Wifi模式登录，输入手机号调用。
    /// </summary>
    /// <param name="usernumber"></param>
    public void WIFILoginEDS(string usernumber, string verCode)
    {

        Debug.LogError("KW ——————> WIFI模式 登录");
        Debug.Log("KW ——————> WIFI Usernumber: " + usernumber);
        // Stored before the request, so the EPG callback, MD5Encrypt, TokenProcess and the
        // device-list calls all use this number and code.
        phonenumber = usernumber;
        password = verCode;

        // Wi-Fi chain: EDS and EPG logins by phone number, then AuthenticateEPGWifi with the
        // encrypted token. An EDS or EPG failure goes to InitSceneLoadFailure(false).
        APIHelper.Instance.LoginEDSWifi(usernumber, (bool success, string message, object data, HttpHelperRequest request,
            HttpHelperResponse response) =>
        {
            if (success)
            {
                
                APIHelper.Instance.LoginEPGWifi(usernumber, OnLoginEPGWifiResult);
            }
            else
            {
                Debug.LogError("KW ——————>  WIFI  EDS  登录失败");
                InitSceneLoadFailure(false);
            }
        });
    }

    //EPG登录 WiFi
    private void OnLoginEPGWifiResult(bool success, string message, object data, HttpHelperRequest request,
        HttpHelperResponse response)
    {
        if (success)
        {

            //加密认证
            string encodeToken = MD5Encrypt(password);
            Debug.Log(" 加密后的认证 已生成");

            // The token is built at this moment, so it reflects the Global token, IP and MAC as
            // they are now.
            APIHelper.Instance.AuthenticateEPGWifi(phonenumber, encodeToken, WIFIAuthenticateResult);
        }
        else
        {
            Debug.LogError("KW ——————>  WIFI  EPG  登录失败");
            InitSceneLoadFailure(false);
        }
    }

    //认证 WIFI
    private void WIFIAuthenticateResult(bool success, string message, object data, HttpHelperRequest request,
        HttpHelperResponse response)
    {
        Debug.Log("Robin---> 认证返回 = " + response.text);
        // Here success only means the request completed. The reply text is then scanned for error
        // codes, so a successful call can still end as a failed login.
        if (success)
        {

            // The checks run in order and the first matching code sets the tip. The generic ERR
            // check comes last, so a specific code wins when the text matches several.
            string ERR_Tips = null;
            
            if (response.text.Contains("11100015"))
            {
                ERR_Tips = "手机号非浙江移动用户!";
            }
            else if (response.text.Contains("85953800"))
            {
                ERR_Tips = "手机号非浙江移动用户!";
            }
            else if (response.text.Contains("157021045"))
            {
                ERR_Tips = "验证码错误，请输入正确的验证码!";
            }
            else if (response.text.Contains("157021001"))
            {
                ERR_Tips = "手机号或验证码错误，请输入正确的手机号或验证码!";
            }
            else if (response.text.Contains("ERR"))
            {
                ERR_Tips = "验证码获取失败,请稍后重试!";
            }

            //PICO 处理 ERR 
            if (SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.Pico||
                SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.PicoLauncher)
            {

                // On these models, this code is handled as a device-limit case before any tip is
                // shown, and it reuses the Wi-Fi replacement path.
                if (response.text.Contains("157022007"))
                {
                    Debug.LogError("KW ——————> WIFI模式 PICO浙江用户认证 有devices返回 需要 替换设备");
                    replaceDeviceModel = ReplaceDeviceModel.ReplaceWiFi;
                    GetDeviceList();
                    return;
                }

                // While an Init scene is active, any ERR reply on these models switches to guest
                // login and the tips below are skipped. Elsewhere these models fall through to the
                // tips.
                if (response.text.Contains("ERR"))
                {

                    if (SceneManager.GetActiveScene().name.Contains("Init"))
                    {
                        Debug.LogError("KW ——————> Pico 自动登录失败 转游客登录");
                        LoginEDSGuest();
                        return;
                    }
                }
            }

            // An error ends the chain without calling InitSceneLoadFailure, so no guest fallback
            // follows. On Init the tip is shown only when the login panel is open; otherwise
            // UserLoginManager.MesgEvent carries it.
            if (ERR_Tips != null)
            {
                Debug.LogError("KW ——————>  登录错误 提示：" + ERR_Tips);
                if (SceneManager.GetActiveScene().name.Contains("Init"))
                {
                    if (InitUIPanelManager.Instance && InitUIPanelManager.Instance.GetLoginPanelStatus())
                    { 
                        InitUIPanelManager.Instance.LoginTips(ERR_Tips);
                    }
                }
                else
                {
                    UserLoginManager.MesgEvent?.Invoke(ERR_Tips);
                }
                return;
            }
            
            
            // Uses the same device-limit rule as the 4G chain. After the replacement,
            // OnReplaceDeviceV3Result re-authenticates with a freshly built token.
            if (response.text.Contains("maximum"))
            {
                Debug.Log("KW ——————> WIFI模式 浙江用户认证 有 maximum字段 需要 替换设备");
                Debug.Log(" 返回头部数据： " + JsonMapper.ToJson(response.headers));

                replaceDeviceModel = ReplaceDeviceModel.ReplaceWiFi;
                GetDeviceList();
                return;
            }

            loginModel = LoginModel.LoginWiFi;

            Debug.LogError("KW ——————> UpdateUserLoginInfo  WIFI");
            // Keeps Nickname, vivid and sex from the previous record only when that record belongs
            // to the same phone number. Otherwise they come from an empty record.
            UserInfoData last = Global.Instance.UserInfoData != null && Global.Instance.UserInfoData.userAccount == phonenumber ? Global.Instance.UserInfoData : new UserInfoData();
            // isremember keeps its default of false because no value is passed.
            UpdateUserLoginInfo(phonenumber, password, last.Nickname, last.vivid, last.sex);

            InitSceneLoadSuccess();
        }
        else
        {
            Debug.LogError("KW ——————>  WIFI  认证失败");
            InitSceneLoadFailure(false);
        }
    }

    /// <summary>
    /// MD5加密
    /// </summary>
    /// <param name="mPassword"></param>
    /// <returns></returns>
    public string MD5Encrypt(string mPassword)
    {
        // Needs the Android player, since it instantiates Java classes through AndroidJavaObject.
        // phonenumber must already be set, because the key derivation uses it.
        AndroidJavaObject ajo = new AndroidJavaObject("com.sydevia.cmcc_libray.MD5Utlis");

        // Appends a fixed suffix to the code before hashing it.
        string encrytPassword = ajo.Call<string>("md5Encrypt", mPassword + "99991231");


        // The secured key is derived from the phone number and that hash.
        byte[] securedKey = ajo.Call<byte[]>("getSecuredKey", phonenumber, encrytPassword);

        //密钥
        ajo.Call<string>("getKey", phonenumber, encrytPassword);

        // The key buffer is 24 bytes and a shorter key is zero-padded; for example, a 16-byte key
        // gets 8 trailing zeros. The copy loop expects the returned key to be at most 24 bytes
        // long.
        byte[] byteKey = new byte[24];

        for (int i = 0; i < securedKey.Length; i++)
        {
            byteKey[i] = securedKey[i];
        }

        for (int i = securedKey.Length; i < byteKey.Length; i++)
        {
            byteKey[i] = 0x00;
        }
        //明文

        string plainText = TokenProcess();
        AndroidJavaObject des = new AndroidJavaObject("com.sydevia.cmcc_libray.DESUtil");

        // Encrypts the UTF-8 bytes of the TokenProcess string with the padded key.
        byte[] encrypted = des.CallStatic<byte[]>("encrypt", byteKey, System.Text.Encoding.UTF8.GetBytes(plainText));

        des.CallStatic<byte[]>("decrypt", byteKey, encrypted);

        // Returns the ciphertext as hex text, which is the value AuthenticateEPGWifi receives.
        return des.CallStatic<string>("byte2hex", encrypted);
    }


    /// <summary>
    /// 加密的token数据处理
    /// </summary>
    /// <returns></returns>
    private string TokenProcess()
    {
        string s1, s2, s3, s4, s5, s6, s7, s8;
        s1 = UnityEngine.Random.Range(0, 99999999).ToString();
        s2 = Global.Instance.Token;
        s3 = phonenumber;
        s4 = "";
        // Resolves this host's own addresses. The loop keeps the last IPv4 address it finds and
        // leaves s5 empty when there is none.
        IPAddress[] IpList = Dns.GetHostAddresses(Dns.GetHostName());
        s5 = "";
        foreach (IPAddress ip in IpList)
        {
            if (ip.AddressFamily == AddressFamily.InterNetwork)
            {
                s5 = ip.ToString();
            }
            else if (ip.AddressFamily == AddressFamily.InterNetworkV6)
            {
                ip.ToString();
            }
        }

        s1 = "YOUR_VENDOR_ID"; //厂商自定义的固定ID
        s4 = SystemInfo.deviceUniqueIdentifier; //终端信息
        s5 = s5; //IP
        // This is the fixed value from Start in test-account mode; otherwise it is the MAC
        // gathered there. The fields are joined in this fixed order, so reordering them changes
        // the token layout.
        s6 = Global.Instance.MacAddress; //MAC
        s7 = "Reserved"; //预留参数
        s8 = "CTC"; //运营商标识

        //s1..s8之间的分隔符为$
        return s1 + "$" + s2 + "$" + s3 + "$" + s4 + "$" + s5 + "$" + s6 + "$" + s7 + "$" + s8;
    }


    /// <summary>
    /// 查询设备列表
    /// </summary>
    public void GetDeviceList()
    {
        //查询设备列表
        APIHelper.Instance.GetDeviceList(phonenumber, OnGetDeviceList);
    }

    //查询设备列表返回
    private void OnGetDeviceList(bool success, string message, object data, HttpHelperRequest request,
        HttpHelperResponse response)
    {

        // Runs after a device-limit reply and decides which device ID to replace.
        Debug.Log("KW ——————> 获取设备列表: " + response.text);
        int index = 0;
        string replaceID = null;
        // A failed request skips parsing and ends the same way as a reply without a devices key.
        JsonData mDataList = success ? JsonMapper.ToObject(response.text) : null;
        //请求失败或回复没有设备列表,登录失败
        if (mDataList == null || !mDataList.Keys.Contains("devices"))
        {
            // Passes false, so the login may fall back to guest through InitSceneLoadFailure.
            InitSceneLoadFailure(false);
            return;
        }
        Debug.Log("KW ——————> 设备的数量：" + mDataList["devices"].Count);


        //当前的设备列表数量为0,登录失败
        if (mDataList["devices"].Count == 0)
        {
            // Zero devices fails the login instead of retrying.
            Debug.LogError("KW ——————> 设备个数 0   " + Global.Instance.NetWorkType + "模式登录失败");
            InitSceneLoadFailure(false);
        }
        else
        {
            //保存 大于2个设备时的踢出规则
            List<long> lastTimeList = new List<long>();
            Dictionary<long, string> TimeDeviceDic = new Dictionary<long, string>();
            lastTimeList.Clear();
            TimeDeviceDic.Clear();

            foreach (JsonData mData in mDataList["devices"])
            {
                string deviceData = JsonMapper.ToJson(mData);
                Debug.Log("KW ——————> 设备内容：" + deviceData);

                // With exactly one device, it is replaced at once on the first pass, without
                // looking at its time.
                if (mDataList["devices"].Count == 1)
                {
                    replaceID = mData["ID"].ToString();
                    Debug.Log("KW ——————> 只有一个替换设备 ID：" + replaceID);
                    APIHelper.Instance.ReplaceDeviceV3(phonenumber, replaceID, OnReplaceDeviceV3Result);
                    return;
                }

                // The first device is the default choice, used when no device carries
                // lastLoginTime.
                if (index == 0)
                {
                    Debug.Log("KW ——————> 默认踢第一个设备：" + mData["ID"].ToString());
                    replaceID = mData["ID"].ToString();
                }

                //保存 大于2个设备时的踢出规则
                if (deviceData.Contains("lastLoginTime"))
                {
                    Debug.Log("KW ——————> 设备信息 含有lastLoginTime字段");
                    try
                    {
                        // A value that is not a number is logged and rethrown, which ends this
                        // callback before any replace request goes out.
                        long lastTime = long.Parse(mData["lastLoginTime"].ToString());
                        string ID = mData["ID"].ToString();
                        lastTimeList.Add(lastTime);
                        // Equal times overwrite the same key, so the later device in the list wins
                        // for that time.
                        TimeDeviceDic[lastTime] = ID;
                        Debug.Log("KW ——————>  当前索引：" + index + "  准备替换的设备ID:" + ID + "  上次时间:" +
                                  lastTime);
                    }
                    catch (Exception exception)
                    {
                        Debug.Log("KW ——————> 设备信息 错误：" + exception);
                        throw;
                    }
                }
                else
                {
                    Debug.Log("KW ——————> 设备信息 没有lastLoginTime字段");
                }

                index++;
            }

            //替换设备
            Debug.Log("KW ——————> 预替换设备" + replaceID);
            Debug.Log("KW ——————> 可替换 lastTimeList 设备个数" + lastTimeList.Count);
            //用存储的时间，找最小的那个时间，替换设备
            if (lastTimeList.Count >= 2)
            {
                // The oldest lastLoginTime wins. For example, times 200, 50 and 300 pick the
                // device with 50, overriding the first-device default.
                long minValue = lastTimeList.Min();
                replaceID = TimeDeviceDic[minValue];
            }
            else if (lastTimeList.Count == 1) //只有一个设备替换字段，直接使用他的时间替换.
            {
                // With one timed device, that device is chosen even if it is not first in the
                // list.
                long minValue = lastTimeList[0];
                replaceID = TimeDeviceDic[minValue];
            }

            Debug.Log("KW ——————> 正式 替换设备：" +replaceID);
            // The reply goes to OnReplaceDeviceV3Result, which resumes the chain recorded in
            // replaceDeviceModel.
            APIHelper.Instance.ReplaceDeviceV3(phonenumber, replaceID, OnReplaceDeviceV3Result);
        }
    }

    //替换设备
    private void OnReplaceDeviceV3Result(bool success, string message, object data, HttpHelperRequest request,
        HttpHelperResponse response)
    {
        if (success)
        {
            Debug.LogError("KW ——————> " + replaceDeviceModel + "  设备替换  成功");

            // Each mode resumes at the step that reported the limit: 4G and 5G redo the EPG login
            // and authenticate, and Wi-Fi re-authenticates with a newly built token. A guest
            // replacement leaves the chain stopped.
            switch (replaceDeviceModel)
            {
                case ReplaceDeviceModel.ReplaceGuest:
                    break;
                case ReplaceDeviceModel.Replace4G:
                    APIHelper.Instance.LoginEPG4G(OnLoginEPG4GResult);
                    break;
                case ReplaceDeviceModel.Replace5G:
                    APIHelper.Instance.LoginEPG4G(OnLoginEPG4GResult);
                    break;
                case ReplaceDeviceModel.ReplaceWiFi:


                    string encodeToken = MD5Encrypt(password);
                    APIHelper.Instance.AuthenticateEPGWifi(phonenumber, encodeToken, WIFIAuthenticateResult);
                    break;
            }
        }
        else
        {
            Debug.LogError("KW ——————> " + replaceDeviceModel + "  设备替换  失败");
            // A failed replacement ends the chain through the non-guest failure path.
            InitSceneLoadFailure(false);
        }
    }

    #endregion


    #region h  更新用户登录信息

    /// <summary>
    /// 更新用户登录信息
    /// </summary>
    /// <param name="userAccount"></param>
    /// <param name="password"></param>
    /// <param name="Nickname"></param>
    /// <param name="vivid"></param>
    /// <param name="sex"></param>
    /// <param name="isremember"></param>
    public void UpdateUserLoginInfo(string userAccount, string password = null, string Nickname = null,
        string vivid = null, string sex = null, bool isremember = false)
    {
        Debug.LogError("KW ——————> 更新 保存信息  userAccount: "+userAccount);
        Global.Instance.UserID = userAccount;
        // Replaces the whole record rather than editing it, so any field not passed in becomes
        // null or false.
        Global.Instance.UserInfoData = new UserInfoData();
        Global.Instance.UserInfoData.userAccount = userAccount;
        Global.Instance.UserInfoData.password = password;
        Global.Instance.UserInfoData.Nickname = Nickname;
        Global.Instance.UserInfoData.vivid = vivid;
        Global.Instance.UserInfoData.sex = sex;
        Global.Instance.UserInfoData.isremember = isremember;
        DateTime dt = System.DateTime.Now;
        dt = dt.ToLocalTime();
        Global.Instance.UserInfoData.lastlogintime = dt.ToFileTime().ToString();

        UpdateUserInfo?.Invoke();

        // Persists only non-guest logins outside test-account mode. The caller must set loginModel
        // first, as every success path in this class does.
        if (loginModel != LoginModel.LoginGuest && !UserSpectialInfoLogin)
        {
            Debug.LogError("KW ——————> 保存 登录数据: " + Global.Instance.UserInfoData.userAccount);
            // Saved as JSON under the ZJUserInfo key name, which Start reads back on the next
            // launch.
            AndroidInterface.Instance.SaveString(PlayerPrefsKeys.ZJUserInfo.ToString(),
                JsonMapper.ToJson(Global.Instance.UserInfoData));
            Debug.Log("Robin--->正式用户登录成功");
        }
     
        //开启心跳
        if (SDKGlobalManager.Instance.sdkDefaultModel != EquipmentModel.GVRSDK)
        {
            //启动登录后推视频的心跳（15min）
            EPGHeartBeatManager.Instance.StartSendHeartBeat(900000);
            // isUserLogin is consumed once: the EPG refresh event fires and the flag is cleared,
            // so later logins skip the refresh until something sets the flag again.
            if (Global.Instance.isUserLogin)
            {
                //发送EPG数据刷新事件
                EPGLoginDataManager.RefreshEPGDataEvent();
                Global.Instance.isUserLogin = false;
            }

        }
    }


    #endregion


    #region i 退出 刷新频道

    private void OnApplicationQuit()
    {
        // Stops the heartbeat started in UpdateUserLoginInfo when the app quits.
        EPGHeartBeatManager.Instance.StopHeartBeat();
    }

    /// <summary>
    /// 刷新频道列表
    /// </summary>
    /// <returns></returns>
    IEnumerator ReFindChannelMasterManager()
    {
        // Waits one second, then refreshes the ChannelMasterManager that FindObjectOfType returns,
        // if there is one.
        yield return new WaitForSeconds(1f);
        ChannelMasterManager mChannelMasterManager = FindObjectOfType<ChannelMasterManager>();
        if (mChannelMasterManager != null)
        {
            mChannelMasterManager.RefreshChannelList();
        }
    }

    #endregion

    #region j Session过期重新登录

    public void SessionAbnormal()
    {
        // GVRSDK builds never log in here, so there is no session to renew.
        if (SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.GVRSDK)
        {
            return;
        }
        
        Debug.LogError("Session过期  重新登录  当前模式："+loginModel);
        // Requests that arrive while an Init scene is active are dropped, not queued.
        if (SceneManager.GetActiveScene().name.Contains("Init"))
        {
            return;
        }     
        
        //根据登录模式重新登录
        switch (loginModel)
        {
            case LoginModel.LoginGuest:
                LoginEDSGuest();
                break;
            case LoginModel.Login4G:
                LoginEDS4G();
                break;
            case LoginModel.Login5G:
                LoginEDS4G();
                break;
            case LoginModel.LoginWiFi:
                // The Wi-Fi re-login reuses the stored phone number and code.
                WIFILoginEDS(phonenumber, password);
                break;
        }
        
    }

    #endregion

    #region 加载入口场景的结果

    private void InitSceneLoadFailure(bool isGuest = false)
    {
        // Without an InitUIPanelManager instance, no tip is shown and no fallback starts; only
        // isUserLogin is cleared.
        if (InitUIPanelManager.Instance)
        {
            // The GVR model, which is distinct from GVRSDK, shows a failure tip instead of falling
            // back. Other models fall back to guest only when the failed chain was not itself the
            // guest chain.
            if (SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.GVR)
            {              
                InitUIPanelManager.Instance.LoginTips("登录失败");
            }
            else if(!isGuest)
            {
                //其他设备 登录失败 自动以游客方式登录
                LoginEDSGuest();
            }
        }
        
        // Cleared on every failure, so a later successful login does not fire the EPG refresh
        // unless the flag is set again.
        Global.Instance.isUserLogin = false;
    }

    private void InitSceneLoadSuccess()
    {
        // Only the GVR model with an Init panel present opens the model panel. Other models take
        // no extra step on success here.
        if (InitUIPanelManager.Instance && SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.GVR)
        {
            InitUIPanelManager.Instance.OpenModelPanel();
        }
    }

    #endregion

    #region Session异常检测
    private void FixedUpdate()
    {
        if (isSessionAbnormal)
        {
            // The flag is cleared before the call, so one request triggers exactly one re-login,
            // even when SessionAbnormal returns early.
            isSessionAbnormal = false;
            SessionAbnormal();
        }
    }

    #endregion
}

//保存键值对
public enum PlayerPrefsKeys
{
    /// <summary>
    /// Keys are stored by member name through ToString, so renaming a member loses access to the
    /// values saved under its old name.
    /// </summary>
    ZJUserInfo, //浙江的账户相关信息
    ZJVideoOrientation, //浙江视频方向
    Quality, //视频清晰度
    ZJIsAgreement, //是否同意用户协议
    ZJIgnoreVersion, //忽略升级的版本
    ZJModelType, //2D/VR 模式
    ZJEquipmentType, //GVR 头盔型号
    ZJIsHintAnimation, //是否已播放提示动画
}
