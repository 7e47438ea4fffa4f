using RenderHeads.Media.AVProVideo;
using Stubs;
using Xunit;

namespace AssemblyCSharp.Tests
{
    // J12 detail, J13 play from a poster, J15 favourites, J16 history: from the start, with a person's commands
    [Collection("app")]
    public class DetailPlayJobsTests
    {
        const string Hot = "template_901_0/ContentThumbItem_901/Poster", Movies = "template_901_1/ContentThumbItem_901/Poster";

        /// <summary>The app started and, with a phone number, logged in from the user button.</summary>
        static App Start(string phone = null)
        {
            var app = App.Start();
            app.Do("wait 30");
            if (phone != null) app.LogIn(phone);
            return app;
        }
        static string Play(App app, string poster, float seconds = 5) { return app.Do("click " + poster + "/buttons/Btn_play", "wait " + seconds, "scene"); }
        static string Heart(App app, string poster) { return app.Do("show " + poster + "/buttons/Btn_Collection/Image"); }

        [Fact]
        public void J12_DetailShowsTheVodsDataAndFavouriteState()
        {
            var app = Start();
            Assert.Equal("PlayScene360\n", Play(app, Hot + "4"));
            string d = app.Do("show detailPanel");
            foreach (string s in new[] { "\"雪山之巅\"", "\"360度俯瞰雪山日出。\"", "txtDirector | \"马川\"", "txtType | \"纪录\"", "picture icon_UnCollect" }) Assert.Contains(s, d);
            Assert.DoesNotContain("btnCollection", d);   // a guest has no heart to click

            app = Start("13900120001");
            app.Do("click " + Hot + "0/buttons/Btn_Collection", "wait 2", "click collectionBtn", "wait 1", "click favoriteToggle", "wait 1", "click CollectionManager/Page/m01", "wait 1");
            d = app.Do("show MainUI/VideoDetail");   // the menu's detail, from the favourites tab
            foreach (string s in new[] { "videoImage | picture 16x9", "videoName | \"星际迷航\"", "\"一支探索小队穿越星门寻找新家园。\"", "collectImage | picture shoucanged" }) Assert.Contains(s, d);
            Assert.Contains("shoucangUn", app.Do("click VideoDetail/collectionButton", "wait 2", "show VideoDetail/collectImage"));
            Assert.Contains("shoucangUn", Heart(app, Hot + "0"));   // the posters are told
            Assert.Contains("shoucanged", app.Do("click VideoDetail/collectionButton", "wait 2", "show VideoDetail/collectImage"));
            Assert.Contains("favoriteToggle", app.Do("click VideoDetail/closeButton", "show HistoryUI"));
            Assert.Equal("PlaySceneIMAX\n", app.Do("click favoriteToggle", "wait 1", "click CollectionManager/Page/m01", "wait 1", "click VideoDetail/playButton", "wait 5", "scene"));
            d = app.Do("show detailPanel");
            foreach (string s in new[] { "\"星际迷航\"", "txtDirector | \"李远\"", "txtActors | \"王晨,赵青\"", "picture Icon_Collected", "btnCollection" }) Assert.Contains(s, d);
            Assert.Contains(StubServer.Reports("13900120001"), x => x.Contains("actiontype=10&Contentid=m01"));   // the report names the detail's film
            foreach (var (before, back) in new[] { ("LeftPosterPanel/Poster0", "ExitBtn"), ("LeftPosterPanel/Poster2", "BackBtn") })   // after an H5 page, a live channel
            {
                app.Do("click BackBtn", "wait 3", "click " + before + "/buttons/Btn_play", "wait 5", "click " + back, "wait 3");
                Assert.Equal("PlaySceneIMAX\n", app.Do("click collectionBtn", "wait 1", "click favoriteToggle", "wait 1", "click CollectionManager/Page/m01", "wait 1", "click VideoDetail/playButton", "wait 5", "scene"));
                Assert.Contains("/media/m01.m3u8", MediaPlayer.LastPath);
            }
        }

        [Fact]
        public void J13_EachFormatOpensItsSceneWithTheServersPlayUrl()
        {
            var app = Start();
            foreach (var (poster, scene, url) in new[] { (Hot + "0", "PlaySceneIMAX", "/media/m01.m3u8"), (Hot + "4", "PlayScene360", "/media/m05.m3u8"), (Hot + "5", "PlayScene180", "/media/m09.m3u8") })
            {
                Assert.Equal(scene + "\n", Play(app, poster));
                Assert.Contains(url + "?mediaId=", MediaPlayer.LastPath);
                Assert.Equal("MainScene\n", app.Do("click BackBtn", "wait 3", "scene"));
            }
        }

        [Fact]
        public void J13_GuestLoginProductLiveH5AndChannelJump()
        {
            var app = Start();
            Assert.Equal("MainScene\n", Play(app, Hot + "1"));   // m02 needs a product: a guest is asked to log in
            Assert.Contains("loginButton", app.Do("show UserLoginUI"));
            app.Do("click Login/closeButton");
            Assert.Equal("PlaySceneIMAX\n", Play(app, "LeftPosterPanel/Poster2"));
            Assert.Contains("/live/live01.m3u8?businessType=", MediaPlayer.LastPath);
            app.Do("click BackBtn", "wait 3");
            Assert.Equal("ShowWebView\n", Play(app, "LeftPosterPanel/Poster0"));
            Assert.Contains("暑期观影活动 http://aikanvod.miguvideo.com/video/p/h5/summer.jsp", app.Do("show WebView"));
            app.Do("click ExitBtn", "wait 3");
            Play(app, "LeftPosterPanel/Poster1");   // j01 jumps to 电影 / 3D大片
            Assert.Contains("\"城市之光\"", app.Do("show template_901_1/ContentThumbItem_901"));
            Assert.Contains("underline", app.Do("show template_901_1/SubChannelBar/ScrollView/SubChannel_1"));

            app = Start("13900130001");
            Assert.Equal("MainScene\n", Play(app, Hot + "1"));   // logged in, unpaid: the product popup
            string shop = app.Do("show EPG_ShopTran");
            Assert.Contains("\"VIP会员\"", shop);
            Assert.Contains("\"超级VIP会员\"", shop);
        }

