using System.Linq;
using System.Text.RegularExpressions;
using Stubs;
using UnityEngine;
using WelvaVan;
using Xunit;

namespace AssemblyCSharp.Tests
{
    // J2-J8: the init panels, the upgrade, the logins and the host app's launch, as a person sees them
    [Collection("app")]
    public class StartLoginJobsTests
    {
        static readonly string gvr = App.Config(EquipmentModel.GVR);
        /// <summary>A GVR start whose user has agreed, at the init panels.</summary>
        static App Agreed(params string[] args)
        {
            var app = App.Start(new[] { "--build-config", gvr }.Concat(args).ToArray());
            app.Do("wait 5", "click toggle", "click agreeBtn", "wait 20");
            return app;
        }

        [Fact] // J2
        public void PrivacyAgreementWantsTheTickIsKeptAndDisagreeQuits()
        {
            var app = App.Start("--build-config", gvr);
            Assert.Contains("请同意用户协议/隐私政策", app.Do("wait 5", "click agreeBtn", "show tipPanel"));
            Assert.Contains("agreementBackBtn", app.Do("click agreementBtn", "show privacyAgreementPanel"));
            Assert.DoesNotContain("agreementBackBtn", app.Do("click agreementBackBtn", "show privacyAgreementPanel"));
            app.Do("click disagreeBtn");
            Assert.True(app.Session.Ended);
            app = app.Restart("--build-config", gvr);
            Assert.Contains("guestButton", app.Do("wait 5", "click toggle", "click agreeBtn", "wait 20", "show InitUIPanelManager"));
            string shown = app.Restart("--build-config", gvr).Do("wait 20", "show InitUIPanelManager");
            Assert.DoesNotContain("paPanel", shown);
            Assert.Contains("guestButton", shown);
        }

        [Fact] // J3
        public void ModeCarouselHeadsetChoiceAndTipAreKept()
        {
            var app = Agreed();
            string model = app.Do("click guestButton", "wait 2", "show modelPanel");
            Assert.Contains("\"VR眼镜\"", model);
            Assert.Contains("\"Pico C\"", model);
            Assert.Contains("\"分体式眼镜\"", app.Do("click leftScrolBtn", "wait 1", "show modelName"));
            Assert.Contains("当前模式 仅限华为手机使用", app.Do("click loginBtn", "show tipPanel"));
            Assert.Contains("\"裸眼模式\"", app.Do("click rightScrolBtn", "wait 1", "click rightScrolBtn", "wait 1", "show modelName"));
            Assert.Contains("\"Nolo N1\"", app.Do("click changeEquipmentBtn", "click NoloN1", "click savebtn", "show equipmentName"));
            Assert.Equal("MainScene\n", app.Do("click loginBtn", "wait 20", "scene"));
            model = app.Restart("--build-config", gvr).Do("wait 20", "click guestButton", "wait 2", "show modelPanel");
            Assert.Contains("\"裸眼模式\"", model);
            Assert.Contains("\"Nolo N1\"", model);
        }

        [Fact] // J4
        public void StartOffersTheUpgradeIgnoredOnceOrForcedThenInstalled()
        {
            try
            {
                StubServer.Upgrade = UpgradeMode.Optional;
                var app = Agreed();
                Assert.Contains("cancelUpdataBtn", app.Do("show updatePanel"));
                Assert.StartsWith("no active object", app.Do("click IgnoreUpdataBtn", "show updatePanel"));
                app = app.Restart("--build-config", gvr);
                Assert.StartsWith("no active object", app.Do("wait 25", "show updatePanel"));
                StubServer.Upgrade = UpgradeMode.Forced;
                app = app.Restart("--build-config", gvr);
                string panel = app.Do("wait 25", "show updatePanel");
                Assert.Contains("updateBtn", panel);
                Assert.DoesNotContain("IgnoreUpdataBtn", panel);
                panel = app.Do("click updateBtn", "wait 1", "show updatePanel");
                Assert.Contains("textProgress | \"100%\"", panel);
                Assert.Contains("正在安装", panel);
                Assert.Contains(AndroidDevice.Asked, a => a.StartsWith("installApp "));
            }
            finally { StubServer.Upgrade = UpgradeMode.None; }
        }

        [Fact] // J4, the About page
        public void AboutShowsTheVersionAndChecksForAnUpgrade()
        {
            try
            {
                var app = Agreed("--network", "mobile");
                app.Do("click loginBtn", "wait 20", "click UserBtn", "wait 1", "click 关于", "wait 1");
                Assert.Contains("versionNum | \"1.0.0\"", app.Do("show About"));
                Assert.Contains("tipsBtn", app.Do("click checkBtn", "wait 2", "show About"));
                StubServer.Upgrade = UpgradeMode.Optional;
                string about = app.Do("click tipsBtn", "click checkBtn", "wait 2", "click versionFoundedUI/updateBtn", "wait 1", "show About");
                Assert.Contains("textProgress | \"100%\"", about);
                Assert.Contains("正在安装", about);
            }
            finally { StubServer.Upgrade = UpgradeMode.None; }
        }

        [Fact] // J5
        public void GuestFirstThenTheSavedUserAgainAndALostSessionLogsInAnew()
        {
            var app = App.Start();
            Assert.Contains("\"游客\"", app.Do("wait 30", "show UserBtn"));
            app.LogIn("13800138005");
            app = app.Restart();
            Assert.Contains("\"13800138005\"", app.Do("wait 30", "show UserBtn"));
            Global.Instance.SessionId = "gone"; // a session the server does not know
            EPGHeartBeatManager.Instance.MTimer_Elapsed(null, null); // the heartbeat's time comes
            Assert.Contains("\"13800138005\"", app.Do("wait 2", "show UserBtn"));
            Assert.NotEqual("gone", Global.Instance.SessionId);
        }

