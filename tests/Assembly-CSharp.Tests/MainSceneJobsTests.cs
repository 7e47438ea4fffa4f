using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    // J9-J11 and J19: channels and posters, the main menu and the top bar, VR and naked-eye modes, as a person sees them
    [Collection("app")]
    public class MainSceneJobsTests
    {
        static void Has(string shown, params string[] parts) { foreach (string p in parts) Assert.True(shown.Contains(p), p + " not in:\n" + shown); }
        const string None = "no active object ";

        /// <summary>A GVR phone: consent, guest, the naked-eye (2D) mode chosen on the model panel, then MainScene.</summary>
        static App GvrMain(out string initBG)
        {
            var app = App.Start("--build-config", App.Config(EquipmentModel.GVR));
            initBG = app.Do("wait 5", "click paPanel/toggle", "click paPanel/agreeBtn", "wait 15", "show SceneBGManager");
            app.Do("click loginPanel/guestButton", "wait 5", "click modelPanel/rightScrolBtn", "wait 2", "click modelPanel/loginBtn", "wait 30");
            return app;
        }

        [Fact] // J9
        public void MainSceneShowsEveryChannelTheSubChannelsTheHotAlbumAndMarkedPosters()
        {
            var app = App.Start();
            Has(app.Do("wait 30", "show channelNaviItemContent"), "\"精选\"", "\"电影\"", "\"VR全景\"", "\"剧集综艺\"", "\"直播\"");
            Has(app.Do("show template_901_0/SubChannelBar"), "\"重磅推荐\"", "\"活动专题\"");
            Has(app.Do("show template_901_0/LeftPosterPanel"), "\"暑期观影活动\"", "\"开通VIP看大片\"", "\"VR新闻直播\"");
            string p = "show template_901_0/ContentThumbItem_901/Poster";
            string free = app.Do(p + "0");
            Has(free, "\"星际迷航\"", "\"01:30:00\"");
            Assert.DoesNotContain("VIP", free);
            Has(app.Do(p + "1"), "\"深海奇遇\"", "\"VIP\"", "\"01:20:00\"");
            Has(app.Do(p + "2"), "\"逐梦青春\"", "\"全4集\"");
            Has(app.Do(p + "4"), "\"雪山之巅\"", "\"2D\"", "\"360°\"");
            Has(app.Do("click ChannelNaviItem_2/Button", "wait 3", "show template_904_2/ContentThumbItem_904/BigPoster"), "\"雪山之巅\"");
        }

        [Fact] // J10
        public void AnotherChannelComesToTheCentreAndItsPosterPagesStopAtTheEnds()
        {
            var app = App.Start();
            app.Do("wait 30", "click ChannelNaviItem_1/Button", "wait 3");
            Assert.DoesNotContain("BGButton", app.Do("show template_901_1/SubChannelBar"));
            Assert.Contains("BGButton", app.Do("show template_901_0/SubChannelBar"));
            Assert.Equal("pageTxt | \"1/2\"\n", app.Do("show Channel/pageTxt"));
            Has(app.Do("click Channel/pageNextBtn", "wait 2", "show template_901_1/ContentThumbItem_901"), "\"云端漫步\"", "\"城市之光\"");
            string free = app.Do("show template_901_1/ContentThumbItem_901/Poster1");   // where page 1 had a VIP film
            Has(free, "\"丛林探险\"", "\"180°\"");
            Assert.DoesNotContain("VIP", free);
            Assert.Equal("pageTxt | \"2/2\"\n", app.Do("click Channel/pageNextBtn", "wait 2", "show Channel/pageTxt"));
            Assert.Equal("pageTxt | \"1/2\"\n", app.Do("click Channel/pagePrevBtn", "wait 2", "click Channel/pagePrevBtn", "wait 2", "show Channel/pageTxt"));
            Has(app.Do("click template_901_1/SubChannelBar/ScrollView/SubChannel_1", "wait 3", "show template_901_1/ContentThumbItem_901"), "\"极速追击\"", "\"巨龙之谷\"");
            Assert.Equal(None + "Channel/pageTxt\n", app.Do("show Channel/pageTxt"));
        }

        [Fact] // J10: clicks too close together are held back; a jump poster lands on its VIP channel and sub-channel
        public void QuickChannelClicksWaitAndAJumpPosterLandsOnItsVipChannel()
        {
            var app = App.Start();
            Assert.Contains("\"数据获取中，请稍后！\"", app.Do("wait 30", "click ChannelNaviItem_3/Button", "click ChannelNaviItem_4/Button", "show NoButtonBox(Clone)"));
            Assert.DoesNotContain("BGButton", app.Do("wait 4", "show template_901_3/SubChannelBar"));
            app.Do("click ChannelNaviItem_0/Button", "wait 3", "click LeftPosterPanel/Poster1/buttons/Btn_play", "wait 5");
            string movies = app.Do("show template_901_1");
            Assert.DoesNotContain("BGButton", movies);
            Has(movies, "\"极速追击\"", "\"巨龙之谷\"");
            Has(app.Do("show template_901_1/SubChannelBar/ScrollView/SubChannel_1"), "\"3D大片\"", "underline");
        }

        [Fact] // J11
        public void MainMenuButtonsOpenTheirPanelsAndEachBackReturnsToTheMenu()
        {
            var app = App.Start();
            app.Do("wait 30");
            foreach (string[] b in new[] { new[] { "searchBtn", "SearchUI", "VideoSearchMainPanel/CloseBtn" }, new[] { "collectionBtn", "HistoryUI", "HistoryUI/closeButton" },
                new[] { "leaderboardBtn", "LeaderboardUI", "LeaderboardUI/Window/Btn_Close" }, new[] { "infoBtn", "APPCenterUI", "APPCenterUI/Window/Btn_Close" },
                new[] { "UserBtn", "UserLoginUI", "Login/closeButton" }, new[] { "TopBar/AppManager", "AllAppsUI", "AllAppsUI/CloseBtn" } })
            {
                Assert.StartsWith(b[1], app.Do("click MainMenuCanvas/" + b[0], "wait 1", "show " + b[1]));
                Assert.Equal(None + b[1] + "\n", app.Do("click " + b[2], "wait 1", "show " + b[1]));
            }
            app.Do("click MainMenuCanvas/UserBtn", "type userNameInputField_VR 13800001234", "click Login/sendButton", "wait 2",
                "type verifyCodeInputField_VR 123456", "click Login/isAgree", "click Login/loginButton", "wait 5");
            Has(app.Do("click MainMenuCanvas/UserBtn", "wait 1", "show UserCenter"), "\"13800001234\"", "\"播放历史\"", "\"关于\"");
            Assert.Equal(None + "UserCenter\n", app.Do("click UserCenter/CloseBtn", "wait 1", "show UserCenter"));
        }

        [Fact] // J11: the top bar and the no-network tip follow the device; back once warns, twice in time quits
        public void TopBarFollowsTheDeviceAndTheBackKeyTwiceQuits()
        {
            var app = App.Start();
            string top = app.Do("wait 30", "show TopBar");
            Has(top, "imgBattery | fill 0.8", "imgWifi | image wifi3");
            Assert.Matches("txtTime \\| \"\\d\\d:\\d\\d\"", top);
            AndroidDevice.Network = "none"; AndroidDevice.Charging = true;
            Has(app.Do("wait 4", "show tipnetwork", "show TopBar"), "tipnetwork\n", "imgWifi | image wifioff", "imgBatteryCharge");
            AndroidDevice.Network = "wifi";
            Assert.Equal(None + "tipnetwork\n", app.Do("wait 4", "show tipnetwork"));
            app.Do("click TopBar/Settings", "click TopBar/AppStore", "click TopBar/FileManager");
            foreach (string a in new[] { "pui.settings.action.SETTINGS", "com.picovr.store", "com.pvr.filemanager" }) Assert.Contains("startActivity " + a, AndroidDevice.Asked);
            Assert.Equal("tipexit\n", app.Do("key escape", "wait 0.5", "show tipexit"));
            Assert.Equal(None + "tipexit\n", app.Do("wait 3", "show tipexit"));
            app.Do("key escape", "wait 0.5");
            Assert.False(app.Session.Ended);
            app.Do("key escape", "wait 0.5");
            Assert.True(app.Session.Ended);
            Assert.Equal("channelNaviItemContent\ntipnetwork\n", App.Start("--network", "none").Do("wait 30", "show channelNaviItemContent", "show tipnetwork"));   // no request gets through
        }

        [Fact] // J19
        public void GvrSwitchesBetweenNakedEyeAndVrAndTheToolbarAndPostersFollow()
        {
            var app = GvrMain(out string initBG);
            Assert.Contains("Default", initBG);
            Has(app.Do("scene", "show Global", "show SceneBGManager"), "MainScene", "uiCamera", "  GVR");
            Has(app.Do("show NakeEyeModeUIPanel"), "ExitBtn", "ResetBtn", "ModeBtn", "GvroscopeOpenBtn | image gvroscope_off");
            Assert.Equal("GvroscopeOpenBtn | image gvroscope_open\n", app.Do("click GvroscopeOpenBtn", "show GvroscopeOpenBtn"));
            Assert.DoesNotContain("Btn_play", app.Do("show ContentThumbItem_901/Poster0"));
            string vr = app.Do("click NakeEyeModeUIPanel/content/ModeBtn", "wait 1", "show Global", "show NakeEyeModeUIPanel", "show ContentThumbItem_901/Poster0");
            Has(vr, "vrCamera", "NakeEyeModeUIPanel\nPoster0", "Btn_play");
            Assert.DoesNotContain("uiCamera", vr);
            Has(app.Do("key nakedeye", "wait 1", "show Global", "show NakeEyeModeUIPanel"), "uiCamera", "ModeBtn");
        }

        [Fact] // J19: an IMAX film tapped in naked-eye mode asks to go to VR first, and naked-eye mode is refused in the IMAX scene
        public void ImaxFromNakedEyeAsksForVrAndTheImaxSceneRefusesNakedEye()
        {
            var app = GvrMain(out _);
            Assert.Contains("OkBtn", app.Do("click ContentThumbItem_901/Poster0", "wait 3", "show CopyRightPanel"));
            Assert.Equal(None + "CopyRightPanel\nMainScene\n", app.Do("click CopyRightPanel/CancelBtn", "show CopyRightPanel", "scene"));
            Assert.Equal("PlaySceneIMAX\nSceneBGManager\n", app.Do("click ContentThumbItem_901/Poster0", "wait 3", "click CopyRightPanel/OkBtn", "wait 10", "scene", "show SceneBGManager"));
            Assert.StartsWith("FilmCopyRightPrompt", app.Do("key nakedeye", "show FilmCopyRightPrompt"));
            Assert.Contains("vrCamera", app.Do("show Global"));
            Assert.Equal(None + "FilmCopyRightPrompt\n", app.Do("wait 4", "show FilmCopyRightPrompt"));
        }
    }
}
