// Stand-in for Unity's UnityEngine.SceneManagement: scenes are built from the player's declarations by Host.
using System;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal int handle;
        readonly string sceneName;
        internal Scene(int handle, string name) { this.handle = handle; sceneName = name; }
        public string name { get { return sceneName ?? ""; } }
        public int buildIndex { get { return Host.SceneNames.IndexOf(name); } }
        public bool isLoaded { get { return handle != 0; } }
        public bool IsValid() { return handle != 0; }
        public GameObject[] GetRootGameObjects() { int h = handle; return Host.Roots.Where(r => r.sceneHandle == h).ToArray(); }
        public static bool operator ==(Scene a, Scene b) { return a.handle == b.handle; }
        public static bool operator !=(Scene a, Scene b) { return a.handle != b.handle; }
        public override bool Equals(object o) { return o is Scene s && s == this; }
        public override int GetHashCode() { return handle; }
    }

    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene> sceneUnloaded;
        public static event UnityAction<Scene, Scene> activeSceneChanged;
        public static int sceneCount { get { return 1; } }
        public static int sceneCountInBuildSettings { get { return Host.SceneNames.Count; } }
        public static Scene GetActiveScene() { return Host.active; }
        public static Scene GetSceneByName(string name) { return Host.active.name == name ? Host.active : default(Scene); }
        public static bool SetActiveScene(Scene scene) { return scene == Host.active; }
        static string Name(int index) { return Host.SceneNames[index]; }
        public static void LoadScene(string sceneName) { Host.RequestLoad(sceneName, null); }
        public static void LoadScene(string sceneName, LoadSceneMode mode) { Host.RequestLoad(sceneName, null); }
        public static void LoadScene(int sceneBuildIndex) { LoadScene(Name(sceneBuildIndex)); }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return LoadSceneAsync(Name(sceneBuildIndex)); }
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            var op = new AsyncOperation { progress = 0.9f };
            Host.RequestLoad(sceneName, op);
            return op;
        }
        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation();
            op.Finish();
            return op;
        }
        public static AsyncOperation UnloadSceneAsync(Scene scene) { return UnloadSceneAsync(scene.name); }
        internal static void Reset() { sceneLoaded = null; sceneUnloaded = null; activeSceneChanged = null; }
        internal static void Raise(Scene old, Scene now)
        {
            if (old.IsValid()) Logged(() => sceneUnloaded?.Invoke(old));
            Logged(() => sceneLoaded?.Invoke(now, LoadSceneMode.Single));
            Logged(() => activeSceneChanged?.Invoke(old, now));
        }
        // as in Unity, a handler's exception is logged and ends that event's call, not the frame
        static void Logged(Action raise) { try { raise(); } catch (Exception e) { Debug.LogException(e); } }
    }
}
