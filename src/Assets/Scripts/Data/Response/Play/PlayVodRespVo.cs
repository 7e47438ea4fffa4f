/*
 * Describes the reply to a vod play request. It holds a play URL, an attached play URL, an end
 * URL, a result status and an authorization block. The authorization block lists priced products,
 * each with flags, price, period, custom fields and picture lists. Flags, prices and times stay
 * strings throughout, so readers parse them as needed.
 */
using System;
using System.Collections.Generic;

namespace WelvaVan
{
    [Serializable]
    public class PlayVodRespVo
    {
        public string playURL;

        public string attachedPlayURL;

        public PlayVodResultVo result { get; set; }

        public PlayAuthorizeResultVo authorizeResult { get; set; }

        public string endUrl;

    }

    /// <summary>
    /// retCode is a string here and is compared as text, unlike the int retCode in
    /// ResultInfoRespVo.
    /// </summary>
    [Serializable]
    public class PlayVodResultVo
    {
        public string retMsg;

        public string retCode;
    }

    [Serializable]
    public class PlayAuthorizeResultVo
    {
        public string productId;

        public string isLocked;

        public string isParentControl;

        /// <summary>
        /// pricedProducts may be null or empty, so code iterating it should handle both cases.
        /// </summary>
        public List<PricedProducts> pricedProducts { get; set; }

    }


    [Serializable]
    public class PricedProducts
    {
        public string isEst { get; set; }

        public string isContentDownload { get; set; }

        public string isAutoExtend { get; set; }

        /// <summary>
        /// Reuses CustomFields from the vod detail reply, so each entry is a key and value string
        /// pair.
        /// </summary>
        public List<CustomFields> customFields { get; set; }

        public string gstRatio { get; set; }

        public string rentPeriod { get; set; }

        public string isOnlinePurchase { get; set; }

        public string isSubscribed { get; set; }

        public string price { get; set; }

        public string startTime { get; set; }

        public string ID { get; set; }

        public string productType { get; set; }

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

    /// <summary>
    /// Each picture category is a list of strings, one per image, and the type has no single
    /// primary URL, so a reader picks an entry from whichever list it needs.
    /// </summary>
    [Serializable]
    public class Picture
    {
        public List<string> hcsSlaveAddrs { get; set; }

        public List<string> titles { get; set; }

        public List<string> deflates { get; set; }

        public List<string> extensionFields { get; set; }

        public List<string> stills { get; set; }

        public List<string> others { get; set; }
    }
}
