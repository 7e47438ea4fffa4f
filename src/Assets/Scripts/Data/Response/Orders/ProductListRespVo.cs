/*
 * Wraps a product list reply. Each item carries an id, a name, price fields, a subscription flag,
 * text, image URLs, and a nested click type that gives a click action and a URL.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace WelvaVan
{
    [Serializable]
    public class ProductListRespVo
    {
        public List<ProductListItemVo> productList;
    }

    [Serializable]
    public class ProductListItemVo
    {
        public string productId;
        public string productName;
        public string productPrice;
        public string productPriceUnit;
        public string productPriceEx;
        /// <summary>
        /// isSubscribed is a string, so a subscription check compares text rather than reading a
        /// bool.
        /// </summary>
        public string isSubscribed;
        public string productIntroduce;
        public string productIconPicUrl;
        public string productSubRemark;
        public string productType;
        public string productBgImgUrl;
        public string productVipImgUrl;
        public ZjProClickType zjProClickType { get; set; }
        public string posterUrl;
        public string productOrderTips;
        public string productCfmInfo;
        public string picUrl;
        public string productOrgPrice;
        public string productRules;
    }

    public class ZjProClickType
    {
        public string clickType { get; set; }

        public string clickUrl { get; set; }
    }
}
