// Stand-in for the app's servers (EDS/EPG login, the aikanvod catalogue, the aikan gateway): every path the
// scripts call (APIHelper and the image loaders), answered from the catalogue and the per-user state.
// Pico's "Stg_" paths are the "Vr_" ones. Replies are HTTP 200 with the JSON the callers parse.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace Stubs
{
    internal static class Routes
    {
        const string P = "/video/p/Vr_", G = "/vrygw/api/dispatch/";
        static readonly byte[] Png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAABAAAAAJCAIAAAC0SDtlAAAAEUlEQVR42mNoIBEwjGoYFBoAGJ/YAYWbcUoAAAAASUVORK5CYII="), Gif = Convert.FromBase64String("R0lGODlhAQABAIAAAAAAAP///yH5BAEAAAAALAAAAAABAAEAAAIBRAA7");
        const string Gone = "会话已失效";
        /// <summary>An unknown session or token: every caller's error test sees it (errorCode, retcode, retCode, result.retCode, success).</summary>
        static readonly Dictionary<string, object> Denied = new Dictionary<string, object> { ["errorCode"] = "-2", ["desc"] = Gone, ["retcode"] = "-2", ["retmsg"] = Gone,
            ["retCode"] = "-2", ["success"] = false, ["code"] = 401, ["resultInfo"] = new { retCode = -2, retMsg = Gone, desc = Gone }, ["result"] = new { retCode = "-2", retMsg = Gone } };
        static object Missing(string what) => new { errorCode = "404", desc = what + "不存在", resultInfo = new { retCode = 1, retMsg = what + "不存在" } };
        static long Now => (long)(DateTime.Now - new DateTime(1970, 1, 1)).TotalMilliseconds; // local-time milliseconds, as APIHelper.CurrentTimeStamp
        static object NoAuth => new { productId = "", isLocked = "0", isParentControl = "0", pricedProducts = new object[0] };

        /// <summary>Paths that sign in (or need no session); every other path checks what the call sends.</summary>
        static readonly HashSet<string> Open = new HashSet<string> { "/EDS/JSON/Login", "/EPG/JSON/Login", "/EPG/VPE/PHONE/Authenticate", "/EPG/JSON/DalnoLioAuthenticate",
            "/EPG/JSON/SendSMS", "/EDS/jsp/upgrade.jsp", "/VSP/V3/QueryDeviceList", "/VSP/V3/ReplaceDevice", G + "muic/login" };

        static readonly Dictionary<string, Func<Req, object>> Map = new Dictionary<string, Func<Req, object>>
        {
            ["/EDS/JSON/Login"] = Login, ["/EPG/JSON/Login"] = Login, ["/EPG/VPE/PHONE/Authenticate"] = Authenticate, ["/EPG/JSON/DalnoLioAuthenticate"] = Dalno,
            ["/EPG/JSON/SendSMS"] = r => string.IsNullOrEmpty(r.Q("destMobilePhone")) ? new { retcode = "157021001", retmsg = "手机号错误" } : new { retcode = "0", retmsg = "success" },
            ["/EPG/JSON/HeartBit"] = r => new { channelversion = "1", uservalid = "true", userid = r.User, reminderversion = "1", lockversion = "1", favoversion = "1", opt = "0",
                areaid = "1", ppvversion = "1", usergroup = "-1", templateTimeStamp = "0", nextcallinterval = "900", profileversion = "1" },
            ["/VSP/V3/QueryDeviceList"] = r => new { result = new { retCode = "000000000", retMsg = "success" },
                devices = Store.Devs(r.Q("subscriberID")).Select(d => new { ID = d.id, deviceName = "VR", deviceType = r.Q("deviceType") ?? "88", lastLoginTime = d.at.ToString() }).ToList() },
            ["/VSP/V3/ReplaceDevice"] = r =>
            {
                string u = r.Q("subscriberID") ?? "";
                Store.Devs(u).RemoveAll(d => d.id == r.Q("orgDeviceID"));
                if (Store.Waiting.Remove(u, out var dev)) Store.Devs(u).Add((dev, Now));
                return new { result = new { retCode = "000000000", retMsg = "success" } };
            },
            ["/EDS/jsp/upgrade.jsp"] = r => "http://" + r.Ctx.Request.Host + "/EDS/upg/" + (r.Q("VER") ?? "") + "?TYPE=" + r.Q("TYPE"),
            ["/VSP/V3/PlayVOD"] = PlayVod, ["/VSP/V3/PlayChannel"] = PlayChannel,

            [P + "channelSequence.jsp"] = r => new { channelList = Catalog.D.channels.Select(c => new { id = c.id, name = c.name, picShowType = "1",
                channelUrl = Catalog.Aikan + P + "contentList.jsp?nodeId=" + c.id, ivopSrcCode = "00_" + c.id, ivopPsrcCode = "00" }).ToList() },
            [P + "contentList.jsp"] = ContentList, [P + "refreshVodList.jsp"] = Refresh,
            [P + "vodDetails.jsp"] = r => Catalog.Find(r.Q("vodId")) is Vod v ? Catalog.Detail(v, r.U, r.Q("sort")) : Missing("内容"),
            [P + "likeRecommend.jsp"] = r => Catalog.Find(r.Q("VIDEO_ID")) is Vod v ? new { resultInfo = Catalog.Ok, result = 1, recommnedType = 1,
                videoInfo = Catalog.Recommend(v, r.N("offset", 0), r.N("count", 4)).Select(Catalog.Like).ToList() } : Missing("内容"),
            [P + "searchInterface.jsp"] = Search,
            [P + "searchHotKeyWords.jsp"] = r => new { hotKeyWords = Catalog.D.hotKeywords.Select(k => new { hotKeyWord = k }).ToList(), searchUrl = Catalog.Aikan + P + "searchInterface.jsp" },
            [P + "hotRecom.jsp"] = r => new { layoutType = "901", vods = Catalog.D.hotRecommend.Select(Catalog.Find).Where(v => v != null).Select(Catalog.Hot).ToList() },
            [P + "vodFavorite.jsp"] = r => new { resultInfo = Catalog.Ok, list = r.U.Favs.Select(id => Catalog.Fav(Catalog.Vods[id])).ToList() },
            [P + "favorited.jsp"] = Favorited,
            [P + "QueryBookMark.jsp"] = r => new { resultInfo = Catalog.Ok, list = r.U.Marks.Values.OrderByDescending(m => m.seq).Skip(r.N("offset", 0)).Take(r.N("count", 20))
                .Select(m => Catalog.Hist(Catalog.Vods[m.item], m)).ToList() },
            [P + "CreateBookMark.jsp"] = CreateMark,
            [P + "DelBookMark.jsp"] = r => { r.U.Marks.Remove(r.Q("contentId") ?? ""); return new { resultInfo = new { retCode = 0, retMsg = "DeleteBookmark Succeed" } }; },
            [P + "productLists.jsp"] = r => new { productList = Catalog.D.products.Select(p => Catalog.Prod(p, r.U)).ToList() },
            [P + "queryProduct.jsp"] = QueryProduct,
            [P + "subProduct.jsp"] = r => new { productId = r.Q("productId") ?? "", resCode = "1", description = "订购失败：未完成支付" },
            [P + "unSubProduct.jsp"] = r => r.U.Paid.Remove(r.Q("productId") ?? "") ? new { productId = r.Q("productId"), resCode = "0", description = "退订成功" }
                : new { productId = r.Q("productId") ?? "", resCode = "1", description = "未订购该产品" },
            [P + "playTrace.jsp"] = Report, ["/video/p/useraction.jsp"] = Report,

            [G + "muic/login"] = Muic,
            [G + "barrage/submit"] = Submit,
            [G + "barrage/list"] = r => Barrage(r, Store.Bullets, 1),
            [G + "barrage/aikan/list"] = r => Barrage(r, Catalog.D.barrage.Select((b, i) => new Bullet { id = 100000 + i, video = b.video, content = b.content, sec = b.sec, css = "{\"color\":\"#FFFFFF\"}" }), 2),
            [G + "mgsuggest/upload/view/time"] = ViewUpload,
            [G + "mgsuggest/query/view/time"] = ViewQuery,
        };

        /// <summary>Served by prefix: placeholder images (none for a VOD whose pic is "none"), play lists, H5 pages, the upgrade config and its package (1 MB).</summary>
        static readonly (string prefix, Func<Req, object> f)[] Files =
        {
            ("/pic/", r => { string f = r.Ctx.Request.Path.Value; return Catalog.Find(System.IO.Path.GetFileNameWithoutExtension(f))?.pic == "none" ? null : f.EndsWith(".gif") ? Gif : Png; }), ("/media/", r => "#EXTM3U\n#EXT-X-ENDLIST\n"), ("/live/", r => "#EXTM3U\n"),
            ("/video/p/h5/", r => "<html><head><meta charset=\"utf-8\"><title>活动</title></head><body>活动页面</body></html>"), ("/EDS/upg/", UpgConfig),
            ("/EDS/apk/", r => new byte[1 << 20]),
        };

        public static object Dispatch(Req r)
        {
            string p = r.Ctx.Request.Path.Value ?? "";
            if (p.StartsWith("/video/p/Stg_")) p = P + p.Substring(13);
            foreach (var (prefix, f) in Files) if (p.StartsWith(prefix)) return f(r);
            if (!Map.TryGetValue(p, out var h)) return null;
            if (!Open.Contains(p) && !StubServer.Auth(r))
                return p.EndsWith("/view/time") ? new { success = false, code = 401, data = new { open = false, frequency = 1, serverTime = Now, duration = 0 } } : Denied;
            return h(r);
        }

        // ---- sign-in (EDS, EPG) ----
        static object Login(Req r)
        {
            var t = Store.NewToken();
            r.Ctx.Response.Headers["Set-Cookie"] = "premsisdn=" + t + "; Path=/";
            string upg = Catalog.Epg + "/EDS/jsp/upgrade.jsp";
            return new { retCode = "0", retMsg = "success", epgurl = Catalog.Epg, epghttpsurl = Catalog.Epg, enctytoken = t, upgAddr4IPTV = upg, upgAddr4OTT = upg,
                upgHttpsAddr4OTT = upg, upgHttpsAddr4IPTV = upg, encryptiontype = "0", rootCerAddr = "", version = "1.0", platformcode = "0100" };
        }

        static object Authenticate(Req r)
        {
            string dev = r.Q("physicalDeviceID") ?? "", user = "guest-" + dev;
            var (sid, tok) = Store.SignIn(user);
            return new { retCode = "0", retMsg = "success", sessionID = sid, userToken = tok, subscriberID = user, deviceID = dev, profileID = user, areaID = "1",
                subnetID = "8601", templateName = "default", timeZone = "GMT+08:00", loginOccasion = "0", userGroup = -1, SQMURL = "", antiTamperURI = new object[0] };
        }

        /// <summary>authType 0 is the carrier (4G/5G) login of data.json's phone4G; 1 is phone and SMS code (any code); no number is
        /// refused with the ERR mark the app looks for (a Pico start then goes on as a guest).
        /// A device (dev- + mac) new to an account at data.json's deviceLimit is refused with "maximum".</summary>
        static object Dalno(Req r)
        {
            string user = r.Q("authType") == "0" ? Catalog.D.phone4G : r.Q("userId");
            if (string.IsNullOrEmpty(user)) return new { retcode = "157021001", retmsg = "ERR 手机号或验证码错误" };
            string dev = "dev-" + r.Q("mac");
            var ds = Store.Devs(user);
            if (ds.RemoveAll(d => d.id == dev) == 0 && ds.Count >= Catalog.D.deviceLimit)
            {
                Store.Waiting[user] = dev; // bound by ReplaceDevice in place of one of the others
                return new { retcode = "157022007", retmsg = "绑定设备已达上限", maximum = Catalog.D.deviceLimit, userID = user };
            }
            ds.Add((dev, Now));
            var (sid, tok) = Store.SignIn(user);
            return new { retcode = "0", retmsg = "success", sessionid = sid, userToken = tok, userID = user, loginName = user, profileId = user, deviceId = dev,
                areaid = "1", usergroup = "-1", timezone = "GMT+08:00", subnetId = "8601", isFirstLogin = "0", currenttime = DateTime.Now.ToString("yyyyMMddHHmmss") };
        }

        /// <summary>The upgrade config. VER is the app version without dots, so every dotted reading of it is listed;
        /// with no upgrade set the offered version is 0.0.0 (never newer).</summary>
        static object UpgConfig(Req r)
        {
            string ver = r.Ctx.Request.Path.Value.Substring("/EDS/upg/".Length);
            var cur = ver.All(char.IsDigit) ? Splits(ver, 3).Concat(Splits(ver, 4)).ToList() : new List<string> { ver };
            if (cur.Count == 0) cur.Add("1.0.0");
            string next = (cur.Max(c => int.TryParse(c.Split('.')[0], out var n) ? n : 0) + 1) + ".0.0", list = string.Join(",", cur);
            var m = StubServer.Upgrade;
            return "Version=" + (m == UpgradeMode.None ? "0.0.0" : next) + "\nFileName=VRApp_" + next + ".apk\nAppId=" + Catalog.Epg + "/EDS/apk/\nVersionInfo=修复已知问题，提升播放体验\n"
                + "IsForceToUpgrade=" + (m == UpgradeMode.Forced ? "1" : "0") + "\nForceToUpgVersionList=" + (m == UpgradeMode.Forced ? list : "")
                + "\nunForceToUpgVersionList=" + (m == UpgradeMode.Optional ? list : "") + "\n";
        }

        static IEnumerable<string> Splits(string s, int parts) => parts == 1 ? (s.Length > 0 ? new[] { s } : new string[0])
            : Enumerable.Range(1, Math.Max(0, s.Length - parts + 1)).SelectMany(i => Splits(s.Substring(i), parts - 1).Select(t => s[..i] + "." + t));

        // ---- catalogue ----
        static object ContentList(Req r)
        {
            var c = Catalog.D.channels.FirstOrDefault(x => x.id == r.Q("nodeId"));
            if (c == null) return new { retCode = "1", resultInfo = new { retCode = 1, desc = "栏目不存在" } };
            int n = Math.Min(r.N("count", 18), 50);
            return new { retCode = "0", resultInfo = Catalog.Ok, subNodes = c.subs.Select(s => Catalog.Node(s, n)).ToList() };
        }

        /// <summary>One page of a sub-channel: offset is the index of the first entry, count the page size.</summary>
        static object Refresh(Req r)
        {
            var s = Catalog.Subs.FirstOrDefault(x => x.id == r.Q("categoryId"));
            if (s == null) return new { retcode = "1", desc = "栏目不存在" };
            int off = Math.Max(0, r.N("offset", 0));
            var vods = s.vods.Skip(off).Take(r.N("count", 6)).Select(id => Catalog.Item(Catalog.Vods[id])).ToList();
            return new { totalCount = s.vods.Count, picShowType = 1, count = vods.Count, offset = off, categoryId = s.id, layoutType = s.layout, isShowCntName = "1",
                refreshVodListUrl = Catalog.Aikan + P + "refreshVodList.jsp?categoryId=" + s.id, zjColumsOfShowStyle = Catalog.Style(s), vods, resultInfo = Catalog.Ok };
        }

        static object Search(Req r)
        {
            string key = (r.Q("searchKey") ?? "").Trim();
            var hits = key == "" ? new List<Vod>() : Catalog.D.vods.Where(v => Catalog.Playable(v) && v.name.IndexOf(key, StringComparison.OrdinalIgnoreCase) >= 0).ToList();
            return new { result = new { retCode = "0", retMsg = "success" }, total = hits.Count.ToString(),
                contents = hits.Skip(Math.Max(0, r.N("offset", 0))).Take(r.N("count", 20)).Select(Catalog.Found).ToList() };
        }

        static object Favorited(Req r)
        {
            var v = Catalog.Find(r.Q("contentid"));
            if (v == null) return Missing("内容");
            r.U.Favs.Remove(v.id);
            if (string.Equals(r.Q("action"), "ADD", StringComparison.OrdinalIgnoreCase)) r.U.Favs.Insert(0, v.id);
            return new { resultInfo = Catalog.Ok };
        }

        /// <summary>itemID is the VOD or the series; subContentID the episode; rangeTime the position in seconds.</summary>
        static object CreateMark(Req r)
        {
            var v = Catalog.Find(r.Q("itemID"));
            if (v == null) return Missing("内容");
            var term = ((r.Body as JsonObject)?["customFields"] as JsonArray)?.FirstOrDefault()?["playFromTerminal"]?.ToString();
            r.U.Marks[v.id] = new Mark { item = v.id, sub = r.Q("subContentID"), range = r.Q("rangeTime") ?? r.Q("itemRange") ?? "0", seq = ++Store.Seq,
                time = r.Q("updateTime") ?? DateTime.Now.ToString("yyyyMMddHHmmss"), terminal = term ?? "2" };
            return new { resultInfo = new { retCode = 0, retMsg = "AddBookmark Succeed" } };
        }

        /// <summary>A play trace or user action: kept per user as its path and query.</summary>
        static object Report(Req r) { r.U.Reports.Add(r.Ctx.Request.Path + r.Ctx.Request.QueryString.Value); return new { resultInfo = Catalog.Ok }; }

        static object QueryProduct(Req r)
        {
            var ids = (r.Q("productIds") ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries);
            var ps = ids.Length == 0 ? Catalog.D.products : ids.Where(Catalog.Products.ContainsKey).Select(id => Catalog.Products[id]).ToList();
            return new { productList = ps.Select(p => Catalog.Prod(p, r.U)).ToList() };
        }

        // ---- play (EPG VSP) ----
        /// <summary>A VOD (or its series) that names products plays only when the user has one of them paid.</summary>
        static object PlayVod(Req r)
        {
            var v = Catalog.Find(r.Q("VODID"));
            if (v == null) return new { result = new { retCode = "144020001", retMsg = "内容不存在" }, authorizeResult = NoAuth };
            var need = Catalog.Top(v).products;
            if (need.Count > 0 && !need.Any(r.U.Paid.Contains))
                return new { result = new { retCode = "144020008", retMsg = "未订购该内容" }, authorizeResult = new { productId = "", isLocked = "0", isParentControl = "0",
                    pricedProducts = need.Where(Catalog.Products.ContainsKey).Select(p => Catalog.Priced(Catalog.Products[p])).ToList() } };
            return new { result = new { retCode = "0", retMsg = "success" }, playURL = Catalog.Aikan + "/media/" + v.id + ".m3u8?mediaId=" + r.Q("mediaID"),
                attachedPlayURL = "", authorizeResult = NoAuth };
        }

        static object PlayChannel(Req r)
        {
            var v = Catalog.Find(r.Q("channelID"));
            if (v == null || v.kind != "live") return new { result = new { retCode = "144020001", retMsg = "频道不存在" }, authorizeResult = NoAuth };
            string url = Catalog.Aikan + "/live/" + v.id + ".m3u8?businessType=";
            // attachedPlayURL: the timeshift stream, to which the app appends its playseek
            return new { result = new { retCode = "0", retMsg = "success" }, authorizeResult = NoAuth, attachedPlayURL = url + "PLTV",
                playURL = url + r.Q("businessType") + "&playbillID=" + r.Q("playbillID") };
        }

        // ---- gateway (gw.aikan, https) ----
        /// <summary>The gateway login: the user is the one of the EPG session in the hwcookie header.</summary>
        static object Muic(Req r)
        {
            string sid = StubServer.Cred(r.Header("hwcookie"), "JSESSIONID");
            if (sid != "" && !Store.Sessions.ContainsKey(sid)) return new { code = 401, success = false };
            string user = sid == "" ? "" : Store.Sessions[sid], t = Store.NewId("m");
            Store.MTokens[t] = user;
            return new { code = 200, success = true, data = new { mToken = t, userInfo = new { username = user, mobile = user, userPortrait = "", gender = 1 } } };
        }

        static object Submit(Req r)
        {
            string c = r.Q("content");
            if (string.IsNullOrEmpty(c)) return new { code = 400, success = false };
            Store.Bullets.Add(new Bullet { id = Store.Bullets.Count + 1, user = r.User, video = r.Q("thirdVideoId"), content = c, css = r.Q("cssStyle"),
                min = r.N("videoMinute", 0), sec = r.N("videoSecond", 0), type = r.N("type", 0), vip = r.N("vipType", 0) });
            return new { code = 200, success = true, data = new { content = c } };
        }

        /// <summary>The messages of thirdVideoId from videoSecond (the play position in seconds) to the next refresh (1 minute on).</summary>
        static object Barrage(Req r, IEnumerable<Bullet> all, int source)
        {
            string vid = r.Q("thirdVideoId");
            int from = r.N("videoSecond", 0);
            var data = all.Where(b => b.video == vid && b.sec >= from && b.sec < from + 60).GroupBy(b => b.sec).OrderBy(g => g.Key)
                .Select(g => new { videoMinute = g.Key / 60, videoSecond = g.Key, contendList = g.Select(b => new { id = b.id, content = b.content, cssStyle = b.css,
                    type = b.type, plus = 0, vipType = b.vip, isSelf = r.User != "" && b.user == r.User }).ToList() }).ToList();
            return new { code = 200, success = true, data = new { refresh = 1, source, barrageData = data } };
        }

        static object ViewUpload(Req r)
        {
            foreach (var up in (r.Body as JsonArray ?? new JsonArray()).OfType<JsonObject>())
            {
                long at = long.TryParse(up["uploadTime"]?.ToString(), out var t) ? t : Now;
                foreach (var d in (up["viewDetails"] as JsonArray ?? new JsonArray()).OfType<JsonObject>())
                    r.U.Views.Add((at, int.TryParse(d["secondTime"]?.ToString(), out var s) ? s : 0));
            }
            return new { code = 200, success = true, data = new { open = true, frequency = 1, serverTime = Now } };
        }

        /// <summary>Seconds viewed by this user in uploads dated since..until (yyyyMMdd, inclusive).</summary>
        static object ViewQuery(Req r)
        {
            string since = r.Q("since") ?? "0", until = r.Q("until") ?? "99999999";
            int total = r.U.Views.Where(x => { var d = new DateTime(1970, 1, 1).AddMilliseconds(x.at).ToString("yyyyMMdd");
                return string.CompareOrdinal(d, since) >= 0 && string.CompareOrdinal(d, until) <= 0; }).Sum(x => x.secs);
            return new { code = 200, success = true, data = new { duration = total, resultCode = "0", resultMsg = "success" } };
        }
    }
}
