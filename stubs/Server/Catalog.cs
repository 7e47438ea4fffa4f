// Stand-in for the app's servers (EDS/EPG, the aikanvod catalogue, the aikan gateway): the catalogue read
// from data.json, and the reply objects built from it in the shapes the scripts' *RespVo classes read.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace Stubs
{
    internal class Data
    {
        public string phone4G = "13800000004";
        /// <summary>How many devices an account may have, and the devices already bound (IDs, oldest first).</summary>
        public int deviceLimit = 2;
        public Dictionary<string, List<string>> devices = new Dictionary<string, List<string>>();
        public List<Channel> channels = new List<Channel>();
        public List<Vod> vods = new List<Vod>();
        public List<Product> products = new List<Product>();
        public List<string> hotKeywords = new List<string>(), hotRecommend = new List<string>();
        public List<Seed> barrage = new List<Seed>();
    }
    internal class Channel { public string id, name; public List<Sub> subs = new List<Sub>(); }
    internal class Sub { public string id, name, layout = "901"; public List<string> vods = new List<string>(); }
    internal class Product { public string id, name, type = "1", price = "0", orgPrice = "", unit = "元", intro = ""; }
    internal class Seed { public string video, content; public int sec; }

    /// <summary>A catalogue entry. kind: vod, series, variety, live, h5, jump; "episode" entries are made from
    /// a series' episode count or a variety's dates.</summary>
    internal class Vod
    {
        public string id, name, kind = "vod", play = "1", intro = "", director = "", performer = "", genres = "";
        public string url, channel, category, parent, date, pic;
        public List<string> products = new List<string>(), dates = new List<string>();
        public int duration = 3600, head, tail, episodes, num;
        public bool byDate;  // a variety listed by its dates, not in the all-dates (year/month) view
        internal List<Vod> eps = new List<Vod>();
    }

    internal static class Catalog
    {
        public const string Aikan = "http://aikanvod.miguvideo.com", Epg = "http://media-server.example:8082";
        public static Data D;
        public static Dictionary<string, Vod> Vods;
        public static Dictionary<string, Product> Products;
        public static readonly object Ok = new { retCode = 0, retMsg = "success" };

        public static void Load(string file)
        {
            D = JsonSerializer.Deserialize<Data>(File.ReadAllText(file), new JsonSerializerOptions { IncludeFields = true, PropertyNameCaseInsensitive = true });
            Vods = new Dictionary<string, Vod>();
            foreach (var v in D.vods)
            {
                Vods[v.id] = v;
                var keys = v.kind == "variety" ? v.dates : v.kind == "series" ? Enumerable.Range(1, v.episodes).Select(i => i.ToString()).ToList() : new List<string>();
                foreach (var k in keys)
                {
                    var e = new Vod { id = v.id + "_" + k, kind = "episode", parent = v.id, num = v.eps.Count + 1, play = v.play, duration = v.duration,
                        head = v.head, tail = v.tail, products = v.products, intro = v.intro, director = v.director, performer = v.performer, genres = v.genres,
                        date = v.kind == "variety" ? k : null, name = v.name + (v.kind == "variety" ? " " + k + "期" : " 第" + k + "集") };
                    v.eps.Add(e);
                    Vods[e.id] = e;
                }
            }
            Products = D.products.ToDictionary(p => p.id);
        }

        public static IEnumerable<Sub> Subs => D.channels.SelectMany(c => c.subs);
        public static Vod Find(string id) => id != null && Vods.TryGetValue(id, out var v) ? v : null;
        public static Vod Top(Vod v) => v.parent != null ? Vods[v.parent] : v;
        public static bool Playable(Vod v) => v.kind == "vod" || v.kind == "series" || v.kind == "variety";
        public static string Pic(string id) => Aikan + "/pic/" + id + (Find(id)?.pic == "gif" ? ".gif" : ".png");
        static string DetailUrl(Vod v) => Aikan + "/video/p/Vr_vodDetails.jsp?vt=9&vodId=" + v.id;
        public static string VodType(Vod v) => v.kind == "live" ? "1" : v.kind == "h5" ? "2" : v.kind == "jump" ? "3" : "0";
        static string DetailType(Vod v) => v.kind == "live" ? "16" : v.kind == "h5" ? "0010" : v.kind == "jump" ? "200" : "0";
        public static string DisplayType(Vod v) => Top(v).kind == "variety" ? "1005" : "0";
        static string Count(Vod v) => Top(v).eps.Count.ToString();

        static object Script(Vod v) => Top(v).products.Count == 0 ? null : new { scriptColor = "#E6A23C", scriptFont = "VIP", scriptType = "1" };
        static object Media(Vod v) => new[] { new { mediaFileId = v.id + "_m1", bitrate = "4000" } };
        public static object Click(Vod v) => new { detailType = DetailType(v), url = v.url ?? "", pageName = v.kind == "h5" ? v.name : "", vipChannelId = v.channel ?? "",
            tvCategoryId = v.category ?? "", id = v.id, vodId = v.id, CPID = "cp01", channelId = v.kind == "live" ? v.id : "", seriesCode = v.parent ?? "" };
        public static object Live(Vod v) => v.kind != "live" ? null : new { channelId = v.id, mediaId = v.id + "_m1", programmeId = v.id + "_p1",
            startTime = DateTime.Now.AddHours(-1).ToString("yyyyMMddHHmmss"), endTime = DateTime.Now.AddHours(2).ToString("yyyyMMddHHmmss") };
        static (string, string) Corner(Vod v) => v.kind == "vod" ? ("1", v.duration.ToString()) : v.kind == "series" ? ("2", "全" + v.eps.Count + "集")
            : v.kind == "variety" && v.dates.Count > 0 ? ("2", "更新至" + v.dates.Max()) : (null, null);

        /// <summary>VRContentListVodItemRespVo: an entry of subNodes[].vods and refreshVodList's vods.</summary>
        public static object Item(Vod v)
        {
            var (ct, cv) = Corner(v);
            return new { vodId = v.id, vodName = v.name, vodType = VodType(v), zjVrPlayType = v.play, cpId = "cp01", ivopSrcCode = "00_01", ivopPsrcCode = "00_01",
                picUrl = Pic(v.id), subName = v.intro, url = DetailUrl(v), mediaFileId = v.id + "_m1", pbsShowName = v.name, isSpecialPic = "0",
                corberIconType = ct, corberIconValue = cv, zjChannelInfo = Live(v), zjContentOfClick = Click(v), superScript = Script(v) };
        }

        public static object Node(Sub s, int count) => new { categoryId = s.id, categoryName = s.name, picUrl = Pic(s.id), isShowCntName = "1",
            zjColumsOfShowStyle = Style(s), layoutType = s.layout, vodTotal = s.vods.Count, refreshVodListUrl = Aikan + "/video/p/Vr_refreshVodList.jsp?categoryId=" + s.id,
            ivopSrcCode = "00_" + s.id, ivopPsrcCode = "00_01", vods = s.vods.Take(count).Select(id => Item(Vods[id])).ToList() };
        public static object Style(Sub s) => new { showTitle = "1", contentCount = s.vods.Count.ToString(), picType = "1", zjColumOfShortName = s.name,
            backGroundUrl = Pic(s.id + "_bg"), columBgColor = "#1E1E28", isVR = "1", playerType = "0", isShowPriceScript = "1" };

        /// <summary>VRVodDetailRespVo, with this user's favourite and bookmark.</summary>
        public static object Detail(Vod v, User u, string sort)
        {
            var top = Top(v);
            Mark m = u.Marks.TryGetValue(v.id, out var mk) || (v.parent != null && u.Marks.TryGetValue(v.parent, out mk) && mk.sub == v.id) ? mk : null;
            var eps = sort == "1" ? Enumerable.Reverse(v.eps).ToList() : v.eps;
            return new
            {
                resultInfo = Ok,
                vodInfo = new { vodId = v.id, vodCode = v.id, cpId = "cp01", mediaFiles = Media(v), vodName = v.name, introduce = v.intro, vodtype = v.kind == "live" ? "1" : "0",
                    zjContentFrom = "星河影视", sitcomnum = Count(v), genres = v.genres, producedate = v.date ?? "2023", director = v.director, performer = v.performer,
                    bookmark = m == null ? null : new { itemID = m.item, rangeTime = m.range, subContentID = m.sub, updateTime = m.time, bookmarkType = "VOD",
                        customFields = new[] { new { key = "playFromTerminal", value = m.terminal } } },
                    picUrl = Pic(v.id), superScript = Script(v), zjVrPlayType = v.play, isFavorite = u.Favs.Contains(v.id) ? "1" : "0", rangeTime = m?.range ?? "",
                    zjChannelInfo = Live(v), headDuration = v.head.ToString(), tailDuration = v.tail.ToString(), elapsetime = v.duration.ToString(),
                    displayType = DisplayType(v), includeDate = top.kind == "variety" && !top.byDate ? "0" : "1" },
                guessVods = Recommend(v, 0, 4).Select(g => new { id = g.id, name = g.name, mediaFiles = Media(g), vodtype = "0", url = DetailUrl(g), picUrl = Pic(g.id), zjVrPlayType = g.play }).ToList(),
                fathervodlist = v.parent == null ? null : new[] { new { vodid = top.id, fatherVodCode = top.id, fatherVisitTimes = "0", sitcomnum = Count(v), vodtype = "0", name = top.name,
                    includeDate = top.kind == "variety" && !top.byDate ? "0" : "1" } },
                sitcoms = v.eps.Count == 0 ? null : new { sitcomSize = v.eps.Count.ToString(), list = eps.Select((e, i) => new { index = (i + 1).ToString(), sitcomnum = e.num.ToString(),
                    vodId = e.id, vodShareId = e.id, cpId = "cp01", vodName = e.name, producedate = e.date ?? "2023", url = DetailUrl(e), picUrl = Pic(e.id), custContentType = "1",
                    mediafiles = Media(e), headDuration = e.head.ToString(), tailDuration = e.tail.ToString(), elapsetime = e.duration.ToString(), displayType = DisplayType(e),
                    vodDate = e.date ?? "", markIndex = i }).ToList() }
            };
        }

        /// <summary>Other playable entries, those sharing a sub-channel with v first.</summary>
        public static List<Vod> Recommend(Vod v, int offset, int count)
        {
            var top = v == null ? null : Top(v);
            var near = Subs.Where(s => top != null && s.vods.Contains(top.id)).SelectMany(s => s.vods);
            return near.Concat(D.vods.Select(x => x.id)).Distinct().Where(id => id != top?.id).Select(id => Vods[id]).Where(Playable).Skip(Math.Max(0, offset)).Take(count).ToList();
        }

        public static object Like(Vod v) => new { id = v.id, vodShareId = v.id, name = v.name, vodtype = "0", averagescore = "8.6", sitcomnum = Count(v), sitcomSzie = Count(v),
            displayType = DisplayType(v), displayName = v.name, picUrl = new { iconPicUrl = Pic(v.id), titlePicUrl = Pic(v.id) }, ivopSrcCode = "00_13", ivopPsrcCode = "00_13",
            cpType = "1", superScript = Script(v), priceScript = v.products.Count > 0 ? "VIP" : "" };

        public static object Found(Vod v) => new { vodId = v.id, vodCode = v.id, vodName = v.name, subName = v.intro, vodNum = Count(v), maxSitcomNO = Count(v),
            custContentType = "1", movieForm = v.kind == "vod" ? "1" : "2", cpId = "cp01", cpType = "1", produceDate = "2023", elapseTime = v.duration.ToString(),
            picUrl = Pic(v.id), corberIconValue = Corner(v).Item2, displayName = v.name, ivopSrcCode = "00_12", ivopPsrcCode = "00_12", zjContentOfClick = Click(v),
            castRoles = new[] { new { roleType = "0", castNames = v.director }, new { roleType = "1", castNames = v.performer } }, superScript = Script(v), displayType = DisplayType(v) };

        public static object Hot(Vod v) => new { id = v.id, vodName = v.name, url = DetailUrl(v), superscript = v.products.Count > 0 ? "VIP" : "", cornerIconType = Corner(v).Item1,
            corberIconValue = Corner(v).Item2, picUrl = Pic(v.id), superScript = Script(v), displayType = DisplayType(v), ivopSrcCode = "00_11", ivopPsrcCode = "00_11" };

        public static object Fav(Vod v) => new { vodId = v.id, vodName = v.name, fatherId = v.parent ?? "", cpId = "cp01", sitcomnum = Count(v), sitcomSize = Count(v),
            displayType = DisplayType(v), displayName = v.name, picUrl = Pic(v.id), delFavoritedUrl = Aikan + "/video/p/Vr_favorited.jsp?action=DELETE&contentid=" + v.id,
            vodDetailUrl = DetailUrl(v), vodType = VodType(v), zjContentOfClick = Click(v) };

        public static object Hist(Vod v, Mark m) => new { vodId = v.id, cpId = "cp01", vodName = v.name, updateTime = m.time, delUrl = Aikan + "/video/p/Vr_DelBookMark.jsp?contentId=" + v.id,
            vodDetailUrl = DetailUrl(v), picUrl = Pic(v.id), zjVrPlayType = v.play, playFromTerminal = m.terminal, vodType = VodType(v), zjContentOfClick = Click(v), displayType = DisplayType(v) };

        /// <summary>ProductListItemVo and ProductDetailsVo (Vr_queryProduct answers both).</summary>
        public static object Prod(Product p, User u) => new { productId = p.id, productName = p.name, productPrice = p.price, productPriceUnit = p.unit, productPriceEx = p.price,
            productOrgPrice = p.orgPrice, isSubscribed = u.Paid.Contains(p.id) ? "1" : "0", productIntroduce = p.intro, productIconPicUrl = Pic(p.id), productSubRemark = p.intro,
            productType = p.type, productBgImgUrl = Pic(p.id + "_bg"), productVipImgUrl = Pic(p.id + "_vip"), zjProClickType = new { clickType = "0", clickUrl = "" },
            posterUrl = Pic(p.id + "_poster"), productOrderTips = "订购后立即生效", productCfmInfo = "确认订购" + p.name, picUrl = Pic(p.id), productRules = p.intro,
            productChargeDetail = p.intro, productOrderBtnName = "立即开通" };

        /// <summary>PricedProducts of PlayVOD's authorizeResult.</summary>
        public static object Priced(Product p) => new { ID = p.id, name = p.name, price = p.price, productType = p.type, productCode = p.id, isSubscribed = "0", isEst = "0",
            isContentDownload = "0", isAutoExtend = p.type == "1" ? "1" : "0", rentPeriod = p.type == "0" ? "48" : "0", gstRatio = "0", isOnlinePurchase = "1", isMain = "1",
            isShareForAccount = "0", isAlacarte = p.type == "0" ? "1" : "0", chargeMode = p.type == "0" ? "0" : "10", periodLength = "1", introduce = p.intro,
            startTime = "20230101000000", endTime = "20991231235959" };
    }
}
