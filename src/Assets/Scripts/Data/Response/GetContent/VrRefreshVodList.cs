/*
 * Defines the reply to a VR vod-list refresh and the small shared types it nests. These are a
 * superscript badge style, a click-target description, channel timing info and a result info
 * block. Paging is given by the int members totalCount, count and offset, while most other members
 * stay strings. Several of these nested types are reused by other replies here, such as vod
 * detail, recommendation, bookmark, favorite and search results.
 */
using System;
using System.Collections.Generic;

namespace WelvaVan
{
    [Serializable]
    public class SuperScriptVo
    {
        public string scriptColor;
        public string scriptFont;
        public string scriptType;
    }

    [Serializable]
    public class ZJContentOfClick
    {
        public string detailType;
        public string url;
        public string homeChannelId;
        public string seriesCode;
        public string albumId;
        public string CPID;
        public string vipChannelId;
        public string tvCategoryId;
        public string programmeDate;
        public string seekTime;
        public string channelId;
        public string programmeId;
        public string channelCode;
        public string programmeCode;
        public string id;
        public string vodId;
        public string isExternalId;
        public string zjcolum1080flag;
        public string specifyMediaId;
        public string pageName;
    }

    /// <summary>
    /// startTime and endTime are strings, so comparing them as times requires parsing in the format
    /// the sender used.
    /// </summary>
    [Serializable]
    public class zjChannelInfo
    {
        public string channelId;
        public string mediaId;
        public string programmeId;
        public string startTime;
        public string endTime;
    }

    /// <summary>
    /// retCode is an int here, whereas PlayVodResultVo and SearchResultData keep retCode as a
    /// string, so success checks take a different form in each reply.
    /// </summary>
    [Serializable]
    public class ResultInfoRespVo
    {
        public string retMsg;

        public int retCode;
    }

    [Serializable]
    public class VRRefreshVodListRespVo
    {
        /// <summary>
        /// totalCount, count and offset are plain ints, and a missing key reads as 0. Nothing here
        /// keeps offset plus count within totalCount.
        /// </summary>
        public int totalCount;

        public int picShowType;

        public int count;

        public int offset;

        public string categoryId;

        public string refreshVodListUrl;

        public ZjColumnsOfShowStyleVo zjColumsOfShowStyle;

        public string layoutType;

        public string isShowCntName;

        public List<VRContentListVodItemRespVo> vods;

        public zjChannelInfo zjChannelInfo;

        public ZJContentOfClick zjContentOfClick;

        public SuperScriptVo superScript;

        public ResultInfoRespVo resultInfo;
    }
}
