using Stubs;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    // J17 user centre, J18 app centre and all apps, J22 products: from the start, as a person uses them
    [Collection("app")]
    public class UserAppsProductsJobsTests
    {
        [Fact]
        public void UserCentrePagesProfileKeptAfterRestartViewerNoticeAndLogout()
        {
            var app = App.Start();
            Assert.Contains("username | \"游客\"\n  userCenter | image guestIcon", app.Do("wait 30", "show UserBtn"));
            Assert.Contains("Btn_Close", app.Do("click noticeBtn", "show NoticeDetail"));
            Assert.Contains("no active object", app.Do("click NoticeDetail/Btn_Close", "show NoticeDetail"));
            app.LogIn("13800000017");
            Assert.Contains("username | \"13800000017\"\n  userCenter | image userIcon", app.Do("show UserBtn"));
            Assert.Contains("\"关于\"", app.Do("click UserBtn", "wait 1", "show UserCenter"));
            foreach (var (item, page, seen, back) in new[] { ("播放历史", "ViewHistory", "BackMenuBtn", "ViewHistory/BackMenuBtn"), ("收藏管理", "CollectionContent", "BackMenuBtn", "CollectionContent/BackMenuBtn"),
                ("产品订购", "ProductCenter", "txtTitle | \"超级VIP会员\"", "root/btnClose"), ("关于", "About", "versionNum | \"1.0.0\"", "clossBtn") })
            {
                Assert.Contains(seen, app.Do("click " + item, "wait 2", "show " + page));
                Assert.Contains("PhoneNumberText | \"13800000017\"", app.Do("click " + back, "wait 1", "show UserCenter"));
            }
            app.Do("click collectionBtn", "wait 1", "type nicknameInput 小明", "click manToggle", "click userinfoPanel/nextPageBtn", "click headportraitToggleParent/7", "click submissionButton");
            app = app.Restart();
            string info = app.Do("wait 30", "click collectionBtn", "wait 1", "show userinfoPanel");
            Assert.Contains("nicknameInput | input \"小明\"", info);
            Assert.Contains("manToggle | on", info);
            Assert.Contains("headportraitImage | image headportrait_7", info);   // an avatar of the second page
            info = app.Do("click userinfoPanel/nextPageBtn", "click submissionButton", "show userinfoPanel");   // paging keeps the head chosen, one marked
            Assert.Contains("6 | off\n      Child0 | image headportrait_6\n    7 | on", info);
            Assert.Contains("headportraitImage | image headportrait_7", info);
            Assert.Contains("privacyPolicyClseBtn", app.Do("click btnLogout", "wait 1", "click PrivacyPolicyBtn", "show Body"));
            Assert.Contains("username | \"\"", app.Do("click privacyPolicyClseBtn", "show UserBtn"));
            Assert.Contains("您还未同意用户协议/隐私政策", app.Do("type userNameInputField_VR 13800000017", "type verifyCodeInputField_VR 123456", "click loginButton", "show MessageBoxCanvas(Clone)"));
        }

        [Fact]
        public void AllAppsInPagesOpenOneAndUninstallOnlyAfterConfirm()
        {
            var app = App.Start();
            string page1 = app.Do("wait 30", "click TopBar/AppManager", "wait 1", "show AllAppsUI");
            Assert.Contains("App11\n      AppIcon\n      AppName | \"Sketch 3D\"", page1);
            Assert.Contains("PageText | \"1/2\"", page1);
            Assert.Contains("App1\n      AppIcon\n      AppName | \"Star Map\"", app.Do("click NextPageBtn", "show AllAppsUI"));
            app.Do("click App1");
            Assert.Equal("startActivity com.example.starmap", AndroidDevice.Asked[AndroidDevice.Asked.Count - 1]);
            Assert.Contains("OkBtn", app.Do("click DeleteBtn", "click App0", "show PopSure"));
            Assert.Contains("\"Fitness Box\"", app.Do("click CancelBtn", "show AllAppsUI"));
            string after = app.Do("click App0", "click OkBtn", "wait 1", "show AllAppsUI");
            Assert.DoesNotContain("Fitness Box", after);
            Assert.Contains("App0\n      DeleteState\n      AppIcon\n      AppName | \"Star Map\"", after);
            string first = app.Do("click App0", "click OkBtn", "wait 1", "show AllAppsUI");   // the last page emptied: back on the first
            Assert.DoesNotContain("Star Map", first);
            Assert.Contains("App11\n      DeleteState\n      AppIcon\n      AppName | \"Sketch 3D\"", first);
        }

        [Fact]
        public void UnpaidVodOpensProductsOrderIsRefusedAndPaidVodPlays()
        {
            var app = App.LoggedIn("13800000022");
            string popup = app.Do("click ContentThumbItem_901/Poster1/buttons/Btn_play", "wait 3", "show mProductListView");
            Assert.Contains("txtProductName | \"VIP会员\"\n      txtPriceEx | \"限时 ：15元/月\"\n      txtOrgPrice | \"原价 ：20元/月\"", popup);
            Assert.Contains("txtProductName | \"超级VIP会员\"", popup);
            Assert.Contains("btnBuy | \"立即订购\"", popup);
            string buy = app.Do("click Item_2/1", "click btnBuy", "wait 2", "show mProductPurchaseView");
            Assert.Contains("btnOrder | \"立即开通\"", buy);
            Assert.Contains("txtUserId | \"当前账号：13800000022\"", buy);
            Assert.Contains("txtPriceEx | \"限时：198元/年\"", buy);
            Assert.Contains("产品订购失败!", app.Do("click mProductPurchaseView/btnOrder", "wait 1", "show MessageBoxCanvas(Clone)"));
            StubServer.Answers["/video/p/Stg_queryProduct.jsp"] = "{\"productList\":[{\"productPriceEx\":\"19800\",\"productPriceUnit\":\"元/年\",\"productCfmInfo\":\"确认订购\"}]}";
            try { buy = app.Do("click mProductPurchaseView/btnClose", "click btnBuy", "wait 2", "show mProductPurchaseView"); }   // a product with no rules
            finally { StubServer.Answers.Clear(); }
            Assert.Contains("txtRemark | \"确认订购\"", buy);
            Assert.Contains("txtPriceEx | \"价格：198元/年\"", buy);
            StubServer.MarkPaid("13800000022", "P1001");
            Assert.StartsWith("PlayScene", app.Do("click Item_2/btnClose", "click ContentThumbItem_901/Poster1/buttons/Btn_play", "wait 5", "scene"));
        }

        [Fact]
        public void ProductCentreListsPaidProductsWithUnsubscribe()
        {
            StubServer.MarkPaid("13800000023", "P1001");
            StubServer.MarkPaid("13800000023", "P1002");
            var app = App.LoggedIn("13800000023");
            string list = app.Do("click UserBtn", "wait 1", "click 产品订购", "wait 2", "show ProductCenter");
            string[] items = list.Split("ProductItem_");
            Assert.Matches("^0\n      btnAction \\| \"退订\"\n(.*\n)*      m_Toggle \\| on\n(.*\n)*      txtTitle \\| \"VIP会员\"", items[1]);
            Assert.Matches("^1\n      loader.*\n      m_Toggle \\| off\n", items[2]);   // a yearly product once ordered has no action
            Assert.DoesNotContain("单片点播", list);
            string pop = app.Do("click ProductItem_0/btnAction", "wait 2", "show mPopView");
            Assert.Contains("btnOrder | \"立即退订\"", pop);
            Assert.Contains("产品退订成功!", app.Do("click mPopView/btnOrder", "wait 2", "show MessageBoxCanvas(Clone)"));
            Assert.Contains("ProductItem_0\n      btnAction | \"订购\"", app.Do("show ProductCenter"));
            Assert.Matches("m_Toggle \\| off(.*\n)*.*m_Toggle \\| on", app.Do("click ProductItem_1/m_Toggle", "show ProductCenter"));   // one picked at a time
        }
    }
}
