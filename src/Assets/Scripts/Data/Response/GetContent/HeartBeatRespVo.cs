/*
 * Holds a heartbeat reply as strings: version stamps for channels, reminders, locks, favorites,
 * ppv and profiles, user state fields, a userToken and nextcallinterval, all left as text for the
 * caller to compare or parse.
 */
using System;

namespace WelvaVan
{
    [Serializable]
    public class HeartBeatRespVo
    {
        public string channelversion;
        public string uservalid;
        public string userid;
        public string reminderversion;
        public string lockversion;
        public string userToken;
        public string favoversion;
        public string opt;
        public string areaid;
        public string ppvversion;
        public string usergroup;
        public string templateTimeStamp;
        public string nextcallinterval;
        public string profileversion;
    }
}