        [Fact] // J6, the init login panel (GVR)
        public void InitPanelPhoneLoginChecksTheNumberCountsDownAndShowsTheUser()
        {
            var app = Agreed();
            Assert.Contains("手机号不正确", app.Do("type userNameInputField_Nor 2380013800", "click smsButton", "show tipPanel"));
            string panel = app.Do("type userNameInputField_Nor 13900139006", "click smsButton", "wait 1", "show loginPanel");
            Assert.Contains("smsButton | not interactable", panel);
            Assert.Matches("sendButtonText \\| \"\\d+s\"", panel);
            Assert.Contains("验证码为空", app.Do("click loginButton", "show tipPanel"));
            Assert.Contains("\"13900139006\"", app.Do("type verifyCodeInputField_Nor 654321", "click loginButton", "wait 5", "show textAccount"));
            Assert.Contains("\"13900139006\"", app.Do("click loginBtn", "wait 20", "show UserBtn"));
        }

        [Fact] // J6, the main UI (Pico), and log out
        public void MainUiPhoneLoginChecksItsInputsShowsTheUserAndLogsOut()
        {
            var app = App.Start();
            app.Do("wait 30", "click UserBtn", "wait 1");
            Assert.Contains("手机号为空", app.Do("click sendButton", "show MessageBoxCanvas(Clone)"));
            Assert.Contains("您还未同意用户协议/隐私政策", app.Do("type userNameInputField_VR 13800138007", "type verifyCodeInputField_VR 123456",
                "click loginButton", "show MessageBoxCanvas(Clone)"));
            StubServer.Answers["/EPG/JSON/DalnoLioAuthenticate"] = "<html>busy</html>";   // a sign-in answered with no session in it
            try { Assert.Contains("username | \"游客\"", app.Do("click isAgree", "click loginButton", "wait 5", "show UserBtn")); }
            finally { StubServer.Answers.Clear(); }
            string main = app.Do("click loginButton", "wait 5", "show MainUI");
            Assert.Contains("username | \"13800138007\"", main);
            Assert.Contains("PhoneNumberText | \"13800138007\"", main);
            Assert.Contains("\"精选\"", main);
            main = app.Do("click CloseBtn", "click collectionBtn", "wait 1", "click btnLogout", "wait 1", "show MainUI");
            Assert.Contains("UserLoginUI", main);
            Assert.Contains("username | \"\"", main);
            Assert.Contains("username | \"游客\"", app.Restart().Do("wait 30", "show UserBtn"));   // the next start is a guest's
        }

        [Fact] // J7
        public void MobileNetworkLogsInTheCarriersNumberInPlaceOfTheOldestDevice()
        {
            var app = App.Start("--network", "mobile");
            AndroidDevice.Mac = "02:00:00:00:00:07";
            Assert.Contains("\"13800000004\"", app.Do("wait 30", "show UserBtn"));
            string devices = null;
            APIHelper.Instance.GetDeviceList("13800000004", (s, e, d, rq, rs) => devices = rs.text);
            app.Do("wait 1");
            Assert.Contains("dev-02:00:00:00:00:07", devices);
            Assert.DoesNotContain("dev-TV-01", devices);
            Assert.Equal(2, Regex.Matches(devices, "\"ID\"").Count);
            app = app.Restart("--network", "mobile");
            AndroidDevice.Mac = "02:00:00:00:00:08";
            StubServer.Answers["/VSP/V3/QueryDeviceList"] = "{}";   // a device list answered with no list
            try { Assert.Contains("\"游客\"", app.Do("wait 30", "show UserBtn")); }
            finally { StubServer.Answers.Clear(); }
        }

        static string User(string id) { return "{\"userID\":\"" + id + "\"}"; }   // the host signs its user in
        static string Launch(string call, string vod = "m01") { return "{\"userInfo\":" + User("13600136008") + ",\"videoInfo\":{\"callType\":\"" + call + "\",\"vodId\":\"" + vod + "\",\"visualType\":\"1\"}}"; }

        [Fact] // J8
        public void HostAppHandsInItsUserThenANewOneAndTheVideoItNames()
        {
            string cfg = App.Config(EquipmentModel.GVRSDK);
            var app = App.Start("--build-config", cfg, "--host-info", Launch("0"));
            string main = app.Do("wait 30", "scene", "show MainUI");
            Assert.StartsWith("MainScene\n", main);
            Assert.Contains("username | \"13600136008\"", main);
            Assert.Contains("\"精选\"", main);
            Assert.Contains("\"13500135008\"", app.Do("user " + User("13500135008"), "click UserBtn", "wait 1", "show PhoneNumberText"));
            app = app.Restart("--build-config", cfg, "--host-info", Launch("1"));
            Assert.Equal("PlaySceneIMAX\n", app.Do("wait 30", "scene"));
            int asked = StubServer.Requests("/video/p/Vr_vodDetails.jsp").Count;
            app.Restart("--build-config", cfg, "--host-info", Launch("1", "m404")).Do("wait 10");   // a film the server doesn't have: asked again a few times, not on and on
            Assert.InRange(StubServer.Requests("/video/p/Vr_vodDetails.jsp").Count - asked, 1, 4);
        }
    }
}
