/*
 * Holds a bookmark list reply: result info plus a list of bookmarked vods. Each vod has ids, a
 * name, an update time, delete and detail URLs, a picture and a click target.
 */
using System;
using System.Collections.Generic;

namespace WelvaVan
{
    [Serializable]
    public class BookMarkVodList
    {
        public string vodId { get; set; }
        public string cpId { get; set; }
        public string vodName { get; set; }
        public string updateTime { get; set; }
        public string delUrl { get; set; }
        public string vodDetailUrl { get; set; }
        public string picUrl { get; set; }
        public string zjVrPlayType { get; set; }
        public string playFromTerminal { get; set; }
        public string vodType { get; set; }
        public ZJContentOfClick zjContentOfClick { get; set; }
        public string displayType { get; set; }
    }

    /// <summary>
    /// BookMark differs from the Bookmark type in the vod detail reply only by letter case; C#
    /// treats them as two distinct types.
    /// </summary>
    [Serializable]
    public class BookMark
    {
        public ResultInfoRespVo resultInfo { get; set; }

        /// <summary>
        /// list stays null when its key is absent, so callers check it before iterating.
        /// </summary>
        public List<BookMarkVodList> list { get; set; }

    }
}
