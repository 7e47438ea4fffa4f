using System;
using System.Linq;
using Stubs;
using UnityEngine;
using WelvaVan;
using Xunit;

namespace AssemblyCSharp.Tests
{
    // J24 bullet chat in a play scene, J25 the reports that playing sends
    [Collection("app")]
    public class BulletReportJobsTests
    {
        const string Play = "click ContentThumbItem_901/Poster0/buttons/Btn_play";

        /// <summary>Today's viewing seconds that the server has for the app's user, asked through the app's own call.</summary>
        static int Viewed()
        {
            string today = DateTime.Now.ToString("yyyyMMdd");
            ViewQueryTimeReturnData got = null;
            APIHelper.Instance.SendViewQueryTime(new ViewQueryTimeRequestData { source = 1, since = today, until = today }, d => got = d);
            Host.Run(0.5f);
            return got.data.duration;
        }

        [Fact]
        public void BulletsComeInAndOnesOwnWithEmojiWithinTheLimitIsShownPolledAndSeenByAnotherStart()
        {
            var app = App.Start(); // a guest: a second start plays from the beginning
            Assert.Contains("ConText | \"开场太震撼了\"", app.Do("wait 30", Play, "wait 3", "show BulletShow"));
            Assert.Contains("\"开场太震撼了\"", app.Do("click PlayAndPauseBtn", "wait 3", "show BulletMsgParent", "click PlayAndPauseBtn"));   // paused: bullets stay
            Assert.Contains("EmojiImg | image e08", app.Do("click VodMenuBtn", "type CommonInputPopUI/inputField 好看666", "key return", "click EmojAndInputBtn", "show EmojiParent"));
            app.Do("click EmojiParent/EmojiBtn(Clone)", "click InputFieldBtn", "type CommonInputPopUI/inputField 一二三四五六七八九十", "key return");
            const string own = "botImg | image selfFrame\n      ConText | \"好看666<sprite name=e01>一二三四五六七八\"";
            Assert.Contains(own, app.Do("click SendBtn", "wait 1", "show BulletShow"));
            Assert.Contains("ConText | \"看了3遍<sprite name=e01>\"", app.Do("wait 62", "show BulletShow"));
            app = app.Restart();
            Assert.Contains(own, app.Do("wait 30", Play, "wait 5", "show BulletShow"));
        }

        [Fact]
        public void EmptyMessageStaysVoiceTypesColoursNeedTheirProductAndBulletsTurnOff()
        {
            const string phone = "13800000242";
            var app = App.LoggedIn(phone);
            Assert.Contains("SendBtn", app.Do(Play, "wait 3", "click VodMenuBtn", "click SendBtn", "show BulletInput"));
            Assert.Contains("input \"语音弹幕\"", app.Do("click RecordBtn", "say 语音弹幕", "show BulletInput/InputField"));
            Assert.Contains("您不是超级VIP", app.Do("click ColorBtn", "click vipColorsTran/ColorBtn(Clone)", "show PromptObj"));
            string off = app.Do("click BulletTogBtn", "wait 5", "show ImaxUI");
            Assert.Contains("VodMenuBtn | not interactable", off);
            Assert.DoesNotContain("BulletMsg(Clone)", off);
            Assert.DoesNotContain("not interactable", app.Do("click BulletTogBtn", "show VodMenuBtn"));
            StubServer.MarkPaid(phone, "P1002");
            app.Do("click BackBtn", "wait 2", Play, "wait 3", "click VodMenuBtn", "click ColorBtn", "click vipColorsTran/ColorBtn(Clone)");
            Assert.Contains("no active object", app.Do("show PromptObj"));
            app.Do("click InputFieldBtn", "type CommonInputPopUI/inputField 金色", "key return", "click SendBtn", "click VodMenuBtn", "click ColorBtn",
                "click comColorsTran/ColorBtn(Clone)", "click InputFieldBtn", "type CommonInputPopUI/inputField 白色", "key return", "click SendBtn", "wait 2");
            var gold = UnityEngine.Object.FindObjectsOfType<BulletMsgUI>().Single(m => m.ConText.text == "金色");
            Assert.Equal("#FFD700".HexToColor(), gold.ConText.colorGradientPreset.topLeft);   // one's gold message stays gold beside a white one
        }

        [Fact]
        public void PlayingReportsTheActionAndTraceAndUploadsViewingTimeKeepingAFailedUploadForLater()
        {
            const string phone = "13800000251";
            var app = App.LoggedIn(phone);
            app.Do(Play, "wait 65");
            Assert.Contains(StubServer.Reports(phone), x => x.Contains("useraction.jsp?actiontype=10&Contentid=m01"));
            Assert.Contains(StubServer.Reports(phone), x => x.Contains("recordtype=4&channel=m01"));
            int first = Viewed();
            Assert.InRange(first, 55, 65);
            StubServer.ExpireGatewayTokens();
            app.Do("wait 60", "click BackBtn", "wait 2");
            Assert.Contains(StubServer.Reports(phone), x => x.Contains("recordtype=5&channel=m01") && !x.Contains("endTime=0"));
            app.Restart().Do("wait 30", Play, "wait 10");
            Assert.InRange(Viewed(), first + 55, first + 65);
        }
    }
}
