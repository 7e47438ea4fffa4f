using Xunit;

namespace AssemblyCSharp.Tests
{
    // J1: the start, from InitScene, as a person sees it
    [Collection("app")]
    public class StartTests
    {
        [Fact]
        public void PicoBuildBootsIntoMainSceneWithTheServersChannelsAndPosters()
        {
            var app = App.Start();
            string shown = app.Do("wait 30", "scene", "show");
            Assert.StartsWith("MainScene\n", shown);
            foreach (string s in new[] { "\"精选\"", "\"电影\"", "\"VR全景\"", "\"剧集综艺\"", "\"直播\"", "\"重磅推荐\"", "\"星际迷航\"", "\"深海奇遇\"" })
                Assert.Contains(s, shown);
        }

        [Fact]
        public void GvrBuildShowsThePrivacyAgreementFirst()
        {
            var app = App.Start("--build-config", App.Config(EquipmentModel.GVR));
            Assert.Equal("InitScene\n", app.Do("wait 5", "scene"));
            Assert.Contains("agreeBtn", app.Do("show paPanel"));
        }
    }
}
