using System;
using System.Text.RegularExpressions;
using RenderHeads.Media.AVProVideo;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    // J20 playback and its bars, J21 episodes and variety dates, J23 the play scene's detail and lists, J26 live
    [Collection("app")]
    public class PlaybackJobsTests
    {
        const string Poster = "click template_901_0/ContentThumbItem_901/Poster";  // 0 星际迷航, 2 逐梦青春 (4 episodes), 3 周末欢乐秀, 4 雪山之巅, 5 沙漠之旅
        const string Play = "/buttons/Btn_play";
        /// <summary>The seconds of the first hh:mm:ss shown, within a day.</summary>
        static int Secs(string shown) { return (int)TimeSpan.Parse(Regex.Match(shown, @"\d\d:\d\d:\d\d").Value).TotalSeconds; }

        [Fact]
        public void ImaxVrBarPlaysPausesSeeksAndSetsRateVolumeScreenLightAndLock()
        {
            var app = App.Start();
            app.Do("wait 30");
            AndroidDevice.Volume = 20;
            Assert.Equal("PlaySceneIMAX\n", app.Do(Poster + 0 + Play, "wait 10", "scene"));
            Assert.Contains("UIControlBar | scale 0", app.Do("show UIControlBar"));
            Assert.StartsWith("UIControlBar\n", app.Do("key touchpad", "show UIControlBar"));
            int t = Secs(app.Do("show Text_CurrentTime"));
            Assert.InRange(Secs(app.Do("wait 5", "show Text_CurrentTime")), t + 4, t + 6);
            Assert.Contains("PlayOff", app.Do("click PlayAndPauseBtn", "show PlayMenu"));
            t = Secs(app.Do("wait 1", "show Text_CurrentTime"));
            Assert.Equal(t, Secs(app.Do("wait 5", "show Text_CurrentTime")));
            Assert.Contains("PlayOn", app.Do("click PlayAndPauseBtn", "show PlayMenu"));
            Assert.StartsWith("LoadingBar", app.Do("click TimeSlider", "show LoadingBar"));
            string bar = app.Do("wait 1", "show PlayMenu");
            Assert.InRange(Secs(bar), 300, 302);
            Assert.Contains("TimeSlider | slider 0.5", bar);
            Assert.Contains("Rate_1.5\n    On", app.Do("click SetBtn", "click Rate_1.5", "show LevelGroup"));
            t = Secs(app.Do("show Text_CurrentTime"));
            Assert.InRange(Secs(app.Do("wait 10", "show Text_CurrentTime")), t + 14, t + 16);
            Assert.Contains("VolumeSlider | slider 0.2", app.Do("click SetBtn", "show VolumeSlider"));
            bar = app.Do("click VolumeSlider", "click ScreenSlider", "click SetBtn", "click SetBtn", "show PlayMenu");
            Assert.Contains("VolumeSlider | slider 0.5", bar);
            Assert.Equal(50, AndroidDevice.Volume);
            Assert.Contains("ScreenSlider | slider 0.5", bar);
            Assert.DoesNotContain("IMAXCinema", app.Do("click LightBtn", "show"));
            Assert.Contains("IMAXCinema", app.Do("click LightBtn", "show"));
            bar = app.Do("click LockScreenBtn", "show");
            Assert.Contains("LockOn", bar);
            Assert.Contains("LightOff", bar);   // the light goes off while locked
            Assert.DoesNotContain("IMAXCinema", bar);
            Assert.Equal("MainScene\n", app.Do("click BackBtn", "wait 3", "scene"));
        }

        [Fact]
        public void FlatBarInImaxSeeksSetsSpeedDeletesATypedBracketAndLeaves()
        {
            var app = App.Start("--build-config", App.Config(EquipmentModel.GVR));
            app.Do("wait 5", "click toggle", "click agreeBtn", "wait 10", "click guestButton", "wait 5", "click loginBtn", "wait 20");
            string bar = app.Do(Poster + 0 + Play, "wait 5", "key a", "wait 2", "show normalUI");
            Assert.Contains("Play2D", bar);
            Assert.Contains("txtTitle | \"星际迷航\"", bar);
            Assert.InRange(Secs(app.Do("click videoTimeSlider", "wait 1", "show Play2D/Text_CurrentTime")), 300, 302);
            Assert.Contains("Rate_2.0\n    On", app.Do("click speedBtn", "click speedTransform/Rate_2.0", "show speedTransform"));
            Assert.Contains("ContentText | \"好看\"", app.Do("click BulletBtn", "type NakeCommonInputPopUI/inputField 好看>", "key return", "click DeleteBtn", "show NakeInputField"));
            Assert.Equal("MainScene\n", app.Do("click Play2D/ExitBtn", "wait 3", "scene"));
        }

        [Fact]
        public void SphereScenesTakeTheStereoModeOfTheFormatAndHaveNoLightOrLock()
        {
            var app = App.Start();
            Assert.Equal("PlayScene180\n", app.Do("wait 30", Poster + 5 + Play, "wait 5", "scene"));
            Assert.Equal((1, 0), (Shader.GetGlobalInt("_isLeftRight"), Shader.GetGlobalInt("_isUpDown")));
            Assert.Equal("LightBtn is not interactable\n", app.Do("click LightBtn"));
            Assert.Equal("PlayScene360\n", app.Do("click BackBtn", "wait 3", Poster + 4 + Play, "wait 5", "scene"));
            Assert.Equal((0, 0), (Shader.GetGlobalInt("_isLeftRight"), Shader.GetGlobalInt("_isUpDown")));
        }

        [Fact]
        public void SeriesSkipsTheOpeningPlaysThePickedEpisodeAndTheNextWithATipNearTheEnd()
        {
            var app = App.Start();
            MediaPlayer.NominalLength = 60;   // a short video (the device resets it at each start)
            string list = app.Do("wait 30", Poster + 2 + Play, "wait 1", "show episodesItemParent");
            Assert.Matches("1 \\| on(.|\n)*\"4\"", list);
            Assert.InRange(Secs(app.Do("show Text_CurrentTime")), 5, 7);
            Assert.Contains("2 | on", app.Do("click episodesItemParent/2", "wait 1", "show episodesItemParent"));
            Assert.Contains("3 | on", app.Do("click NextBtn", "wait 1", "show episodesItemParent"));
            Assert.Contains("\"即将播放: 逐梦青春  第4集\"", app.Do("wait 46", "show NextTip"));
            Assert.Contains("4 | on", app.Do("wait 6", "show episodesItemParent"));
        }

        [Fact]
        public void LongSeriesListsItsEpisodesInTabsOfTwenty()
        {
            var app = App.Start();
            app.Do("wait 30", "click ChannelNaviItem_3/Button", "wait 3", "click template_901_3/ContentThumbItem_901/Poster2" + Play, "wait 5");
            Assert.Contains("Label | \"21-25\"", app.Do("show episodesCountParent"));
            string list = app.Do("click episodesCountParent/21-40", "wait 1", "click episodesItemParent/3", "wait 3", "show episodesItemParent");
            Assert.Contains("3 | on\n    Background\n      Checkmark\n    Label | \"23\"", list);
            Assert.DoesNotContain("\"6\"", list);
            Assert.Contains("\"山海奇谭\"", app.Do("click detailToggel", "show detailPanel/txtTitle"));
            app.Do("click BackBtn", "wait 3", "click searchBtn", "wait 3", "type searchInputField_VR 百川长歌", "key return", "wait 3", "click Result0" + Play, "wait 5");
            list = app.Do("click nextPageBtn", "click episodesCountParent/101-120", "wait 1", "click episodesItemParent/20", "wait 3", "show episodesCountParent");
            Assert.Contains("101-120 | on", list);   // episode 120 of 120 is in the second sixty
        }

        [Fact]
        public void VarietyListsItsDatesInPagesOrByYearAndMonth()
        {
            var app = App.Start();
            app.Do("wait 30", "click ChannelNaviItem_3/Button", "wait 3", "click template_901_3/SubChannelBar/ScrollView/SubChannel_1", "wait 3",
                "click template_901_3/ContentThumbItem_901/Poster1" + Play, "wait 5");
            string dates = app.Do("click nextPageVarietyBtn", "wait 1", "show varietyPanel");
            Assert.Matches("\"20240120\"(.|\n)*\"20240113\"(.|\n)*\"20240106\"", dates);
            Assert.Matches("AnimationGRP\n *timeTxt \\| \"20240113\"", app.Do("click Variety2/btnPlay", "wait 3", "show varietyPanel"));
            dates = app.Do("click BackBtn", "wait 3", "click ChannelNaviItem_0/Button", "wait 3", Poster + 3 + Play, "wait 5", "click Month/1", "wait 1", "show varietyPanel");
            Assert.Matches("\"20240112\"(.|\n)*\"20240105\"(.|\n)*Label \\| \"01\"", dates);
            Assert.Matches("AnimationGRP\n *timeTxt \\| \"20231222\"(.|\n)*Label \\| \"12\"", app.Do("click Year/1", "wait 1", "click Variety1/btnPlay", "wait 3", "show varietyPanel"));
            app.Do("click BackBtn", "wait 3", "click searchBtn", "wait 3", "type searchInputField_VR 田园日记", "key return", "wait 3", "click Result0" + Play, "wait 5");
            Assert.Contains("\"20240301\"", app.Do("click nextPageVarietyBtn", "wait 1", "click nextPageVarietyBtn", "wait 1", "show varietyPanel"));   // a month of six dates: the last on the third page
        }

        [Fact]
        public void PlayResumesTheBookmarkedEpisodeWhereTheUserLeftIt()
        {
            var app = App.LoggedIn("13914140021");
            int left = Secs(app.Do(Poster + 2 + Play, "wait 5", "click episodesItemParent/2", "wait 60", "show Text_CurrentTime"));
            string back = app.Do("click BackBtn", "wait 3", Poster + 2 + Play, "wait 3", "show Text_CurrentTime", "show episodesItemParent");
            Assert.InRange(Secs(back), left - 1, left + 3);
            Assert.Contains("2 | on", back);
            back = app.Do("click BackBtn", "wait 3", "click collectionBtn", "wait 1", "click historyToggle", "wait 1", "click BookMarkManager/Page/s01", "wait 1",
                "click VideoDetail/playButton", "wait 3", "show Text_CurrentTime", "show episodesItemParent");   // from the menu's history tab
            Assert.InRange(Secs(back), left - 1, left + 6);
            Assert.Contains("2 | on", back);
        }

        [Fact]
        public void PlaySceneShowsDetailAndEpisodeTabsAndGuessYouLikeWithFavourites()
        {
            var app = App.LoggedIn("13914140023");
            string tabs = app.Do(Poster + 2 + Play, "wait 5", "click detailToggel", "show RightDetailPanel");
            Assert.Contains("serialToggel | off", tabs);
            Assert.Contains("txtTitle | \"逐梦青春\"", tabs);
            Assert.Contains("episodesItemParent", app.Do("click serialToggel", "click serialToggel", "show RightDetailPanel"));
            Assert.Matches("\"星际迷航\"(.|\n)*\"深海奇遇\"(.|\n)*\"周末欢乐秀\"(.|\n)*\"雪山之巅\"", app.Do("show LeftFavouritePanel"));
            Assert.Contains("image Icon_Collected", app.Do("click Item4/btnCollect", "wait 2", "show Item4/btnCollect"));
            Assert.Contains("image Icon_UnCollect", app.Do("click Item4/btnCollect", "wait 2", "show Item4/btnCollect"));
            Assert.Equal("PlayScene360\ntxtTitle | \"雪山之巅\"\n", app.Do("click Item4/btnPlay", "wait 5", "scene", "show detailPanel/txtTitle"));
        }

        [Fact]
        public void LiveChannelPlaysWithoutPauseAndTimeshiftsToAnEarlierHour()
        {
            var app = App.Start();
            app.Do("wait 30", "click template_901_0/LeftPosterPanel/Poster2" + Play, "wait 5");
            Assert.Equal("PlayAndPauseBtn is not interactable\n", app.Do("click PlayAndPauseBtn"));
            Assert.Equal("no active object LeftFavouritePanel\nno active object RightDetailPanel\n", app.Do("show LeftFavouritePanel", "show RightDetailPanel"));
            int now = Secs(app.Do("show Text_TotalTime"));
            Assert.Equal((now - 7200 + 86400) % 86400, Secs(app.Do("show Text_CurrentTime")));
            Assert.Equal(now, Secs(app.Do("show Text_ShiftTime")));
            app.Do("click TimeSlider", "wait 2");
            Assert.Equal((Secs(app.Do("show Text_TotalTime")) - 3600 + 86400) % 86400, Secs(app.Do("show Text_ShiftTime")));
            Assert.Contains("businessType=PLTV", MediaPlayer.LastPath);
            Assert.Contains("playseek=010000", MediaPlayer.LastPath);
        }
    }
}
