// Stand-in for the phone or headset under the app: the state its Java plug-in reads (network, wifi, battery, volume,
// brightness, brand, MAC), the stored settings (SharedPreferences, kept in the data folder), the installed apps, the
// microphone (what the player's `say` types), and a record of what the app asked of Android that has no other effect.
// Not part of Unity's API: the player and the tests set and read it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class AndroidDevice
    {
        static string network;
        /// <summary>"wifi", "mobile", "5g" (a mobile network of the fifth generation) or "none"; sets Application.internetReachability.</summary>
        public static string Network
        {
            get { return network; }
            set
            {
                network = value;
                Application.internetReachability = value == "none" ? NetworkReachability.NotReachable
                    : value == "wifi" ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.ReachableViaCarrierDataNetwork;
            }
        }
        /// <summary>Wifi signal bars, 0 to 3.</summary>
        public static int WifiLevel;
        static int battery;
        /// <summary>Battery level in percent; a change is told to the battery callbacks the app registered.</summary>
        public static int Battery
        {
            get { return battery; }
            set { battery = value; foreach (AndroidJavaProxy p in BatteryCallbacks.ToArray()) p.Invoke("electricity", new object[] { value + "*100" }); }
        }
        internal static readonly List<AndroidJavaProxy> BatteryCallbacks = new List<AndroidJavaProxy>();
        public static bool Charging;
        /// <summary>System volume in percent.</summary>
        public static int Volume;
        /// <summary>System screen brightness, 0 to 255, and whether it adjusts itself.</summary>
        public static int Brightness;
        public static bool AutoBrightness;
        public static string Brand, Model, Mac;
        /// <summary>Whether the app may install packages (else it must ask, which is granted).</summary>
        public static bool InstallPermission;
        /// <summary>What the host app hands over at start (FenviLinVRActivity.getAndroidMessage), JSON or "": its userInfo is
        /// signed in by the host first.</summary>
        public static string HostInfo;
        internal static AndroidJavaProxy HostCallback;
        /// <summary>The host app signs a new user in (JSON: userID, epgurl) and broadcasts it to the callback the app registered;
        /// false when the app registered none.</summary>
        public static bool PushUserInfo(string json)
        {
            if (HostCallback == null) return false;
            HostCallback.Invoke("updateUserInfo", new object[] { SignIn(JObject.Parse(json)).ToString() });
            return true;
        }
        /// <summary>The host's part for its user: the phone sign-in on its EPG server, whose session it hands over with the user.</summary>
        internal static JObject SignIn(JObject user)
        {
            user["epgurl"] = (string)user["epgurl"] ?? "http://media-server.example:8082";
            using (var http = new HttpClient())
            {
                var login = new JObject { ["authType"] = "1", ["userId"] = user["userID"], ["mac"] = Mac };
                string answer = http.PostAsync(user["epgurl"] + "/EPG/JSON/DalnoLioAuthenticate", new StringContent(login.ToString())).Result.Content.ReadAsStringAsync().Result;
                user["sessionID"] = JObject.Parse(answer)["sessionid"];
            }
            return user;
        }
        /// <summary>What the app asked of Android that has no other effect here: "name argument" lines (install, intents, prompts...).</summary>
        public static readonly List<string> Asked = new List<string>();
        internal static bool listening, overlay;

        static AndroidDevice() { Reset(); }

        /// <summary>A new start of the device: defaults, and the stored settings and apps read again from the data folder.</summary>
        public static void Reset()
        {
            Network = "wifi"; WifiLevel = 3; BatteryCallbacks.Clear(); Battery = 80; Charging = false; Volume = 50; Brightness = 128;
            AutoBrightness = false; Brand = "Pico"; Model = "Pico Neo"; Mac = "02:1a:2b:3c:4d:5e"; InstallPermission = true; HostInfo = ""; HostCallback = null;
            Asked.Clear(); listening = overlay = false; prefs = null; apps = null;
            RenderHeads.Media.AVProVideo.MediaPlayer.LastPath = null;
            RenderHeads.Media.AVProVideo.MediaPlayer.NominalLength = 600f;
            XR.XRSettings.loadedDeviceName = "None";
            XR.XRSettings.enabled = false;
        }

        /// <summary>The microphone hears text: the voice plug-in, when listening, hands it to the scripts.</summary>
        public static bool Say(string text)
        {
            if (!listening) return false;
            listening = false;
            Send("IfLytekSDK", "OnResult", text);
            Send("IfLytekSDK", "OnEndOfSpeech", "");
            return true;
        }

        /// <summary>A tap on a button the Android side draws over the app, once the app registered it: "nakedeye", the
        /// cardboard overlay's switch to naked-eye (2D) mode.</summary>
        public static bool Tap(string button)
        {
            if (button != "nakedeye" || !overlay) return false;
            Send("Player_GVR(Clone)", "OnNakedEyeCallBack", "");
            return true;
        }

        internal static void Ask(string what, object arg)
        {
            Asked.Add(what + " " + arg);
            Host.AndroidEvent?.Invoke(what, arg);
        }

        /// <summary>UnityPlayer.UnitySendMessage: to the named object; when no object has that name (the scenes here are
        /// declared, not Unity's), to every active object whose scripts have the method.</summary>
        internal static void Send(string objectName, string method, string arg)
        {
            GameObject g = GameObject.Find(objectName);
            IEnumerable<GameObject> to = g != null ? new[] { g }
                : Host.AllObjects(false).Where(o => o.GetComponents<MonoBehaviour>().Any(c => Host.FindMethod(c.GetType(), method) != null)).ToArray();
            foreach (GameObject o in to) o.SendMessage(method, arg);
        }

        // ---------------------------------------------------------------- stored settings and installed apps
        static Dictionary<string, string> prefs;
        static List<Dictionary<string, string>> apps;
        static string DataFile(string name) { return Path.Combine(Host.DataFolder ?? Path.GetTempPath(), name); }
        internal static Dictionary<string, string> Prefs
        {
            get
            {
                string f = DataFile("SharedPreferences.json");
                return prefs ??= File.Exists(f) ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(f)) : new Dictionary<string, string>();
            }
        }
        internal static void SavePrefs() { File.WriteAllText(DataFile("SharedPreferences.json"), JsonConvert.SerializeObject(prefs)); }

        /// <summary>The installed apps (title, packName, versionName): the list file of stubs/UnityEngine/Android, then as changed in the data folder.</summary>
        internal static List<Dictionary<string, string>> Apps
        {
            get
            {
                if (apps != null) return apps;
                string f = DataFile("apps.json");
                string json = File.Exists(f) ? File.ReadAllText(f)
                    : new StreamReader(typeof(AndroidDevice).Assembly.GetManifestResourceStream("apps.json")).ReadToEnd();
                return apps = JsonConvert.DeserializeObject<List<Dictionary<string, string>>>(json);
            }
        }
        internal static void SaveApps() { File.WriteAllText(DataFile("apps.json"), JsonConvert.SerializeObject(apps)); }
        internal static bool Installed(string pkg) { return Apps.Any(a => a["packName"] == pkg); }
    }
}
