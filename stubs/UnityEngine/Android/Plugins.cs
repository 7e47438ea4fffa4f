// Stand-in for the Java side the scripts call through the Android bridge: the app's plug-in classes (com.letinvr.utils,
// com.iwatch, com.fenvilin, com.sydevia, com.ssnwt, com.priteto), the iFlytek voice plug-in, and the bits of Android and
// Unity's activity they touch. Each class bears its Java name under the namespace Java and works on AndroidDevice.
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Java.com.unity3d.player
{
    class UnityPlayer { public static Activity currentActivity = new Activity(); }
    class Activity
    {
        public void runOnUiThread(AndroidJavaRunnable r) { r(); }
        public Window getWindow() { return new Window(); }
        public void startActivity(android.content.Intent intent) { AndroidDevice.Ask("startActivity", intent.action); }
    }
    class Window
    {
        public LayoutParams getAttributes() { return new LayoutParams { screenBrightness = Screen.brightness }; }
        public void setAttributes(LayoutParams lp) { Screen.brightness = lp.screenBrightness; }
    }
    class LayoutParams { public float screenBrightness; }
}

namespace Java.android.content
{
    class Intent { public readonly string action; public Intent(string action) { this.action = action; } }
}

namespace Java.com.letinvr.utils.net
{
    class NetWorkConnectedUtil
    {
        public int isNetwork5G() { return AndroidDevice.Network == "5g" ? 20 : 0; }
        public static string getNetSpeed() { return AndroidDevice.Network == "none" ? "0KB/s" : "1024KB/s"; }
    }
    class NetworkUtil
    {
        public static int getNetworkConnectionType(object ctx) { return AndroidDevice.Network == "none" ? 0 : AndroidDevice.Network == "wifi" ? 1 : 2; }
        /// <summary>-101 without wifi, else -2, -1, 1, 2 for 0 to 3 bars.</summary>
        public static int checkWifiState(object ctx) { return AndroidDevice.Network != "wifi" ? -101 : new[] { -2, -1, 1, 2 }[AndroidDevice.WifiLevel]; }
    }
}

namespace Java.com.letinvr.utils
{
    class BrightnessUtlis
    {
        public static bool autoBrightness(object ctx, bool on) { AndroidDevice.AutoBrightness = on; return true; }
        public static bool isAutoBrightness(object ctx) { return AndroidDevice.AutoBrightness; }
        public static int getScreenBrightness(object ctx) { return AndroidDevice.Brightness; }
    }
    class SystemVolume
    {
        public static int GetCurrentVolume(object ctx) { return AndroidDevice.Volume; }
        public static int SetTheVolume(object ctx, int volume) { return AndroidDevice.Volume = Math.Clamp(volume, 0, 100); }
    }
    class DateUtil
    {
        /// <summary>Java date pattern; the letters the scripts use (yMdHms) mean the same in .NET.</summary>
        public static string getCurrentDateString(string pattern) { return DateTime.Now.ToString(pattern); }
    }
    class MD5
    {
        public static string getDigest(string s) { return Hex(System.Security.Cryptography.MD5.HashData(Encoding.UTF8.GetBytes(s))).ToLowerInvariant(); }
        internal static string Hex(byte[] b) { return Convert.ToHexString(b); }
    }
    class BroadcastUtlis
    {
        public static void initAppReceive(object ctx) { }
        /// <summary>Registers the battery callback and tells it the level at once, as the sticky battery broadcast does.</summary>
        public static void initBatInfoBroadcast(object ctx, AndroidJavaProxy callback)
        {
            AndroidDevice.BatteryCallbacks.Add(callback);
            callback.Invoke("electricity", new object[] { AndroidDevice.Battery + "*100" });
        }
    }
    class MacUtils { public static string getMac(object ctx) { return AndroidDevice.Mac; } }
    class DeviceInformation
    {
        public static string getDeviceBrand() { return AndroidDevice.Brand; }
        public static string getDeviceModel() { return AndroidDevice.Model; }
    }
    /// <summary>SharedPreferences, kept in the data folder.</summary>
    class SPUtils
    {
        public static void put(object ctx, string key, object value) { AndroidDevice.Prefs[key] = value?.ToString(); AndroidDevice.SavePrefs(); }
        public static string get(object ctx, string key, object def) { return AndroidDevice.Prefs.TryGetValue(key, out string v) ? v : def?.ToString(); }
        public static void remove(object ctx, string key) { AndroidDevice.Prefs.Remove(key); AndroidDevice.SavePrefs(); }
        public static void clear(object ctx) { AndroidDevice.Prefs.Clear(); AndroidDevice.SavePrefs(); }
        public static bool contains(object ctx, string key) { return AndroidDevice.Prefs.ContainsKey(key); }
    }
    /// <summary>The installed apps: listed, started, uninstalled (the uninstall broadcast goes to Global), and the market.</summary>
    class IntentUtlis
    {
        const string Icon = "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==";
        public static string GetAllApps() { return JsonConvert.SerializeObject(AndroidDevice.Apps); }
        public static byte[] getDrawableIconByPackageName(string pkg) { return AndroidDevice.Installed(pkg) ? Convert.FromBase64String(Icon) : null; }
        public static void GotoAppMarket(object ctx, string market, string pkg) { AndroidDevice.Ask("GotoAppMarket", market + " " + pkg); }
        public bool openAPK(object ctx, string pkg)
        {
            if (!AndroidDevice.Installed(pkg)) return false;
            AndroidDevice.Ask("startActivity", pkg);
            return true;
        }
        public void startAPK(object ctx, string pkg, string activity, string a, string b)
        {
            if (!AndroidDevice.Installed(pkg)) throw new Exception("android.content.ActivityNotFoundException: " + pkg + "/" + activity);
            AndroidDevice.Ask("startActivity", pkg + "/" + activity);
        }
        public static void UninstallApp(string pkg)
        {
            if (AndroidDevice.Apps.RemoveAll(x => x["packName"] == pkg) == 0) return;
            AndroidDevice.SaveApps();
            AndroidDevice.Send("Global", "OnAppUninstallCompleteCallBack", "package:" + pkg);
        }
    }
}

