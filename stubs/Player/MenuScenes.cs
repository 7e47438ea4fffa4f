// Stand-in for the Unity project's start and menu scenes (InitScene, UpdateScene, MainScene) and the prefabs they load.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using RenderHeads.Media.AVProVideo;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using ZENNETO.StanderMobile.AndroidInterface;
using IVRCommon.Keyboard.Action;

namespace Player
{
    public static partial class Scenes
    {
        // ------------------------------------------------------------ menu helpers
        /// <summary>Children of P named after fields of C, each carrying the field's component, linked to the fields.</summary>
        static void Hold(Component c, Transform p, params string[] fields)
        {
            foreach (string f in fields)
            {
                Type t = c.GetType().GetField(f, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FieldType;
                GameObject g = Obj(f, p);
                Host.Link(c, f, t == typeof(GameObject) ? g : (object)g.GetComponent(t));
            }
        }
        /// <summary>Fields a scene leaves empty.</summary>
        static void Nulls(Component c, params string[] fields) { foreach (string f in fields) Host.Link(c, f, null); }
        /// <summary>Children of P with these names, as T (a component, added, or GameObject).</summary>
        static T[] Kids<T>(Transform p, params string[] names)
        {
            return names.Select(n => { GameObject g = Obj(n, p); return (T)(typeof(T) == typeof(GameObject) ? g : (object)g.GetComponent(typeof(T))); }).ToArray();
        }
        static string[] Names(string prefix, int n) { return Enumerable.Range(0, n).Select(i => prefix + i).ToArray(); }
        /// <summary>A picture loaded by a TextureLoader onto its own RawImage.</summary>
        static TextureLoader Loader(string name, Transform p)
        {
            var l = Obj(name, p, typeof(RawImage), typeof(TextureLoader), typeof(RAWImageScale)).GetComponent<TextureLoader>();
            Link<TextureLoader>(l.gameObject, "rawImg", l.GetComponent<RawImage>()); Nulls(l, "img");
            return l;
        }
        /// <summary>The poster item shape (VideoThumbItem, VideoSearchItem, VideoRecommdItem): buttons/Btn_play, buttons/Btn_Collection
        /// whose child 2 is the favourite mark "Image", Backgrounds/Title Text Hover, the picture, the super scripts and T.</summary>
        static T PosterItem<T>(string name, Transform p) where T : Component
        {
            Transform g = Obj(name, p, typeof(Button), typeof(Animator), typeof(T)).transform, b = Obj("buttons", g).transform;
            var c = g.GetComponent<T>();
            Obj("Btn_play", b, typeof(Button));
            Host.Link(c, "image", Kids<Image>(Obj("Btn_Collection", b, typeof(Button)).transform, "BG", "Hover", "Image")[2]);
            Host.Link(c, "titleTxt", Obj("Title Text Hover", Obj("Backgrounds", g).transform, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>());
            Nulls(c, "PlayBtn", "CollectBtn");
            Loader("Picture", g);
            foreach (string n in new[] { "superScript2D", "superScript180" }) Obj("Text", Obj(n, g).transform, typeof(TextMeshProUGUI));
            foreach (FieldInfo f in new[] { "superScript", "corberIconScript" }.Select(n => typeof(T).GetField(n)).Where(f => f != null))
                Nulls(Obj(f.Name, g, typeof(Image), typeof(CanvasGroup), f.FieldType).GetComponent(f.FieldType), "txtTitle", "imgBackground");
            return c;
        }
        /// <summary>Toggles of C's fields under P, one group.</summary>
        static void Tabs(Component c, Transform p, params string[] toggles)
        {
            Hold(c, p, toggles);
            foreach (string f in toggles) ((Toggle)c.GetType().GetField(f).GetValue(c)).group = p.GetComponent<ToggleGroup>();
        }
        static GameObject Btn(string name, Transform p) { return Obj(name, p, typeof(Button), typeof(TextMeshProUGUI)); }
        static Sprite Pic(string name) { Sprite s = Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), Vector2.one * 0.5f); s.name = name; return s; }
        static UnityEngine.Object[] Sheet(IEnumerable<string> sprites) { return new UnityEngine.Object[] { new Texture2D(4, 4) }.Concat(sprites.Select(Pic)).ToArray(); }
        static GameObject Cam(string name, Transform p) { GameObject g = Obj(name, p, typeof(Camera)); g.tag = "MainCamera"; return g; }
        /// <summary>An update panel's two parts (InitUpdatePanelManager, UpdatePanelManager): the version found, with its buttons, and the download.</summary>
        static GameObject[] UpdateParts(Component c)
        {
            GameObject found = Obj("versionFoundedUI", c.transform), down = Obj("updateUI", c.transform);
            Hold(c, found.transform, "textInfo", "updateBtn", "IgnoreUpdataBtn", "cancelUpdataBtn");
            Hold(c, down.transform, "textShowMsg", "downloadProgress", "textProgress");
            return new[] { found, down };
        }

