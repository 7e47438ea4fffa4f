/*
 * Receives user-info updates from Java through an AndroidJavaProxy bound to the named callback
 * interface. updateUserInfo parses the JSON with Newtonsoft into GVRSDKUserInfo and copies the
 * session, EPG address, cookie and user ID into Global.Instance.
 */
using ZENNETO.StanderMobile.Utilites;
using UnityEngine;
using LitJson;
using Newtonsoft.Json;


public class UserInfoUpdateCallback : AndroidJavaProxy
{
    /// <summary>
    /// 默认构造函数
    /// </summary>
    public UserInfoUpdateCallback() : base("com.iwatch.sdk.callback.BroadcastCallback")
    {
    }

    /// <summary>
    /// 更新用户信息
    /// </summary>
    /// <param name="info"></param>
    public void updateUserInfo(string info)
    {
        Debug.Log("DevB >>> 更新用户信息 ");
        // The proxy routes Java calls to this method by its name, so renaming updateUserInfo
        // breaks the callback.
        GVRSDKUserInfo userInfo = JsonConvert.DeserializeObject<GVRSDKUserInfo>(info);
        Global.Instance.SessionId = userInfo.sessionID;
        Debug.Log("DevB >>> 更新用户信息 ");
        Global.Instance.EpgAddressURL = userInfo.epgurl;
        Global.Instance.Cookie = userInfo.cookie;
        Global.Instance.UserID = userInfo.userID;
    }
}