namespace Java.com.priteto.utils
{
    class IntentUtlis : letinvr.utils.IntentUtlis { }
}

namespace Java.com.letinvr.utils.javainterface
{
    class BatteryStatusIntent { public int getBatteryStatus() { return AndroidDevice.Charging ? 2 : 3; } }
}

namespace Java.com.ssnwt.vr.androidmanager
{
    class AndroidInterface
    {
        public static AndroidInterface getInstance() { return new AndroidInterface(); }
        public void init() { }
        public WifiUtils getWifiUtils() { return new WifiUtils(); }
        public com.letinvr.utils.javainterface.BatteryStatusIntent getBatteryUtils() { return new com.letinvr.utils.javainterface.BatteryStatusIntent(); }
    }
    class WifiUtils { public int getWifiRssiLevel() { return AndroidDevice.Network == "wifi" ? AndroidDevice.WifiLevel : 0; } }
}

namespace Java.com.iwatch.sdk
{
    /// <summary>The app's activity: update download and install (reported through UnitySendMessage), prompts, leaving.</summary>
    class IWatchVRActivity
    {
        /// <summary>Storage permission is granted, so the download starts.</summary>
        public void checkPermission(string url) { downloadUpdate(url); }
        /// <summary>Downloads url into the data folder, reporting "DownloadProgress|n%", then "Installing|path" or "Download Error".</summary>
        public void downloadUpdate(string url)
        {
            try
            {
                if (AndroidDevice.Network == "none") throw new IOException("no network");
                string path = Path.Combine(Host.DataFolder ?? Path.GetTempPath(), "download", Path.GetFileName(new Uri(url).LocalPath));
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                using (var http = new HttpClient())
                using (HttpResponseMessage r = http.GetAsync(url, HttpCompletionOption.ResponseHeadersRead).Result.EnsureSuccessStatusCode())
                using (Stream from = r.Content.ReadAsStream())
                using (FileStream to = File.Create(path))
                {
                    long total = r.Content.Headers.ContentLength ?? 0, done = 0;
                    int shown = -1, n;
                    var buffer = new byte[65536];
                    while ((n = from.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        to.Write(buffer, 0, n);
                        done += n;
                        int percent = total > 0 ? (int)(done * 100 / total) : 0;
                        if (percent != shown) Report("DownloadProgress|" + (shown = percent) + "%");
                    }
                }
                Report("Installing|" + path);
            }
            catch (Exception e)
            {
                Debug.LogWarning("update download failed: " + e.Message);
                Report("Download Error");
            }
        }
        static void Report(string message)
        {
            AndroidDevice.Send("FileUpdateManager", "SydeviaUpdateCallback", message);
            AndroidDevice.Send("UpdateFileUpdateManager", "LetinUpdateCallback", message);
        }
        public void pauseDownload(string url) { AndroidDevice.Ask("pauseDownload", url); }
        public bool hasInstallPermission() { return AndroidDevice.InstallPermission; }
        public void applyForInstallationPermissions()
        {
            AndroidDevice.InstallPermission = true;
            Report("externalPermissions|50|-1");
        }
        public void installApp(string path) { AndroidDevice.Ask("installApp", path); }
        public void PromptBox(object ctx, int type) { AndroidDevice.Ask("PromptBox", type); }
        /// <summary>Leaves to the host app: the app ends.</summary>
        public void AndroidFinish(object ctx)
        {
            AndroidDevice.Ask("AndroidFinish", null);
            Application.Quit();
        }
        /// <summary>Copies the named headset optics profile to the folder (on the device's storage: here the data folder).</summary>
        public void writeFiles(string asset, string folder)
        {
            string dir = Path.Combine(Host.DataFolder ?? Path.GetTempPath(), folder);
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "current_device_params"), asset);
        }
    }
}

