/*
 * Shapes a recommendation reply: a result info block, integer result and type codes, and a list of
 * video entries. Each entry carries names, a score, sitcom counts, display text, two picture URLs
 * and a superscript badge.
 */
using System;
using System.Collections.Generic;

namespace WelvaVan
{
    [Serializable]
    public class LikeRecommendExRespVo
    {
        public ResultInfoRespVo resultInfo;

        /// <summary>
        /// result and recommnedType are ints, so a missing key reads as 0 and cannot be told apart
        /// from a real 0.
        /// </summary>
        public int result;

        public int recommnedType;

        public List<LikeRecommendExVideoInfo> videoInfo;
    }

    [Serializable]
    public class LikeRecommendExVideoInfo
    {
        public string id;

        public string vodShareId;

        public string name;

        public string vodtype;

        public string averagescore;

        public string sitcomnum;

        public string sitcomSzie;

        public string displayType;

        public string displayName;

        public LikeRecommendExPicUrl picUrl;

        public string ivopSrcCode;

        public string ivopPsrcCode;

        public string cpType;

        public SuperScriptVo superScript;

        public string priceScript;
    }

    [Serializable]
    public class LikeRecommendExPicUrl
    {
        public string iconPicUrl;

        public string titlePicUrl;
    }
}
