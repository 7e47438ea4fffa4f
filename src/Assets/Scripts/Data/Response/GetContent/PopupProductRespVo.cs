/*
 * Describes a popup product reply made of a result status, an authorization block and a play URL.
 * The authorization block lists priced products alongside lock and parental-control flags. Every
 * member is an auto-property, and every flag, price and time is a string, so the serializer must
 * bind properties and readers must parse text.
 */
using System;
using System.Collections.Generic;

namespace WelvaVan
{
    [Serializable]
    public class PopupResult
    {
        public string retMsg { get; set; }

        public string retCode { get; set; }
    }

    [Serializable]
    public class PopupProductListRespVo
    {
        public PopupResult result { get; set; }

        public PopupAuthorizeResult authorizeResult { get; set; }

        public string playURL { get; set; }
    }

    /// <summary>
    /// pricedProducts stays null when its key is absent and may also be empty, so code iterating it
    /// should handle both cases.
    /// </summary>
    [Serializable]
    public class PopupAuthorizeResult
    {
        public List<PopupPricedProductsItem> pricedProducts { get; set; }

        public string isLocked { get; set; }

        public string isParentControl { get; set; }
    }

    /// <summary>
    /// Matches PricedProducts in the play reply member for member, except that it adds introduce
    /// and lacks customFields. A change to one shape does not carry over to the other.
    /// </summary>
    [Serializable]
    public class PopupPricedProductsItem
    {
        public string isEst { get; set; }

        public string isContentDownload { get; set; }

        public string isAutoExtend { get; set; }

        public string rentPeriod { get; set; }

        public string gstRatio { get; set; }

        public string isOnlinePurchase { get; set; }

        public string isSubscribed { get; set; }

        public string price { get; set; }

        public string startTime { get; set; }

        public string ID { get; set; }

        public string productType { get; set; }

        public string introduce { get; set; }

        public string isMain { get; set; }

        public string isShareForAccount { get; set; }

        public string isAlacarte { get; set; }

        public Picture picture { get; set; }

        public string productCode { get; set; }

        public string chargeMode { get; set; }

        public string name { get; set; }

        public string periodLength { get; set; }

        public string endTime { get; set; }
    }
}