        // ------------------------------------------------------------ InitScene
        static void InitScene()
        {
            Root("InitToolsManager", typeof(InitToolsManager));
            GameObject g = Root("Global", typeof(Global), typeof(SDKGlobalManager), typeof(AndroidInterface), typeof(EPGLoginManager), typeof(WelvaVan.APIHelper),
                typeof(SydeviaSDK.Network.HttpHelper), typeof(ResourcesManager), typeof(MessageBox), typeof(DispatchCenter), typeof(PlayFavoriteManager));
            Nulls(g.GetComponent<Global>(), "CurrentSubChannelListBar");
            Nulls(g.GetComponent<SDKGlobalManager>(), "HVRCamera", "leftCamera", "rightCamera", "player");
            Nulls(g.GetComponent<ResourcesManager>(), "messageBoxCanvas", "noBtnBox", "oneBtnBox", "twoBtnBox");

            Transform log = Root("LogOnMessage", typeof(LogOnMessage)).transform;
            Link<LogOnMessage>(log.gameObject, "userAgreement", Obj("UserAgreement", log));
            Nulls(log.GetComponent<LogOnMessage>(), "title");
            Link<LogOnMessage>(log.gameObject, "mediaPlayer2D", Obj("MediaPlayer2D", Obj("Screen2D", Obj("Video2D", log).transform).transform, typeof(MediaPlayer)).GetComponent<MediaPlayer>());

            Transform ui = Root("InitUIPanelManager", typeof(InitUIPanelManager), typeof(FileUpdateManager), typeof(InitFileUpdateCheckManager)).transform;
            Obj("loginPanel", ui, typeof(InitLoginManager));
            var pa = Obj("privacyAgreementPanel", ui, typeof(InitPrivacyAgreementManager)).GetComponent<InitPrivacyAgreementManager>();
            Hold(pa, pa.transform, "paPanel", "agreementPanel", "privacyPanel");
            Hold(pa, pa.paPanel.transform, "toggle", "agreeBtn", "disagreeBtn", "agreementBtn", "privacyBtn");
            Hold(pa, pa.agreementPanel.transform, "agreementBackBtn");
            Hold(pa, pa.privacyPanel.transform, "privacyBackBtn");
            pa.paPanel.SetActive(false); pa.agreementPanel.SetActive(false); pa.privacyPanel.SetActive(false);
            GameObject model = Obj("modelPanel", ui, typeof(InitModelManager));
            Link<InitModelManager>(model, "models", Kids<Transform>(Obj("models", model.transform).transform, "2D", "VR", "Glass"));
            Link<InitModelManager>(model, "modelShowObjs", Kids<GameObject>(model.transform, "VRShow", "GlassShow"));
            var mm = model.GetComponent<InitModelManager>();
            Hold(mm, Obj("gotoAppMarketPanel", model.transform, false).transform, "gotoBtn", "closeGotoBtn");
            Hold(mm, model.transform, "modelName", "modelIntroduce");
            mm.modelName.text = "VR眼镜"; mm.modelIntroduce.text = "横置手机进入沉浸新视界"; // the centre mode's texts, as the panel holds them
            GameObject equip = Obj("equipmentPanel", ui, typeof(InitEquipmentManager), typeof(CanvasGroup));
            Transform heads = Obj("togglelist", equip.transform, typeof(ToggleGroup)).transform;
            foreach (Toggle t in Kids<Toggle>(heads, "PicoC", "NoloN1", "DefaultHead")) t.group = heads.GetComponent<ToggleGroup>();
            UpdateParts(Obj("updatePanel", ui, typeof(InitUpdatePanelManager)).GetComponent<InitUpdatePanelManager>());
            Obj("tipPanel", ui, false, typeof(InitTipPanelManager));

            Root("SceneBGManager", typeof(SceneBGManager));
            Link<SceneOrderUIManager>(Root("SceneOrderUIManager", typeof(SceneOrderUIManager), typeof(BoxCollider)), "PopupShopManagerUIPrefab", Resources.Load<GameObject>("PopupShopManagerUI"));
            var nake = Root("NakeEyeModeUIPanel", typeof(Canvas), typeof(NakeEyeModeUIPanel)).GetComponent<NakeEyeModeUIPanel>();
            Nulls(nake, "group");
            Hold(nake, nake.transform, "content");
            Hold(nake, nake.content.transform, "ExitBtn", "ResetBtn", "GvroscopeOpenBtn", "ModeBtn");
            nake.gvroscope_open = Pic("gvroscope_open"); nake.gvroscope_off = Pic("gvroscope_off");
            Obj("Keyboard", Root("VRKeyboardUtil", typeof(VRKeyboardUtil)).transform, typeof(ComplexBoardAction));
            Root("CopyRightPanel", typeof(CopyRightPanel));
            Root("FilmCopyRightPrompt", typeof(FilmCopyRightPrompt));
        }