namespace Java.com.iwatch.pico
{
    class IWatchVRActivityPico { public static void permissionsRequest() { AndroidDevice.Ask("permissionsRequest", "RECORD_AUDIO"); } }
    class PicaoLaunCherActivity : IWatchVRActivityPico { }
}

namespace Java.com.fenvilin.sdk
{
    class FenviLinVRActivity : iwatch.sdk.IWatchVRActivity
    {
        public string getAndroidMessage(string what)
        {
            if (string.IsNullOrEmpty(AndroidDevice.HostInfo)) return AndroidDevice.HostInfo;
            JObject info = JObject.Parse(AndroidDevice.HostInfo);
            AndroidDevice.SignIn((JObject)info["userInfo"]);
            return info.ToString();
        }
        public void initUpdateBroadcast(AndroidJavaProxy callback) { AndroidDevice.Ask("initUpdateBroadcast", callback.javaInterface); AndroidDevice.HostCallback = callback; }
    }
}

namespace Java.com.google.vr.cardboard
{
    class IWatchUiLayer { public void initButtonCallback() { AndroidDevice.overlay = true; } }
}

namespace Java.com.ifxf.voicesdk
{
    /// <summary>iFlytek: listening opens the microphone at once; AndroidDevice.Say brings the result and the end of speech.</summary>
    class IfLytekSDK
    {
        public static void StartListening()
        {
            AndroidDevice.listening = true;
            AndroidDevice.Send("IfLytekSDK", "OnStartListening", "0");
            AndroidDevice.Send("IfLytekSDK", "OnBeginOfSpeech", "");
        }
    }
}

namespace Java.com.sydevia.cmcc_libray
{
    /// <summary>The login password cipher: MD5 of the password, a key made from the phone number and it, 3DES of the token.</summary>
    class MD5Utlis
    {
        public string md5Encrypt(string s) { return com.letinvr.utils.MD5.getDigest(s); }
        public byte[] getSecuredKey(string phone, string md5) { return System.Security.Cryptography.MD5.HashData(Encoding.UTF8.GetBytes(phone + md5)); }
        public string getKey(string phone, string md5) { return com.letinvr.utils.MD5.Hex(getSecuredKey(phone, md5)); }
    }
    class DESUtil
    {
        static TripleDES Des(byte[] key) { TripleDES d = TripleDES.Create(); d.Key = key; return d; }
        public static byte[] encrypt(byte[] key, byte[] data) { return Des(key).EncryptEcb(data, PaddingMode.PKCS7); }
        public static byte[] decrypt(byte[] key, byte[] data) { return Des(key).DecryptEcb(data, PaddingMode.PKCS7); }
        public static string byte2hex(byte[] b) { return com.letinvr.utils.MD5.Hex(b); }
    }
}
