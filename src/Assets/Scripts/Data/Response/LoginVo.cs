/*
 * Defines the JSON shapes used during login and authentication: request bodies sent to the server,
 * and response objects that Newtonsoft.Json fills from its replies. Most reply types derive from
 * BaseRespVo, so each carries retCode and retMsg. Any of them can be written back to JSON with
 * ToString or flattened into a name-to-value dictionary with ToDic. Nested classes such as
 * Profiles, Parameters, Users, LoginRecord and AntiTamperURI hold the sub-objects of the
 * authentication reply. The types in the JSON region model replies whose status sits in a nested
 * result object with a numeric retCode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;

namespace WelvaVan
{
    /// <summary>
    /// Base for most reply types: its two public fields hold the status code and message, and both
    /// appear in ToString's JSON and ToDic's dictionary alongside any subclass members.
    /// </summary>
    [System.Serializable]
    public class BaseRespVo
    {
        /// <summary>
        /// A string here, while ResultRespVoPico.retCode is an int, so code that compares status
        /// codes must match the type of the class it reads.
        /// </summary>
        public string retCode;
        public string retMsg;

        /// <summary>
        /// 重写ToString方法
        /// </summary>
        public override string ToString()
        {
            // SerializeObject works from the runtime type, so a subclass instance yields JSON with
            // its own members as well as retCode and retMsg.
            return JsonConvert.SerializeObject(this);
        }

        /// <summary>
        /// Builds a dictionary keyed by member name from the runtime type: public fields first,
        /// then public properties. Example: an AuthentiateRespVo gives keys such as retCode,
        /// retMsg, subnetID and sessionID, each mapped to its current value, or null when unset.
        /// </summary>
        public Dictionary<string, object> ToDic()
        {
            // GetFields with no binding flags returns public instance and static fields, inherited
            // ones such as retCode included.
            Dictionary<string, object> dic = this.GetType().GetFields().ToDictionary(q => q.Name, q => q.GetValue(this));
            foreach (PropertyInfo q in this.GetType().GetProperties())
            {
                // Uses the indexer rather than Add, so a property with the same name as a field
                // overwrites that entry instead of throwing. The dictionary is case-sensitive, so
                // names differing only by case, such as retcode and retCode, stay as separate
                // keys.
                dic[q.Name] = q.GetValue(this);
            }
            return dic;
        }
    }

    /// <summary>
    /// Login request body; it inherits retCode and retMsg, so its serialized JSON also carries
    /// those two fields, null unless set.
    /// </summary>
    [System.Serializable]
    public class LoginReqVo : BaseRespVo
    {
        public string UserID { get; set; }

        public string mac { get; set; }
        public string fEPG { get; set; }
    }

    /// <summary>
    /// Login reply of address, certificate, token and version strings; as these are properties,
    /// ToDic collects them in its property pass.
    /// </summary>
    [System.Serializable]
    public class LoginEDSRespVo : BaseRespVo
    {
        public string epgurl { get; set; }
        public string upgAddr4IPTV { get; set; }
        public string upgAddr4OTT { get; set; }
        public string upgHttpsAddr4OTT { get; set; }
        public string encryptiontype { get; set; }
        public string rootCerAddr { get; set; }
        public string version { get; set; }
        public string enctytoken { get; set; }
        public string epghttpsurl { get; set; }
        public string platformcode { get; set; }
        public string upgHttpsAddr4IPTV { get; set; }
    }


    /// <summary>
    /// Holds the same names as LoginEDSRespVo minus the two https upgrade addresses, and has no
    /// [Serializable]; Newtonsoft.Json does not depend on that attribute, so it deserializes the
    /// same way.
    /// </summary>
    public class LoginEPGRespVo : BaseRespVo
    {
        public string enctytoken { get; set; }
        public string epghttpsurl { get; set; }
        public string epgurl { get; set; }
        public string upgAddr4IPTV { get; set; }
        public string upgAddr4OTT { get; set; }
        public string encryptiontype { get; set; }
        public string rootCerAddr { get; set; }
        public string platformcode { get; set; }
        public string version { get; set; }
    }

    /// <summary>
    /// Authentication request body, not derived from BaseRespVo. The JSON keys follow the property
    /// names exactly, spelling included, so renaming a property changes what the server receives.
    /// </summary>
    [System.Serializable]
    public class AuthenticateReqVo
    {
        public string terminalid { get; set; }
        public string mac { get; set; }
        public string terminaltype { get; set; }
        public string terminalvendor { get; set; }
        public string osversoin { get; set; }
        public string stbversion { get; set; }
        public string softwareVersion { get; set; }
        public string timezone { get; set; }
        public string utcEnable { get; set; }
        public string cnonce { get; set; }
        public List<string> caDeviceInfo { get; set; }
        public string defaultChannelNS { get; set; }
        public string deviceNetType { get; set; }
        public string bizdomain { get; set; }
        /// <summary>
        /// autoLogin and connectType are ints, so they serialize as JSON numbers while the other
        /// members serialize as strings or arrays.
        /// </summary>
        public int autoLogin { get; set; }
        public string preSharedKeyID { get; set; }
        public string accessToken { get; set; }
        public int connectType { get; set; }
        public string stbSN { get; set; }
        public string subnetId { get; set; }
        public string channelInfo { get; set; }
        public string terminalDetailType { get; set; }
    }

    /// <summary>
    /// Reply built from public fields rather than properties, so ToDic gathers them in its field
    /// pass.
    /// </summary>
    [System.Serializable]
    public class AuthentiateRespVo : BaseRespVo
    {
        public string subnetID;
        /// <summary>
        /// Typed object[], so each element becomes whatever Newtonsoft.Json builds for an untyped
        /// value, such as a JObject for a JSON object.
        /// </summary>
        public object[] antiTamperURI;
        public string SQMURL;
        public string subscriberID;
        public string timeZone;
        public string loginOccasion;
        public string sessionID;
        public string deviceID;
        public string userToken;
        public string areaID;
        public string templateName;
        public string profileID;
        public int userGroup;
    }

    /// <summary>
    /// 认证响应 Vo
    /// </summary>
    [System.Serializable]
    public class DalnoLioAuthentiateRespVo : BaseRespVo
    {
        public string subnetId { get; set; }
        public List<string> edsHttpsURLs { get; set; }
        public string sessionid { get; set; }
        public string deviceId { get; set; }
        public string userID { get; set; }
        /// <summary>
        /// Differs from the inherited retMsg only by case; Newtonsoft.Json prefers an exact-case
        /// match, so a JSON key retmsg lands here and retMsg lands in the base field. retcode below
        /// works the same way.
        /// </summary>
        public string retmsg { get; set; }
        public string retcode { get; set; }
        public string areaid { get; set; }
        public string loginName { get; set; }
        public string transportprotocol { get; set; }
        public string upgradedomain { get; set; }
        public string currenttime { get; set; }
        public string isFirstLogin { get; set; }
        public List<string> pictureUrl { get; set; }
        public List<Profiles> profiles { get; set; }
        public string loginOccasion { get; set; }
        public List<string> triggers { get; set; }
        /// <summary>
        /// A typed list of key/value pairs, unlike the object[] used by AuthentiateRespVo.
        /// </summary>
        public List<AntiTamperURI> antiTamperURI { get; set; }
        public List<Users> users { get; set; }
        public string mgmtdomain { get; set; }
        public string opt { get; set; }
        public string ntpdomain { get; set; }
        public string profileId { get; set; }
        public List<string> loginIP { get; set; }
        public string usergroup { get; set; }
        public Parameters parameters { get; set; }
        public string isTriplePlay { get; set; }
        public string bossID { get; set; }
        public string timezone { get; set; }
        public LoginRecord loginRecord { get; set; }
        public string registerNo { get; set; }
        public string dsmdomain { get; set; }
        public string userToken { get; set; }
        public List<string> edsHttpURLs { get; set; }
        public string provisioningType { get; set; }
    }

    /// <summary>
    /// Login history nested in the authentication reply; counts and times are kept as strings, so
    /// callers must parse them before doing arithmetic.
    /// </summary>
    public class LoginRecord
    {
        public string days4ModPwd { get; set; }

        public string successTime { get; set; }

        public string failTimes { get; set; }

        public string successIP { get; set; }
    }

    /// <summary>
    /// One key/value pair of the antiTamperURI list.
    /// </summary>
    public class AntiTamperURI
    {
        public string value { get; set; }

        public string key { get; set; }
    }

    public class Users
    {
        public string role { get; set; }

        public string identityid { get; set; }

        public string lang { get; set; }

        public string username { get; set; }
    }

    public class Profiles
    {
        public string hidemessage { get; set; }

        public string isDisplayInfoBar { get; set; }

        public string profiletype { get; set; }

        public string reviceSMS { get; set; }

        public string sendSMSForReminder { get; set; }

        public string purchaseEnable { get; set; }

        public string loginName { get; set; }

        public string quota { get; set; }

        public string id { get; set; }

        public string lang { get; set; }

        public string profilePINEnable { get; set; }

        public string subscriberId { get; set; }

        public string needSubscriberCnfmFlag { get; set; }

        public string leadTimeForSendReminder { get; set; }

        public string isFilterLevel { get; set; }

        public string multiscreenEnable { get; set; }

        public string name { get; set; }

        public string channellistType { get; set; }

        public string reminderInterval { get; set; }

        public string levels { get; set; }
    }

    public class Parameters
    {
        public string tvmsheartbiturl { get; set; }

        public string tvmsvodheartbiturl { get; set; }

        public string giftLoyaltyByBrowseAd { get; set; }

        public string bitband { get; set; }

        public string restartTVOffset { get; set; }

        public string bookmarklimit { get; set; }

        public string adplayovernotifyurl { get; set; }

        public string sqmurl { get; set; }

        public string favoCatalogLimit { get; set; }

        public string pltvDelay { get; set; }

        public string DVBEanble { get; set; }

        public string repeatTVLength { get; set; }

        public string adplatformurl { get; set; }

        public string giftLoyaltyByReceiveAdWithSMS { get; set; }

        public string locklimit { get; set; }

        public string favouritelimit { get; set; }

        public string adpublicstrategyurl { get; set; }

        public string profilelimit { get; set; }

        public string issupportpublicad { get; set; }

        public string tvmsheartbitinterval { get; set; }

        public string giftLoyaltyByReceiveAdWithEmail { get; set; }

        public string mashupaddress { get; set; }

        public string tvmsdelaylength { get; set; }
    }

    /// <summary>
    /// Plain holder for three strings; it has no base class and takes no part in ToDic.
    /// </summary>
    public class DalnoLioAuthentiateHandler
    {
        public string EpgSession { get; set; }

        public string Cookie { get; set; }

        public string Location { get; set; }
    }

    #region JSON

    /// <summary>
    /// Status object nested as result; retCode is an int here, so a JSON value that cannot be read
    /// as a number makes deserialization throw.
    /// </summary>
    [System.Serializable]
    public class ResultRespVoPico
    {
        public string retMsg;

        public int retCode;
    }

    [System.Serializable]

    public class LoginEDSRespVoPico
    {
        public ResultRespVoPico result;
        public string vspURL { get; set; }
        public string vspHttpsURL { get; set; }
    }

    /// <summary>
    /// Mixes public fields (result, parameters, terminalParm) with properties; Newtonsoft.Json
    /// fills both kinds.
    /// </summary>
    [System.Serializable]
    public class LoginEPGRespVoPico
    {
        public ResultInfoRespVo result;
        public LoginEPGParametersRespVoPico parameters;
        public LoginEPGTerminalParmRespVoPico terminalParm;
        public string subnetID { get; set; }
        public string upgradeDomain { get; set; }
        public string vspHttpsURL { get; set; }
        public string vspURL { get; set; }
        public string rootCerAddr { get; set; }
        public string NTPDomain { get; set; }
    }

    /// <summary>
    /// Carries the same settings as Parameters under capitalized key names. Newtonsoft.Json falls
    /// back to a case-insensitive match, so a key like profileLimit fills either class, but a
    /// differently spelled one such as DVBEnable does not fill DVBEanble.
    /// </summary>
    [System.Serializable]

    public class LoginEPGParametersRespVoPico
    {
        public string MQMCURL { get; set; }
        public string giftLoyaltyByBrowseAD { get; set; }
        public string isSupportPublicAD { get; set; }
        public string ADPlatformURL { get; set; }
        public string giftLoyaltyByReceiveADWithEmail { get; set; }
        public string favoCatalogLimit { get; set; }
        public string TVMSHeartbitURL { get; set; }
        public string ADPlayOverNotifyURL { get; set; }
        public string profileLimit { get; set; }
        public string TVMSDelayLength { get; set; }
        public string lockLimit { get; set; }
        public string PLTVDelay { get; set; }
        public string favouriteLimit { get; set; }
        public string DVBEnable { get; set; }
        public string TVMSVodHeartbitURL { get; set; }
        public string mashupAddress { get; set; }
        public string TVMSHeartbitInterval { get; set; }
        public string bookmarkLimit { get; set; }
        public string giftLoyaltyByReceiveADWithSMS { get; set; }
        public string ADPublicStrategyURL { get; set; }
        public string SQMURL { get; set; }
    }

    #endregion
}
