using System;

namespace WelvaVan
{
    [Serializable]
    public class VRContentListVodItemRespVo
    {
        public string vodId;
        public string vodName;
        public string subName;
        public string vodType;
        public string cpId;
        public string picUrl;
        public string url;
        public string mediaFileId;
        public string pbsShowName;
        public string isSpecialPic;
        public string zjVrPlayType;
        public string ivopSrcCode;
        public string ivopPsrcCode;
        public string corberIconType;
        public string corberIconValue;
        public SuperScriptVo superScript;
        public zjChannelInfo zjChannelInfo;
        public ZJContentOfClick zjContentOfClick;
    }
}
