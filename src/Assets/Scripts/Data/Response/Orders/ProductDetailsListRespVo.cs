/*
 * Wraps a list of product detail entries. Each entry holds an id, a name, price fields,
 * confirmation and order tips, rules, charge details and several image URLs as strings.
 */
using System;
using System.Collections.Generic;

namespace WelvaVan
{
    [Serializable]
    public class ProductDetailsListRespVo
    {
        /// <summary>
        /// productList stays null when its key is absent, so callers check it before iterating.
        /// </summary>
        public List<ProductDetailsVo> productList;
    }

    [Serializable]
    public class ProductDetailsVo
    {
        public string productId;
        public string productName;
        public string productPriceUnit;
        public string productPriceEx;
        public string productOrgPrice;
        public string productCfmInfo;
        public string productIntroduce;
        public string productIconPicUrl;
        public string productRules;
        public string productChargeDetail;
        public string productType;
        public string productBgImgUrl;
        public string productVipImgUrl;
        public string productOrderTips;
        public string productOrderBtnName;
        public string posterUrl;
    }
}
