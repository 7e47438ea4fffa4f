/*
 * Holds the search reply, in which a result code, a total held as a string and an array of content
 * hits are returned. Each hit carries ids, names, counts, a picture, cast roles, a superscript
 * badge and a click target. The same file also defines hot keyword and hot recommended vod
 * replies, and an app description that pairs basic text info with a Unity Sprite.
 * ZJContentOfClickData repeats the twenty members of ZJContentOfClick as auto-properties, so
 * changing one type does not change the other.
 */
using System;

namespace WelvaVan
{
    [Serializable]
    public class SearchReturnData
    {
        public SearchResultData result { get; set; }

        /// <summary>
        /// total is a string, so it must be parsed before it can be compared with contents.Length,
        /// and nothing here keeps the two equal.
        /// </summary>
        public string total { get; set; }

        public SearchContentData[] contents { get; set; }
    }

    [Serializable]
    public class SearchResultData
    {
        public string retCode { get; set; }

        public string retMsg { get; set; }
    }

    [Serializable]
    public class SearchContentData
    {
        public string vodId { get; set; }

        public string vodCode { get; set; }

        public string vodName { get; set; }

        public string subName { get; set; }

        public string vodNum { get; set; }

        public string maxSitcomNO { get; set; }

        public string custContentType { get; set; }

        public string movieForm { get; set; }

        public string cpId { get; set; }

        public string cpType { get; set; }

        public string produceDate { get; set; }

        public string elapseTime { get; set; }

        public string picUrl { get; set; }

        public string corberIconValue { get; set; }

        public string displayName { get; set; }

        public string ivopSrcCode { get; set; }

        public string ivopPsrcCode { get; set; }

        public ZJContentOfClickData zjContentOfClick { get; set; }

        /// <summary>
        /// Each cast role holds a roleType and castNames as a single string, and this type does not
        /// split the names apart.
        /// </summary>
        public CastRolesData[] castRoles { get; set; }

        public SuperScriptVo superScript { get; set; }

        public string displayType { get; set; }
    }

    [Serializable]
    public class ZJContentOfClickData
    {
        public string detailType { get; set; }

        public string seriesCode { get; set; }

        public string albumId { get; set; }

        public string CPID { get; set; }

        public string vipChannelId { get; set; }

        public string url { get; set; }

        public string homeChannelId { get; set; }

        public string tvCategoryId { get; set; }

        public string programmeDate { get; set; }

        public string seekTime { get; set; }

        public string channelId { get; set; }

        public string programmeId { get; set; }

        public string channelCode { get; set; }

        public string programmeCode { get; set; }

        public string id { get; set; }

        public string vodId { get; set; }

        public string isExternalId { get; set; }

        public string zjcolum1080flag { get; set; }

        public string specifyMediaId { get; set; }

        public string pageName { get; set; }
    }

    [Serializable]
    public class CastRolesData
    {
        public string roleType { get; set; }

        public string castNames { get; set; }
    }


    [Serializable]
    public class HotKeyWordsReturnData
    {
        /// <summary>
        /// Each hot keyword is wrapped in its own object rather than given as a bare string, and
        /// searchUrl comes alongside the list.
        /// </summary>
        public HotKeyWordData[] hotKeyWords { get; set; }

        public string searchUrl { get; set; }
    }


    [Serializable]
    public class HotKeyWordData
    {
        public string hotKeyWord { get; set; }
    }

    [Serializable]
    public class HotRecommadVodsReturnData
    {
        public string layoutType { get; set; }

        public HotRecommdVodData[] vods { get; set; }
    }

    [Serializable]
    public class HotRecommdVodData
    {
        public string id { get; set; }

        public string vodName { get; set; }

        public string url { get; set; }

        /// <summary>
        /// superscript, a string, and superScript, a SuperScriptVo, differ only by letter case. C#
        /// keeps them distinct, so code must use the exact casing to reach the text or the style
        /// object.
        /// </summary>
        public string superscript { get; set; }

        public string cornerIconType { get; set; }

        public string corberIconValue { get; set; }

        public string picUrl { get; set; }

        public SuperScriptVo superScript { get; set; }

        public string displayType { get; set; }

        public string ivopSrcCode { get; set; }

        public string ivopPsrcCode { get; set; }
    }

    [Serializable]
    public class AppInfo
    {
        public AppBaseInfo baseInfo { get; set; }

        /// <summary>
        /// lcon is a Unity Sprite object rather than a text value.
        /// </summary>
        public UnityEngine.Sprite lcon { get; set; }
    }

    [Serializable]
    public class AppBaseInfo
    {
        public string title { get; set; }
        public string packName { get; set; }
        public string versionName { get; set; }
    }
}
