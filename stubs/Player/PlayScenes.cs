// Stand-in for the Unity project's play scenes (PlaySceneIMAX, PlayScene180, PlayScene360), the web view scenes and the
// scripts' own test scenes, and the prefabs they load.
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using WelvaVan;

namespace Player
{
    public static partial class Scenes
    {
        static void PlaySceneIMAX()
        {
            Root("IMAXCinema", typeof(ImaxSceneShaderSetting));
            Root("HDScreen", typeof(SetPlayModel), typeof(HDScreenBoxCollider), typeof(BoxCollider), typeof(MeshRenderer));
            var vp = Video();
            var ui = Root("ImaxUI");
            Bullets(ui.transform);
            var load = Obj("LoadingBar", ui.transform, typeof(UILoadingBar));
            VrUI(Obj("vrUI", ui.transform, typeof(Canvas)).transform, vp);
            var n = Obj("normalUI", ui.transform).transform;
            var g = Obj("Play2D", n, typeof(Animator), typeof(Play2DMenuUI));
            var m = g.GetComponent<Play2DMenuUI>();
            Transform t = g.transform;
            Btn("BulletBtn", t, m.OnBulletBtnClick);
            Btn("BulletToggleBtn", t, m.OnBulletToggleBtnClick);
            Btn("BriefBtn", t, m.OnBriefBtnClicked);
            Btn("speedBtn", t, m.OnSpeedBtnClicked);
            Btn("ExitBtn", t, m.OnExitBtnClicked);
            var xj = Btn("xjBtn", t, m.OnSerialBtnClicked, typeof(MenuUI_XuanJiBtn));
            Link<MenuUI_XuanJiBtn>(xj, "xjBtn", xj.GetComponent<Button>());
            var nx = Obj("NextBtn", t, typeof(Button), typeof(MenuUI_NextBtn));
            Link<MenuUI_NextBtn>(nx, "button", nx.GetComponent<Button>());
            Link<Play2DMenuUI>(g, "nextBtn", nx.GetComponent<MenuUI_NextBtn>());
            Rates(Obj("speedTransform", t).transform);
            Slide("videoTimeSlider", t, m.OnPlayProgressPointerDown, null, null, m.OnPlayProgressPointerExit);
            Obj("Video2DBriefPlane", n, typeof(VodVideoDetailPanel));
            var s = With("Serial2D", n, typeof(VideoSerial2DManager), "voidePlayManager", vp);
            Link<VideoSerial2DManager>(s, "varietyPrefab", Prefab("VarietyItem"));
            Link<VideoSerial2DManager>(s, "episodesPrefab", Prefab("EpisodeBtn"));
            var b = Obj("NakeBulletInput", n, typeof(NakeBulletChatInputUI)).transform;
            ColorPop(b, typeof(NakeColorChoicePopUI), "NakeColorBtn");
            With("NakeEmojChoicePopUI", b, typeof(NakeEmojiChoicePopUI), "EmojiBtnPrefab", Prefab("NakeEmojiBtn"));
            With("NakeSoundPanel", b, typeof(NakeSoundPanel), "NakeRecordInputManager", Record(b, typeof(NakeRecordInputManager)));
            // last: its Start hides the UI of the other mode, after the Starts of both have run
            Host.Link(ui.AddComponent<ImaxUIController>(), "loading", load);
        }
        static void PlayScene180() { Sphere(); }
        static void PlayScene360() { Sphere(); }
        static void Sphere()
        {
            Root("VideoScreen", typeof(SetPlayModel), typeof(MeshRenderer));
            var vp = Video();
            var ui = Root("PlayUI", typeof(Canvas)).transform;
            Bullets(ui);
            Obj("LoadingBar", ui, typeof(UILoadingBar));
            VrUI(ui, vp);
            Obj("ShopTran", ui).tag = "PlayScene_ShopTran";
        }
        static void ShowWebView()
        {
            var w = Root("WebView", typeof(ChangeUIMode), typeof(SceneUIFollowCamera));
            var c = w.GetComponent<ChangeUIMode>();
            Btn("ExitBtn", w.transform, c.OnExitBtnClicked);
            Btn("ModeBtn", w.transform, c.OnChandeModeBtnClicked);
            var g = UnityEngine.Object.FindObjectOfType<Global>();
            if (g != null) Obj("Page", w.transform, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>().text = g.webTitle + " " + g.loadWebUrl;
        }
        static void TestWebViewLoadMenu() { }
        static void APIToolScene()
        {
            Root("InitToolsManager", typeof(InitToolsManager));
            var g = Root("Global", typeof(Global), typeof(SDKGlobalManager), typeof(ZENNETO.StanderMobile.AndroidInterface.AndroidInterface), typeof(APIHelper), typeof(SydeviaSDK.Network.HttpHelper));
            Link<Global>(g, "CurrentSubChannelListBar", null);
            foreach (string f in new[] { "HVRCamera", "player", "leftCamera", "rightCamera" }) Link<SDKGlobalManager>(g, f, null);
            Root("APIToolExample", typeof(APIToolExample));
            Root("TestScene", typeof(TestScene));
        }
        static void TestGlob() { Root("TestGlob", typeof(TestGlob)); }
        static void PlayPrefabs(Dictionary<string, Func<GameObject>> p)
        {
            p["Prefabs/Play/BulletMsg"] = () =>
            {
                var g = Root("BulletMsg", typeof(BulletMsgUI));
                Obj("botImg", g.transform, typeof(Image)).GetComponent<Image>().sprite = Pic("selfFrame"); // the frame of one's own message
                var text = Obj("ConText", g.transform, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();
                text.colorGradientPreset = ScriptableObject.CreateInstance<TMP_ColorGradient>(); // its gradient preset: one asset, shared by every copy
                Link<BulletMsgUI>(g, "ConText", text);
                return g;
            };
            p["Prefabs/Play/ColorBtn"] = () => ColorBtn(typeof(ColorItem));
            p["Prefabs/Play/NakeColorBtn"] = () => ColorBtn(typeof(NakeColorItem));
            p["Prefabs/Play/EmojiBtn"] = () => Root("EmojiBtn", typeof(Button), typeof(EmojItem));
            p["Prefabs/Play/NakeEmojiBtn"] = () => Root("EmojiBtn", typeof(Button), typeof(NakeEmojiItem));
            p["Prefabs/Play/VarietyItem"] = () => Root("VarietyItem", typeof(VarietyVideoThumbItem));
            p["Prefabs/Play/EpisodeBtn"] = () =>
            {
                var g = Root("EpisodeBtn", typeof(Button));
                Obj("Label", g.transform, typeof(TextMeshProUGUI));
                Obj("Teaser", g.transform);
                return g;
            };
        }

        // ------------------------------------------------------------ parts of the play scenes
        static GameObject Prefab(string name) { return Resources.Load<GameObject>("Prefabs/Play/" + name); }
        static GameObject Btn(string name, Transform parent, UnityAction click, params Type[] more)
        {
            var g = Obj(name, parent, more);
            g.GetComponent<Button>().onClick.AddListener(click);
            return g;
        }
        static GameObject With(string name, Transform parent, Type t, string field, object value)
        {
            var g = Obj(name, parent, t);
            Host.Link(g.GetComponent(t), field, value);
            return g;
        }
        static T[] Items<T>(Transform parent, int n, string prefix) where T : Component
        {
            return Kids<T>(parent, Enumerable.Range(1, n).Select(i => prefix + i).ToArray());
        }
        /// <summary>Grouped toggles, each with a background (holding the marks the episode list shows) and a label.</summary>
        static Toggle[] Toggles(Transform parent, int n)
        {
            var a = Items<Toggle>(parent, n, "");
            foreach (Toggle t in a)
            {
                t.group = parent.GetComponent<ToggleGroup>();
                var bg = Obj("Background", t.transform).transform;
                foreach (string k in new[] { "Checkmark", "Trailer", "Guide" }) Obj(k, bg);
                Obj("Label", t.transform, typeof(TextMeshProUGUI));
            }
            return a;
        }
        /// <summary>A slider with the EventTrigger entries the inspector would have put on it: what a pointer's down, up, click and exit call.</summary>
        static Slider Slide(string name, Transform parent, UnityAction down, UnityAction up, UnityAction click, UnityAction exit)
        {
            var g = Obj(name, parent, typeof(Slider), typeof(PointerTrigger));
            var p = g.GetComponent<PointerTrigger>();
            p.down = down; p.up = up; p.click = click; p.exit = exit;
            return g.GetComponent<Slider>();
        }
        static void Rates(Transform t) { foreach (string r in new[] { "0.75", "1.0", "1.25", "1.5", "2.0" }) Obj("Rate_" + r, t, typeof(Button)); }
        static GameObject ColorBtn(Type item)
        {
            var g = Root("ColorBtn", typeof(Button), item);
            Obj("ColorName", g.transform, typeof(TextMeshProUGUI));
            return g;
        }
        static void ColorPop(Transform parent, Type t, string prefab)
        {
            var g = With(t.Name, parent, t, "ColorBtnPrefab", Prefab(prefab));
            Obj("Text", Obj("PromptObj", g.transform).transform, typeof(TextMeshProUGUI));
        }
        static Component Record(Transform parent, Type t)
        {
            var g = Obj(t.Name, parent, t);
            Obj("Text", Obj("RecordBtn", g.transform, typeof(Button)).transform, typeof(TextMeshProUGUI));
            return g.GetComponent(t);
        }
        static VoidePlayManager Video()
        {
            var g = Root("VideoPlayer", typeof(AVProMediaPlayManager), typeof(VoidePlayManager));
            Link<VoidePlayManager>(g, "mediaPlayer", g.GetComponent<AVProMediaPlayManager>());
            return g.GetComponent<VoidePlayManager>();
        }
        /// <summary>The bullet chat: requests, colours and emoji, and the messages shown.</summary>
        static void Bullets(Transform parent)
        {
            Obj("BulletChat", parent, typeof(BulletChatSystem));
            var s = With("BulletShow", parent, typeof(BulletChatShowUI), "BulletMsgPrefab", Prefab("BulletMsg"));
            Link<BulletChatShowUI>(s, "BulletMsgMoveTime", 200f);
        }
        /// <summary>The VR control block: reset button, control bar with the menu, guess-you-like and detail panels, next tip, bullet input.</summary>
        static void VrUI(Transform p, VoidePlayManager vp)
        {
            Obj("NextTip", p, typeof(NextTipPanel));
            var reset = Obj("Btn_Reset", p, typeof(Button), typeof(FollowCamera), typeof(CanvasGroup));
            reset.GetComponent<Button>().onClick.AddListener(reset.GetComponent<FollowCamera>().OnResetBtnClicked);
            var bar = Obj("UIControlBar", p, typeof(CanvasGroup), typeof(UIControlBarFollowCamera), typeof(PlayerControlUI), typeof(PlayMenuUIPositionTool)).transform;
            var menu = Obj("PlayMenu", bar, typeof(PlayMenuUI)).transform;
            var m = menu.GetComponent<PlayMenuUI>();
            Btn("BulletTogBtn", menu, m.OnBulletTogBtnClick);
            Slide("TimeSlider", menu, m.OnSliderDragingDownForPlayerSlider, m.OnPlayProgressByPico, m.OnPlayProgressClick2, m.OnSliderDragingExitForPlayerSlider);
            Slide("VolumeSlider", menu, m.OnSliderDragingDown, null, null, m.OnSliderDragingExit).onValueChanged.AddListener(v => m.OnVolume_ValueChange());
            Slide("ScreenSlider", menu, null, null, null, null).onValueChanged.AddListener(v => m.OnScreen_ValueChange());
            Rates(Obj("LevelGroup", Obj("Settings_Rate", menu).transform).transform);
            Items<PlaySceneLeftVideoThumbItem>(Obj("LeftFavouritePanel", bar, typeof(PlaySceneLeftVideoList)).transform, 4, "Item");
            var d = Obj("RightDetailPanel", bar, typeof(PlaySceneVideoDetail));
            var tabs = Obj("Tabs", d.transform, typeof(ToggleGroup)).transform;
            foreach (string k in new[] { "serialToggel", "detailToggel" })
            {
                var tab = Obj(k, tabs, typeof(Toggle)).GetComponent<Toggle>();
                tab.group = tabs.GetComponent<ToggleGroup>();
                Link<PlaySceneVideoDetail>(d, k, tab);
            }
            Obj("detailPanel", d.transform, typeof(VodVideoDetailPanel));
            var sp = Obj("serialPanel", d.transform).transform;
            var vy = Obj("varietyPanel", d.transform).transform;
            var sm = d.AddComponent<VideoSerialManager>();
            Host.Link(sm, "voidePlayManager", vp);
            Host.Link(sm, "episodesCountParent", Obj("episodesCountParent", sp).transform);
            Toggles(sm.episodesCountParent, 3);
            Host.Link(sm, "episodesItemParent", Obj("episodesItemParent", sp).transform);
            Toggles(sm.episodesItemParent, 20);
            Host.Link(sm, "varietyItem", Items<VarietyVideoThumbItem>(vy, 3, "Variety"));
            var date = Obj("DataPanel", vy).transform;
            Host.Link(sm, "DataPanel", date.gameObject);
            Host.Link(sm, "yearGRPCountList", Toggles(Obj("Year", date).transform, 3));
            Host.Link(sm, "mounthGRPCountList", Toggles(Obj("Month", date).transform, 5));
            var bi = Obj("BulletInput", p, typeof(BulletChatInputUI)).transform;
            ColorPop(bi, typeof(ColorChoicePopUI), "ColorBtn");
            With("EmojChoicePopUI", bi, typeof(EmojChoicePopUI), "EmojiBtnPrefab", Prefab("EmojiBtn"));
            Record(bi, typeof(BulletChatRecordInputManager));
            var cm = p.gameObject.AddComponent<PlayUICanvasManager>();
            Host.Link(cm, "uiControllerBar", bar.gameObject);
            Host.Link(cm, "group", bar.GetComponent<CanvasGroup>());
        }
    }

    /// <summary>Stand-in for the inspector's EventTrigger: listeners of a pointer's down, up, click and exit on an object.</summary>
    public class PointerTrigger : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler, IPointerExitHandler
    {
        public UnityAction down, up, click, exit;
        public void OnPointerDown(PointerEventData e) { down?.Invoke(); }
        public void OnPointerUp(PointerEventData e) { up?.Invoke(); }
        public void OnPointerClick(PointerEventData e) { click?.Invoke(); }
        public void OnPointerExit(PointerEventData e) { exit?.Invoke(); }
    }
}
