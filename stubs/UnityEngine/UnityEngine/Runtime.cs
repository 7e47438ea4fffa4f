// Stand-in for Unity's yield instructions, AsyncOperation, Time, Debug, Application, Screen, SystemInfo,
// Input, PlayerPrefs (kept in the player's data folder), Resources, TextAsset and the script attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace UnityEngine
{
    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public abstract class CustomYieldInstruction : System.Collections.IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        float until = -1;
        public float waitTime { get; set; }
        public WaitForSecondsRealtime(float time) { waitTime = time; }
        public override bool keepWaiting { get { if (until < 0) until = Time.unscaledTime + waitTime; return Time.unscaledTime < until - 0.0001f; } }
    }
    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return !predicate(); } }
    }
    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return predicate(); } }
    }

    public class AsyncOperation : YieldInstruction
    {
        bool done;
        float prog;
        public bool allowSceneActivation { get; set; } = true;
        public bool isDone { get { return done; } }
        public float progress { get { return done ? 1f : prog; } internal set { prog = value; } }
        public int priority { get; set; }
        public event Action<AsyncOperation> completed;
        internal void Finish() { done = true; completed?.Invoke(this); }
    }

    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float realtimeSinceStartup { get { return unscaledTime; } }
        public static float timeSinceLevelLoad { get { return time; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }
        internal static void Reset() { time = deltaTime = unscaledTime = unscaledDeltaTime = 0; frameCount = 0; timeScale = 1; }
        internal static void Advance(float step)
        {
            frameCount++;
            unscaledDeltaTime = step; unscaledTime += step;
            deltaTime = step * timeScale; time += deltaTime;
        }
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }
    public interface ILogger { bool logEnabled { get; set; } }
    class Logger : ILogger { public bool logEnabled { get; set; } = true; }

    public static class Debug
    {
        public static ILogger unityLogger { get; } = new Logger();
        static void Write(string kind, object message)
        {
            if (!unityLogger.logEnabled && kind != "Exception") return;
            lock (Host.Log) Host.Log.WriteLine("[" + kind + "] " + message);
        }
        public static void Log(object message) { Write("Log", message); }
        public static void Log(object message, Object context) { Write("Log", message); }
        public static void LogFormat(string format, params object[] args) { Write("Log", string.Format(format, args)); }
        public static void LogWarning(object message) { Write("Warning", message); }
        public static void LogWarning(object message, Object context) { Write("Warning", message); }
        public static void LogWarningFormat(string format, params object[] args) { Write("Warning", string.Format(format, args)); }
        public static void LogError(object message) { Write("Error", message); }
        public static void LogError(object message, Object context) { Write("Error", message); }
        public static void LogErrorFormat(string format, params object[] args) { Write("Error", string.Format(format, args)); }
        public static void LogException(Exception exception) { Write("Exception", exception); }
        public static void LogException(Exception exception, Object context) { Write("Exception", exception); }
        public static void Assert(bool condition) { if (!condition) Write("Assert", "Assertion failed"); }
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum SystemLanguage { Chinese = 6, English = 10, ChineseSimplified = 40, Unknown = 42 }

    public static class Application
    {
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static bool isEditor { get { return false; } }
        public static bool isPlaying { get { return true; } }
        public static bool isMobilePlatform { get { return true; } }
        public static string version { get { return Host.AppVersion; } }
        public static string identifier { get { return "com.example.vrvod"; } }
        public static string productName { get { return "VRVod"; } }
        public static string companyName { get { return "Example"; } }
        public static string unityVersion { get { return "2018.3.2f1"; } }
        /// <summary>Set by the device stand-ins (the player's network setting).</summary>
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static SystemLanguage systemLanguage { get { return SystemLanguage.ChineseSimplified; } }
        public static string persistentDataPath { get { return Folder("persistent"); } }
        public static string temporaryCachePath { get { return Folder("cache"); } }
        public static string streamingAssetsPath { get { return "jar:file:///android_asset"; } }
        public static string dataPath { get { return Folder("data"); } }
        public static int targetFrameRate { get; set; } = 60;
        public static bool runInBackground { get; set; }
        public static event Action<string, string, LogType> logMessageReceived;
        static string Folder(string name) { string p = Path.Combine(Host.DataFolder ?? Path.GetTempPath(), name); Directory.CreateDirectory(p); return p; }
        public static void Quit() { Host.Quit(); }
        public static void Quit(int exitCode) { Host.Quit(); }
        public static void OpenURL(string url) { Host.AndroidEvent?.Invoke("OpenURL", url); }
    }

    public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5, Landscape = 3 }
    public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }
    public struct Resolution { public int width; public int height; public int refreshRate; }

    public static class Screen
    {
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
        public static float dpi { get { return 320; } }
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        public static bool fullScreen { get; set; } = true;
        public static float brightness { get; set; } = 1f;
        public static bool autorotateToPortrait { get; set; }
        public static bool autorotateToPortraitUpsideDown { get; set; }
        public static bool autorotateToLandscapeLeft { get; set; }
        public static bool autorotateToLandscapeRight { get; set; }
        public static Resolution currentResolution { get { return new Resolution { width = width, height = height, refreshRate = 60 }; } }
        public static void SetResolution(int w, int h, bool full) { }
    }

    public enum BatteryStatus { Unknown, Charging, Discharging, NotCharging, Full }
    public enum DeviceType { Unknown, Handheld, Console, Desktop }
    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier { get { return "a1b2c3d4e5f60718"; } }
        public static string deviceModel { get { return "Pico Neo"; } }
        public static string deviceName { get { return "Pico"; } }
        public static DeviceType deviceType { get { return DeviceType.Handheld; } }
        public static string operatingSystem { get { return "Android OS 8.1.0 / API-27"; } }
        public static float batteryLevel { get { return AndroidDevice.Battery / 100f; } }
        public static BatteryStatus batteryStatus { get { return AndroidDevice.Charging ? BatteryStatus.Charging : BatteryStatus.Discharging; } }
        public static int systemMemorySize { get { return 4096; } }
        public static string graphicsDeviceName { get { return "Adreno"; } }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> values = new Dictionary<string, object>();
        static string File_ { get { return Path.Combine(Host.DataFolder, "PlayerPrefs.json"); } }
        internal static void Load()
        {
            values = File.Exists(File_) ? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(File_)) : new Dictionary<string, object>();
        }
        public static void Save() { if (Host.DataFolder != null) File.WriteAllText(File_, JsonConvert.SerializeObject(values)); }
        static void Set(string key, object v) { values[key] = v; Save(); }
        static object Get(string key) { object v; return values.TryGetValue(key, out v) ? v : null; }
        public static void SetString(string key, string value) { Set(key, value); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { object v = Get(key); return v is string s ? s : defaultValue; }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { object v = Get(key); return v is long l ? (int)l : v is int i ? i : defaultValue; }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { object v = Get(key); return v is double d ? (float)d : v is float f ? f : v is long l ? l : defaultValue; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteKey(string key) { values.Remove(key); Save(); }
        public static void DeleteAll() { values.Clear(); Save(); }
    }

    public class TextAsset : Object
    {
        readonly byte[] data;
        public TextAsset() : this("") { }
        public TextAsset(string text) { data = System.Text.Encoding.UTF8.GetBytes(text); }
        internal TextAsset(byte[] bytes) { data = bytes; }
        public string text { get { return System.Text.Encoding.UTF8.GetString(data).TrimStart('\uFEFF'); } }
        public byte[] bytes { get { return data; } }
        public override string ToString() { return text; }
    }

    public static class Resources
    {
        static List<string> folders;
        /// <summary>The Resources folders under src/ of the checkout that holds the running program.</summary>
        static IEnumerable<string> Folders()
        {
            if (folders != null) return folders;
            folders = new List<string>();
            for (var d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
                if (File.Exists(Path.Combine(d.FullName, "Assembly-CSharp.csproj")))
                {
                    folders.AddRange(Directory.GetDirectories(Path.Combine(d.FullName, "src"), "Resources", SearchOption.AllDirectories));
                    break;
                }
            return folders;
        }
        internal static string FindFile(string path)
        {
            string given;
            if (Host.ResourceFiles.TryGetValue(path, out given)) return given;
            foreach (string f in Folders())
            {
                string dir = Path.GetDirectoryName(Path.Combine(f, path));
                if (!Directory.Exists(dir)) continue;
                string hit = Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault(x => !x.EndsWith(".cs") && !x.EndsWith(".meta"));
                if (hit != null) return hit;
            }
            return null;
        }
        internal static Object Make(string path, Type type)
        {
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type) || type == typeof(Object))
            {
                GameObject g = Host.BuildPrefab(path);
                if (g == null && (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)))
                {
                    g = Host.PlainAsset(Path.GetFileName(path));
                    g.isScene = true;
                }
                if (g != null) return type == typeof(GameObject) || type == typeof(Object) ? g : (Object)g.GetComponent(type);
            }
            if (type == typeof(TextAsset) || type == typeof(Object))
            {
                string file = FindFile(path);
                return file == null ? null : new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
            }
            if (typeof(ScriptableObject).IsAssignableFrom(type)) return Host.AssetBuilder?.Invoke(path) ?? (Object)Activator.CreateInstance(type, true);
            if (type == typeof(Sprite)) return Sprite.Create(Texture2D.Blank(Path.GetFileName(path)), new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f));
            if (typeof(Texture).IsAssignableFrom(type)) return Texture2D.Blank(Path.GetFileName(path));
            return null;
        }
        public static Object Load(string path) { return Host.LoadAsset(path, typeof(Object)); }
        public static Object Load(string path, Type systemTypeInstance) { return Host.LoadAsset(path, systemTypeInstance); }
        public static T Load<T>(string path) where T : Object { return Host.LoadAsset(path, typeof(T)) as T; }
        public static Object[] LoadAll(string path) { Object[] all = Host.AssetsBuilder?.Invoke(path); if (all != null) return all; Object one = Load(path); return one == null ? new Object[0] : new[] { one }; }
        public static T[] LoadAll<T>(string path) where T : Object { Object[] all = Host.AssetsBuilder?.Invoke(path); if (all != null) return all.OfType<T>().ToArray(); T one = Load<T>(path); return one == null ? new T[0] : new[] { one }; }
        public static ResourceRequest LoadAsync<T>(string path) where T : Object { var r = new ResourceRequest { asset = Load<T>(path) }; r.Finish(); return r; }
        public static AsyncOperation UnloadUnusedAssets() { var a = new AsyncOperation(); a.Finish(); return a; }
        public static void UnloadAsset(Object o) { }
    }
    public class ResourceRequest : AsyncOperation { public Object asset { get; internal set; } }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class SpaceAttribute : Attribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }
    [AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Field)] public class TextAreaAttribute : Attribute { public TextAreaAttribute() { } public TextAreaAttribute(int min, int max) { } }
    [AttributeUsage(AttributeTargets.Field)] public class MultilineAttribute : Attribute { public MultilineAttribute() { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public sealed class RequireComponent : Attribute { public RequireComponent(Type type) { } public RequireComponent(Type a, Type b) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class DisallowMultipleComponent : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class CreateAssetMenuAttribute : Attribute { public string fileName { get; set; } public string menuName { get; set; } }
    [AttributeUsage(AttributeTargets.Method)] public sealed class RuntimeInitializeOnLoadMethodAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Method)] public sealed class ContextMenu : Attribute { public ContextMenu(string name) { } }
}