        static GameObject ContentThumbItem(string layout, Transform p)
        {
            Transform r = Obj("ContentThumbItem_" + layout, p).transform;
            if (layout == "901") { for (int i = 0; i < 6; i++) PosterItem<VideoThumbItem>("Poster" + i, r); return r.gameObject; }
            VideoThumbItem big = PosterItem<VideoThumbItem>("BigPoster", r);
            foreach (string n in Names("Thumb", 4))
            {
                GameObject t = Obj(n, r, typeof(Button), typeof(VideoThumbItemContentControl));
                Loader("Picture", t.transform);
                Link<VideoThumbItemContentControl>(t, "videoThumbItem", big);
            }
            return r.gameObject;
        }

        // ------------------------------------------------------------ UpdateScene: MainUI, built here and kept
        static void UpdateScene()
        {
            GameObject main = Root("MainUI", typeof(Canvas), typeof(UIMainManager), typeof(UpdateFileUpdateManager), typeof(VideoContentJumpManager));
            Transform m = main.transform;
            var uim = main.GetComponent<UIMainManager>();
            Link<UIUpdateSceneUIManager>(Root("UpdateUI", typeof(UIUpdateSceneUIManager)), "mainUI", main);
            Kids<Text>(Root("LoadingBar", typeof(UILoadingBarFollowCamera)).transform, "Bar", "Text");

            Transform menu = Obj("MainMenuCanvas", m).transform;
            Transform ch = Obj("Channel", menu, typeof(ChannelMasterManager)).transform;
            Nulls(Obj("mTempleteManager", ch, typeof(ContentTemplateManager)).GetComponent<ContentTemplateManager>(), "template", "currentTemplate");
            Link<VideoContentJumpManager>(main, "mgr", ch.GetComponent<ChannelMasterManager>());
            Obj("EPG_ShopTran", menu).tag = "EPG_ShopTran";
            GameObject user = Obj("UserBtn", menu, typeof(Button), typeof(CheckUserInfo));
            foreach (string f in new[] { "userIcon", "guestIcon" }) Link<CheckUserInfo>(user, f, Pic(f));
            Transform top = Obj("TopBar", menu, typeof(TopBarManager)).transform;
            Obj("Battery", top, typeof(TopBarBattery)); Obj("Wifi", top, typeof(Button), typeof(TopBarWifi)); Obj("Settings", top, typeof(Button), typeof(TopBarSettingsBtn));
            Link<TopBarManager>(top.gameObject, "btnAppStore", Obj("AppStore", top, typeof(Button), typeof(TopBarAppStoreBtn))); Obj("FileManager", top, typeof(Button), typeof(TopBarFileManagerBtn)); Obj("AppManager", top, typeof(Button), typeof(TopBarAppManagerBtn));
            Hold(uim, menu, "leaderboardBtn", "searchBtn", "collectionBtn", "infoBtn", "exitBtn");
            GameObject reset = Obj("Btn_Reset", m, typeof(Button), typeof(FollowCamera), typeof(CanvasGroup));
            reset.GetComponent<Button>().onClick.AddListener(reset.GetComponent<FollowCamera>().OnResetBtnClicked);

            GameObject detail = Obj("VideoDetail", m, false, typeof(UIVedioDetail));
            Loader("videoImage", detail.transform);   // the cover
            Transform hist = Obj("HistoryUI", m, false, typeof(UIUserCenteUIManager)).transform;
            Link<UIVedioDetail>(detail, "showGameobj", new[] { hist.gameObject });   // closing the detail goes back to the list it was opened from
            Tabs(hist.GetComponent<UIUserCenteUIManager>(), Obj("Tabs", hist).transform, "userinfoToggle", "historyToggle", "favoriteToggle");
            var info = Obj("userinfoPanel", hist, typeof(UserInfoSetManager)).GetComponent<UserInfoSetManager>();
            Transform hp = Obj("headportraitToggleParent", info.transform, typeof(ToggleGroup)).transform;
            foreach (Toggle t in Kids<Toggle>(hp, Names("Head", 6))) t.group = hp.GetComponent<ToggleGroup>();   // one head picked at a time
            Tabs(info, Obj("Sex", info.transform).transform, "manToggle", "femaleToggle");
            foreach (Type t in new[] { typeof(BookMarkManager), typeof(CollectionManager) })
            {
                GameObject g = Obj(t.Name, Obj(t == typeof(BookMarkManager) ? "historyPanel" : "favoritePaenl", hist).transform, t);
                Host.Link(g.GetComponent(t), "videoDetailobj", detail);
                Kids<Button>(Obj("Page", g.transform).transform, "Tile0", "Tile1", "Tile2", "Btn_Close");
            }
            GameObject lead = Obj("LeaderboardUI", m, false, typeof(LeaderboardManager));
            Obj("Btn_Close", Obj("Window", lead.transform).transform, typeof(Button));

            Transform ucr = Obj("UserCenterRoot", m).transform;
            GameObject uc = Obj("UserCenter", ucr, typeof(UserCenterManager));
            Link<UserCenterManager>(uc, "ItemInfoList", new[] { "播放历史", "收藏管理", "产品订购", "关于" }.Select(n => new UserItemInfo { Name = n }).ToList());
            Link<UserCenterManager>(uc, "UserItemPrefab", Resources.Load<GameObject>("UserItem"));
            GameObject vh = Obj("ViewHistory", ucr, typeof(ViewHistoryManager)), cc = Obj("CollectionContent", ucr, typeof(CollectionContentManager));
            Link<ViewHistoryManager>(vh, "PosterPrefab", Resources.Load<GameObject>("HistoryPoster").GetComponent<HistoryPosterUI>());
            Link<CollectionContentManager>(cc, "PosterPrefab", Resources.Load<GameObject>("CollectionPoster"));
            foreach (GameObject g in new[] { vh, cc }) Hold(g.GetComponents<MonoBehaviour>()[0], Obj("Pages", g.transform).transform, "PreBtn", "NextBtn", "PageText");
            GameObject about = Obj("About", ucr, typeof(AboutManager), typeof(CanvasGroup));
            var upm = Obj("updatePanelManager", about.transform, typeof(UpdatePanelManager)).GetComponent<UpdatePanelManager>();
            GameObject[] parts = UpdateParts(upm);
            Hold(upm, parts[1].transform, "updateXinXi");
            Link<AboutManager>(about, "VersionFoundedUI", parts[0]); Link<AboutManager>(about, "UpdateUI", parts[1]);
            GameObject tips = Obj("Tips", about.transform);
            Hold(upm, tips.transform, "tipsBtn");
            Link<AboutManager>(about, "Tips", tips);
            foreach (GameObject g in new[] { parts[0], parts[1], tips }) g.SetActive(false);
            GameObject pc = Obj("ProductCenter", ucr, typeof(ProductCenterManager));
            var pcm = pc.GetComponent<ProductCenterManager>();
            Transform pr = Obj("root", pc.transform, typeof(ToggleGroup)).transform;
            foreach (ProductCenterItem it in Kids<ProductCenterItem>(pr, Names("ProductItem_", 3)))
            {
                Btn("btnAction", it.transform); Loader("loader", it.transform);
                Obj("m_Toggle", it.transform, typeof(Toggle)).GetComponent<Toggle>().group = pr.GetComponent<ToggleGroup>();   // one product picked at a time
            }
            Hold(pcm, pr, "btnPrev", "btnNext", "btnClose", "mArrow");
            Link<ProductCenterManager>(pc, "bottomImageLoader", Loader("bottomImageLoader", pr));
            Btn("btnOrder", Obj("mPopView", pc.transform, false, typeof(PopupPurchaseView)).transform);
            Link<UIMainManager>(main, "productCenterManager", pcm);

            GameObject appc = Obj("APPCenterUI", m, false, typeof(APPCenterManager));
            Obj("Btn_Close", Obj("Window", appc.transform).transform, typeof(Button));
            GameObject login = Obj("UserLoginUI", m, false);
            Transform body = Obj("Body", Obj("Window", login.transform).transform).transform;
            Nulls(Obj("Login", body, typeof(UserLoginManager)).GetComponent<UserLoginManager>(), "keyboard");
            var agr = Obj("Agreement", body, typeof(UIUserAgreementMgr), typeof(CanvasGroup)).GetComponent<UIUserAgreementMgr>();
            Link<UIUserAgreementMgr>(agr.gameObject, "userAgreementButton", Kids<Button>(agr.transform, "UserAgreementBtn"));
            Link<UIUserAgreementMgr>(agr.gameObject, "privacyPolicyButton", Kids<Button>(agr.transform, "PrivacyPolicyBtn"));
            Hold(agr, body, "userAgreementPanel", "privacyPolicyPanel");   // outside the login group that the viewer locks, with their close buttons
            Hold(agr, agr.userAgreementPanel.transform, "userAgreementCloseBtn"); Hold(agr, agr.privacyPolicyPanel.transform, "privacyPolicyClseBtn");
            agr.userAgreementPanel.SetActive(false); agr.privacyPolicyPanel.SetActive(false);
            GameObject notice = Obj("NoticeDetail", m, false, typeof(UINoticeDetail));
            Obj("Btn_Close", notice.transform, typeof(Button));
            Obj("noticeBtn", menu, typeof(Button)).GetComponent<Button>().onClick.AddListener(() => notice.SetActive(true));
            Link<UINoticeDetail>(notice, "homeUI", menu.gameObject);

            GameObject search = Obj("SearchUI", m, false, typeof(VideoSearchPanel));
            Transform sm = Obj("VideoSearchMainPanel", search.transform, typeof(VideoSearchMainPanel)).transform;
            Btn("RecordBtn", Obj("xunfeiManager", sm, typeof(IfLytekSDK)).transform);
            Link<VideoHistorySearchPanel>(Obj("VideoHistorySearchPanel", sm, typeof(VideoHistorySearchPanel)), "HisSearchItemPrefab", Resources.Load<GameObject>("HisSearchItem"));
            Link<VideoHotSearchItemPanel>(Obj("VideoHotSearchItemPanel", sm, typeof(VideoHotSearchItemPanel)), "VodHotSearchItemPrefab", Resources.Load<GameObject>("HotSearchItem"));
            Transform rec = Obj("VideoHotRecommdPanel", sm, typeof(VideoHotRecommdPanel)).transform;
            Link<VideoHotRecommdPanel>(rec.gameObject, "VideoRecommdItems", Names("Recommend", 4).Select(n => PosterItem<VideoRecommdItem>(n, rec)).ToList());
            Transform res = Obj("VideoSearchResultPopPanel", search.transform, false, typeof(VideoSearchResultPopPanel)).transform;
            Transform cv = Obj("ContentView", res).transform;   // the results and their page controls, hidden when nothing is found
            Link<VideoSearchResultPopPanel>(res.gameObject, "ContentView", cv.gameObject);
            Link<VideoSearchResultPopPanel>(res.gameObject, "VideoSearchItems", Names("Result", 6).Select(n => PosterItem<VideoSearchItem>(n, cv)).ToList());
            foreach (string f in new[] { "NextBtn", "PreBtn" }) Link<VideoSearchResultPopPanel>(res.gameObject, f, Obj(f, cv, typeof(Button)).GetComponent<Button>());
            Link<VideoSearchResultPopPanel>(res.gameObject, "PageText", Obj("PageText", cv, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>());

            GameObject apps = Obj("AllAppsUI", m, typeof(AllAppsPanel));
            Link<AllAppsPanel>(apps, "AppItems", Kids<AppItem>(Obj("Apps", apps.transform).transform, Names("App", 12)).ToList());
            Obj("PopSure", apps.transform, typeof(AppPopSurePanel));
            Link<UIMainManager>(main, "uiobjlist", new List<GameObject> { menu.gameObject, detail, hist.gameObject, lead, uc, appc, login, notice, search, Obj("ProductOrderUI", m, false, typeof(ProductorderManager)), apps });
            main.SetActive(false);
        }

        static void MainScene()
        {
            Root("EPGLoginDataManager", typeof(EPGLoginDataManager));
            Root("BGSphere", typeof(MeshRenderer), typeof(MainSceneBGSphere));
            Root("UIMainPosionReset", typeof(UIMainPosionReset));
        }

        static void MenuPrefabs(Dictionary<string, Func<GameObject>> p)
        {
            Host.ExecutionOrder[typeof(InputField_Custom)] = -100;   // the panels' OnEnable read their input fields
            p["Prefabs/Player_Pico"] = () =>
            {
                Transform r = Root("Player_Pico").transform;
                Cam("Camera", Obj("Head", r, typeof(Pvr_UnitySDKHeadTrack)).transform);
                Obj("ControllerManager", r, typeof(Pvr_ControllerDemo), typeof(Pvr_UIPointer));
                return r.gameObject;
            };
            foreach (string n in new[] { "GVR", "GVRSDK" })
                p["Prefabs/Player_" + n] = () =>
                {
                    Transform r = Root("Player_" + n, typeof(VRViewManager)).transform;
                    Cam("uiCamera", r);
                    Obj("Reticle", Cam("Main Camera", Obj("vrCamera", r).transform).transform, typeof(GvrReticlePointer));
                    return r.gameObject;
                };
            p["Prefabs/Player_HVR"] = () =>
            {
                Transform r = Root("Player_HVR", typeof(HVRInputModule)).transform, c = Obj("HVRCamera", r).transform;
                Cam("Left Camera", c); Obj("Right Camera", c, typeof(Camera));
                Obj("EventCamera", Obj("HVRRightController", Obj("HVRController", r).transform).transform, typeof(HVRPhysicsRaycaster));
                return r.gameObject;
            };
            p["Template/ChannelNaviItem"] = () => { GameObject r = Root("ChannelNaviItem", typeof(ChannelNaviListItem)); Obj("Button", r.transform, typeof(Button)); return r; };
            foreach (string n in new[] { "901", "904" })
            {
                p["Template/ContentThumbItem_" + n] = () => ContentThumbItem(n, null);
                p["Template/template_" + n] = () =>
                {
                    Transform r = Root("template_" + n, typeof(CanvasGroup), n == "904" ? typeof(ContentTemplate904) : typeof(ContentTemplate)).transform;
                    Nulls(r.GetComponent<ContentTemplate>(), "recastBtn", "group");
                    Transform left = Obj("LeftPosterPanel", r, false, typeof(CanvasGroup), typeof(HotAlbumManager)).transform;
                    Link<HotAlbumManager>(left.gameObject, "mVodUIList", Enumerable.Range(0, 3).Select(i => PosterItem<VideoThumbItem>("Poster" + i, left)).ToList());
                    Obj("RightPanel", r, typeof(CanvasGroup));
                    GameObject bar = Obj("SubChannelBar", r, typeof(SubChannelNaviListBar));
                    Link<SubChannelNaviListBar>(bar, "mChannelItemListUI", Kids<SubChannelNaviListItem>(Obj("ScrollView", bar.transform, typeof(CanvasGroup)).transform, Names("SubChannel_", 5)).ToList());
                    Link<SubChannelNaviListBar>(bar, "album", left.GetComponent<HotAlbumManager>());
                    Obj("BGButton", bar.transform, false);
                    ContentThumbItem(n, r);
                    Obj("RecastButton", r, typeof(Button), typeof(CanvasGroup));
                    return r.gameObject;
                };
            }
            p["UserItem"] = () => { GameObject r = Root("UserItem", typeof(Button), typeof(UserItemUI)); Obj("Icon", r.transform, typeof(Image)); Obj("Text", r.transform, typeof(TextMeshProUGUI)); return r; };
            p["HistoryPoster"] = () =>
            {
                GameObject r = Root("HistoryPoster", typeof(Animator), typeof(HistoryPosterUI));
                Loader("TextureLoader", r.transform);
                Link<HistoryConnerMarkUI>(Obj("HistoryConnerMarkUI", r.transform, typeof(HistoryConnerMarkUI)), "Sprites", Names("terminal", 4).Select(Pic).ToList());
                return r;
            };
            p["CollectionPoster"] = () => { GameObject r = Root("CollectionPoster", typeof(Animator), typeof(CollectionPosterUI)); Loader("TextureLoader", r.transform); return r; };
            p["HisSearchItem"] = () =>
            {
                GameObject r = Root("HisSearchItem", typeof(Button), typeof(VideoHistorySearchItem));
                Link<VideoHistorySearchItem>(r, "HisSearchBtn", r.GetComponent<Button>());
                Link<VideoHistorySearchItem>(r, "KeyWordTextObj", Obj("Text", r.transform, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>());
                return r;
            };
            p["HotSearchItem"] = () =>
            {
                GameObject r = Root("HotSearchItem", typeof(Button), typeof(VideoHotSearchItem));
                Link<VideoHotSearchItem>(r, "HotSearchBtn", r.GetComponent<Button>());
                Link<VideoHotSearchItem>(r, "HotWordTextObj", Obj("Text", r.transform, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>());
                return r;
            };
            p["PopupShopManagerUI"] = () =>
            {
                Transform r = Root("PopupShopManagerUI", typeof(PopupProductOrderManager)).transform, lv = Obj("mProductListView", r, typeof(PopupProductListView), typeof(CanvasGroup)).transform;
                Link<PopupProductListView>(lv.gameObject, "productItemLists", Enumerable.Range(1, 3).Select(n =>
                {
                    GameObject it = Obj("Item_" + n, lv, typeof(PopupProductListItem));
                    Btn("btnBuy", Obj("productProductItem", it.transform, typeof(PopupProductItemView)).transform);
                    Toggle[] opts = Kids<Toggle>(it.transform, Names("Option", n));
                    Link<PopupProductListItem>(it, "toggles", opts);
                    foreach (string f in new[] { "txtProductName", "txtPriceEx", "txtOrgPrice" })
                        Link<PopupProductListItem>(it, f, opts.Select(o => Obj(f, o.transform, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>()).ToArray());
                    return it.GetComponent<PopupProductListItem>();
                }).ToArray());
                foreach (Type t in new[] { typeof(PopupPurchaseView), typeof(PopupProductUnorderView) })
                {
                    Transform v = Obj(t == typeof(PopupPurchaseView) ? "mProductPurchaseView" : "mProductUnorderView", r, false, t).transform;
                    Btn("btnOrder", v); Loader("imageLoad", v);
                }
                Obj("mProductPromptingView", r, false, typeof(PopupPromptingView));
                return r.gameObject;
            };
            p["Prefabs/Box/MessageBoxCanvas"] = () => { GameObject r = Root("MessageBoxCanvas", typeof(Canvas)); Obj("MaskImage", r.transform, typeof(Image)); return r; };
            p["Prefabs/Box/NoButtonBox"] = () => { GameObject r = Root("NoButtonBox"); Obj("Image", Obj("Icon", r.transform).transform, typeof(Image)); Obj("Text_detail", r.transform, typeof(TextMeshProUGUI)); return r; };
            foreach (string n in new[] { "OneButtonBox", "TwoButtonBox" })
                p["Prefabs/Box/" + n] = () =>
                {
                    Transform r = Root(n).transform;
                    Obj("Text_detail", r, typeof(Text));
                    foreach (string b in n == "OneButtonBox" ? new[] { "btn_confirm" } : new[] { "btn_confirm", "btn_cancel" }) Obj("Text", Obj(b, r, typeof(Button)).transform, typeof(Text));
                    return r.gameObject;
                };
            p["Prefabs/UIAlert"] = () => Root("UIAlert", typeof(UIAlert));
            Host.AssetBuilder = path =>
            {
                if (path == "Color/ColorAsset")
                {
                    var c = ScriptableObject.CreateInstance<ColorAsset>();
                    string[] names = { "炫彩金", "星空紫", "极光蓝", "白色", "红色", "黄色", "绿色", "蓝色" }, hex = { "#FFD700", "#9B59B6", "#00BFFF", "#FFFFFF", "#FF4040", "#FFE040", "#40FF80", "#4080FF" };
                    for (int i = 0; i < 8; i++) c.AddColor((i + 1).ToString(), names[i], Pic(names[i]), hex[i], hex[i], hex[(i + 1) % 8], hex[(i + 1) % 8]);
                    return c;
                }
                if (path != "Emoji/EmojiAsset") return null;
                var e = ScriptableObject.CreateInstance<EmojiAsset>();
                for (int i = 1; i <= 8; i++) e.AddEmoji(char.ConvertFromUtf32(0x1F600 + i), "e0" + i); // the text sent holds the emoji character
                return e;
            };
            // the sheets: the atlas, then its sprites (the emoji; the avatars, more than one page of six)
            Host.AssetsBuilder = path => path == "Emoji/TMP_Emoji" ? Sheet(Enumerable.Range(1, 8).Select(i => "e0" + i))
                : path == "Images/headportrait" ? Sheet(Names("headportrait_", 9)) : null;
            p["Prefabs/Player_Skyworth"] = () => Cam("Player_Skyworth", null);
            foreach (string n in new[] { "Default", "GVRSDK", "GVR", "Pico", "HVR", "Skyworth" }) p["Prefabs/BG/" + n] = () => Root(n, typeof(MeshRenderer));
        }
    }
}
