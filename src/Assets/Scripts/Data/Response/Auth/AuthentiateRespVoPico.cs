/*
 * Describes the reply to an authentication call as plain serializable data. A single top-level
 * object carries session tokens, subscriber and profile identifiers and content filters. It also
 * nests arrays of device records and profile records, plus a login history block. Nearly every
 * scalar, including flags such as isFirstLogin and isTriplePlay, is held as a string, so callers
 * compare or parse text rather than read booleans or numbers. The nested types are reached only
 * through the top-level object's members, and none of them has any behavior.
 */
using System;

namespace WelvaVan
{
    /// <summary>
    /// Every member is a public field, so a field-based serializer can fill the whole reply. A
    /// member whose key is missing from the input keeps its default of null.
    /// </summary>
    [Serializable]
    public class AuthentiateRespVoPico
    {
        public string bandWidth;
        /// <summary>
        /// Object here resolves to System.Object because only System is imported. The element
        /// contents are untyped, so a reader must inspect or cast each entry.
        /// </summary>
        public Object[] antiTamperURI;
        public string subscriberID;
        public string userVODListFilter;
        public string userVODDetailFilter;
        public string profileID;
        public string channelNamespace;
        public string userGroup;
        public string cSessionId;
        public string[] bizDomains;
        public string isFirstLogin;
        public AuthentiateDevicesRespVoPico[] devices;
        public AuthentiateProfilesRespVoPico[] profiles;
        public string timeZone;
        public string loginOccasion;
        public string[] cpIds;
        public string opt;
        public string areaCode;
        public string[] loginIP;
        public string userFilter;
        public string isTriplePlay;
        public string bossID;
        public string needSignPrivacyStatement;
        public string registerNo;
        public ResultRespVoPico result;
        public string isDeviceFirstLogin;
        public string userPlaybillListFilter;
        public string subnetID;
        public string hasCollectUserPreference;
        public string RRSAddr;
        public string deviceID;
        /// <summary>
        /// userToken, cSessionId and jSessionID are separate strings, and nothing in the type ties
        /// one to another; the heartbeat reply carries its own userToken string.
        /// </summary>
        public string userToken;
        public string jSessionID;
        public string templateName;
        public string userPlaybillDetailFilter;
        public string profileSN;
        /// <summary>
        /// A single nested object rather than an array, unlike devices and profiles; it groups the
        /// currently valid logins with the latest successful one.
        /// </summary>
        public AuthentiateUserLoginHistoryInfo userLoginHistoryInfo;
    }

    [Serializable]
    public class AuthentiateDevicesRespVoPico
    {
        public string deviceType;
        public string fps;

        public string terminalVendor;

        public string physicalDeviceID;

        public string definition;

        public string deviceModel;

        public string ID;

        public string status;

        public string videoCodec;

        public string onlineState;
    }


    [Serializable]
    public class AuthentiateProfilesRespVoPico
    {
        public string isNeedSubscribePIN;
        public string channelListType;

        public string isDisplayInfoBar;

        public string isShowMessage;

        public string subscriberID;

        public string isOnline;

        public Object[] extensionFields;

        public string profileType;

        public string purchaseEnable;

        public string ratingName;

        public string ratingID;

        public string loginName;

        public string quota;

        public string ID;

        public string lang;

        public string isDefaultProfile;

        public string profilePINEnable;

        public string hasCollectUserPreference;

        public string isSendSMSForReminder;

        public string isReceiveSMS;

        public string pushStatus;

        public string leadTimeForSendReminder;

        public string isFilterLevel;

        public string multiscreenEnable;

        public string createTime;

        public string name;

        public string reminderInterval;
    }


    /// <summary>
    /// curValidLoginItem is an array, while latestSuccessItem is one entry of the same
    /// AuthentiateValidLoginItem shape, so both are read the same way.
    /// </summary>
    [Serializable]
    public class AuthentiateUserLoginHistoryInfo
    {
        public AuthentiateValidLoginItem[] curValidLoginItem;
        public AuthentiateValidLoginItem latestSuccessItem;
    }


    /// <summary>
    /// logindate is kept as text in whatever format the sender used, and nothing here parses it.
    /// </summary>
    [Serializable]
    public class AuthentiateValidLoginItem
    {
        public string profileSN;
        public string clientIP;
        public string subscriberSN;
        public string logindate;
    }
}
