/*
 * Display-style settings for a content column: title, content count, picture type, short name,
 * background URL and colour, VR flag, player type and price-script flag, all kept as strings even
 * where they look numeric or boolean.
 */
using System;
using UnityEngine;

namespace WelvaVan
{
    [Serializable]
    public class ZjColumnsOfShowStyleVo
    {
        public string showTitle;
        public string contentCount;
        public string picType;
        public string zjColumOfShortName;
        public string backGroundUrl;
        public string columBgColor;
        public string isVR;
        public string playerType;
        public string isShowPriceScript;
    }
}