        [Fact]
        public void J15_FavouritesFollowEverywhereListInPagesAndDelete()
        {
            var app = Start("13900150001");
            Assert.Equal("no active object HistoryUI\n", app.Do("click collectionBtn", "wait 1", "click favoriteToggle", "wait 1", "click CollectionManager/Page/Btn_Close", "show HistoryUI"));
            app.Do("click " + Hot + "0/buttons/Btn_Collection", "wait 2");
            Assert.Contains("shoucanged", Heart(app, Hot + "0"));
            Play(app, Hot + "0");
            app.Do("click detailPanel/btnCollection", "wait 2", "click LeftFavouritePanel/Item1/btnCollect", "wait 2");
            Assert.Contains("icon_UnCollect", app.Do("show detailPanel/imgCollection"));
            Assert.Contains("shoucangUn", Heart(app, Hot + "0"));   // the poster follows the detail at once
            app.Do("click BackBtn", "wait 3");
            Assert.Contains("shoucanged", Heart(app, Hot + "1"));   // m02, from guess-you-like
            foreach (int i in new[] { 2, 3, 4, 5 }) app.Do("click " + Hot + i + "/buttons/Btn_Collection", "wait 1");
            app.Do("click ChannelNaviItem_1/Button", "wait 3");
            foreach (int i in new[] { 2, 3 }) app.Do("click " + Movies + i + "/buttons/Btn_Collection", "wait 1");
            Assert.Contains("shoucanged", Heart(app, Movies + "1"));   // m02 on the other channel too
            app.Do("click UserBtn", "wait 1", "click 收藏管理", "wait 2");
            Assert.Contains("PageText | \"1/2\"", app.Do("show CollectionContent"));
            Assert.Contains("PageText | \"1/2\"", app.Do("click CollectionContent/Pages/PreBtn", "show CollectionContent"));   // no page before the first
            string page2 = app.Do("click CollectionContent/Pages/NextBtn", "show CollectionContent");
            Assert.Contains("\"深海奇遇\"", page2);
            Assert.DoesNotContain("\"星际迷航\"", page2);
            string after = app.Do("click CollectionContent/ViewGridGroup/m02/DeleteBtn", "wait 2", "show CollectionContent");
            Assert.DoesNotContain("\"深海奇遇\"", after);
            Assert.DoesNotContain("PageText", after);   // one page left: no page bar
            app.Do("click CollectionContent/BackMenuBtn", "click UserCenter/CloseBtn", "wait 2");
            Assert.Contains("shoucangUn", Heart(app, Movies + "1"));
        }

        [Fact]
        public void J16_HistoryListsWatchedVodsSixAPageResumesAndDeletes()
        {
            var app = Start("13900160001");
            Assert.Equal("no active object HistoryUI\n", app.Do("click collectionBtn", "wait 1", "click historyToggle", "wait 1", "click BookMarkManager/Page/Btn_Close", "show HistoryUI"));
            Play(app, Hot + "0", 20);
            app.Do("click BackBtn", "wait 3");
            foreach (string p in new[] { Hot + "2", Hot + "3", Hot + "4", Hot + "5" }) { Play(app, p, 2); app.Do("click BackBtn", "wait 3"); }
            app.Do("click ChannelNaviItem_1/Button", "wait 3");
            foreach (string p in new[] { Movies + "2", Movies + "5" }) { Play(app, p, 2); app.Do("click BackBtn", "wait 3"); }
            app.Do("click UserBtn", "wait 1", "click 播放历史", "wait 2");
            string page1 = app.Do("show ViewHistory");
            Assert.Contains("PageText | \"1/2\"", page1);
            Assert.Contains("\"海底世界\"", page1);
            Assert.DoesNotContain("\"星际迷航\"", page1);
            string page2 = app.Do("click ViewHistory/Pages/NextBtn", "click ViewHistory/Pages/NextBtn", "show ViewHistory");   // no page after the last
            Assert.Contains("PageText | \"2/2\"", page2);
            Assert.Contains("\"星际迷航\"", page2);
            Assert.Contains("icon | image terminal3", page2);
            Assert.Equal("PlaySceneIMAX\n", app.Do("click ViewHistory/ViewGridGroup/m01/PlayBtn", "wait 2", "scene"));
            Assert.Matches("\"00:00:(1[5-9]|2[0-2])\"", app.Do("show Text_CurrentTime"));   // resumed near the 20 s left off
            app.Do("click BackBtn", "wait 3", "click UserBtn", "wait 1", "click 播放历史", "wait 2");
            app.Do("click ViewHistory/ViewGridGroup/m06/DeleteBtn", "wait 2");
            string after = app.Do("show ViewHistory");
            Assert.DoesNotContain("\"海底世界\"", after);
            Assert.DoesNotContain("PageText", after);
        }
    }
}
