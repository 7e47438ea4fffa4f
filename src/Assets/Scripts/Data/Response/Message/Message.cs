/*
 * Groups request and reply shapes for several calls: view-time upload and query, bullet submission
 * and listing, a message toggle, a message count, and a login that returns a token and user info.
 * Every reply has a success flag and a typed data member, and all but the bullet submission reply
 * also carry an int code. The request types hold the values to send. Every member is an
 * auto-property, so the serializer must bind properties.
 */
using System;

namespace WelvaVan
{
    /// <summary>
    /// One upload carries a single uploadTime together with an array of viewDetails, so several
    /// viewing records go out in one request.
    /// </summary>
    [Serializable]
    public class ViewUploadTimeRequestData
    {
        public long uploadTime { get; set; }

        public ViewDetails[] viewDetails { get; set; }
    }

    [Serializable]
    public class ViewDetails
    {
        public bool isMobile4G { get; set; }

        public long lastTime { get; set; }

        public string phoneSystem { get; set; }

        /// <summary>
        /// secondTime is an int while lastTime is a long, so values beyond the int range fit only
        /// in lastTime.
        /// </summary>
        public int secondTime { get; set; }

        public string thirdVideoId { get; set; }

        public string thirdVideoName { get; set; }

        public string thirdVideoType { get; set; }

        public string version { get; set; }
    }

    [Serializable]
    public class ViewUploadTimeReturnData
    {
        public bool success { get; set; }
        public int code { get; set; }

        public ViewUpTimeReturnData data { get; set; }
    }

    [Serializable]
    public class ViewUpTimeReturnData
    {
        public bool open { get; set; }

        public int frequency { get; set; }

        public long serverTime { get; set; }
    }

    [Serializable]
    public class ViewQueryTimeRequestData
    {
        /// <summary>
        /// since and until are strings, so the range format is whatever the receiving side expects;
        /// source is an int.
        /// </summary>
        public int source { get; set; }

        public string since { get; set; }

        public string until { get; set; }
    }

    [Serializable]
    public class ViewQueryTimeReturnData
    {
        public bool success { get; set; }

        public int code { get; set; }

        public ViewQueryReturnData data { get; set; }
    }

    [Serializable]
    public class ViewQueryReturnData
    {
        public int duration { get; set; }

        public string resultCode { get; set; }

        public string resultMsg { get; set; }
    }

    [Serializable]
    public class SubmitBulletReturnData
    {
        public bool success { get; set; }

        public SubmitBulletContentData data { get; set; }
    }

    [Serializable]
    public class SubmitBulletContentData
    {
        public string content { get; set; }
    }

    [Serializable]
    public class BulletListReturnData
    {
        public int code { get; set; }

        public bool success { get; set; }

        public BulletListData data { get; set; }
    }

    [Serializable]
    public class BulletListData
    {
        public int refresh { get; set; }

        public int source { get; set; }

        public BulletData[] barrageData { get; set; }
    }

    [Serializable]
    public class BulletData
    {
        public int videoMinute { get; set; }
        public int videoSecond { get; set; }
        /// <summary>
        /// Each time slot holds its own array of bullet entries in contendList.
        /// </summary>
        public BulletContentData[] contendList { get; set; }
    }

    [Serializable]
    public class BulletContentData
    {
        public int id { get; set; }

        public string content { get; set; }

        public string cssStyle { get; set; }

        public int type { get; set; }

        public int plus { get; set; }

        public int vipType { get; set; }

        public bool isSelf { get; set; }
    }

    [Serializable]
    public class SetMsgToggleReturnData
    {
        public int code { get; set; }

        public bool success { get; set; }

        /// <summary>
        /// data is a bool here, unlike the object-typed data in the message-count reply.
        /// </summary>
        public bool data { get; set; }
    }

    [Serializable]
    public class GetMsgCountReturnData
    {
        public int code { get; set; }

        public bool success { get; set; }

        /// <summary>
        /// data is typed as object, so its shape is known only at runtime and callers must cast or
        /// convert it.
        /// </summary>
        public object data { get; set; }
    }

    [Serializable]
    public class PriviZaLoginReturnData
    {
        public int code { get; set; }

        public bool success { get; set; }

        public PriviZaData data { get; set; }
    }

    [Serializable]
    public class PriviZaData
    {
        public string mToken { get; set; }

        public PriviZaUserInfo userInfo { get; set; }
    }

    [Serializable]
    public class PriviZaUserInfo
    {
        public string username { get; set; }

        public string mobile { get; set; }

        public string userPortrait { get; set; }

        /// <summary>
        /// gender is an int code, and this class defines no meaning for its values.
        /// </summary>
        public int gender { get; set; }
    }
}
