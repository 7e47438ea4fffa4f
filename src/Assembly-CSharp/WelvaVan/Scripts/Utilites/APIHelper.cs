/*
 * Wraps the app's HTTP calls for terminal login and authentication, SMS codes, heartbeat, upgrade
 * lookup, the content catalogue, product purchase, playback addresses, bookmarks, favourites,
 * usage reports, viewing time and bullet comments. Most request methods build a JsonData body and
 * a JsonData header set, post them through the HttpHelper singleton, and in the response lambda
 * turn the HTTP code and reply text into a success flag, an error string and a parsed object for
 * the caller's delegate. Shared state lives in Global.Instance: the login and authenticate steps
 * fill EpgAddressURL, Token and SessionId, which later requests put into their URLs and JSESSIONID
 * headers, so those steps must succeed first. A second token, XmToken, is filled only by
 * RequestPriviZaLogin and is sent by the viewing-time and bullet-comment calls. On Pico device
 * models CheckIsPicoUrl rewrites most catalogue URLs before they are sent.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using ZENNETO.StanderMobile.Utilites;
using SydeviaSDK.Network;
using SydeviaSDK.Common.Serializer;
using LitJson;
using Newtonsoft.Json;
using ZENNETO.StanderMobile.AndroidInterface;

namespace WelvaVan
{
    /// <summary>
    /// Reached through the Singleton base as one shared instance, so the private login state below
    /// (XmToken, curTimeStamp, uuid and the last AES ciphertext) is shared by all callers and
    /// overwritten by each RequestPriviZaLogin.
    /// </summary>
    public class APIHelper : Singleton<APIHelper>
    {
        /// <summary>
        /// Common result shape: success is the final verdict, error is a message (usually empty on
        /// success), data is the parsed object whose concrete type depends on the method, and
        /// request and response are passed through so callers can read the raw text or headers
        /// themselves.
        /// </summary>
        public delegate void APIHelperCallback(bool success, string error, object data, HttpHelperRequest request, HttpHelperResponse response);
        /// <summary>
        /// Fallback target used only by VRVodDetail: when that method gets no callback, the detail
        /// result goes to this delegate instead; if both are null the result is dropped.
        /// </summary>
        public APIHelperCallback detailCallbackEvent;
        /// <summary>
        /// Same as APIHelperCallback plus an index that VRContentList hands back unchanged, so a
        /// caller that starts several content requests can match each reply to its slot.
        /// </summary>
        public delegate void ChannelAPIHelperCallback(bool success, string error, object data, HttpHelperRequest request, HttpHelperResponse response, int index = 0);
        public ChannelAPIHelperCallback CallbackEvent;

        /// <summary>
        /// 登录EDS（游客模式）
        /// </summary>
        public void LoginEDS(APIHelperCallback callback = null)
        {
            // First step of guest login. The EDS reply carries the EPG address and an encrypted
            // token, both written into Global, so LoginEPG and Authenticate must run only after
            // this callback reports success. UserID is left empty for guests and the device MAC
            // identifies the terminal.
            string url = Global.Instance.EDSServerURL + "/EDS/JSON/Login";
            JsonData jsonData = new JsonData();
            jsonData["UserID"] = "";
            jsonData["mac"] = Global.Instance.MacAddress;

            HttpHelper.Instance.Post(url, (code, request, response) =>
            {
                Debug.Log("JD ——————> 游客 EDS登录 返回：" + response.text);
                LoginEDSRespVo loginEDSRespVo = null;
                bool isSuccess = false;
                string error = "";
                // Only HTTP 200 counts as a reply. A body that fails to deserialize turns the
                // result back to failure, and because the Global assignments come after
                // Deserialize, Global then keeps its earlier EPG address and token.
                if (code == 200)
                {
                    isSuccess = true;
                    try
                    {
                        loginEDSRespVo = response.Deserialize<LoginEDSRespVo>();
                        Global.Instance.EpgAddressURL = loginEDSRespVo.epgurl;
                        Global.Instance.Token = loginEDSRespVo.enctytoken;
                    }
                    catch
                    {
                        error = "反序列化数据出错";
                        Debug.LogError(error);
                        isSuccess = false;
                    }
                }
                else
                {
                    error = "请求失败 code=" + code;
                    isSuccess = false;
                }
                callback?.Invoke(isSuccess, error, loginEDSRespVo, request, response);
            }, jsonData);
        }

        /// <summary>
        /// 登录EPG（游客模式）
        /// </summary>
        public void LoginEPG(APIHelperCallback callback = null)
        {
            // Uses the EPG address stored by LoginEDS, so if that step has not succeeded the URL
            // starts from whatever EpgAddressURL held before. The reply is read with the same
            // shape as the EDS login, and its epgurl replaces EpgAddressURL again, so the address
            // can change between the two steps.
            string url = Global.Instance.EpgAddressURL + "/EPG/JSON/Login";
            JsonData jsonData = new JsonData();
            jsonData["UserID"] = "";
            jsonData["mac"] = Global.Instance.MacAddress;

            HttpHelper.Instance.Post(url, (code, request, response) =>
            {
                Debug.Log("JD ——————> 游客 EPG登录 返回：" + response.text);
                LoginEDSRespVo loginEDSRespVo = null;
                bool isSuccess = false;
                string error = "";
                if (code == 200)
                {
                    isSuccess = true;
                    try
                    {
                        loginEDSRespVo = response.Deserialize<LoginEDSRespVo>();
                        Global.Instance.EpgAddressURL = loginEDSRespVo.epgurl;
                        Global.Instance.Token = loginEDSRespVo.enctytoken;
                    }
                    catch
                    {
                        error = "反序列化数据出错";
                        Debug.LogError(error);
                        isSuccess = false;
                    }
                }
                else
                {
                    error = "请求失败 code=" + code;
                    isSuccess = false;
                }
                callback?.Invoke(isSuccess, error, loginEDSRespVo, request, response);
            }, jsonData);
        }

        /// <summary>
        /// 认证（游客模式）
        /// </summary>
        public void Authenticate(APIHelperCallback callback = null)
        {
            Debug.Log("JD ——————> 游客 认证 终端类型：" + Global.Instance.TerminalType + "  终端型号：" + Global.Instance.Terminalvendor);
            // Guest authentication. The fixed values (areaID 1, locale 1, userGroup -1, loginType
            // 3, timezone GMT+08:00, template "default") are sent as they stand, and the MAC
            // address doubles as the physical device ID. PostRaw is used here, unlike the two
            // Post-based login steps before it.
            string url = Global.Instance.EpgAddressURL + "/EPG/VPE/PHONE/Authenticate";
            JsonData jsonData = new JsonData();
            jsonData["areaID"] = 1;
            jsonData["terminalVendor"] = Global.Instance.Terminalvendor;
            jsonData["OSVersion"] = "6.0";
            jsonData["locale"] = 1;
            jsonData["userGroup"] = -1;
            jsonData["terminalType"] = Global.Instance.TerminalType;
            jsonData["physicalDeviceID"] = Global.Instance.MacAddress;
            jsonData["timeZone"] = "GMT+08:00";
            jsonData["loginType"] = 3;
            jsonData["templateName"] = "default";

            HttpHelper.Instance.PostRaw(url, (code, request, response) =>
            {
                Debug.Log("JD ——————> 游客 认证 返回：" + response.text);
                AuthentiateRespVo authentiateRespVo = null;
                bool isSuccess = false;
                string error = "";
                if (code == 200)
                {
                    var jsonAuth = JsonMapper.ToObject(response.text);
                    // A 200 reply can still carry a business error: when retcode is present and
                    // non-zero, retmsg becomes the error and nothing is stored, while a reply
                    // without retcode counts as success. On success sessionID and userToken
                    // overwrite Global.SessionId and Global.Token, which later requests place into
                    // their headers.
                    if (jsonAuth.Keys.Contains("retcode") && int.Parse(jsonAuth["retcode"].ToString()) != 0)
                    {
                        isSuccess = false;
                        error = jsonAuth["retmsg"].ToString();
                    }
                    else
                    {
                        try
                        {
                            isSuccess = true;
                            authentiateRespVo = response.Deserialize<AuthentiateRespVo>();
                            Global.Instance.SessionId = authentiateRespVo.sessionID;
                            Global.Instance.Token = authentiateRespVo.userToken;
                        }
                        catch
                        {
                            error = "反序列化数据出错";
                            Debug.LogError(error);
                            isSuccess = false;
                        }
                    }
                }
                else
                {
                    isSuccess = false;
                    error = "请求异常 code=" + code;
                }
                callback?.Invoke(isSuccess, error, authentiateRespVo, request, response);
            }, jsonData);
        }

        /// <summary>
        /// 登录EDS（手机4G或者5G网络）
        /// </summary>
        public void LoginEDS4G(APIHelperCallback callback = null)
        {
            // Cellular variant of the EDS login; the request is identical to LoginEDS, and the
            // difference lies in the Set-Cookie check on the reply.
            string url = Global.Instance.EDSServerURL + "/EDS/JSON/Login";
            JsonData jsonData = new JsonData();
            jsonData["UserID"] = "";
            jsonData["mac"] = Global.Instance.MacAddress;

            HttpHelper.Instance.Post(url, (code, request, response) =>
            {
                Debug.Log("JD ——————> 4G/5G EDS登录 返回：" + response.text);
                LoginEDSRespVo loginEDSRespVo = null;
                bool isSuccess = false;
                string error = "";
                Debug.Log("4G身份 LoginEDS4G code:" + code);
                if (code == 200)
                {
                    isSuccess = true;
                    try
                    {
                        // On mobile data the server marks the subscriber with a premsisdn= entry
                        // in Set-Cookie; without it the call is reported as failed, yet the body
                        // is still parsed and EpgAddressURL and Token are still overwritten, so
                        // Global reflects this reply either way and only the flag tells the caller
                        // the cookie was absent.
                        string cookie = response.headers["Set-Cookie"];
                        Debug.Log("4G身份 LoginEDS4G Cookie:" + cookie);
                        if (!cookie.Contains("premsisdn="))
                        {
                            isSuccess = false;
                        }
                        loginEDSRespVo = response.Deserialize<LoginEDSRespVo>();
                        Global.Instance.EpgAddressURL = loginEDSRespVo.epgurl;
                        Global.Instance.Token = loginEDSRespVo.enctytoken;
                    }
                    catch
                    {
                        error = "反序列化数据出错";
                        Debug.LogError(error);
                        isSuccess = false;
                    }
                }
                else
                {
                    error = "请求失败 code=" + code;
                    isSuccess = false;
                }
                callback?.Invoke(isSuccess, error, loginEDSRespVo, request, response);
            }, jsonData);
        }

        /// <summary>
        /// 登录EPG（手机4G或者5G网络）
        /// </summary>
        public void LoginEPG4G(APIHelperCallback callback = null)
        {
            string url = Global.Instance.EpgAddressURL + "/EPG/JSON/Login";
            JsonData jsonData = new JsonData();
            // UserID packs the token and session from the earlier steps into one cookie-like
            // string: with Token "T" and SessionId "S" it reads "T;Version=1;JSESSIONID=S". Both
            // values must therefore be set before this call.
            jsonData["UserID"] = Global.Instance.Token + ";Version=1;JSESSIONID=" + Global.Instance.SessionId;
            jsonData["mac"] = Global.Instance.MacAddress;

            HttpHelper.Instance.Post(url, (code, request, response) =>
            {
                Debug.Log("JD ——————> 4G/5G EPG登录 返回：" + response.text);
                LoginEDSRespVo loginEDSRespVo = null;
                bool isSuccess = false;
                string error = "";
                Debug.Log("4G身份 LoginEPG4G code:" + code);
                if (code == 200)
                {
                    isSuccess = true;
                    try
                    {
                        loginEDSRespVo = response.Deserialize<LoginEDSRespVo>();
                        Global.Instance.EpgAddressURL = loginEDSRespVo.epgurl;
                        Global.Instance.Token = loginEDSRespVo.enctytoken;
                    }
                    catch
                    {
                        error = "反序列化数据出错";
                        Debug.LogError(error);
                        isSuccess = false;
                    }
                }
                else
                {
                    error = "请求失败 code=" + code;
                    isSuccess = false;
                }
                callback?.Invoke(isSuccess, error, loginEDSRespVo, request, response);
            }, jsonData);
        }

        /// <summary>
        /// 认证（手机4G/5G网络）
        /// </summary>
        public void Authenticate4G(APIHelperCallback callback = null)
        {
            Debug.Log("JD ——————> 4G/5G 认证 终端类型：" + Global.Instance.TerminalType + "  终端型号：" + Global.Instance.Terminalvendor + "  手机型号：" + Global.Instance.DeviceModel);
            JsonData cookie = new JsonData();
            // The Cookie header is rebuilt from the values left by the cellular logins; with Token
            // "T" and SessionId "S" it is "premsisdn=T;Version=1;JSESSIONID=S". This same format
            // is used again by GetDeviceList, ReplaceDeviceV3 and HeartBit.
            string key2 = "premsisdn=" + Global.Instance.Token + ";Version=1;JSESSIONID=" + Global.Instance.SessionId;
            cookie["Cookie"] = key2;

            // DalnoLioAuthenticate with authType "0" is the cellular path; the body fixes OS
            // version, area, template, user group, channel and software version, and the imei
            // field is filled from Unity's SystemInfo.deviceUniqueIdentifier while
            // terminalDetailType carries the phone model from Global.
            string url = Global.Instance.EpgAddressURL + "/EPG/JSON/DalnoLioAuthenticate";
            JsonData jsonData = new JsonData();
            jsonData["osversion"] = "4.4.4.4";
            jsonData["areaid"] = "1";
            jsonData["templatename"] = "default";
            jsonData["terminalvendor"] = Global.Instance.Terminalvendor;
            jsonData["timezone"] = "GMT+08:00";
            jsonData["usergroup"] = "-1";
            jsonData["utcEnable"] = "1";
            jsonData["locale"] = "1";
            jsonData["mac"] = Global.Instance.MacAddress;
            jsonData["authType"] = "0";
            jsonData["terminaltype"] = Global.Instance.TerminalType;
            jsonData["channelInfo"] = "200001";
            jsonData["softwareVersion"] = "3.0.1";
            jsonData["imei"] = SystemInfo.deviceUniqueIdentifier;
            jsonData["terminalDetailType"] = Global.Instance.DeviceModel;
            HttpHelper.Instance.PostRaw(url, (code, request, response) =>
            {
                Debug.Log("JD ——————> 4G/5G 认证 返回：" + response.text);
                DalnoLioAuthentiateRespVo authentiateRespVo = null;
                bool isSuccess = false;
                string error = "";
                if (code == 200)
                {
                    // Any occurrence of "ERR" anywhere in the reply text marks failure with an
                    // empty error string. Otherwise sessionid and userToken are stored in Global
                    // and success is set last, so a parse exception leaves the flag false.
                    if (response.text.Contains("ERR"))
                    {
                        isSuccess = false;
                    }
                    else
                    {
                        try
                        {
                            authentiateRespVo = response.Deserialize<DalnoLioAuthentiateRespVo>();
                            Global.Instance.SessionId = authentiateRespVo.sessionid;
                            Global.Instance.Token = authentiateRespVo.userToken;
                            isSuccess = true;
                        }
                        catch
                        {
                            error = "反序列化数据出错";
                            Debug.LogError(error);
                        }
                    }
                }
                else
                {
                    isSuccess = false;
                    error = "请求异常 code=" + code;
                }
                callback?.Invoke(isSuccess, error, authentiateRespVo, request, response);
            }, jsonData, cookie);
        }

        #region Wifi认证登录
        /// <summary>
        /// wifi登录EDS
        /// </summary>
        /// <param name="usernumber">手机号</param>
        public void LoginEDSWifi(string usernumber, APIHelperCallback callback = null)
        {
            // Wi-Fi login differs from the guest path only in sending the user's phone number as
            // UserID; reply handling and the Global updates are the same as in LoginEDS.
            string url = Global.Instance.EDSServerURL + "/EDS/JSON/Login";

            JsonData jsonData = new JsonData();
            jsonData["UserID"] = usernumber;
            jsonData["mac"] = Global.Instance.MacAddress;
            Debug.Log("JD ——————> LOGIN Wifi EDS: " + url + "  mac: " + Global.Instance.MacAddress);
            HttpHelper.Instance.Post(url, (code, request, response) =>
            {
                Debug.Log("JD ——————> WIFI EDS登录 返回：" + response.text);
                LoginEDSRespVo loginEDSRespVo = null;
                bool isSuccess = false;
                string error = "";
                if (code == 200)
                {
                    isSuccess = true;
                    try
                    {
                        loginEDSRespVo = response.Deserialize<LoginEDSRespVo>();
                        Global.Instance.EpgAddressURL = loginEDSRespVo.epgurl;
                        Global.Instance.Token = loginEDSRespVo.enctytoken;
                    }
                    catch
                    {
                        error = "反序列化数据出错";
                        Debug.LogError(error);
                        isSuccess = false;
                    }
                }
                else
                {
                    error = "请求失败 code=" + code;
                    isSuccess = false;
                }
                callback?.Invoke(isSuccess, error, loginEDSRespVo, request, response);
            }, jsonData);
        }

        /// <summary>
        /// wifi登录EPG
        /// </summary>
        /// <param name="usernumber">手机号</param>
        public void LoginEPGWifi(string usernumber, APIHelperCallback callback = null)
        {
            // Second Wi-Fi step against the EPG address from LoginEDSWifi; like LoginEPG it
            // replaces EpgAddressURL and Token with the values in the reply.
            string url = Global.Instance.EpgAddressURL + "/EPG/JSON/Login";
            JsonData jsonData = new JsonData();
            jsonData["UserID"] = usernumber;
            jsonData["mac"] = Global.Instance.MacAddress;

            HttpHelper.Instance.Post(url, (code, request, response) =>
            {
                Debug.Log("JD ——————> WIFI EPG登录 返回：" + response.text);
                LoginEDSRespVo loginEDSRespVo = null;
                bool isSuccess = false;
                string error = "";
                if (code == 200)
                {
                    isSuccess = true;
                    try
                    {
                        loginEDSRespVo = response.Deserialize<LoginEDSRespVo>();
                        Global.Instance.EpgAddressURL = loginEDSRespVo.epgurl;
                        Global.Instance.Token = loginEDSRespVo.enctytoken;

                    }
                    catch
                    {
                        error = "反序列化数据出错";
                        Debug.LogError(error);
                        isSuccess = false;
                    }
                }
                else
                {
                    error = "请求失败 code=" + code;
                    isSuccess = false;
                }
                callback?.Invoke(isSuccess, error, loginEDSRespVo, request, response);
            }, jsonData);
        }

        /// <summary>
        /// WIFI认证
        /// </summary>
        /// <param name="usernumber">手机号</param>
        public void AuthenticateEPGWifi(string usernumber, string mAuthenticatorWifi, APIHelperCallback callback = null)
        {
            Debug.Log("JD ——————> WIFI 认证 终端类型：" + Global.Instance.TerminalType + "  终端型号：" + Global.Instance.Terminalvendor + "  手机型号：" + Global.Instance.DeviceModel);
            Debug.Log("Alex---> usernumber = " + usernumber);
            // DalnoLioAuthenticate with authType "1" sends the phone number as userId together
            // with the authenticator value. Unlike Authenticate4G no cookie header is sent and no
            // "ERR" check is made, and only SessionId is updated from the reply, so Global.Token
            // keeps the value stored by LoginEPGWifi.
            string url = Global.Instance.EpgAddressURL + "/EPG/JSON/DalnoLioAuthenticate";
            JsonData jsonData = new JsonData();
            jsonData["osversion"] = "4.4.4.4";
            jsonData["areaid"] = "1";
            jsonData["templatename"] = "default";
            jsonData["terminalvendor"] = Global.Instance.Terminalvendor;
            jsonData["timezone"] = "GMT+08:00";
            jsonData["usergroup"] = "-1";
            jsonData["utcEnable"] = "1";
            jsonData["locale"] = "1";
            jsonData["mac"] = Global.Instance.MacAddress;
            jsonData["userId"] = usernumber;
            jsonData["authenticator"] = mAuthenticatorWifi;
            jsonData["authType"] = "1";
            jsonData["terminaltype"] = Global.Instance.TerminalType;
            jsonData["channelInfo"] = "200001";
            jsonData["softwareVersion"] = "3.0.1";
            jsonData["imei"] = SystemInfo.deviceUniqueIdentifier;
            jsonData["terminalDetailType"] = Global.Instance.DeviceModel;
            HttpHelper.Instance.PostRaw(url, (code, request, response) =>
            {
                Debug.Log("JD ——————> WIFI 认证 返回：" + response.text);
                DalnoLioAuthentiateRespVo authentiateRespVo = null;
                bool isSuccess = false;
                string error = "";
                if (code == 200)
                {
                    Debug.Log(" 手机 认证返回： " + response.text);
                    try
                    {
                        isSuccess = true;
                        authentiateRespVo = response.Deserialize<DalnoLioAuthentiateRespVo>();
                        Global.Instance.SessionId = authentiateRespVo.sessionid;
                    }
                    catch
                    {
                        error = "反序列化数据出错";
                        Debug.LogError(error);
                        isSuccess = false;
                    }
                }
                else
                {
                    isSuccess = false;
                    error = "请求异常 code=" + code;
                }
                callback?.Invoke(isSuccess, error, authentiateRespVo, request, response);
            }, jsonData);
        }


        /// <summary>
        /// 获取已添加设备列表
        /// </summary>
        /// <param name="usernumber"></param>
        /// <param name="callback"></param>
        public void GetDeviceList(string usernumber, APIHelperCallback callback = null)
        {
            // Device calls go to the VSP V3 path under the EPG address and carry the same
            // premsisdn cookie as Authenticate4G, so they depend on Token and SessionId from the
            // preceding login. deviceType "88" is sent as a fixed value.
            string key2 = "premsisdn=" + Global.Instance.Token + ";Version=1;JSESSIONID=" + Global.Instance.SessionId;
            JsonData cookie = new JsonData();
            cookie["Cookie"] = key2;

            JsonData data = new JsonData();
            data["subscriberID"] = usernumber;
            data["deviceType"] = "88";

            string url = Global.Instance.EpgAddressURL + "/VSP/V3/QueryDeviceList";

            Debug.LogError("JD ——————> V3 GetDeviceList URL: " + url);
            HttpHelper.Instance.PostRaw(url, (code, req, resp) =>
            {
                Debug.LogError("JD ——————> V3 GetDeviceList resp: " + resp.text);
                bool isSuccess = false;
                string error = "";
                if (code == 200)
                {
                    try
                    {
                        isSuccess = true;
                    }
                    catch
                    {
                        error = "序列化数据出错";
                        Debug.LogError(error);
                    }
                }
                else
                {
                    error = "请求失败 code=" + code;
                    isSuccess = false;
                }
                // Success means only HTTP 200; the reply is never parsed, and the data argument
                // handed to the callback is the request body built above, so callers must read
                // resp.text to obtain the device list.
                callback?.Invoke(isSuccess, error, data, req, resp);
            }, data, cookie);
        }

        /// <summary>
        /// 替换设备
        /// </summary>
        /// <param name="usernumber"></param>
        /// <param name="callback"></param>
        public void ReplaceDeviceV3(string usernumber, string mReplaceDeviceID, APIHelperCallback callback = null)
        {
            // mReplaceDeviceID is sent as orgDeviceID beside the subscriber number; the cookie,
            // the success rule and the callback data (the request JsonData, not the reply) mirror
            // GetDeviceList.
            string key2 = "premsisdn=" + Global.Instance.Token + ";Version=1;JSESSIONID=" + Global.Instance.SessionId;
            JsonData cookie = new JsonData();
            cookie["Cookie"] = key2;

            JsonData data = new JsonData();
            data["subscriberID"] = usernumber;
            data["orgDeviceID"] = mReplaceDeviceID;

            string url = Global.Instance.EpgAddressURL + "/VSP/V3/ReplaceDevice";

            Debug.LogError("JD ——————> V3 ReplaceDevice URL: " + url);
            HttpHelper.Instance.PostRaw(url, (code, req, resp) =>
            {
                Debug.LogError("JD ——————> V3 ReplaceDevice resp: " + resp.text);
                bool isSuccess = false;
                string error = "";
                if (code == 200)
                {
                    try
                    {
                        isSuccess = true;
                    }
                    catch
                    {
                        error = "序列化数据出错";
                        Debug.LogError(error);
                    }
                }
                else
                {
                    error = "请求失败 code=" + code;
                    isSuccess = false;
                }

                callback?.Invoke(isSuccess, error, data, req, resp);
            }, data, cookie);
        }

        #endregion

        #region 登录相关接口

        /// <summary>
        /// SMS results use their own shape: data holds the raw reply text on success and message
        /// holds a user-facing text on failure.
        /// </summary>
        public delegate void SendSMSCallback(bool success, string data, string message);

        /// <summary>
        /// 发送验证码
        /// </summary>
        /// <param name="number">手机号</param>
        public void SendSMS(string number, int msgType, SendSMSCallback callback = null)
        {
            // The number is sent as both loginName and destMobilePhone; validTime 180, subnetId
            // and bossID are fixed, and msgType is passed through unchanged.
            string url = Global.Instance.EpgAddressURL + "/EPG/JSON/SendSMS";
            JsonData jsonData = new JsonData();
            jsonData["loginName"] = number;
            jsonData["destMobilePhone"] = number;
            jsonData["validTime"] = 180;
            jsonData["msgType"] = msgType;
            jsonData["subnetId"] = 8601;
            jsonData["bossID"] = "ZHEJIANGMOBILE";

            HttpHelper.Instance.PostRaw(url, (code, request, response) =>
            {
                Debug.LogError("JD ——————>  Pico  发送验证码  返回信息: " + response.text);
                bool isSuccess = false;
                string data = "";
                string message = "";
                if (code == 200)
                {
                    var jsonRsp = JsonMapper.ToObject(response.text);
                    if (jsonRsp.Keys.Contains("retcode") && int.Parse(jsonRsp["retcode"].ToString()) != 0)
                    {
                        isSuccess = false;
                        message = jsonRsp["retmsg"].ToString();
                        // When retcode is non-zero, retmsg is the default message, then known
                        // codes are searched for in the whole reply text in this order and the
                        // first match replaces it. A body containing 157021045 yields the
                        // wrong-code message even if it also contains "ERR", because the
                        // "ERR"/"err" test is only reached when none of the numeric codes matched.
                        if (response.text.Contains("11100015") || response.text.Contains("85953800"))
                        {
                            message = "手机号非星河通信用户!";
                        }
                        else if (response.text.Contains("157021045"))
                        {
                            message = "验证码错误，请输入正确的验证码!";
                        }
                        else if (response.text.Contains("157021001"))
                        {
                            message = "手机号或验证码错误，请输入正确的手机号或验证码!";
                        }
                        else if (response.text.Contains("ERR") || response.text.Contains("err"))
                        {
                            message = "验证码发送错误!";
                        }
                    }
                    else
                    {
                        data = response.text;
                        isSuccess = true;
                    }
                }
                else
                {
                    isSuccess = false;
                    message = "服务器无响应!";
                }
                callback?.Invoke(isSuccess, data, message);
            }, jsonData);
        }

        //心跳定时调用
        public void HeartBit(APIHelperCallback callback = null)
        {
            //请求头 json
            string key1 = "JSESSIONID=" + Global.Instance.SessionId;
            // Heartbeat headers: EpgSession holds "JSESSIONID=<session>", Cookie prefixes that
            // with "premsisdn=<token>;Version=1;", and Location is the EPG address, so HeartBit
            // only fits after authentication has filled Token and SessionId.
            JsonData cookieData = new JsonData();
            cookieData["EpgSession"] = key1;
            string key2 = "premsisdn=" + Global.Instance.Token + ";Version=1;" + key1;
            cookieData["Cookie"] = key2;
            cookieData["Location"] = Global.Instance.EpgAddressURL;

            JsonData jsonData = new JsonData();
            // Setting a key and then clearing it leaves the JsonData typed as an object with no
            // members, so the body goes out as an empty JSON object rather than as an untyped
            // value.
            jsonData[""] = "";
            jsonData.Clear();

            string url = Global.Instance.EpgAddressURL + "/EPG/JSON/HeartBit";

            HttpHelper.Instance.PostRaw(url, (code, request, response) =>
            {
                Debug.LogError("JD ——————> 心跳 返回信息：" + response.text);
                bool isSuccess = false;
                string error = "";
                HeartBeatRespVo data = null;
                if (code == 200)
                {
                    var json = JsonMapper.ToObject(response.text);
                    // A non-zero retcode reports the desc field, not retmsg as in Authenticate.
                    // Otherwise the body is parsed into HeartBeatRespVo and success is set only
                    // after that parse returns.
                    if (json.Keys.Contains("retcode") && int.Parse(json["retcode"].ToString()) != 0)
                    {
                        isSuccess = false;
                        error = json["desc"].ToString();
                    }
                    else
                    {
                        try
                        {
                            data = response.Deserialize<HeartBeatRespVo>();
                            isSuccess = true;
                        }
                        catch
                        {
                            error = "序列化数据出错";
                            Debug.LogError(error);
                        }
                    }
                }
                else
                {
                    isSuccess = false;
                    error = "服务器无响应! code:" + code;
                }
                callback?.Invoke(isSuccess, error, data, request, response);
            }, jsonData, cookieData);
        }

        public void GetUpgrade(APIHelperCallback callback = null)
        {
            string url = Global.Instance.EDSServerURL + "/EDS/jsp/upgrade.jsp?TYPE=" + Global.Instance.TerminalType
                + "&MAC=" + Global.Instance.MacAddress + "&RedirectType=1&VER=" + Global.Instance.AppVersion + "&USER=";
            HttpHelper.Instance.Post(url, (code, request, response) =>
            {
                Debug.LogError("JD ——————> 升级调度：" + response.text);
                string udpUrlStr = null;
                bool isSuccess = false;
                string error = "";
                if (code == 200)
                {
                    isSuccess = true;
                    try
                    {
                        udpUrlStr = response.text.Split('?')[0];
                    }
                    catch
                    {
                        error = "升级Upg地址 解析失败";
                        Debug.LogError(error);
                    }
                }
                else
                {
                    error = "请求失败 code=" + code;
                    isSuccess = false;
                }

                callback?.Invoke(isSuccess, error, udpUrlStr, request, response);
            });

        }

        public void GetUpdateConfig(string upgAddress, APIHelperCallback callback = null)
        {
            string url = upgAddress + "?TYPE=VRAPP" + "&USER=";
            HttpHelper.Instance.Post(url, (code, request, response) =>
            {
                Debug.LogError("JD ——————> 升级配置文件 返回：" + response.text);
                string updateConfig = null;
                bool isSuccess = false;
                string error = "";
                if (code == 200)
                {
                    isSuccess = true;
                    try
                    {
                        updateConfig = response.text;
                    }
                    catch
                    {
                        error = "升级Upg地址 解析失败";
                        Debug.LogError(error);
                    }
                }
                else
                {
                    error = "请求失败 code=" + code;
                    isSuccess = false;
                }

                callback?.Invoke(isSuccess, error, updateConfig, request, response);
            });
        }


        #endregion

        #region VR业务接口

        /// <summary>
        /// Base host of the viewing-time endpoints used by SendViewUploadTime and
        /// SendViewQueryTime; it is a public field, so other code may reassign it before those
        /// calls.
        /// </summary>
        public string viewTimeBaseUrl = "https://gw.aikan.miguvideo.com";

        /// <summary>
        /// 获取频道列表
        /// </summary>
        public void GetVRChannelSequence(APIHelperCallback callback = null)
        {
            // Catalogue endpoints share one header set: EpgSession and Cookie both hold
            // "JSESSIONID=<session>", URLFormat is 1 and Location is the EPG address. The URL
            // passes through CheckIsPicoUrl before it is logged, so the logged address is the one
            // actually sent.
            string url = "http://aikanvod.miguvideo.com/video/p/Vr_channelSequence.jsp?vt=9&appVersion=" + Global.Instance.AppVersion
                + "&appType=" + Global.Instance.AppType;
            string key = "JSESSIONID=" + Global.Instance.SessionId;
            JsonData cookie = new JsonData();
            url = CheckIsPicoUrl(url);
            Debug.LogError("JD ——————> 获取频道列表  Url：" + url);
            cookie["EpgSession"] = key;
            cookie["Cookie"] = key;
            cookie["URLFormat"] = 1;
            cookie["Location"] = Global.Instance.EpgAddressURL;

            HttpHelper.Instance.PostRaw(url, (code, req, resp) =>
            {
                Debug.LogError("JD ——————> 获取频道列表  数据：" + resp.text);
                List<VRChannelListItemRespVo> channelResp = null;
                bool isSuccess = false;
                string error = "";
                if (code == 200)
                {
                    // A non-zero retcode reports desc. Otherwise the channelList member is
                    // re-serialized with LitJson and then parsed by Newtonsoft into the item list;
                    // if channelList is missing or malformed the error text is set and channelResp
                    // stays null.
                    var json = JsonMapper.ToObject(resp.text);
                    if (json.Keys.Contains("retcode") && int.Parse(json["retcode"].ToString()) != 0)
                    {
                        isSuccess = false;
                        error = json["desc"].ToString();
                    }
                    else
                    {
                        try
                        {
                            isSuccess = true;
                            channelResp = JsonConvert.DeserializeObject<List<VRChannelListItemRespVo>>(json["channelList"].ToJson());
                        }
                        catch
                        {
                            error = "序列化数据出错";
                            Debug.LogError(error);
                        }
                    }
                }
                else
                {
                    error = "请求失败 code=" + code;
                    isSuccess = false;
                }
                callback?.Invoke(isSuccess, error, channelResp, req, resp);
            }, null, cookie);
        }

        /// <summary>
        /// 栏目及栏目下内容接口
        /// </summary>
        /// <param name="channelID">栏目ID</param>
        public void VRContentList(string channelID, ChannelAPIHelperCallback callback = null, int index = 0, int count = 18)
        {
            // count is capped at 50: a request for 80 items asks for 50, while zero or negative
            // values are passed through unchanged.
            if (count > 50)
            {
                count = 50;
            }
            string url = "http://aikanvod.miguvideo.com/video/p/Vr_contentList.jsp?nodeId=" + channelID +
                "&vt=9&count=" + count + "&appVersion=" + Global.Instance.AppVersion + "&appType=" + Global.Instance.AppType;
            string key = "JSESSIONID=" + Global.Instance.SessionId;
            JsonData cookie = new JsonData();
            url = CheckIsPicoUrl(url);
            Debug.LogError("JD ——————> 获取栏目内容列表  Url：" + url);
            cookie["EpgSession"] = key;
            cookie["Cookie"] = key;
            cookie["URLFormat"] = 1;
            cookie["Location"] = Global.Instance.EpgAddressURL;

            HttpHelper.Instance.PostRaw(url, (code, req, resp) =>
            {
                Debug.LogError("JD ——————> 获取栏目内容列表  数据：" + resp.text);
                // The list starts empty rather than null, so a non-200 reply or a business error
                // hands the callback an empty list and the outcome must be read from the success
                // flag.
                List<VRContentListSubNodesItemRespVo> subNodesResp = new List<VRContentListSubNodesItemRespVo>();
                bool isSuccess = false;
                string error = "";
                if (code == 200)
                {
                    var json = JsonMapper.ToObject(resp.text);
                    // This endpoint signals errors with retCode (capital C) and nests its message
                    // under resultInfo.desc; a body containing "ERR" anywhere also counts as
                    // failure, and when no desc is present the error string stays empty.
                    if (resp.text.Contains("ERR") || (json.Keys.Contains("retCode") && int.Parse(json["retCode"].ToString()) != 0))
                    {
                        isSuccess = false;
                        if (json.Keys.Contains("resultInfo") && json["resultInfo"].Keys.Contains("desc"))
                        {
                            error = json["resultInfo"]["desc"].ToString();
                        }
                    }
                    else
                    {
                        try
                        {
                            isSuccess = true;
                            subNodesResp = JsonConvert.DeserializeObject<List<VRContentListSubNodesItemRespVo>>(json["subNodes"].ToJson());
                        }
                        catch
                        {
                            error = "序列化数据出错";
                            Debug.LogError(error);
                        }
                    }
                }
                else
                {
                    error = "请求失败 code=" + code;
                    isSuccess = false;
                }
                // index is echoed back exactly as the caller passed it, letting parallel requests
                // be told apart.
                callback?.Invoke(isSuccess, error, subNodesResp, req, resp, index);
            }, null, cookie);
        }

        /// <summary>
        ///  栏目下换一批内容接口
        /// </summary>
        /// <param name="categoryId"></param>
        /// <param name="offset">请求换一批的数量偏移位置</param>
        public void VRRefreshVodList(string categoryId, int offset, int count = 6, APIHelperCallback callback = null)
        {
            // offset and count page through a category: with offset 6 and count 6 the server is
            // asked for the second batch of six. Unlike VRContentList the count is not capped, and
            // the whole reply text is parsed into VRRefreshVodListRespVo.
            string url = "http://aikanvod.miguvideo.com/video/p/Vr_refreshVodList.jsp?offset=" + offset + "&count=" + count +
                            "&picShowType=1&categoryId=" + categoryId + "&vt=9&appType=" + Global.Instance.AppType;
            JsonData jsonData = new JsonData();
            string key = "JSESSIONID=" + Global.Instance.SessionId;
            url = CheckIsPicoUrl(url);
            Debug.LogError("JD ——————> 栏目下换一批内容接口  Url：" + url);
            jsonData["EpgSession"] = key;
            jsonData["Cookie"] = key;
            jsonData["URLFormat"] = 1;
            jsonData["Location"] = Global.Instance.EpgAddressURL;

            HttpHelper.Instance.PostRaw(url, (code, req, resp) =>
            {
                Debug.LogError("JD ——————> 栏目下换一批内容接口  数据：" + resp.text);
                Debug.Log(resp.text);
                VRRefreshVodListRespVo vodResp = null;
                bool isSuccess = false;
                string error = "";
                if (code == 200)
                {
                    var json = JsonMapper.ToObject(resp.text);
                    if (json.Keys.Contains("retcode") && int.Parse(json["retcode"].ToString()) != 0)
                    {
                        isSuccess = false;
                        error = json["desc"].ToString();
                    }
                    else
                    {
                        try
                        {
                            vodResp = JsonConvert.DeserializeObject<VRRefreshVodListRespVo>(resp.text);
                            isSuccess = true;
                        }
                        catch
                        {
                            error = "序列化数据出错";
                            Debug.LogError(error);
                        }
                    }
                }
                else
                {
                    error = "请求失败 code=" + code;
                    isSuccess = false;
                }
                callback?.Invoke(isSuccess, error, vodResp, req, resp);
            }, null, jsonData);
        }

        /// <summary>
        /// 视频详情页
        /// </summary>
        /// <param name="vodId">点播ID</param>
        public void VRVodDetail(string vodId, APIHelperCallback callback = null, string sort = "0")
        {
            // vodId and sort (default "0") are inserted through string.Format without escaping,
            // then the URL is adjusted by CheckIsPicoUrl.
            string url = string.Format("http://aikanvod.miguvideo.com/video/p/Vr_vodDetails.jsp?vodId={0}&vt=9&sort={1}", vodId, sort);

            JsonData jsonData = new JsonData();
            string key = "JSESSIONID=" + Global.Instance.SessionId;
            url = CheckIsPicoUrl(url);
            Debug.LogError("JD ——————> 内容详情页接口  Url：" + url);
            jsonData["EpgSession"] = key;
            jsonData["Cookie"] = key;
            jsonData["URLFormat"] = 1;
            jsonData["Location"] = Global.Instance.EpgAddressURL;

            HttpHelper.Instance.PostRaw(url, (code, req, resp) =>
            {
                Debug.LogError("JD ——————> 内容详情页接口  数据：" + resp.text);
                VRVodDetailRespVo resp1 = null;
                bool isSuccess = false;
                string error = "";
                if (code == 200)
                {
                    var json = JsonMapper.ToObject(resp.text);
                    // Failure is detected at two levels: a top-level errorCode key fails at once
                    // with desc as the message, and after parsing the nested resultInfo.retCode
                    // must equal 0 for the flag to be true.
                    if (json.Keys.Contains("errorCode"))
                    {
                        isSuccess = false;
                        error = json["desc"].ToString();
                    }
                    else
                    {
                        try
                        {
                            resp1 = JsonConvert.DeserializeObject<VRVodDetailRespVo>(resp.text);
                            isSuccess = resp1.resultInfo.retCode == 0 ? true : false;
                        }
                        catch
                        {
                            error = "序列化数据出错";
                            Debug.LogError(error);
                        }
                    }
                }
                else
                {
                    error = "请求失败 code=" + code;
                    isSuccess = false;
                }
                (callback ?? detailCallbackEvent)?.Invoke(isSuccess, error, resp1, req, resp);
            }, null, jsonData);
        }

        /// <summary>
        /// 猜你爱看接口
        /// </summary>
        /// <param name="videoId">点播ID</param>
        public void GetLikeRecommendEx(string videoId, APIHelperCallback callback = null, int offset = 0, int count = 4)
        {
            // The {1} in this interpolated string is the constant 1, so CHN_ADIV_ID is always 1.
            // offset and count default to 0 and 4, which asks for the first four recommendations
            // for videoId.
            string url = $"http://aikanvod.miguvideo.com/video/p/Vr_likeRecommend.jsp?vt=9&VIDEO_ID={videoId}&CHN_ADIV_ID={1}&appType={Global.Instance.AppType}&offset={offset}&count={count}";
            JsonData jsonData = new JsonData();
            string key = "JSESSIONID=" + Global.Instance.SessionId;
            url = CheckIsPicoUrl(url);
            jsonData["EpgSession"] = key;
            jsonData["Cookie"] = key;
            jsonData["URLFormat"] = 1;
            jsonData["Location"] = Global.Instance.EpgAddressURL;

            HttpHelper.Instance.PostRaw(url, (code, req, resp) =>
            {
                LikeRecommendExRespVo resp1 = null;
                bool success = false;
                string error = "";
                if (code == 200)
                {
                    var json = JsonMapper.ToObject(resp.text);
                    if (json.Keys.Contains("errorCode"))
                    {
                        success = false;
                        error = json["desc"].ToString();
                    }
                    else
                    {
                        try
                        {
                            resp1 = resp.Deserialize<LikeRecommendExRespVo>();
                            // The reply's result field decides: 1 gives success with error "ok",
                            // anything else gives failure with "failed"; callers must test the
                            // flag, since the error string is not empty on success here.
                            error = resp1.result == 1 ? "ok" : "failed";
                            success = resp1.result == 1 ? true : false;
                        }
                        catch
                        {
                            error = "序列化数据出错";
                            Debug.LogError(error);
                        }
                    }
                }
                else
                {
                    error = "请求失败 code=" + code;
                    success = false;
                }
                callback?.Invoke(success, error, resp1, req, resp);
            }, null, jsonData);
        }

        /// <summary>
        /// 查询产品接口
        /// </summary>
        public void QueryProductsList(APIHelperCallback callback = null)
        {
            // Lists all products. This call sends no URLFormat header, unlike the catalogue calls,
            // and a top-level errorCode key means failure with desc as the message.
            string url = string.Format("http://aikanvod.miguvideo.com/video/p/Vr_productLists.jsp?vt=9");
            JsonData jsonData = new JsonData();
            string key = "JSESSIONID=" + Global.Instance.SessionId;
            url = CheckIsPicoUrl(url);
            Debug.LogError("JD ——————> 获取产品列表信息接口  Url：" + url);
            jsonData["EpgSession"] = key;
            jsonData["Location"] = Global.Instance.EpgAddressURL;
            jsonData["Cookie"] = key;

            HttpHelper.Instance.PostRaw(url, (code, req, resp) =>
            {
                Debug.LogError("JD ——————> 获取产品列表信息接口  数据：" + resp.text);
                ProductListRespVo productResp = null;
                bool isSuccess = false;
                string error = "";
                if (code == 200)
                {
                    var json = JsonMapper.ToObject(resp.text);
                    if (json.Keys.Contains("errorCode"))
                    {
                        isSuccess = false;
                        error = json["desc"].ToString();
                    }
                    else
                    {
                        try
                        {
                            productResp = resp.Deserialize<ProductListRespVo>();
                            isSuccess = true;
                        }
                        catch
                        {
                            error = "序列化数据出错";
                            Debug.LogError(error);
                        }
                    }
                }
                else
                {
                    error = "请求失败 code=" + code;
                    isSuccess = false;
                }
                callback?.Invoke(isSuccess, error, productResp, req, resp);
            }, null, jsonData);
        }

        /// <summary>
        /// 订购产品
        /// </summary>
        /// <param name="productId">点播必填</param>
        /// <param name="contentId">单点时才填</param>
        public void SubProduct(string productId, int productType, string contentId = null, APIHelperCallback callback = null)
        {
            // Type 0 (single item) needs contentId; when it is missing the method logs and returns
            // without ever invoking the callback. Types 1 and 2 (monthly, yearly) clear any
            // contentId, so it is neither signed nor appended.
            if (productType == 0 && contentId == null)
            {
                Debug.LogError("contentId  单点必传");
                return;
            }
            if (productType == 1 || productType == 2)
            {//这个不需要带contentId
                contentId = null;
            }
            // The same timestamp goes into the timestamp parameter and into Getsign, so the two
            // stay in step; contentId is appended only when it is still set after the checks
            // above.
            long timeStamp = Global.Instance.CurrentTimeStamp;
            string url =
                "http://aikanvod.miguvideo.com/video/p/Vr_subProduct.jsp?vt=9&productId=" + productId + "&timestamp=" + timeStamp + "&sign=" +
                Getsign(timeStamp.ToString(), productId, contentId, productType) + ((contentId != null) ? ("&contentId=" + contentId) : "") + "&productType=" +
                productType;

            JsonData jsonData = new JsonData();
            string key = "JSESSIONID=" + Global.Instance.SessionId;
            url = CheckIsPicoUrl(url);
            Debug.LogError("JD ——————> 产品订购接口  Url：" + url);
            jsonData["EpgSession"] = key;
            jsonData["Location"] = Global.Instance.EpgAddressURL;
            jsonData["Cookie"] = key;


            HttpHelper.Instance.PostRaw(url, (code, request, response) =>
            {
                Debug.LogError("JD ——————> 产品订购接口  数据：" + response.text);
                string message = "";
                bool success = false;
                object data = null;
                if (code == 200)
                {
                    var json = JsonMapper.ToObject(response.text);
                    // Success needs the reply to mention productId and to have resCode equal to
                    // the string "0"; the Contains checks run first, so a body lacking those keys
                    // fails without indexing into the JSON. On success data is the raw reply text,
                    // otherwise it stays null with a generic message.
                    if (response.text.Contains("productId") && json["productId"].ToString() != null && response.text.Contains("resCode") && json["resCode"].ToString() == "0")
                    {
                        success = true;
                        data = response.text;
                    }
                    else
                    {
                        message = "产品订购失败!";
                    }
                }
                else
                {
                    success = false;
                    message = "服务无响应!";
                }
                callback?.Invoke(success, message, data, request, response);
            }, null, jsonData);
        }

        /// <summary>
        /// 退订
        /// </summary>
        /// <param name="productId">点播必填</param>
        /// <param name="contentId">单点时才填</param>
        public void UnsubscribeProduct(string productId, int productType, string contentId = null, APIHelperCallback callback = null)
        {
            JsonData jsonData1 = new JsonData();
            jsonData1[""] = "";
            jsonData1.Clear();

            // Builds the same signed URL as SubProduct but without its contentId checks: whatever
            // contentId is passed, even for monthly or yearly types, is both signed and appended.
            long timeStamp = Global.Instance.CurrentTimeStamp;
            string url =
                "http://aikanvod.miguvideo.com/video/p/Vr_unSubProduct.jsp?vt=9&productId=" + productId + "&timestamp=" + timeStamp + "&sign=" +
                Getsign(timeStamp.ToString(), productId, contentId, productType) + ((contentId != null) ? ("&contentId=" + contentId) : "") + "&productType=" +
                productType;

            JsonData jsonData = new JsonData();
            string key = "JSESSIONID=" + Global.Instance.SessionId;
            url = CheckIsPicoUrl(url);
            Debug.LogError("JD ——————> 退订产品接口  Url：" + url);
            jsonData["EpgSession"] = key;
            jsonData["Location"] = Global.Instance.EpgAddressURL;
            jsonData["Cookie"] = key;

            HttpHelper.Instance.PostRaw(url, (code, request, response) =>
            {
                Debug.LogError("JD ——————> 退订产品接口  数据：" + response.text);
                string message = "";
                bool success = false;
                object data = null;
                if (code == 200)
                {
                    var json = JsonMapper.ToObject(response.text);
                    // Success needs resCode "0" and a description containing "成功" or "uccess"; the
                    // latter matches both "Success" and "success". The failure text is the same
                    // message SubProduct uses.
                    if (response.text.Contains("resCode") && json["resCode"].ToString() == "0"
                        && response.text.Contains("description") && (json["description"].ToString().Contains("成功") || json["description"].ToString().Contains("uccess")))
                    {
                        success = true;
                        data = response.text;
                    }
                    else
                    {
                        message = "产品订购失败!";
                    }
                }
                else
                {
                    success = false;
                    message = "服务无响应!";
                }
                callback?.Invoke(success, message, data, request, response);
            }, null, jsonData);
        }

        /// <summary>
        /// 查询指定产品接口
        /// </summary>
        /// <param name="productIds"></param>
        public void QueryVodProductsList(APIHelperCallback callback = null, List<string> productIds = null)
        {
            string key2 = "JSESSIONID=" + Global.Instance.SessionId;

            JsonData jsonData = new JsonData();
            jsonData["EpgSession"] = key2;
            jsonData["Location"] = Global.Instance.EpgAddressURL;
            jsonData["Cookie"] = key2;

            string producid = "";
            // Joins the ids with commas: ["a","b","c"] becomes "a,b,c". A null or empty list
            // leaves producid empty, and the productIds parameter is then left out of the URL
            // entirely.
            if (productIds != null && productIds.Count > 0)
            {
                for (int i = 0; i < productIds.Count; i++)
                {
                    if (i == productIds.Count - 1)
                    {
                        producid += productIds[i];
                    }
                    else
                    {
                        producid += productIds[i] + ",";
                    }
                }
            }

            string url = string.Format("http://aikanvod.miguvideo.com/video/p/Vr_queryProduct.jsp?vt=9" + (string.IsNullOrEmpty(producid) ? "" : ("&productIds=" + producid)));
            url = CheckIsPicoUrl(url);
            Debug.LogError("JD ——————> 获取产品列表信息接口  Url：" + url);

            HttpHelper.Instance.PostRaw(url, (code, req, resp) =>
            {
                Debug.LogError("JD ——————> 获取产品列表信息接口  数据：" + resp.text);
                ProductListRespVo productResp = null;
                bool isSuccess = false;
                string error = "";
                if (code == 200)
                {
                    var json1 = JsonMapper.ToObject(resp.text);
                    if (json1.Keys.Contains("errorCode"))
                    {
                        isSuccess = false;
                        error = json1["desc"].ToString();
                    }
                    else
                    {
                        try
                        {
                            productResp = resp.Deserialize<ProductListRespVo>();
                            isSuccess = true;
                        }
                        catch
                        {
                            error = "序列化数据出错";
                            Debug.LogError(error);
                        }
                    }
                }
                else
                {
                    error = "请求失败 code=" + code;
                    isSuccess = false;
                }
                callback?.Invoke(isSuccess, error, productResp, req, resp);
            }, null, jsonData);
        }

        /// <summary>
        /// 查询指定产品
        /// </summary>
        /// <param name="productId"></param>
        public void QueryVodProduct(string productId, APIHelperCallback callback = null)
        {
            Debug.Log("JD ————————> 过滤产品包");
            string key2 = "JSESSIONID=" + Global.Instance.SessionId;

            JsonData jsonData = new JsonData();
            jsonData["EpgSession"] = key2;
            jsonData["Location"] = Global.Instance.EpgAddressURL;
            jsonData["Cookie"] = key2;

            // Asks for one product id and parses into ProductDetailsListRespVo, a different shape
            // from QueryVodProductsList although both hit the same page.
            string url = string.Format("http://aikanvod.miguvideo.com/video/p/Vr_queryProduct.jsp?vt=9&productIds=" + (productId));
            url = CheckIsPicoUrl(url);
            Debug.LogError("JD ——————> 单个 产品列表查询接口  Url：" + url);

            HttpHelper.Instance.PostRaw(url, (code, req, resp) =>
            {
                Debug.LogError("JD ——————> 单个 产品列表查询返回  数据：" + resp.text);
                ProductDetailsListRespVo productResp = null;
                bool isSuccess = false;
                string error = "";
                if (code == 200)
                {
                    var json1 = JsonMapper.ToObject(resp.text);
                    if (json1.Keys.Contains("errorCode"))
                    {
                        isSuccess = false;
                        error = json1["desc"].ToString();
                    }
                    else
                    {
                        try
                        {
                            productResp = resp.Deserialize<ProductDetailsListRespVo>();
                            isSuccess = true;
                        }
                        catch
                        {
                            error = "序列化数据出错";
                            Debug.LogError(error);
                        }
                    }
                }
                else
                {
                    error = "请求失败 code=" + code;
                    isSuccess = false;
                }
                callback?.Invoke(isSuccess, error, productResp, req, resp);
            }, null, jsonData);
        }

        //订购产品signkey要求
        private string Getsign(string timestamp, string productId, string contentId, int productType)
        {//productType  0 单点 1 包月 2 包年 
            // Sign chain: productId, contentId (or nothing) and productType are concatenated, e.g.
            // "P9", "C3", 0 gives "P9C30"; its bytes in the platform default encoding are
            // Base64-encoded; timestamp, that Base64 text and a salt are hashed with SHA-256 into
            // uppercase hex; and that hex string is hashed again with MD5, giving 32 uppercase hex
            // characters.
            string message = productId + (contentId != null ? contentId : "") + productType;

            byte[] bytes = Encoding.Default.GetBytes(message);
            string base64 = Convert.ToBase64String(bytes);

            string encodedPassword3;
            // Only EquipmentModel.Pico takes the first salt; PicoLauncher and every other model
            // take the second, although CheckIsPicoUrl treats both Pico models alike.
            if (Singleton<SDKGlobalManager>.Instance.sdkDefaultModel == EquipmentModel.Pico)
            {
                encodedPassword3 = Sha256(timestamp + base64 + "STG_SIGN_SALT_PLACEHOLDER").ToUpper();
            }
            else
            {
                encodedPassword3 = Sha256(timestamp + base64 + "VR_SIGN_SALT_PLACEHOLDER").ToUpper();
            }

            string md5 = MD5Encrypt32(encodedPassword3).ToUpper();

            return md5;
        }

        private string Sha256(string pass)
        {
            // Hashes the UTF-8 bytes of pass and writes each of the 32 result bytes as two
            // uppercase hex digits, so the returned string is 64 characters long.
            byte[] SHA256Data = System.Text.Encoding.UTF8.GetBytes(pass);
            SHA256Managed Sha256 = new SHA256Managed();
            byte[] Result = Sha256.ComputeHash(SHA256Data);
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < Result.Length; i++)//返回长度为32字节的字符串
            {
                sb.Append(Result[i].ToString("X2"));
            }
            return sb.ToString();
        }

        /// <summary>
        /// 标准MD5 32位大写
        /// </summary>
        /// <param name="password"></param>
        /// <returns></returns>
        public string MD5Encrypt32(string password)
        {
            // MD5 produces 16 bytes, each written as two uppercase hex digits, so the result is 32
            // characters for any input, including an empty one.
            string result = password;
            StringBuilder sb = new StringBuilder();
            byte[] md5Data = System.Text.Encoding.UTF8.GetBytes(result);
            MD5 md5 = MD5.Create();
            byte[] output = md5.ComputeHash(md5Data);
            for (int i = 0; i < output.Length; i++)
            {
                sb.Append(output[i].ToString("X2"));
            }
            result = sb.ToString();

            if (result.Length < 32)
            {
                Debug.Log("加密错误！！长度不对");
            }
            return result;
        }

        /// <summary>
        /// 获取点播视频播放url
        /// </summary>
        /// <param name="vodId"></param>
        public void PlayVod(string vodId, string mediaFileId, APIHelperCallback callback = null)
        {
            // Requests a VOD playback address from the VSP V3 PlayVOD endpoint; VODID and mediaID
            // go in the JSON body and the session in the headers.
            JsonData postData = new JsonData();
            postData["VODID"] = vodId;
            postData["mediaID"] = mediaFileId;

            string key2 = "JSESSIONID=" + Global.Instance.SessionId;

            JsonData headerJsonData = new JsonData();
            headerJsonData["EpgSession"] = key2;
            headerJsonData["Location"] = Global.Instance.EpgAddressURL;
            headerJsonData["Cookie"] = key2;

            string url = string.Format(Global.Instance.EpgAddressURL + "/VSP/V3/PlayVOD");


            HttpHelper.Instance.PostRaw(url, (code, req, resp) =>
            {
                PlayVodRespVo vodResp = null;
                string error = "";
                bool success = false;
                if (code == 200)
                {
                    var json1 = JsonMapper.ToObject(resp.text);
                    // Errors come nested as result.retCode and result.retMsg. On success
                    // UrlHandler rewrites the reply's playURL in place, using
                    // Global.CurrentItemVod for reporting, so the callback's vodResp already holds
                    // the final address; an exception inside UrlHandler lands in the same catch
                    // and leaves success false.
                    if (json1.Keys.Contains("result") && json1["result"].Keys.Contains("retCode") && int.Parse(json1["result"]["retCode"].ToString()) != 0)
                    {
                        success = false;
                        error = json1["result"]["retMsg"].ToString();
                    }
                    else
                    {
                        try
                        {
                            vodResp = resp.Deserialize<PlayVodRespVo>();
                            UrlHandler(Global.Instance.CurrentItemVod, vodResp, false);
                            success = true;
                        }
                        catch
                        {
                            error = "序列化数据出错";
                            Debug.LogError(error);
                        }
                    }
                }
                else
                {
                    error = "请求失败 code=" + code;
                    success = false;
                }
                callback?.Invoke(success, error, vodResp, req, resp);
            }, postData, headerJsonData);

        }

        /// <summary>
        /// 获取直播；轮播视频播放url
        /// </summary>
        /// <param name="vodItemRespVo"></param>
        /// <param name="businessType">BTV 直播 CUTV 轮播</param>
        public void PlayChannel(VRContentListVodItemRespVo vodItemRespVo, string businessType, APIHelperCallback callback = null)
        {
            // Any businessType other than "BTV" is sent as "CUTV", but playbillID is added only
            // when the argument is exactly "CUTV"; for example "cutv" goes out as CUTV without a
            // playbill id.
            JsonData postData = new JsonData();
            postData["channelID"] = vodItemRespVo.zjChannelInfo.channelId;
            postData["mediaID"] = vodItemRespVo.zjChannelInfo.mediaId;
            postData["IDType"] = 0;
            postData["businessType"] = (businessType == "BTV") ? "BTV" : "CUTV";
            if (businessType == "CUTV")
            {
                postData["playbillID"] = vodItemRespVo.zjChannelInfo.programmeId;
            }

            string key2 = "JSESSIONID=" + Global.Instance.SessionId;

            JsonData headerJsonData = new JsonData();
            headerJsonData["EpgSession"] = key2;
            headerJsonData["Location"] = Global.Instance.EpgAddressURL;
            headerJsonData["Cookie"] = key2;

            string url = string.Format(Global.Instance.EpgAddressURL + "/VSP/V3/PlayChannel");

            HttpHelper.Instance.PostRaw(url, (code, req, resp) =>
            {
                Debug.Log(resp.text);
                PlayVodRespVo vodResp = null;
                string error = "";
                bool success = false;
                if (code == 200)
                {
                    var json1 = JsonMapper.ToObject(resp.text);
                    if (json1.Keys.Contains("result") && json1["result"].Keys.Contains("retCode") && int.Parse(json1["result"]["retCode"].ToString()) != 0)
                    {
                        success = false;
                        error = json1["result"]["retMsg"].ToString();
                    }
                    else
                    {
                        try
                        {
                            vodResp = resp.Deserialize<PlayVodRespVo>();
                            // Passes the channel item itself with islive true, so UrlHandler
                            // reports a live view only for BTV and skips the TS-to-m3u8 rewrite.
                            UrlHandler(vodItemRespVo, vodResp, true, businessType);
                            success = true;
                        }
                        catch
                        {
                            error = "序列化数据出错";
                            Debug.LogError(error);
                        }
                    }
                }
                else
                {
                    error = "请求失败 code=" + code;
                    success = false;
                }
                callback?.Invoke(success, error, vodResp, req, resp);
            }, postData, headerJsonData);

        }
        /// <summary>
        /// 播放时的url处理 directUrl && ApplyUrl  播放
        /// </summary>
        /// <param name="vodItemRespVo"></param>
        /// <param name="playVodRespVo"></param>
        /// <param name="islive"></param>
        private void UrlHandler(VRContentListVodItemRespVo vodItemRespVo, PlayVodRespVo playVodRespVo, bool islive, string businessType = null)
        {
            // Without a reply there is nothing to rewrite or report.
            if (playVodRespVo == null)
            {
                return;
            }
            string directUrl = playVodRespVo.playURL;
            var authorizeResult = playVodRespVo.authorizeResult;

            //有点播包  
            var hasVodPackgae = (playVodRespVo.authorizeResult.pricedProducts == null || playVodRespVo.authorizeResult.pricedProducts.Count == 0);

            // The flag is true when authorizeResult lists no priced products (null or empty),
            // meaning nothing needs buying; only then is the view reported and the address
            // rewritten. An empty playURL skips both steps, and an empty cpId is set to null
            // before reporting.
            if (hasVodPackgae)
            {
                // 有点播包
                Debug.Log("播放: " + directUrl);
                if (!string.IsNullOrEmpty(directUrl))
                {
                    if (string.IsNullOrEmpty(vodItemRespVo.cpId))
                    {
                        vodItemRespVo.cpId = null;
                    }
                    // Live reporting happens only for BTV, with fixed channel codes and the item's
                    // vodId sent as the channel id; CUTV playback sends no report here.
                    if (islive)
                    {
                        if (businessType != null && businessType == "BTV")
                        {   // 直播 上报
                            Debug.Log(" 直播 上报");
                            AppOwnContentLive("20", vodItemRespVo.vodId, vodItemRespVo.cpId, "00_04_07", "00_04_07");
                        }
                    }
                    else
                    {
                        Debug.Log("点播上报参数 Name: " + vodItemRespVo.vodName + " vodId: " + vodItemRespVo.vodId + " cpId: " + vodItemRespVo.cpId + " Actionch: " + vodItemRespVo.ivopSrcCode + " Psrcch: " + vodItemRespVo.ivopPsrcCode);
                        // VOD reporting picks source codes by CurrentPlaySenceType: "1" history,
                        // "2" favourites and "3" recommendations send fixed codes, while "0", "4",
                        // "5" and any other value send the item's own ivop source codes.
                        if (Global.Instance.CurrentPlaySenceType == "0")
                        {   // EPG进入的 点播
                            Debug.Log("EPG 上报");
                            AppOwnContentVOD(vodItemRespVo.vodId, vodItemRespVo.cpId, vodItemRespVo.ivopSrcCode, vodItemRespVo.ivopPsrcCode);
                        }
                        else if (Global.Instance.CurrentPlaySenceType == "1")
                        {   // 历史进入的 点播
                            Debug.Log("历史 上报");
                            AppOwnContentVOD(vodItemRespVo.vodId, vodItemRespVo.cpId, "00_06_09", "00_06_09");
                        }
                        else if (Global.Instance.CurrentPlaySenceType == "2")
                        {   // 收藏进入的 点播
                            Debug.Log("收藏 上报");
                            AppOwnContentVOD(vodItemRespVo.vodId, vodItemRespVo.cpId, "00_06_10", "00_06_10");
                        }
                        else if (Global.Instance.CurrentPlaySenceType == "3")
                        {   // 猜你爱看进入的 点播
                            Debug.Log("猜你爱看 上报");
                            AppOwnContentVOD(vodItemRespVo.vodId, vodItemRespVo.cpId, "00_13", "00_13");
                        }
                        else if (Global.Instance.CurrentPlaySenceType == "4")
                        {   // 剧集进入的 点播
                            Debug.Log("剧集 上报");
                            AppOwnContentVOD(vodItemRespVo.vodId, vodItemRespVo.cpId, vodItemRespVo.ivopSrcCode, vodItemRespVo.ivopPsrcCode);
                        }
                        else if (Global.Instance.CurrentPlaySenceType == "5")
                        {   // 搜素进入的 点播
                            Debug.Log("搜索 上报");
                            AppOwnContentVOD(vodItemRespVo.vodId, vodItemRespVo.cpId, vodItemRespVo.ivopSrcCode, vodItemRespVo.ivopPsrcCode);
                        }
                        else
                        {
                            Debug.Log("默认 点播 上报");
                            AppOwnContentVOD(vodItemRespVo.vodId, vodItemRespVo.cpId, vodItemRespVo.ivopSrcCode, vodItemRespVo.ivopPsrcCode);
                        }
                    }

                    // The suffix from EndRealUrl is stored in endUrl and appended to the address.
                    // Both Pico models use the raw address; other models pass VOD addresses
                    // through GetSlicedURLForTS first. When the network is unreachable the suffix
                    // is null, and concatenating null adds nothing, so the address is used as is.
                    playVodRespVo.endUrl = EndRealUrl();

                    //PICO 设备需要特殊处理
                    if (Singleton<SDKGlobalManager>.Instance.sdkDefaultModel == EquipmentModel.Pico || Singleton<SDKGlobalManager>.Instance.sdkDefaultModel == EquipmentModel.PicoLauncher)
                    {
                        playVodRespVo.playURL = directUrl + playVodRespVo.endUrl;
                    }
                    else
                    {
                        playVodRespVo.playURL = (islive ? directUrl : GetSlicedURLForTS(directUrl)) + playVodRespVo.endUrl;
                    }
                    Debug.Log("JD ——————> playURL: " + playVodRespVo.playURL);
                }
            }
            else
            {
                // With priced products the address is left untouched; for a guest login the method
                // only logs a hint and returns.
                Debug.Log("未播放");
                //可能未登录
                if (Singleton<EPGLoginManager>.Instance.loginModel == LoginModel.LoginGuest)
                {
                    Debug.Log("您还没有登录，请重启APP用星河通信手机号码登录后继续订购");
                    return;
                }
                List<string> productsList = new List<string>();
            }
        }

        /// <summary>
        /// 拼接后续播放所需地址
        /// </summary>
        private string EndRealUrl()
        {
            // wifi   gprs
            string NetType = "Wifi";
            // Android
            string ClientType = "Android";
            // 0 非VR 1 VR
            string isVR = "0";
            // 0 否 1 是
            string ZJDownLoad = "0";
            // 1 G  2 H  3 P
            string ZJAppType = "1";
            // 0 否 1 是
            string Is5G = "0";
            // 手机型号
            string ZJTerType = "PC";

            // Starting values are Wifi, Android, not VR, no download, app type 1 and not 5G. No
            // network returns null before anything else is read; local-area reachability gives
            // "Wifi" and carrier data gives "Cellular".
            switch (Application.internetReachability)
            {
                case NetworkReachability.NotReachable:
                    return null;
                case NetworkReachability.ReachableViaLocalAreaNetwork:
                    NetType = "Wifi";
                    break;
                case NetworkReachability.ReachableViaCarrierDataNetwork:
                    NetType = "Cellular";
                    break;
            }

            // Reads Global.CurrentVODDetail, so a detail reply must already be stored before any
            // playback, live channels included. vodtype values 4 through 8 mark VR content: "6"
            // gives isVr=1 and "2" gives isVr=0; a non-numeric vodtype makes int.Parse throw.
            int vodType = int.Parse(Global.Instance.CurrentVODDetail.vodInfo.vodtype);
            if (vodType == 4 || vodType == 5 || vodType == 6 || vodType == 7 || vodType == 8)
            {
                isVR = "1";
            }
            else
            {
                isVR = "0";
            }
            //5G网络
            Is5G = AndroidInterface.Instance.GetNetworkis5G() ? "1" : "0";

            // The 5G flag and the terminal model come from the Android bridge; the model string is
            // inserted into the query without escaping.
            ZJTerType = AndroidInterface.Instance.GetDeviceModel();

            // Maps the device model to an app type code: GVR 1, HVR 2, both Pico models 3, GVRSDK
            // 4, anything else 1.
            switch (Singleton<SDKGlobalManager>.Instance.sdkDefaultModel)
            {
                case EquipmentModel.GVR:
                    ZJAppType = "1";
                    break;
                case EquipmentModel.HVR:
                    ZJAppType = "2";
                    break;
                case EquipmentModel.Pico:
                    ZJAppType = "3";
                    break;
                case EquipmentModel.PicoLauncher:
                    ZJAppType = "3";
                    break;
                case EquipmentModel.GVRSDK:
                    ZJAppType = "4";
                    break;
                default:
                    ZJAppType = "1";
                    break;
            }

            // On Wi-Fi with VR content on Pico, not 5G, model "X1", the result is
            // "&netType=Wifi&clientType=Android&isVr=1&zjDownLoadFlag=0&zjAppOfType=3&is5G=0&zjTerType=X1".
            // It begins with '&', so it is meant to follow an address that already has a query
            // string.
            string EndUrl = "&netType=" + NetType + "&clientType=" + ClientType + "&isVr=" + isVR + "&zjDownLoadFlag=" + ZJDownLoad + "&zjAppOfType=" + ZJAppType +
                "&is5G=" + Is5G + "&zjTerType=" + ZJTerType;
            Debug.Log("JD ——————> Endurl: " + EndUrl);

            return EndUrl;
        }

        /// <summary>
        /// 兼容新后台返回的视频播放源为TS流，而播放端SDK不支持直接播放TS文件的情况，
        /// 需要兼容为m3u8才能播放的情况
        /// </summary>
        /// <returns>返回可播放URL</returns>
        /// <param name="originUrl">后台返回的原视频URL</param>
        private string GetSlicedURLForTS(string originUrl)
        {
            if (string.IsNullOrEmpty(originUrl))
            {
                Debug.LogError("mr: GetSlicedURLForTS 传入的原视频URL为空");
                return originUrl;
            }

            //最终的可播放URL
            string targetUrl = originUrl;
            Debug.Log("mr: GetSlicedURLForTS originUrl=" + originUrl);
            // Only addresses with a query string are examined; one without '?' is returned
            // unchanged even if its path ends in .ts.
            bool isParamEmpty = !targetUrl.Contains("?");
            if (isParamEmpty)
            {
                return targetUrl;
            }
            string[] paramsTemp = targetUrl.Split('?');
            string oriUrl = paramsTemp[0];
            // The last three characters of the path, lower-cased, decide, so ".TS" and ".ts" both
            // count.
            string endStr = oriUrl.Substring(oriUrl.Length - 3, 3).ToLower();
            Debug.Log("mr: GetSlicedURLForTS endStr=" + endStr);

            bool isTSEnd = false;
            if (endStr.Equals(".ts"))
            {//TS
                isTSEnd = true;
            }
            Debug.Log("mr: GetSlicedURLForTS isTSEnd:" + isTSEnd);
            if (isTSEnd)
            {
                //处理为m3u8的文件
                targetUrl = paramsTemp[0] + "/index.m3u8?"
                    + paramsTemp[1] + "&fmt=ts2hls";
            }
            Debug.Log("mr: GetSlicedURLForTS targetUrl=" + targetUrl);
            return targetUrl;
        }

        /// <summary>
        /// 播放上报
        /// </summary>
        /// <param name="submittype">start end</param>
        public void PlayTrace(Submittype submittype, int playtype, int recordtype, string channel, string mediaId)
        {
            // Exactly one of startTime and endTime carries the current local time as
            // yyyyMMddHHmmss, chosen by submittype; the other is "0". netType comes from
            // Global.NetWorkType here, not from Unity reachability as in EndRealUrl.
            string url = "http://aikanvod.miguvideo.com/video/p/Vr_playTrace.jsp?vt=9&playtype=" + playtype +
                "&netType=" + (Global.Instance.NetWorkType == NetWorkSingleType.NWST_Wifi ? "Wifi" : "Cellular") +
                "&recordtype=" + recordtype +
                "&channel=" + channel +
                "&startTime=" + ((submittype == Submittype.Start) ? System.DateTime.Now.ToString("yyyyMMddHHmmss") : "0") +
                "&endTime=" + ((submittype == Submittype.End) ? System.DateTime.Now.ToString("yyyyMMddHHmmss") : "0") + "&mediaId=" + mediaId;

            string key = "JSESSIONID=" + Global.Instance.SessionId;
            JsonData jsonData = new JsonData();
            url = CheckIsPicoUrl(url);
            Debug.LogError("JD ——————> 断点续播上报接口  Url：" + url);
            jsonData["EpgSession"] = key;
            jsonData["Location"] = Global.Instance.EpgAddressURL;
            jsonData["Cookie"] = key;

            // Fire-and-forget: the reply is only logged and there is no callback.
            HttpHelper.Instance.PostRaw(url, (code, request, response) =>
            {
                Debug.LogError("JD ——————> 断点续播上报接口  数据：" + response.text);
            }, null, jsonData);
        }

        /// <summary>
        /// 书签查询
        /// </summary>
        public void QueryBookMark(APIHelperCallback callback = null)
        {
            Debug.Log(" 书签接口  （历史） 查询  QueryBookMark");
            // The URL keeps an explicit :80 port; CheckIsPicoUrl still finds "Vr_" in the path.
            // Paging is fixed in the body at the first 20 bookmarks from offset 0.
            string url = "http://aikanvod.miguvideo.com:80/video/p/Vr_QueryBookMark.jsp?vt=9";
            JsonData jsonData = new JsonData();
            string key = "JSESSIONID=" + Global.Instance.SessionId;
            url = CheckIsPicoUrl(url);
            Debug.LogError("JD ——————> 书签查询接口  Url：" + url);
            jsonData["EpgSession"] = key;
            jsonData["Location"] = Global.Instance.EpgAddressURL;
            jsonData["Cookie"] = key;

            JsonData jsonData1 = new JsonData();
            jsonData1["count"] = 20;
            jsonData1["offset"] = 0;

            HttpHelper.Instance.PostRaw(url, (code, request, response) =>
            {
                Debug.LogError("JD ——————> 书签查询接口  数据：" + response.text);
                bool success = false;
                string error = "";
                BookMark bookMark = null;
                if (code == 200)
                {
                    try
                    {
                        bookMark = JsonConvert.DeserializeObject<BookMark>(response.text);
                        // A reply without a list gets an empty one, so callers can iterate once
                        // success is true without a null check.
                        if (bookMark.list == null)
                        {
                            bookMark.list = new List<BookMarkVodList>();
                        }
                        success = true;
                    }
                    catch
                    {
                        error = "序列化数据出错";
                        Debug.LogError(error);
                    }
                }
                else
                {
                    success = false;
                    error = "服务器无响应! code:" + code;

                }
                callback?.Invoke(success, error, bookMark, request, response);
            }, jsonData1, jsonData);
        }

        /// <summary>
        /// 创建书签
        /// </summary>
        /// <param name="contentId">专区id</param>
        /// <param name="rangeTime">播放时间</param>
        public void CreateBookMark(string contentId, string rangeTime, string subcontentid = null, APIHelperCallback callback = null)
        {
            JsonData jsonData = new JsonData();
            string key = "JSESSIONID=" + Global.Instance.SessionId;

            // updateTime is the local time of the call in yyyyMMddHHmmss form; itemRange carries
            // rangeTime exactly as given, and subContentID is added only when provided.
            string time = DateTime.Now.ToString("yyyyMMddHHmmss");
            JsonData jsonData1 = new JsonData();
            jsonData1["bookMarkType"] = "VOD";
            jsonData1["itemID"] = contentId;
            if (subcontentid != null)
            {
                jsonData1["subContentID"] = subcontentid;
            }
            jsonData1["updateTime"] = time;
            jsonData1["itemRange"] = rangeTime;

            JsonData listContent = new JsonData();
            JsonData dataContent = new JsonData();
            // customFields is a one-element array whose object names the terminal: "3" on either
            // Pico model, "2" elsewhere.
            listContent.SetJsonType(JsonType.Array);
            if (Singleton<SDKGlobalManager>.Instance.sdkDefaultModel == EquipmentModel.Pico || Singleton<SDKGlobalManager>.Instance.sdkDefaultModel == EquipmentModel.PicoLauncher)
            {
                dataContent["playFromTerminal"] = "3";
            }
            else
            {
                dataContent["playFromTerminal"] = "2";
            }
            listContent.Add(dataContent);
            jsonData1["customFields"] = listContent;


            // On Pico models the URL is built directly with the Stg_ page and includes updateTime,
            // and it does not pass through CheckIsPicoUrl, so no user=guest is added even for
            // guests. Other models use the Vr_ page unchanged.
            string url = "http://aikanvod.miguvideo.com:80/video/p/Vr_CreateBookMark.jsp?vt=9&itemID=" + contentId + "&rangeTime=" + rangeTime + ((subcontentid != null) ? ("&subContentID=" + subcontentid) : "");

            //书签响应问题
            if (Singleton<SDKGlobalManager>.Instance.sdkDefaultModel == EquipmentModel.Pico || Singleton<SDKGlobalManager>.Instance.sdkDefaultModel == EquipmentModel.PicoLauncher)
            {
                url = "http://aikanvod.miguvideo.com/video/p/Stg_CreateBookMark.jsp?vt=9&itemID=" + contentId +
             ((subcontentid != null) ? ("&subContentID=" + subcontentid) : "") + "&updateTime=" + time + "&rangeTime=" + rangeTime;

                Debug.LogError("JD ——————> 书签添加接口  Url：" + url);
            }


            jsonData["EpgSession"] = key;
            jsonData["Cookie"] = key;
            jsonData["Location"] = Global.Instance.EpgAddressURL;
            HttpHelper.Instance.PostRaw(url, (code, request, response) =>
             {
                 Debug.LogError("JD ——————> 书签添加接口  数据：" + response.text);
                 bool success = false;
                 string error = "";
                 // Success rests on HTTP 200 alone; the reply body is logged but not inspected,
                 // and the callback's data is null.
                 if (code == 200)
                 {
                     success = true;
                 }
                 else
                 {
                     success = false;
                     error = "服务器无响应! code:" + code;
                 }
                 callback?.Invoke(success, error, null, request, response);
             }, jsonData1, jsonData);
        }

        /// <summary>
        /// 删除书签
        /// </summary>
        /// <param name="contentId"></param>
        public void DeleteBookMark(string contentId, APIHelperCallback callback = null)
        {
            // contentId is inserted raw into the query; as with CreateBookMark, success rests only
            // on HTTP 200.
            string url = "http://aikanvod.miguvideo.com:80/video/p/Vr_DelBookMark.jsp?vt=9&contentId=" + contentId + "&vt=9";
            JsonData jsonData = new JsonData();
            string key = "JSESSIONID=" + Global.Instance.SessionId;
            url = CheckIsPicoUrl(url);
            Debug.LogError("JD ——————> 删除书签接口  Url：" + url);
            jsonData["EpgSession"] = key;
            jsonData["Cookie"] = key;
            jsonData["Location"] = Global.Instance.EpgAddressURL;
            HttpHelper.Instance.PostRaw(url, (code, request, response) =>
            {
                Debug.LogError("JD ——————> 删除书签接口  数据：" + response.text);
                bool success = false;
                string error = "";
                if (code == 200)
                {
                    success = true;
                }
                else
                {
                    success = false;
                    error = "服务器无响应! code:" + code;
                }

                callback?.Invoke(success, error, null, request, response);
            }, null, jsonData);
        }

        /// <summary>
        /// 查询收藏列表（历史）
        /// </summary>
        public void FavoriteQuery(APIHelperCallback callback = null)
        {
            string url = "http://aikanvod.miguvideo.com/video/p/Vr_vodFavorite.jsp?vt=9";
            Debug.Log("FavoriteQuery地址：" + url);
            JsonData jsonData = new JsonData();
            string key = "JSESSIONID=" + Global.Instance.SessionId;
            url = CheckIsPicoUrl(url);
            Debug.LogError("JD ——————> 收藏查询接口  Url：" + url);
            jsonData["EpgSession"] = key;
            jsonData["Location"] = Global.Instance.EpgAddressURL;
            jsonData["Cookie"] = key;

            HttpHelper.Instance.PostRaw(url, (code, req, resp) =>
            {
                Debug.LogError("JD ——————> 收藏查询接口  数据：" + resp.text);
                // On a non-200 code, or when the parser throws, the callback gets this pre-built
                // Favorite with an empty list instead of null.
                Favorite resp1 = new Favorite();
                resp1.list = new List<FavoritevodList>();
                bool success = false;
                string error = "";
                if (code == 200)
                {
                    try
                    {
                        resp1 = JsonConvert.DeserializeObject<Favorite>(resp.text);
                        if (resp1.list == null)
                        {
                            resp1.list = new List<FavoritevodList>();
                        }
                        success = true;
                    }
                    catch
                    {
                        error = "序列化数据出错";
                        Debug.LogError(error);
                    }
                }
                else
                {
                    error = "请求失败 code=" + code;
                    success = false;
                }
                callback?.Invoke(success, error, resp1, req, resp);
            }, null, jsonData);
        }

        /// <summary>
        /// 收藏添加删除(历史）
        /// </summary>
        /// <param name="vodID"></param>
        /// <param name="action"></param>
        public void FavoriteVODADDorDEL(string vodID, FavoriteAction action, APIHelperCallback callback = null)
        {
            // action is sent by its enum member name through ToString, so renaming a
            // FavoriteAction member changes the request.
            string url = "http://aikanvod.miguvideo.com/video/p/Vr_favorited.jsp?contentid=" + vodID + "&action=" + action.ToString() + "&vt=9";
            Debug.Log("FavoriteVODADDorDEL地址：" + url);
            JsonData jsonData = new JsonData();
            string key = "JSESSIONID=" + Global.Instance.SessionId;
            url = CheckIsPicoUrl(url);
            Debug.LogError("JD ——————> 收藏添加删除接口  Url：" + url);
            jsonData["EpgSession"] = key;
            jsonData["Location"] = Global.Instance.EpgAddressURL;
            jsonData["Cookie"] = key;

            HttpHelper.Instance.PostRaw(url, (code, req, resp) =>
            {
                Debug.LogError("JD ——————> 收藏添加删除接口  数据：" + resp.text);
                bool success = false;
                string error = "";
                // Only the HTTP code counts; the reply is not parsed and the callback's data is
                // null.
                if (code == 200)
                {
                    try
                    {
                        success = true;
                    }
                    catch
                    {
                        error = "序列化数据出错";
                        Debug.LogError(error);
                    }
                }
                else
                {
                    error = "请求失败 code=" + code;
                    success = false;
                }
                callback?.Invoke(success, error, null, req, resp);
            }, null, jsonData);
        }

        #region Iovp

        /// <summary>
        /// 点播打点
        /// </summary>
        public void AppOwnContentVOD(string vodID, string cpid, string Actionch, string Psrcch, string Watchstatus = "2", string Actionpagename = null)
        {
            string key = "JSESSIONID=" + Global.Instance.SessionId;
            JsonData jsonData = new JsonData();
            jsonData["EpgSession"] = key;
            jsonData["Location"] = Global.Instance.EpgAddressURL;
            jsonData["Cookie"] = key;
            // The report is a query string with actiontype 10, platform 0 and facid 3; a null
            // Actionpagename concatenates as nothing, so that field disappears. Values are
            // inserted without URL escaping, so ids must not contain '&' or '='. Watchstatus
            // defaults to "2" and Typeid is Unity's Application.version.
            string data = @"actiontype=10" + (Actionpagename != null ? ("&actionpagename=" + Actionpagename) : null) + @"&Contentid=" + vodID + @"&Cpid=" + cpid +
                @"&PlatformType=0&actionch=" + Actionch + "&psrcch=" + Psrcch + @"&watchstatus=" + Watchstatus + "&Typeid=" + Application.version + "&facid=3";

            string url = "http://aikanvod.miguvideo.com/video/p/useraction.jsp?" + data;

            Debug.Log("###IVOP数据上报 AppOwnContentVOD url: " + url);

            // Headers carry the session, the body is null and the reply is only logged, as in all
            // the reporting methods below.
            HttpHelper.Instance.PostRaw(url, (code, req, resp) =>
            {
                Debug.Log("IVOP数据上报  返回：" + resp.text);
            }, null, jsonData);
        }

        /// <summary>
        /// （直播和轮播上报）
        /// </summary>
        public void AppOwnContentLive(string Actiontype, string channelID, string cpid, string Actionch, string Psrcch, string spage = null)
        {
            string key = "JSESSIONID=" + Global.Instance.SessionId;
            JsonData jsonData = new JsonData();
            jsonData["EpgSession"] = key;
            jsonData["Location"] = Global.Instance.EpgAddressURL;
            jsonData["Cookie"] = key;

            string type = null;
            // "20" adds facid=3, "21" adds spage with the given value, and any other code adds
            // nothing because type stays null.
            if (Actiontype == "20")
            {
                type = "&facid=3";
            }
            else if (Actiontype == "21")
            {
                type = "&spage=" + spage;
            }

            string data = "actiontype=" + Actiontype + @"&Contentid=" + channelID + @"&Cpid=" + cpid +
                    @"&PlatformType=0&actionch=" + Actionch + "&psrcch=" + Psrcch + @"&watchstatus=2" + "&Typeid=" + Application.version + type;

            string url = "http://aikanvod.miguvideo.com/video/p/useraction.jsp?" + data;

            Debug.Log("###IVOP数据上报 AppOwnContentLive url: " + url);

            HttpHelper.Instance.PostRaw(url, (code, req, resp) =>
            {
                Debug.Log("IVOP数据上报  返回：" + resp.text);
            }, null, jsonData);
        }

        /// <summary>
        /// （回放）
        /// </summary>
        public void AppOwnContentPlayback(string Contentid, string Programid, string cpid, string Actionch, string Psrcch)
        {
            string key = "JSESSIONID=" + Global.Instance.SessionId;
            JsonData jsonData = new JsonData();
            jsonData["EpgSession"] = key;
            jsonData["Location"] = Global.Instance.EpgAddressURL;
            jsonData["Cookie"] = key;

            // actiontype 22 adds a Programid beside the content id; watchstatus is fixed at 2.
            string data = "actiontype=22" + @"&Contentid=" + Contentid + @"&Programid=" + Programid + "&Cpid=" + cpid +
                "&PlatformType=0&actionch=" + Actionch + "&psrcch=" + Psrcch + @"&watchstatus=2" + "&Typeid=" + Application.version;

            string url = "http://aikanvod.miguvideo.com/video/p/useraction.jsp?" + data;

            Debug.Log("###IVOP数据上报 AppOwnContentPlayback url: " + url);

            HttpHelper.Instance.PostRaw(url, (code, req, resp) =>
            {
                Debug.Log("IVOP数据上报  返回：" + resp.text);
            }, null, jsonData);
        }

        /// <summary>
        /// 自有内容H5页面（非第三方H5页面）上报
        /// </summary>
        public void AppOwnH5(string Actiontype, string Actionpagename, string Actionch, string Psrcch, string Watchstatus, string Appaction = null)
        {
            string key = "JSESSIONID=" + Global.Instance.SessionId;
            JsonData jsonData = new JsonData();
            jsonData["EpgSession"] = key;
            jsonData["Location"] = Global.Instance.EpgAddressURL;
            jsonData["Cookie"] = key;

            // No content id here: the page name identifies the report. When Appaction is given,
            // os=1 is appended with it.
            string data = @"actiontype=" + Actiontype + "&actionpagename=" + Actionpagename +
                @"&PlatformType=0&actionch=" + Actionch + "&psrcch=" + Psrcch + @"&watchstatus=" + Watchstatus + "&Typeid=" + Application.version + (Appaction != null ? ("&appaction=" + Appaction + "&os=1") : null);

            string url = "http://aikanvod.miguvideo.com/video/p/useraction.jsp?" + data;

            Debug.Log("###IVOP数据上报 AppOwnH5 url: " + url);

            HttpHelper.Instance.PostRaw(url, (code, req, resp) =>
            {
                Debug.Log("IVOP数据上报  返回：" + resp.text);
            }, null, jsonData);
        }

        /// <summary>
        /// 第三方产品点播详情 上报（VR没有）
        /// </summary>
        public void AppThirdPartyContent(string vodID, string cpid, string Actionch, string Psrcch)
        {
            string key = "JSESSIONID=" + Global.Instance.SessionId;
            JsonData jsonData = new JsonData();
            jsonData["EpgSession"] = key;
            jsonData["Location"] = Global.Instance.EpgAddressURL;
            jsonData["Cookie"] = key;
            // actiontype 12 with PlatformType 1 marks a third-party report, in contrast to the
            // platform-0 own-content reports above.
            string data = @"actiontype=12&Contentid=" + vodID + @"&Cpid=" + cpid +
                 @"&PlatformType=1&actionch=" + Actionch + "&psrcch=" + Psrcch + @"&watchstatus=2" + "&Typeid=" + Application.version;

            string url = "http://aikanvod.miguvideo.com/video/p/useraction.jsp?" + data;

            Debug.Log("###IVOP数据上报 AppThirdPartyContent url: " + url);

            HttpHelper.Instance.PostRaw(url, (code, req, resp) =>
            {
                Debug.Log("IVOP数据上报  返回：" + resp.text);
            }, null, jsonData);
        }

        /// <summary>
        /// 第三方H5页面上报（VR没有）
        /// </summary>
        /// <param name="Actionpagename"></param>  点击的H5页面名称
        /// <param name="Actionch"></param>
        /// <param name="Psrcch"></param>
        /// <param name="Watchstatus"></param> 0:下线 1 上线 2启动 3 退出
        public void AppThirdPartyH5(string Actionpagename, string Actionch, string Psrcch, string Watchstatus, string Appaction = null)
        {
            string key = "JSESSIONID=" + Global.Instance.SessionId;
            JsonData jsonData = new JsonData();
            jsonData["EpgSession"] = key;
            jsonData["Location"] = Global.Instance.EpgAddressURL;
            jsonData["Cookie"] = key;
            // actiontype 11 with PlatformType 1; Watchstatus follows the codes in the doc comment
            // and is passed as given, and os=1 is added only together with Appaction.
            string data = @"actiontype=11&actionpagename=" + Actionpagename +
                @"&PlatformType=1&actionch=" + Actionch + "&psrcch=" + Psrcch + @"&watchstatus=" + Watchstatus + "&Typeid=" + Application.version
                + (Appaction != null ? ("&appaction=" + Appaction + "&os=1") : null);

            string url = "http://aikanvod.miguvideo.com/video/p/useraction.jsp?" + data;

            Debug.Log("###IVOP数据上报 AppThirdPartyH5 url: " + url);

            HttpHelper.Instance.PostRaw(url, (code, req, resp) =>
            {
                Debug.Log("IVOP数据上报  返回：" + resp.text);
            }, null, jsonData);
        }
        #endregion
        #region 获取搜索结果

        /// <summary>
        /// Plain request holder; each field maps one-to-one onto a query parameter of
        /// GetVodSearchResults.
        /// </summary>
        public class SearchReqData
        {
            public int offset;
            public int count;
            public string searchKey;
            public string appVersion;
            public string appType;
        }

        public delegate void OnGetSearchResultsCallBack(SearchReturnData searchReturnData);

        public void GetVodSearchResults(SearchReqData searchReqData, OnGetSearchResultsCallBack onGetSearchResultsCallBack)
        {
            JsonData jsonData = new JsonData();
            string key = "JSESSIONID=" + Global.Instance.SessionId;

            // Fields go into the query in a fixed order; with offset 0, count 10 and key "sea" it
            // begins "vt=9&offset=0&count=10&searchKey=sea". The search key is not URL-encoded.
            string urlParam = "vt=9&offset=" + searchReqData.offset + "&count=" + searchReqData.count +
                "&searchKey=" + searchReqData.searchKey + "&appVersion=" + searchReqData.appVersion +
                "&appType=" + searchReqData.appType;

            string url = "http://aikanvod.miguvideo.com/video/p/Vr_searchInterface.jsp?" + urlParam;
            url = CheckIsPicoUrl(url);
            Debug.LogError("JD ——————> 获取关键字搜索视频结果接口  Url：" + url);
            jsonData["EpgSession"] = key;
            jsonData["Location"] = Global.Instance.EpgAddressURL;
            jsonData["Cookie"] = key;
            Debug.Log($"MR: 请求获取关键字搜索视频结果url==" + url);
            HttpHelper.Instance.PostRaw(url, (code, request, response) =>
            {
                Debug.LogError("JD ——————> 请求获取关键字搜索视频结果url  数据：" + response.text);

                SearchReturnData searchReturnData = null;
                // The callback receives null on a non-200 code or a parse failure; there is no
                // separate error string.
                if (code == 200)
                {
                    try
                    {
                        Debug.Log($"MR: 请求结果返回====response.text:{response.text}");
                        searchReturnData = response.Deserialize<SearchReturnData>();
                    }
                    catch
                    {
                        Debug.LogError("反序列化数据出错");
                    }
                }

                onGetSearchResultsCallBack?.Invoke(searchReturnData);
            }, null, jsonData);
        }

        #endregion

        #region 获取热门搜索关键词
        public delegate void OnGetSearchHotWordResultsCallBack(HotKeyWordsReturnData hotKeyWordsReturnData);

        public void GetSearchHotWordResults(OnGetSearchHotWordResultsCallBack onGetSearchHotWordResultsCallBack)
        {
            string key = "JSESSIONID=" + Global.Instance.SessionId;
            JsonData jsonData = new JsonData();

            string urlParam = "vt=9";
            // Hot keywords need only vt=9; the result is null on a non-200 code or a parse
            // failure.
            string url = "http://aikanvod.miguvideo.com/video/p/Vr_searchHotKeyWords.jsp?" + urlParam;
            url = CheckIsPicoUrl(url);
            Debug.LogError("JD ——————> 获取热词搜索结果接口  Url：" + url);
            jsonData["EpgSession"] = key;
            jsonData["Location"] = Global.Instance.EpgAddressURL;
            jsonData["Cookie"] = key;

            Debug.Log($"MR: 请求获取热词搜索结果 url={url}");

            HttpHelper.Instance.PostRaw(url, (code, request, response) =>
            {
                Debug.LogError("JD ——————> 请求获取热词搜索结果  数据：" + response.text);
                HotKeyWordsReturnData hotKeyWordsReturnData = null;
                if (code == 200)
                {
                    try
                    {
                        Debug.Log($"MR: 请求获取热词搜索返回结果 response.text={response.text}");
                        hotKeyWordsReturnData = response.Deserialize<HotKeyWordsReturnData>();
                    }
                    catch
                    {
                        Debug.LogError("反序列化数据出错");
                    }
                }

                onGetSearchHotWordResultsCallBack?.Invoke(hotKeyWordsReturnData);
            }, null, jsonData);

        }
        #endregion

        #region 获取热门推荐结果
        public delegate void OnGetHotRecommdResultsCallBack(HotRecommadVodsReturnData hotRecommadVodsReturnData);

        public void GetHotRecommdResults(string appType, OnGetHotRecommdResultsCallBack onGetHotRecommdResultsCallBack)
        {
            string key = "JSESSIONID=" + Global.Instance.SessionId;
            JsonData jsonData = new JsonData();

            string urlParam = "vt=9&appType=" + appType;
            // appType is the only parameter besides vt=9; as with search, failures reach the
            // callback as null.
            string url = "http://aikanvod.miguvideo.com/video/p/Vr_hotRecom.jsp?" + urlParam;
            url = CheckIsPicoUrl(url);
            Debug.LogError("JD ——————> 获取热门推荐结果接口  Url：" + url);
            jsonData["EpgSession"] = key;
            jsonData["Location"] = Global.Instance.EpgAddressURL;
            jsonData["Cookie"] = key;
            HttpHelper.Instance.PostRaw(url, (code, request, response) =>
            {
                Debug.LogError("JD ——————> 获取热门推荐结果接口  数据：" + response.text);

                HotRecommadVodsReturnData hotRecommadVodsReturnData = null;
                if (code == 200)
                {
                    try
                    {
                        hotRecommadVodsReturnData = response.Deserialize<HotRecommadVodsReturnData>();
                    }
                    catch
                    {
                        Debug.LogError("反序列化数据出错");
                    }
                }

                onGetHotRecommdResultsCallBack?.Invoke(hotRecommadVodsReturnData);
            }, null, jsonData);
        }
        #endregion

        /// <summary>
        /// 观影时长上传
        /// </summary>
        public delegate void OnViewUploadTimeCallBack(ViewUploadTimeReturnData viewUploadTimeReturnData);

        public void SendViewUploadTime(ViewUploadTimeRequestData[] viewUploadTimeRequestDataArr, OnViewUploadTimeCallBack onViewUploadTimeCallBack)
        {
            string key = "JSESSIONID=" + Global.Instance.SessionId;
            JsonData jsonData = new JsonData();
            jsonData["EpgSession"] = key;
            jsonData["Location"] = Global.Instance.EpgAddressURL;
            // The viewing-time gateway takes Cookie "mToken=<XmToken>", so RequestPriviZaLogin
            // must have succeeded first; before that XmToken is null and the cookie is just
            // "mToken=".
            jsonData["Cookie"] = "mToken=" + XmToken;

            //外网地址
            string url = viewTimeBaseUrl + "/vrygw/api/dispatch/mgsuggest/upload/view/time";

            // Builds a JSON array with one object per request entry, each holding uploadTime and a
            // nested viewDetails array: 2 entries with 3 details each give an outer array of 2 and
            // two inner arrays of 3. A null viewDetails on any entry throws before anything is
            // sent.
            JsonData jsonData1 = new JsonData();
            jsonData1.SetJsonType(JsonType.Array);
            for (int i = 0; i < viewUploadTimeRequestDataArr.Length; i++)
            {
                JsonData jsonData2 = new JsonData();
                jsonData2["uploadTime"] = viewUploadTimeRequestDataArr[i].uploadTime;

                JsonData jsonData3 = new JsonData();
                jsonData3.SetJsonType(JsonType.Array);
                for (int j = 0; j < viewUploadTimeRequestDataArr[i].viewDetails.Length; j++)
                {
                    JsonData jsonData4 = new JsonData();
                    jsonData4["isMobile4G"] = viewUploadTimeRequestDataArr[i].viewDetails[j].isMobile4G;
                    jsonData4["lastTime"] = viewUploadTimeRequestDataArr[i].viewDetails[j].lastTime;
                    jsonData4["phoneSystem"] = viewUploadTimeRequestDataArr[i].viewDetails[j].phoneSystem;
                    jsonData4["secondTime"] = viewUploadTimeRequestDataArr[i].viewDetails[j].secondTime;
                    jsonData4["thirdVideoId"] = viewUploadTimeRequestDataArr[i].viewDetails[j].thirdVideoId;
                    jsonData4["thirdVideoName"] = viewUploadTimeRequestDataArr[i].viewDetails[j].thirdVideoName;
                    jsonData4["thirdVideoType"] = viewUploadTimeRequestDataArr[i].viewDetails[j].thirdVideoType;
                    jsonData4["version"] = viewUploadTimeRequestDataArr[i].viewDetails[j].version;

                    jsonData3.Add(jsonData4);
                }
                jsonData2["viewDetails"] = jsonData3;
                jsonData1.Add(jsonData2);
            }

            // The array is the body; the callback gets null unless the code is 200 and the reply
            // parses.
            HttpHelper.Instance.PostRaw(url, (code, request, response) =>
            {
                ViewUploadTimeReturnData viewUploadTimeReturnData = null;
                if (code == 200)
                {
                    try
                    {
                        viewUploadTimeReturnData = response.Deserialize<ViewUploadTimeReturnData>();
                    }
                    catch
                    {
                        Debug.LogError("反序列化数据出错");
                    }
                }

                onViewUploadTimeCallBack?.Invoke(viewUploadTimeReturnData);
            }, jsonData1, jsonData);
        }

        /// <summary>
        /// 观影时长查询
        /// </summary>
        public delegate void OnViewQueryTimeCallBack(ViewQueryTimeReturnData viewQueryTimeReturnData);
        public void SendViewQueryTime(ViewQueryTimeRequestData viewQueryTimeRequestData, OnViewQueryTimeCallBack onViewQueryTimeCallBack)
        {
            Debug.LogError("MR>>> SendViewQueryTime=====观影时长查询======");

            string key = "JSESSIONID=" + Global.Instance.SessionId;
            JsonData jsonData = new JsonData();
            jsonData["EpgSession"] = key;
            jsonData["Location"] = Global.Instance.EpgAddressURL;
            jsonData["Cookie"] = "mToken=" + XmToken;

            string url = viewTimeBaseUrl + "/vrygw/api/dispatch/mgsuggest/query/view/time";

            Debug.LogError("MR>>> SendViewQueryTime  观影时长查询=====url:" + url);
            // The body holds source plus since and until as yyyyMMdd integers; the call uses the
            // same gateway host and mToken cookie as the upload.
            JsonData jsonData1 = new JsonData();
            //获取指定播放器观影时间
            //source（String必填）
            jsonData1["source"] = viewQueryTimeRequestData.source;
            //since（Integer必填）：20250103
            jsonData1["since"] = viewQueryTimeRequestData.since;
            //until（Integer必填）：20250103
            jsonData1["until"] = viewQueryTimeRequestData.until;

            HttpHelper.Instance.PostRaw(url, (code, request, response) =>
            {
                ViewQueryTimeReturnData viewQueryTimeReturnData = null;
                Debug.LogError("MR>>> SendViewQueryTime  观影时长查询 返回  code:" + code + "  response.text:" + response.text);
                if (code == 200)
                {
                    try
                    {
                        viewQueryTimeReturnData = response.Deserialize<ViewQueryTimeReturnData>();
                        Debug.LogError($"MR>>> SendViewQueryTime" +
                            $"  观影时长查询 成功  success:{viewQueryTimeReturnData.success}" +
                            $" content:{viewQueryTimeReturnData.data}");
                    }
                    catch
                    {
                        Debug.LogError("反序列化数据出错");
                    }
                }

                onViewQueryTimeCallBack?.Invoke(viewQueryTimeReturnData);
            }, jsonData1, jsonData);
        }
        #region 发送弹幕
        /// <summary>
        /// Identifies the clip for bullet comments: vodId is sent as thirdVideoId and parentVodId
        /// as parentThirdVideoId.
        /// </summary>
        public class VodIdReqData
        {
            public string vodId;
            public string parentVodId;
        }
        /// <summary>
        /// Position in the video as whole minutes plus seconds, sent as videoMinute and
        /// videoSecond.
        /// </summary>
        public class VodTimeReqData
        {
            public int vodMin;
            public int vodSec;
        }
        /// <summary>
        /// Holder for a type and vipType pair; SendBulletMsg reads these values from
        /// SendedBulletReqData itself, not from this class.
        /// </summary>
        public class VodVipReqData
        {
            public int type;
            public int vipType;
        }
        /// <summary>
        /// Full submit request; vodIdInfoData and vodTimeInfoData are dereferenced while the body
        /// is built, so both must be set.
        /// </summary>
        public class SendedBulletReqData
        {
            public VodIdReqData vodIdInfoData;
            public VodTimeReqData vodTimeInfoData;
            public string content;
            public string cssStyle;
            public int type;
            public int vipType;
        }

        /// <summary>
        /// 弹幕回调
        /// </summary>
        public delegate void OnSendBulletMsgCallBack(SubmitBulletReturnData data);
        /// <summary>
        /// Gateway host for bullet comments and for RequestPriviZaLogin; it is private and set
        /// separately from viewTimeBaseUrl.
        /// </summary>
        string bulletMsgBaseUrl = "https://gw.aikan.miguvideo.com";
        public void SendBulletMsg(
            SendedBulletReqData sendedBulletData,
            OnSendBulletMsgCallBack onSendBulletMsgCallBack)
        {
            Debug.LogError("MR>>> SendBulletMsg=====弹幕发送请求======");

            string key = "JSESSIONID=" + Global.Instance.SessionId;
            JsonData jsonData = new JsonData();
            jsonData["EpgSession"] = key;
            jsonData["Location"] = Global.Instance.EpgAddressURL;
            jsonData["Cookie"] = "mToken=" + XmToken;

            // The submit body combines ids, time, content, cssStyle, type and vipType; the mToken
            // cookie again requires a successful RequestPriviZaLogin.
            string url = bulletMsgBaseUrl + "/vrygw/api/dispatch/barrage/submit";

            Debug.LogError("MR>>> SendBulletMsg  提交弹幕=====url:" + url);
            JsonData fields = new JsonData();
            fields["thirdVideoId"] = sendedBulletData.vodIdInfoData.vodId;
            fields["parentThirdVideoId"] = sendedBulletData.vodIdInfoData.parentVodId;
            fields["content"] = sendedBulletData.content;
            fields["videoMinute"] = sendedBulletData.vodTimeInfoData.vodMin;
            fields["videoSecond"] = sendedBulletData.vodTimeInfoData.vodSec;
            fields["cssStyle"] = sendedBulletData.cssStyle;
            fields["type"] = sendedBulletData.type;
            fields["vipType"] = sendedBulletData.vipType;
            Debug.LogError("MR>>> SendBulletMsg=====fields:" + fields.ToJson());

            HttpHelper.Instance.PostRaw(url, (code, request, response) =>
            {
                SubmitBulletReturnData submitBulletReturnData = null;
                Debug.LogError("MR>>> SendBulletMsg" +
                    "=====发送弹幕请求返回  code:" + code + "  response.text:" + response.text);
                if (code == 200)
                {
                    try
                    {
                        submitBulletReturnData = response.Deserialize<SubmitBulletReturnData>();
                        Debug.LogError("MR>>> SendBulletMsg" +
                            $"=====发送弹幕成功  success:{submitBulletReturnData.success}" +
                            $" content:{submitBulletReturnData.data.content}");
                    }
                    catch
                    {
                        Debug.LogError("反序列化数据出错");
                    }
                }

                onSendBulletMsgCallBack?.Invoke(submitBulletReturnData);
            }, fields, jsonData);
        }
        #endregion
        #region 弹幕查询
        /// <summary>
        /// 拉取VR侧弹幕
        /// </summary>
        public delegate void OnGetBulletMsgListCallBack(BulletListReturnData bulletListReturnData);
        public delegate void OnBulletMsgRequestReturnCodeHandler(long code);



        /// <summary>
        /// Requests comments near a video position; the body has the two ids plus minute and
        /// second.
        /// </summary>
        public void GetBulletMsgListFromVR(
            VodIdReqData vodIdReqData,
            VodTimeReqData vodTimeReqData,
            OnGetBulletMsgListCallBack onGetBulletMsgListCallBack,
            OnBulletMsgRequestReturnCodeHandler onBulletMsgRequestReturnCodeHandler)
        {

            string key = "JSESSIONID=" + Global.Instance.SessionId;
            JsonData jsonData = new JsonData();
            jsonData["EpgSession"] = key;
            jsonData["Location"] = Global.Instance.EpgAddressURL;
            jsonData["Cookie"] = "mToken=" + XmToken;

            string url = bulletMsgBaseUrl + "/vrygw/api/dispatch/barrage/list";



            Debug.LogError("MR>>> GetBulletMsgListFromVR  VR侧 弹幕拉取 url=" + url);
            JsonData fields = new JsonData();
            fields["thirdVideoId"] = vodIdReqData.vodId;
            fields["parentThirdVideoId"] = vodIdReqData.parentVodId;
            fields["videoMinute"] = vodTimeReqData.vodMin;
            fields["videoSecond"] = vodTimeReqData.vodSec;

            Debug.LogError("MR>>> GetBulletMsgListFromVR  VR侧 弹幕拉取 fields=" + fields.ToJson());

            HttpHelper.Instance.PostRaw(url, (code, request, response) =>
            {
                BulletListReturnData bulletListReturnData = null;
                Debug.LogError("MR>>> GetBulletMsgListFromVR  " +
                    " VR侧 弹幕拉取 请求返回  code:" + code +
                    " respose.text:" + response.text);
                if (code == 200)
                {
                    try
                    {
                        bulletListReturnData = response.Deserialize<BulletListReturnData>();

                        Debug.LogError("MR>>> GetBulletMsgListFromVR " +
                            " VR侧 弹幕拉取" +
                            $" ==请求弹幕列表成功===code:{bulletListReturnData.code}" +
                            $" success:{bulletListReturnData.success}" +
                            $" data:{bulletListReturnData.data}");

                    }
                    catch
                    {
                        Debug.LogError("反序列化数据出错");
                    }
                }

                // The HTTP code handler runs before the list callback and runs for every reply,
                // including non-200 ones, in which case the list callback then gets null.
                onBulletMsgRequestReturnCodeHandler?.Invoke(code);
                onGetBulletMsgListCallBack?.Invoke(bulletListReturnData);
            }, fields, jsonData);
        }

        /// <summary>
        /// Same request shape as GetBulletMsgListFromVR but aimed at the barrage/aikan/list path;
        /// both parse into BulletListReturnData and call the two handlers in the same order.
        /// </summary>
        public void GetBulletMsgListFromMiGu(
            VodIdReqData vodIdReqData,
            VodTimeReqData vodTimeReqData,
            OnGetBulletMsgListCallBack onGetBulletMsgListCallBack,
            OnBulletMsgRequestReturnCodeHandler onBulletMsgRequestReturnCodeHandler)
        {

            string key = "JSESSIONID=" + Global.Instance.SessionId;
            JsonData jsonData = new JsonData();
            jsonData["EpgSession"] = key;
            jsonData["Location"] = Global.Instance.EpgAddressURL;
            jsonData["Cookie"] = "mToken=" + XmToken;

            string url = bulletMsgBaseUrl + "/vrygw/api/dispatch/barrage/aikan/list";



            Debug.LogError("MR>>> GetBulletMsgListFromMiGu  咪咕爱看侧 弹幕拉取 url=" + url);
            JsonData fields = new JsonData();
            fields["thirdVideoId"] = vodIdReqData.vodId;
            fields["parentThirdVideoId"] = vodIdReqData.parentVodId;
            fields["videoMinute"] = vodTimeReqData.vodMin;
            fields["videoSecond"] = vodTimeReqData.vodSec;

            Debug.LogError("MR>>> GetBulletMsgListFromMiGu  咪咕爱看侧 弹幕拉取 fields=" + fields.ToJson());

            HttpHelper.Instance.PostRaw(url, (code, request, response) =>
            {
                BulletListReturnData bulletListReturnData = null;
                Debug.LogError("MR>>> GetBulletMsgListFromMiGu  " +
                    " 咪咕爱看侧 弹幕拉取 请求返回  code:" + code +
                    " respose.text:" + response.text);
                if (code == 200)
                {
                    try
                    {
                        bulletListReturnData = response.Deserialize<BulletListReturnData>();

                        Debug.LogError("MR>>> GetBulletMsgListFromMiGu " +
                            " 咪咕爱看侧 弹幕拉取" +
                            $" ==请求弹幕列表成功===code:{bulletListReturnData.code}" +
                            $" success:{bulletListReturnData.success}" +
                            $" data:{bulletListReturnData.data}data.data.barrageData:{bulletListReturnData.data.barrageData}");
                    }
                    catch
                    {
                        Debug.LogError("反序列化数据出错");
                    }
                }

                onBulletMsgRequestReturnCodeHandler?.Invoke(code);
                onGetBulletMsgListCallBack?.Invoke(bulletListReturnData);
            }, fields, jsonData);
        }
        #endregion
        #region 讯盟登录
        public void RequestPriviZaLogin()
        {
            string key1 = "JSESSIONID=SESSION_ID_PLACEHOLDER";
            string key2 = "JSESSIONID=" + Global.Instance.SessionId;
            JsonData jsonData = new JsonData();

            // Headers differ from other calls: EpgSession carries a fixed session string, Location
            // a fixed host, and the app's real session goes in hwcookie.
            jsonData["EpgSession"] = key1;
            jsonData["Location"] = "http://vsc.aikan.miguvideo.com:7133";
            jsonData["hwcookie"] = key2;

            Debug.LogError("MR>>> RequestPriviZaLogin  header===" + jsonData.ToJson());

            string url = bulletMsgBaseUrl + "/vrygw/api/dispatch/muic/login";
            Debug.LogError("MR>>> RequestPriviZaLogin  url===" + url);
            // Timestamp and nonce are stored in fields before the body is built, because
            // GetSignAfterMD5 reads them; the same values are also sent as timestamp and nonce, so
            // the sign and the sent fields use identical input.
            curTimeStamp = CurrentTimeStamp;
            uuid = SystemInfo.deviceUniqueIdentifier;
            JsonData fields = new JsonData();

            // rowData must be computed before sign: GetRowDataAfterAES stores the ciphertext in
            // userDataStrByAES, which GetSignAfterMD5 then hashes, so swapping the two lines would
            // sign the previous call's ciphertext or, on the first call, an empty string.
            fields["rowData"] = GetRowDataAfterAES();
            fields["sign"] = GetSignAfterMD5();
            fields["timestamp"] = curTimeStamp.ToString();
            fields["nonce"] = uuid;

            Debug.LogError("MR>>> RequestPriviZaLogin  fields===" + fields.ToJson());

            HttpHelper.Instance.PostRaw(url, (code, request, response) =>
            {

                Debug.LogError("MR>>> RequestPriviZaLogin " +
                    " ====讯盟登录请求返回======" +
                    "code:" + code
                );
                PriviZaLoginReturnData priviZaLoginReturnData = null;
                if (code == 200)
                {
                    try
                    {
                        priviZaLoginReturnData = response.Deserialize<PriviZaLoginReturnData>();
                        // XmToken changes only when the reply's success flag is true. There is no
                        // callback, so other code learns of the token only by reading XmToken
                        // afterwards.
                        if (priviZaLoginReturnData.success)
                        {
                            XmToken = priviZaLoginReturnData.data.mToken;
                        }
                        Debug.LogError("MR>>> RequestPriviZaLogin" +
                            $" =====请求登录成功===code:{priviZaLoginReturnData.code}" +
                            $" success:{priviZaLoginReturnData.success}" +
                            $" data:{priviZaLoginReturnData.data}");
                    }
                    catch
                    {
                        Debug.LogError("反序列化数据出错");
                    }
                }
            }, fields, jsonData);
        }
        /// <summary>
        /// Token for the gateway calls; it reads null until a successful RequestPriviZaLogin, and
        /// each write logs a fixed line without the value.
        /// </summary>
        public string XmToken
        {
            get { return xmtoken; }
            set
            {
                xmtoken = value;
                Debug.LogError("PriviZa Token updated");
            }
        }
        private string xmtoken;

        /// <summary>
        /// Set at the start of each RequestPriviZaLogin and read by GetSignAfterMD5 during the same
        /// call.
        /// </summary>
        private long curTimeStamp;
        private string uuid;

        /// <summary>
        /// Key for the AES step, also joined into the sign input.
        /// </summary>
        private string aesPwd = "AES_KEY_PLACEHOL";
        /// <summary>
        /// Last ciphertext produced by GetRowDataAfterAES; empty until the first login.
        /// </summary>
        private string userDataStrByAES = "";

        //取得AES加密的数据
        private string GetRowDataAfterAES()
        {
            // Only mobile (from UserInfoData.userAccount), deviceId (the MAC) and clientVersion
            // are filled, gender is 1 and the rest empty. All whitespace is stripped after
            // serialization, including spaces inside values, so a version "1.0 b" would be
            // encrypted as "1.0b".
            string userDataStr = "";
            userDataStr = new JsonData()
            {
                ["userName"] = ""
                ,
                ["mobile"] = Global.Instance.UserInfoData.userAccount,
                ["userPortrait"] = "",
                ["extend"] = "",
                ["deviceId"] = Global.Instance.MacAddress,
                ["clientVersion"] = Global.Instance.AppVersion,
                ["clientIp"] = "",
                ["deviceModel"] = "",
                ["gender"] = 1
            }.ToJson().Replace("\n", "").Replace(" ", "").Replace("\t", "").Replace("\r", "");

            // AESUtils returns hex text; it is kept in the field for the sign and also returned as
            // rowData.
            userDataStrByAES = AESUtils.AesEncryptor_Hex(userDataStr, aesPwd);
            userDataStr = userDataStrByAES;
            return userDataStr;
        }
        //取得AES加密后和MD5操作后为sign的值
        private string GetSignAfterMD5()
        {
            // Joins ciphertext, key, timestamp and nonce with '-': with timestamp 1000 and nonce
            // "abc" the input is "<hex>-<key>-1000-abc", which MD5Utils then hashes.
            return MD5Utils.GenerateMD5(userDataStrByAES + "-" + aesPwd + "-" + curTimeStamp + "-" + uuid);
        }
        #endregion
        #region 时间戳、时间转换
        /// <summary>  
        /// 获取当前的时间戳  
        /// </summary>  
        /// <returns></returns>  
        public long CurrentTimeStamp
        {
            get
            {
                // Milliseconds since the Unix epoch, taken as the difference between local now and
                // the epoch converted to local time; ticks are 100 ns, hence the division by
                // 10,000, so one second past the epoch is 10,000,000 ticks and gives 1000.
                DateTime nowT = DateTime.Now;
                DateTime oldT = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0, 0));
                return (nowT.Ticks - oldT.Ticks) / 10000;
            }
        }

        /// <summary>  
        /// 时间戳转本地时间  
        /// </summary>  
        /// <param name="TimeStamp">要转换的时间戳</param>  
        /// <param name="AccurateToMilliseconds">是否精确到毫秒，默认否，设为 true 时将精确到毫秒</param>  
        /// <returns></returns>  
        public DateTime GetTime(long TimeStamp, bool AccurateToMilliseconds = false)
        {
            // Inverse of CurrentTimeStamp: with AccurateToMilliseconds true, 1000 adds 10,000,000
            // ticks (one second); with false, 1000 is read as seconds and adds 1000 seconds. The
            // result is in local time.
            DateTime TimeStampStarTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));

            if (AccurateToMilliseconds)
            {
                return TimeStampStarTime.AddTicks(TimeStamp * 10000);
            }
            else
            {
                return TimeStampStarTime.AddTicks(TimeStamp * 10000000);
            }
        }
        #endregion

        /// <summary>
        /// Chooses which of startTime and endTime PlayTrace fills with the current time.
        /// </summary>
        public enum Submittype
        {
            Start,
            End
        }

        /// <summary>
        /// pico 平台交互问题
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        private string CheckIsPicoUrl(string url)
        {
            // Only the two Pico models are changed. For guests "&user=guest" is appended, which
            // assumes the URL already has a '?'; then every "Vr_" in the whole URL, query
            // included, becomes "Stg_", so ".../Vr_vodDetails.jsp?vodId=5&vt=9&sort=0" becomes
            // ".../Stg_vodDetails.jsp?vodId=5&vt=9&sort=0&user=guest". Other models get the URL
            // back unchanged.
            string result = url;
            if (Singleton<SDKGlobalManager>.Instance.sdkDefaultModel == EquipmentModel.Pico || Singleton<SDKGlobalManager>.Instance.sdkDefaultModel == EquipmentModel.PicoLauncher)
            {
                if (Singleton<EPGLoginManager>.Instance.loginModel == LoginModel.LoginGuest)
                {
                    result = url + "&user=guest";
                }
                result = result.Replace("Vr_", "Stg_");
            }
            return result;
        }
        #endregion
    }
}
