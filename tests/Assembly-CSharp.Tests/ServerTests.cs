using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using WelvaVan;
using Xunit;

namespace AssemblyCSharp.Tests
{
    // The server calls the jobs rest on, made through the app's own APIHelper after the app has started and logged in
    [Collection("app")]
    public class ServerTests
    {
        public ServerTests() { App.Start().Do("wait 30"); }

        static string replied;
        static T Call<T>(Action<APIHelper.APIHelperCallback> call, bool success = true)
        {
            bool? ok = null; object data = null;
            call((s, e, d, rq, rs) => { ok = s; data = d; replied = rs.text; });
            for (int i = 0; i < 100 && ok == null; i++) Host.Step();
            Assert.Equal(success, ok);
            return (T)data;
        }
        static APIHelper Api { get { return APIHelper.Instance; } }

        [Fact]
        public void LoginChainIssuesASessionThatLaterCallsCarry()
        {
            string before = Global.Instance.SessionId;
            Call<LoginEDSRespVo>(c => Api.LoginEDS(c));
            Call<LoginEDSRespVo>(c => Api.LoginEPG(c));
            var auth = Call<AuthentiateRespVo>(c => Api.Authenticate(c));
            Assert.Equal(auth.sessionID, Global.Instance.SessionId);
            Assert.NotEqual(before, auth.sessionID);
            Call<object>(c => Api.HeartBit(c));
            Global.Instance.SessionId = "unknown";
            Call<object>(c => Api.HeartBit(c), false);
        }

        [Fact]
        public void ChannelsSubChannelsAndPagedPosters()
        {
            var channels = Call<List<VRChannelListItemRespVo>>(c => Api.GetVRChannelSequence(c));
            Assert.Equal(new[] { "精选", "电影", "VR全景", "剧集综艺", "直播" }, channels.Select(x => x.name));
            bool? ok = null; List<VRContentListSubNodesItemRespVo> subs = null;
            Api.VRContentList("ch_dy", (s, e, d, rq, rs, i) => { ok = s; subs = (List<VRContentListSubNodesItemRespVo>)d; });
            Host.Run(0.5f);
            Assert.Equal("热门电影", subs[0].categoryName);
            var page2 = Call<VRRefreshVodListRespVo>(c => Api.VRRefreshVodList("cat_movie", 6, 6, c));
            Assert.Equal(10, page2.totalCount);
            Assert.Equal(4, page2.vods.Count);
        }

        [Fact]
        public void DetailWithEpisodesAndSearchByName()
        {
            var detail = Call<VRVodDetailRespVo>(c => Api.VRVodDetail("s01", c));
            Assert.Equal("逐梦青春", detail.vodInfo.vodName);
            Assert.Equal(4, detail.sitcoms.list.Length);
            SearchReturnData found = null;
            Api.GetVodSearchResults(new APIHelper.SearchReqData { searchKey = "深海", offset = 0, count = 6 }, d => found = d);
            Host.Run(0.5f);
            Assert.Contains(found.contents, x => x.vodName == "深海奇遇");
            Assert.All(found.contents, x => Assert.Contains("深海", x.vodName));
        }

        [Fact]
        public void FavouritesAndBookmarksAreKeptAndDeleted()
        {
            Call<object>(c => Api.FavoriteVODADDorDEL("m03", FavoriteAction.ADD, c));
            Assert.Contains(Call<Favorite>(c => Api.FavoriteQuery(c)).list, x => x.vodId == "m03");
            Call<object>(c => Api.FavoriteVODADDorDEL("m03", FavoriteAction.DELETE, c));
            Assert.DoesNotContain(Call<Favorite>(c => Api.FavoriteQuery(c)).list, x => x.vodId == "m03");

            Call<object>(c => Api.CreateBookMark("m01", "120", null, c));
            Assert.Contains(Call<BookMark>(c => Api.QueryBookMark(c)).list, x => x.vodId == "m01");
            Call<object>(c => Api.DeleteBookMark("m01", c));
            Assert.DoesNotContain(Call<BookMark>(c => Api.QueryBookMark(c)).list, x => x.vodId == "m01");
        }

        [Fact]
        public void PlayVodIsRefusedWithItsProductsWhenUnpaid()
        {
            Global.Instance.CurrentItemVod = new VRContentListVodItemRespVo { vodId = "m01" };
            Global.Instance.CurrentVODDetail = Call<VRVodDetailRespVo>(c => Api.VRVodDetail("m01", c));
            var free = Global.Instance.CurrentVODDetail.vodInfo;
            Assert.False(string.IsNullOrEmpty(Call<PlayVodRespVo>(c => Api.PlayVod("m01", free.mediaFiles[0].mediaFileId, c)).playURL));
            var paid = Call<VRVodDetailRespVo>(c => Api.VRVodDetail("m02", c)).vodInfo;
            Call<PlayVodRespVo>(c => Api.PlayVod("m02", paid.mediaFiles[0].mediaFileId, c), false);
            var refused = Newtonsoft.Json.JsonConvert.DeserializeObject<PlayVodRespVo>(replied);
            Assert.Contains(refused.authorizeResult.pricedProducts, p => p.ID == "P1001");
        }

        [Fact]
        public void BulletMessagesAreSentAfterTheGatewayLoginAndListed()
        {
            Api.RequestPriviZaLogin();
            Host.Run(0.5f);
            Assert.False(string.IsNullOrEmpty(Api.XmToken));
            var vod = new APIHelper.VodIdReqData { vodId = "m01", parentVodId = "m01" };
            var time = new APIHelper.VodTimeReqData { vodMin = 0, vodSec = 10 };
            SubmitBulletReturnData sent = null; BulletListReturnData list = null;
            Api.SendBulletMsg(new APIHelper.SendedBulletReqData { vodIdInfoData = vod, vodTimeInfoData = time, content = "好看", cssStyle = "4" }, d => sent = d);
            Host.Run(0.5f);
            Assert.True(sent.success);
            Api.GetBulletMsgListFromVR(vod, new APIHelper.VodTimeReqData { vodMin = 0, vodSec = 0 }, d => list = d, code => { });
            Host.Run(0.5f);
            Assert.Contains(list.data.barrageData.SelectMany(b => b.contendList), b => b.content == "好看");
        }
    }
}
