/*
 * One category node in a VR content list. It carries its display style, layout type, a list of vod
 * items and refreshVodListUrl. vodTotal is a separate int and is not checked against the number of
 * entries in vods.
 */
using System;
using System.Collections.Generic;

namespace WelvaVan
{
    [Serializable]
    public class VRContentListSubNodesItemRespVo
    {
        public string categoryId;
        public string categoryName;
        public string picUrl;
        public string isShowCntName;
        public ZjColumnsOfShowStyleVo zjColumsOfShowStyle;
        public string layoutType;
        public int vodTotal;
        public string refreshVodListUrl;
        public string ivopSrcCode;
        public string ivopPsrcCode;
        public List<VRContentListVodItemRespVo> vods;
        public string corberIconType;
        public string corberIconValue;
    }
}
