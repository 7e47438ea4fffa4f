/*
 * Shapes a vod detail reply made of result info, the main vodInfo, a guessVods list, parent vod
 * entries and a sitcom list. vodInfo itself carries media files, a bookmark and channel timing.
 * SitcomsGroup, YearGroup and MonthGroup are not referenced by any reply member. They nest sitcom
 * positions by year and then by month, with each month holding a start index and an end index.
 * Their lists are created empty when the objects are constructed.
 */
using System;

namespace WelvaVan
{
    [Serializable]
    public class VRVodDetailRespVo
    {
        public ResultInfoRespVo resultInfo;

        public VodInfo vodInfo;

        public guessVods[] guessVods;

        public Fathervodlist[] fathervodlist;

        public Sitcoms sitcoms;
    }


    [Serializable]
    public class VodInfo
    {
        public string vodId;
        public string vodCode;
        public string cpId;
        /// <summary>
        /// Each mediaFiles entry pairs a media file id with a bitrate held as a string, so choosing
        /// a stream by bitrate requires parsing.
        /// </summary>
        public mediaFiles[] mediaFiles;
        public string vodName;
        public string introduce;
        public string vodtype;
        public string zjContentFrom;
        public string sitcomnum;
        public Bookmark bookmark;
        public string genres;
        public string producedate;
        public string director;
        public string performer;
        public string picUrl;
        public SuperScriptVo superScript;
        public string zjVrPlayType;
        public string isFavorite;
        public string rangeTime;
        public zjChannelInfo zjChannelInfo;
        public string headDuration;
        public string tailDuration;
        public string elapsetime;
        public string displayType;
        public string includeDate;
    }

    [Serializable]
    public class mediaFiles
    {
        public string mediaFileId;

        public string bitrate;
    }

    [Serializable]
    public class Bookmark
    {
        public string itemID;
        public string rangeTime;
        public string subContentID;
        public string updateTime;
        public string bookmarkType;
        /// <summary>
        /// Bookmark extras come as key and value string pairs rather than named members, so finding
        /// one means scanning customFields for a matching key.
        /// </summary>
        public CustomFields[] customFields;
    }

    [Serializable]
    public class CustomFields
    {
        public string key;

        public string value;
    }

    [Serializable]
    public class guessVods
    {
        public string id;

        public string name;

        public mediaFiles[] mediaFiles;

        public string vodtype;

        public string url;

        public string picUrl;

        public string zjVrPlayType;

        public zjChannelInfo zjChannelInfo;
    }

    [Serializable]
    public class Fathervodlist
    {
        public string vodid;

        public string fatherVodCode;

        public string fatherVisitTimes;

        public string sitcomnum;

        public string vodtype;

        public string name;

        public string includeDate;
    }

    /// <summary>
    /// sitcomSize is a string separate from the list array, and nothing ties it to list.Length.
    /// </summary>
    [Serializable]
    public class Sitcoms
    {
        public string sitcomSize;
        public SitcomsList[] list;
    }

    [Serializable]
    public class SitcomsList
    {
        public string index;
        public string sitcomnum;
        public string vodId;
        public string vodShareId;
        public string cpId;
        public string vodName;
        public string producedate;
        public string url;
        public string picUrl;
        public string custContentType;
        public mediaFiles[] mediafiles;
        public string headDuration;
        public string tailDuration;
        public string elapsetime;
        public string displayType;
        public string vodDate;
        public string desc;
        /// <summary>
        /// markIndex is the only int in this class and defaults to 0 when absent. Year, Month and
        /// Date are separate strings held alongside vodDate.
        /// </summary>
        public int markIndex;
        public string Year;
        public string Month;
        public string Date;
    }

    [Serializable]
    public class SitcomsGroup
    {
        /// <summary>
        /// Initialized to an empty list, so a new group can be appended without a null check.
        /// </summary>
        public System.Collections.Generic.List<YearGroup> yearGroup = new System.Collections.Generic.List<YearGroup>();
    }

    [Serializable]
    public class YearGroup
    {
        public string Year;
        public System.Collections.Generic.List<MonthGroup> monthGroup = new System.Collections.Generic.List<MonthGroup>();
    }

    [Serializable]
    public class MonthGroup
    {
        public string Month;
        /// <summary>
        /// startIndex and endIndex are ints that both stay 0 until assigned.
        /// </summary>
        public int startIndex;
        public int endIndex;
    }
}
