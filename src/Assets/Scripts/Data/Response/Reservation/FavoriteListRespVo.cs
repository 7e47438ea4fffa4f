/*
 * Holds a favorites list reply: result info and a list of favorited vods. Each vod has ids, sitcom
 * counts, display text, a picture, delete and detail URLs and a click target.
 */
using System;
using System.Collections.Generic;

namespace WelvaVan
{
    [Serializable]
    public class FavoritevodList
    {
        public string vodId;
        public string vodName;
        public string fatherId { get; set; }
        public string cpId { get; set; }
        public string sitcomnum { get; set; }
        public string sitcomSize { get; set; }
        public string displayType { get; set; }
        public string displayName { get; set; }
        public string picUrl { get; set; }
        public string delFavoritedUrl { get; set; }
        public string vodDetailUrl { get; set; }
        public string vodType { get; set; }       
        public ZJContentOfClick zjContentOfClick { get; set; }
    }

    [Serializable]
    public class Favorite
    {
        public ResultInfoRespVo resultInfo { get; set; }

        /// <summary>
        /// list stays null when its key is absent, so callers check it before iterating.
        /// </summary>
        public List<FavoritevodList> list { get; set; }
    }
}
