using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using Stubs;
using UnityEngine;
using WelvaVan;
using Xunit;

namespace AssemblyCSharp.Tests
{
    // J27-J30 (issue 17): signing and timestamps, posters and GIFs, message boxes, the scripts' own test screens
    [Collection("app")]
    public class UtilityScreensJobsTests
    {
        [Fact]
        public void ProductOrderCarriesItsTimestampSignedWithSha256ThenMd5()
        {
            var app = App.Start();
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", MD5Utils.GenerateMD5("abc"));
            // many orders: the clock turns to the next millisecond between two reads of it only now and then
            for (int i = 0; i < 1000; i++) { APIHelper.Instance.SubProduct("P1002", 2, "m02"); APIHelper.Instance.UnsubscribeProduct("P1002", 2); }
            app.Do("wait 1");
            Func<string, string> sign = ts => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(Convert.ToHexString(SHA256.HashData(
                Encoding.UTF8.GetBytes(ts + Convert.ToBase64String(Encoding.UTF8.GetBytes("P10022")) + "STG_SIGN_SALT_PLACEHOLDER"))))));
            foreach (string path in new[] { "/video/p/Stg_subProduct.jsp", "/video/p/Stg_unSubProduct.jsp" })
                foreach (var q in StubServer.Requests(path).TakeLast(1000).Select(HttpUtility.ParseQueryString))
                {
                    Assert.Equal(sign(q["timestamp"]), q["sign"]);   // the sign of the very timestamp sent
                    Assert.Null(q["contentId"]);
                }
        }

        [Fact]
        public void TimestampsAreUnixMillisecondsAndConvertBackToLocalTime()
        {
            App.Start();
            long ms = APIHelper.Instance.CurrentTimeStamp;
            Assert.InRange(DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() - ms, 0, 1000);
            DateTime t = APIHelper.Instance.GetTime(ms, true);
            Assert.InRange((DateTime.Now - t).TotalSeconds, 0, 1);
            Assert.Equal(t.AddTicks(-(t.Ticks % TimeSpan.TicksPerSecond)), APIHelper.Instance.GetTime(ms / 1000));
        }

        [Fact]
        public void PostersLoadOnceFromTheServerAMissingOneShowsNotFoundAndAGifLoads()
        {
            var app = App.Start();
            app.Do("wait 30", "click ChannelNaviItem_1/Button", "wait 5", "click template_901_1/SubChannelBar/ScrollView/SubChannel_1", "wait 5");
            int asked = StubServer.Requests("/pic/m01.png").Count, gifs = StubServer.Requests("/pic/m06.gif").Count;
            string shown = app.Do("click template_901_1/SubChannelBar/ScrollView/SubChannel_0", "wait 5", "show template_901_1/ContentThumbItem_901");
            Assert.Matches("\"星际迷航\"\n *Picture \\| picture 16x9\n", shown);
            Assert.Equal(asked, StubServer.Requests("/pic/m01.png").Count);
            Assert.Equal(gifs, StubServer.Requests("/pic/m06.gif").Count);
            Assert.Matches("\"极速追击\"\n *Picture \\| picture notfound\n", shown);
            Assert.Matches("\"海底世界\"\n *Picture \\| picture http://aikanvod.miguvideo.com/pic/m06.gif\n", shown);
        }

        [Fact]
        public void ToastsLeaveAfterTheirTimeAndTheOneBelowShowsAgain()
        {
            var app = App.Start();
            app.Do("wait 30", "click UserBtn", "wait 1", "type userNameInputField_VR 23800138000", "click loginButton");
            Assert.Contains("\"手机号不正确，请输入正确的手机号码!\"", app.Do("show MessageBoxCanvas(Clone)"));
            string top = app.Do("wait 1", "type userNameInputField_VR 13800138000", "click loginButton", "show MessageBoxCanvas(Clone)");
            Assert.Contains("验证码为空", top);
            Assert.DoesNotContain("手机号不正确", top);
            Assert.Contains("验证码为空", app.Do("wait 2.5", "show MessageBoxCanvas(Clone)"));
            Assert.Contains("手机号不正确", app.Do("wait 1", "show MessageBoxCanvas(Clone)"));
            Assert.Equal("MessageBoxCanvas(Clone)\n", app.Do("wait 3", "show MessageBoxCanvas(Clone)"));
        }

        [Fact]
        public void ButtonBoxesCallBackWithTheButtonPressedAndTheAlertCloses()
        {
            var app = App.Start();
            app.Do("wait 30");
            string pressed = "";
            MessageBox.Instance.ShowOneBtnBox("请登录后进行收藏!", Color.white, () => pressed += "ok;", "知道了");
            MessageBox.Instance.ShowTwoBtnBox("确定退订吗？", Color.white, () => pressed += "yes;", () => pressed += "no;");
            Assert.DoesNotContain("收藏", app.Do("show MessageBoxCanvas(Clone)"));
            string one = app.Do("click btn_cancel", "show MessageBoxCanvas(Clone)");
            Assert.Equal("no;", pressed);
            Assert.DoesNotContain("TwoButtonBox", one);
            Assert.Contains("\"知道了\"", one);
            Assert.Equal("MessageBoxCanvas(Clone)\n", app.Do("click btn_confirm", "show MessageBoxCanvas(Clone)"));
            Assert.Equal("no;ok;", pressed);
            UIAlertBox.Show("网络异常");
            Assert.Contains("\"网络异常\"", app.Do("wait 0.1", "show MainUI/UIAlert(Clone)"));
            Assert.StartsWith("no active object", app.Do("click UIAlert(Clone)/btnOK", "show UIAlert(Clone)"));
        }

        [Fact]
        public void TestScreensRunInTheirOwnScenesAndTheirButtonsCallTheServer()
        {
            var app = App.Start("--scene", "APIToolScene");
            Assert.Contains("[Step1 登录EDS]\n", app.Do("wait 5", "show"));
            Assert.Contains("vodId=126122720", string.Join(" ", StubServer.Requests("/video/p/Stg_vodDetails.jsp")));
            Assert.Equal("126122720", Global.Instance.CurrentVODDetail.vodInfo.vodId);   // TestScene's detail step ran
            int eds = StubServer.Requests("/EDS/JSON/Login").Count, sub = StubServer.Requests("/video/p/Stg_subProduct.jsp").Count;
            app.Do("click Step1 登录EDS", "click 订购产品", "click 添加书签-不可用", "wait 1");
            Assert.Equal(eds + 1, StubServer.Requests("/EDS/JSON/Login").Count);
            Assert.Contains("productId=12312323", StubServer.Requests("/video/p/Stg_subProduct.jsp").Skip(sub).Single());
            Assert.Equal("TestWebViewLoadMenu\nTestGlob\nEventSystem\n", App.Start("--scene", "TestGlob").Do("wait 1", "scene", "show"));
        }
    }
}
