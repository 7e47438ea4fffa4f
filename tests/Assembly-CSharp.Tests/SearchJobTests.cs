using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace AssemblyCSharp.Tests
{
    // J14: search from the main menu, as a person sees it
    [Collection("app")]
    public class SearchJobTests
    {
        static string Texts(string shown, string label = "Text") { return string.Join(",", Regex.Matches(shown, "\n *" + label + " \\| \"(.*)\"").Select(m => m.Groups[1].Value)); }

        [Fact]
        public void HotWordsTypedKeyEmptyKeyAndVoiceSearchInPagesAndAResultPlays()
        {
            var app = App.Start();
            app.Do("wait 30", "click searchBtn", "wait 3");
            Assert.Equal("星际迷航,逐梦青春,周末欢乐秀,海底世界", Texts(app.Do("show VideoHotRecommdPanel"), "Title Text Hover"));
            Assert.Equal("星际,海,逐梦青春,周末欢乐秀,城", Texts(app.Do("show VodHotSearchItemParent")));
            app.Do("click VideoHotSearchItemPanel/NextBtn");
            Assert.Equal("极光,古城", Texts(app.Do("show VodHotSearchItemParent")));
            app.Do("click HotSearchItem(Clone)", "wait 3");
            Assert.Contains("\"极光之夜\"", app.Do("show ContentView"));

            app.Do("click CloseBtn", "wait 1", "type searchInputField_VR 之", "key return", "wait 3");
            string page1 = app.Do("show ContentView");
            Assert.Equal(6, Regex.Matches(page1, "Title Text Hover \\| \"..之.\"").Count);
            Assert.Contains("PageText | \"1/2\"", page1);
            app.Do("click ContentView/NextBtn", "wait 2");
            Assert.Contains("\"草原之夏\"", app.Do("show ContentView"));
            Assert.Contains("PageText | \"2/2\"", app.Do("show ContentView"));

            app.Do("click CloseBtn", "wait 1", "type searchInputField_VR ", "key return", "wait 3");
            string empty = app.Do("show VideoSearchResultPopPanel");
            Assert.Contains("NullView", empty);
            Assert.DoesNotContain("ContentView", empty);

            app.Do("click CloseBtn", "wait 1", "click RecordBtn");
            Assert.Equal("", app.Do("say 一二三四五六七八九十一二三四五六七", "wait 3"));
            Assert.Contains("input \"一二三四五六七八九十一二三四五\"", app.Do("show VideoSearchResultPopPanel"));
            app.Do("click CloseBtn", "wait 1", "click RecordBtn", "say 海底", "wait 3");
            Assert.Contains("\"海底世界\"", app.Do("show ContentView"));
            Assert.Equal("PlayScene360\n", app.Do("click Result0/buttons/Btn_play", "wait 10", "scene"));
        }

        [Fact]
        public void HistoryIsNewestFirstWithoutRepeatsAtMostTenInPagesAndKeptForTheNextStart()
        {
            var app = App.Start();
            app.Do("wait 30", "click searchBtn", "wait 3");
            foreach (string k in "星海城极之云雪丛古周逐海".Select(c => c.ToString()))
                app.Do("type searchInputField_VR " + k, "key return", "wait 2", "click CloseBtn", "wait 1");
            Assert.Equal("海,逐,周,古,丛", Texts(app.Do("show VideoHistorySearchPanel")));
            app.Do("click VideoHistorySearchPanel/NextBtn");
            Assert.Equal("雪,云,之,极,城", Texts(app.Do("show VideoHistorySearchPanel")));

            app = app.Restart();
            app.Do("wait 30", "click searchBtn", "wait 3");
            Assert.Equal("海,逐,周,古,丛", Texts(app.Do("show VideoHistorySearchPanel")));
            app.Do("click HisSearchItem(Clone)", "wait 3");
            Assert.Contains("\"深海奇遇\"", app.Do("show ContentView"));
        }
    }
}
