// Stand-in for the Unity player loop: the objects of each scene, the lifecycle messages, coroutines, Invoke,
// Destroy at frame end, Instantiate, scene loading from the declarations the player hands in, simulated time,
// the data folder and the keys pressed. Not part of Unity's API: stubs/Player and the tests drive it.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        public const float FrameStep = 0.05f;
        /// <summary>Builds the named scene's root objects; false when the scene is not declared.</summary>
        public static Func<string, bool> SceneBuilder;
        /// <summary>Builds the declared prefab at a Resources path, or null when none is declared.</summary>
        public static Func<string, GameObject> PrefabBuilder;
        /// <summary>Builds the declared data asset (a ScriptableObject) at a Resources path, or null when none is declared.</summary>
        public static Func<string, Object> AssetBuilder;
        /// <summary>The assets of one declared file (the main asset, then its sub-assets such as a sheet's sprites), or null.</summary>
        public static Func<string, Object[]> AssetsBuilder;
        public static List<string> SceneNames = new List<string>();
        public static string DataFolder;
        /// <summary>Files that stand for Resources paths (e.g. another build's BuildConfig).</summary>
        public static readonly Dictionary<string, string> ResourceFiles = new Dictionary<string, string>();
        public static TextWriter Log = Console.Error;
        public static string AppVersion = "1.0.0";
        public static bool QuitRequested;
        public static Action<string, object> AndroidEvent;   // what the app asks of its Android side, for the stand-ins

        internal static bool buildingScene, buildingAsset;
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<(Object obj, float at)> toDestroy = new List<(Object, float)>();
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        static readonly List<Task> pending = new List<Task>();
        internal static int inFlight;
        internal static ConcurrentQueue<Action> arrived = new ConcurrentQueue<Action>();   // web results, applied at the next frame's start
        static List<Component> deferred;
        internal static Scene active;
        static int nextScene = 1;
        internal const int DontDestroyHandle = -1;
        internal static AsyncOperation sceneLoad;
        static string sceneToLoad;
        static readonly HashSet<string> keysHeld = new HashSet<string>(), keysDown = new HashSet<string>(), keysUp = new HashSet<string>();
        static HashSet<string> keysNext = new HashSet<string>();

        static Dictionary<FieldInfo, object> statics;
        /// <summary>Clears every object and setting: a new start of the player.</summary>
        public static void Reset(string dataFolder)
        {
            foreach (Component c in components) c.destroyed = c.go.destroyed = c.go.tr.destroyed = true;   // the last run's objects are gone
            SceneManager.Clear();
            // a new start is a new process: the app's static fields as they start (an object made at start made anew)
            if (statics == null)
                statics = Assembly.Load("Assembly-CSharp").GetTypes().Where(t => !t.ContainsGenericParameters)
                    .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    .Where(f => !f.IsLiteral && !f.IsInitOnly).ToDictionary(f => f, f => f.GetValue(null));
            foreach (var f in statics)
                f.Key.SetValue(null, f.Value == null || f.Value is string || f.Value.GetType().GetConstructor(Type.EmptyTypes) == null ? f.Value : Activator.CreateInstance(f.Value.GetType()));
            Tapped = null; roots.Clear(); components.Clear(); coroutines.Clear(); invokes.Clear(); toDestroy.Clear(); assets.Clear();
            pending.Clear(); arrived = new ConcurrentQueue<Action>(); inFlight = 0; Serializer.linked.Clear(); deferred = null; sceneLoad = null; sceneToLoad = null; QuitRequested = false;
            keysHeld.Clear(); keysDown.Clear(); keysUp.Clear(); keysNext.Clear();
            Time.Reset();
            DataFolder = dataFolder ?? Path.Combine(Path.GetTempPath(), "unity-player-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(DataFolder);
            PlayerPrefs.Load();
            AndroidDevice.Reset();
            UniGif.UniGifImage.decoded.Clear();
            active = new Scene(0, "");
        }

        // ---------------------------------------------------------------- scenes
        internal static Scene SceneOf(GameObject g)
        {
            var r = g.tr.root.go;
            if (r.sceneHandle == DontDestroyHandle) return new Scene(DontDestroyHandle, "DontDestroyOnLoad");
            return r.sceneHandle == active.handle ? active : new Scene(r.sceneHandle, "");
        }
        /// <summary>Loads a scene at once: what LoadScene does at the end of the frame.</summary>
        public static void LoadSceneNow(string name)
        {
            Scene old = active;
            foreach (GameObject r in roots.ToArray()) if (r.sceneHandle != DontDestroyHandle && !r.isAsset) DestroyNow(r);
            active = new Scene(nextScene++, name);
            BuildScene(() => { if (SceneBuilder == null || !SceneBuilder(name)) Debug.LogError("Scene '" + name + "' couldn't be loaded: it is not declared"); });
            SceneManager.Raise(old, active);
        }
        internal static void RequestLoad(string name, AsyncOperation op)
        {
            sceneToLoad = name;
            sceneLoad = op;
        }
        static void BuildScene(Action build)
        {
            bool was = buildingScene;
            buildingScene = true;
            var list = deferred; deferred = new List<Component>();
            try { build(); }
            finally
            {
                buildingScene = was;
                var d = deferred; deferred = list;
                foreach (Component c in d) if (!c.destroyed && !c.cloned) Serializer.Fill(c);
                foreach (Component c in d.OrderBy(Order)) if (!c.destroyed) Refresh(c);
            }
        }
        /// <summary>Sets a serialized field as a scene's link does; the scene-object rule leaves it as set, even null.</summary>
        public static void Link(Component c, string field, object value)
        {
            var f = Serializer.Fields(c.GetType()).First(x => x.Name == field);
            f.SetValue(c, value);
            Serializer.linked.Add((c, field));
        }

        internal static void AddRoot(GameObject g)
        {
            if (g.isAsset) return;
            if (g.sceneHandle == 0) g.sceneHandle = active.handle;
            if (!roots.Contains(g)) roots.Add(g);
        }
        internal static void RemoveRoot(GameObject g) { roots.Remove(g); }
        internal static int RootIndex(GameObject g) { return roots.IndexOf(g); }
        internal static void DontDestroy(Object o)
        {
            GameObject g = o as GameObject ?? (o as Component)?.gameObject;
            if (g != null) g.tr.root.go.sceneHandle = DontDestroyHandle;
        }
        public static IEnumerable<GameObject> Roots { get { return roots.Where(r => !r.destroyed); } }
        /// <summary>Every object of the loaded scenes in hierarchy order (only the active ones unless INACTIVE).</summary>
        public static IEnumerable<GameObject> AllObjects(bool inactive)
        {
            var list = new List<GameObject>();
            foreach (GameObject r in roots.ToArray()) Walk(r, inactive, list);
            return list;
        }
        static void Walk(GameObject g, bool inactive, List<GameObject> list)
        {
            if (g.destroyed || (!inactive && !g.activeInHierarchy)) return;
            list.Add(g);
            foreach (Transform c in g.tr.children.ToArray()) Walk(c.go, inactive, list);
        }
        internal static IEnumerable<Object> FindObjects(Type type, bool inactive)
        {
            if (type == typeof(GameObject)) return AllObjects(inactive).Cast<Object>();
            return AllObjects(inactive).SelectMany(g => g.comps.Where(c => !c.destroyed && type.IsInstanceOfType(c))).Cast<Object>();
        }
        internal static GameObject Find(string path)
        {
            path = path.TrimStart('/');
            int slash = path.IndexOf('/');
            if (slash < 0) return AllObjects(false).FirstOrDefault(g => g.name == path);
            string first = path.Substring(0, slash);
            foreach (GameObject r in roots.ToArray())
            {
                if (r.destroyed || !r.activeInHierarchy || r.name != first) continue;
                Transform t = r.transform;
                foreach (string part in path.Substring(slash + 1).Split('/'))
                {
                    t = t?.children.FirstOrDefault(c => !c.destroyed && c.go.name == part);
                }
                if (t != null && t.go.activeInHierarchy) return t.go;
            }
            return null;
        }
        internal static GameObject SceneChild(GameObject parent, string name)
        {
            bool was = buildingScene; buildingScene = true;
            var g = new GameObject(name);
            buildingScene = was;
            g.isAsset = parent.isAsset;
            g.tr.SetParent(parent.tr, false);
            return g;
        }

        // ---------------------------------------------------------------- components and lifecycle
        /// <summary>The project's Script Execution Order: a type with a lower number wakes first when a scene or hierarchy wakes.</summary>
        public static readonly Dictionary<Type, int> ExecutionOrder = new Dictionary<Type, int>();
        static int Order(Component c) { int o; return ExecutionOrder.TryGetValue(c.GetType(), out o) ? o : 0; }
        internal static Component AddComponent(GameObject g, Type type)
        {
            if (type == typeof(Transform) || type == typeof(RectTransform)) return g.tr;
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = g;
            g.comps.Add(c);
            if (!g.isAsset) components.Add(c);
            if (deferred != null && buildingScene) deferred.Add(c); else { Serializer.Fill(c); Refresh(c); }
            return c;
        }

        /// <summary>Sends Awake/OnEnable/OnDisable to match the object's active state, down its children (those ordered first, first).</summary>
        internal static void Refresh(GameObject g)
        {
            if (ExecutionOrder.Count > 0) foreach (Component c in g.GetComponentsInChildren<Component>(true).Where(c => Order(c) < 0).OrderBy(Order)) Refresh(c);
            RefreshTree(g);
        }
        static void RefreshTree(GameObject g)
        {
            foreach (Component c in g.comps.ToArray()) Refresh(c);
            foreach (Transform t in g.tr.children.ToArray()) RefreshTree(t.go);
        }
        internal static void Refresh(Component c)
        {
            if (c.destroyed || c.go.isAsset || !(c is Behaviour b)) return;
            if (deferred != null && deferred.Contains(c)) return;
            bool on = c.go.activeInHierarchy;
            if (on && !c.awoken) { c.awoken = true; Call(c, "Awake"); }
            bool enable = c.go.activeInHierarchy && b.en && !c.destroyed;
            if (enable && !c.enabledCalled) { c.enabledCalled = true; Call(c, "OnEnable"); }
            else if (!enable && c.enabledCalled)
            {
                c.enabledCalled = false;
                Call(c, "OnDisable");
                if (!on) StopCoroutines(co => co.owner == c);
            }
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            return methods[(type, name)] = m;
        }
        internal static object Call(Component c, string name, object arg = null)
        {
            MethodInfo m = FindMethod(c.GetType(), name);
            if (m == null) return null;
            try
            {
                object[] args = m.GetParameters().Length == 0 ? null : new[] { arg };
                object r = m.Invoke(c, args);
                if (r is IEnumerator e && c is MonoBehaviour mb) StartCoroutine(mb, e, name);
                return r;
            }
            catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException); }
            catch (Exception ex) { Debug.LogException(ex); }
            return null;
        }
        internal static void CallMessage(MonoBehaviour m, string name, object arg)
        {
            MethodInfo mi = FindMethod(m.GetType(), name);
            if (mi == null) return;
            Call(m, name, mi.GetParameters().Length == 1 && arg is string s && mi.GetParameters()[0].ParameterType != typeof(string) && mi.GetParameters()[0].ParameterType != typeof(object)
                ? Convert.ChangeType(s, mi.GetParameters()[0].ParameterType) : arg);
        }

        // ---------------------------------------------------------------- destroy and instantiate
        internal static void Destroy(Object o, float t)
        {
            if (ReferenceEquals(o, null)) return;
            toDestroy.Add((o, Time.time + t));
        }
        internal static void DestroyNow(Object o)
        {
            if (ReferenceEquals(o, null) || o.destroyed) return;
            if (o is GameObject g)
            {
                foreach (Component c in g.comps.ToArray()) if (!(c is Transform)) DestroyNow(c);   // as in Unity, before the children: its OnDestroy still finds them
                foreach (Transform c in g.tr.children.ToArray()) DestroyNow(c.go);
                if (g.tr.parentT != null) g.tr.parentT.children.Remove(g.tr); else roots.Remove(g);
                g.tr.destroyed = true;
                g.destroyed = true;
            }
            else if (o is Component c)
            {
                if (c is Transform) { DestroyNow(c.go); return; }
                if (c.enabledCalled) { c.enabledCalled = false; Call(c, "OnDisable"); }
                if (c.awoken) Call(c, "OnDestroy");
                c.destroyed = true;
                c.go.comps.Remove(c);
                components.Remove(c);
                coroutines.RemoveAll(co => co.owner == c);
                invokes.RemoveAll(i => i.owner == c);
            }
            else o.destroyed = true;
        }

        internal static Object Clone(Object original, Transform parent, bool worldStays)
        {
            if (ReferenceEquals(original, null)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null) return (Object)CloneValue(original);
            var map = new Dictionary<Object, Object>();
            GameObject copy = null;
            BuildScene(() =>
            {
                bool asset = buildingAsset; buildingAsset = false;
                copy = CopyTree(src, map);
                buildingAsset = asset;
                copy.name = src.name + "(Clone)";
                if (parent != null) copy.tr.SetParent(parent, worldStays);
                foreach (var pair in map) if (pair.Key is Component from && !(from is Transform)) Serializer.Copy(from, (Component)pair.Value, map);
            });
            return original is GameObject ? copy : map[original];
        }
        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            var g = new GameObject(src.name);
            g.isScene = src.isScene; g.self = src.self; g.tag = src.tag; g.layer = src.layer;
            map[src] = g; map[src.tr] = g.tr;
            g.tr.localPosition = src.tr.localPosition; g.tr.localRotation = src.tr.localRotation; g.tr.localScale = src.tr.localScale;
            g.tr.sizeDelta = src.tr.sizeDelta; g.tr.anchorMin = src.tr.anchorMin; g.tr.anchorMax = src.tr.anchorMax; g.tr.pivot = src.tr.pivot;
            foreach (Component c in src.comps)
            {
                if (c is Transform || c.destroyed) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.go = g; g.comps.Add(n); components.Add(n);
                if (c is Behaviour b) ((Behaviour)n).en = b.en;
                map[c] = n;
                n.cloned = true;
                deferred.Add(n);
            }
            foreach (Transform child in src.tr.children.ToArray())
            {
                GameObject k = CopyTree(child.go, map);
                roots.Remove(k);
                k.tr.parentT = g.tr; g.tr.children.Add(k.tr);
            }
            return g;
        }
        static object CloneValue(object o)
        {
            var m = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
            var c = (Object)m.Invoke(o, null);
            c.id = new Object().id;
            return c;
        }

        // ---------------------------------------------------------------- coroutines and invoke
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
        {
            var co = new Coroutine { owner = owner, routine = routine, method = method };
            if (routine == null) { co.done = true; return co; }
            coroutines.Add(co);
            Advance(co);
            return co;
        }
        internal static void StopCoroutines(Predicate<Coroutine> which)
        {
            foreach (Coroutine c in coroutines.Where(c => which(c)).ToArray()) { c.done = true; coroutines.Remove(c); }
        }
        static void Advance(Coroutine co)
        {
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception ex) { Debug.LogException(ex); more = false; }
            if (!more || co.done) { co.done = true; coroutines.Remove(co); return; }
            object w = co.routine.Current;
            co.frame = Time.frameCount;
            if (w is IEnumerator nested && !(w is CustomYieldInstruction)) w = StartCoroutine(co.owner, nested, null);
            if (w is WaitForSeconds s) co.until = Time.time + s.seconds - 0.0001f;
            else if (w is WaitForSecondsRealtime r) co.until = Time.unscaledTime + r.waitTime - 0.0001f;
            co.wait = w;
        }
        static bool Ready(Coroutine co, bool endOfFrame)
        {
            object w = co.wait;
            if (w is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            if (w is WaitForSeconds) return Time.time >= co.until;
            if (w is WaitForSecondsRealtime) return Time.unscaledTime >= co.until;
            if (w is CustomYieldInstruction y) return !y.keepWaiting;
            if (w is AsyncOperation a) return a.isDone;
            if (w is Coroutine c) return c.done;
            return Time.frameCount > co.frame;
        }
        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done || !coroutines.Contains(co)) continue;
                if (co.owner.destroyed || !co.owner.go.activeInHierarchy) { coroutines.Remove(co); co.done = true; continue; }
                if (Ready(co, endOfFrame)) Advance(co);
            }
        }
        internal class InvokeEntry { public MonoBehaviour owner; public string method; public float at, rate; }
        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate)
        {
            invokes.Add(new InvokeEntry { owner = owner, method = method, at = Time.time + time, rate = rate });
        }

        // ---------------------------------------------------------------- networking and keys
        /// <summary>A web request in flight: frames wait for it so runs stay repeatable.</summary>
        public static void Track(Task t) { lock (pending) pending.Add(t); }
        public static bool Busy { get { return inFlight > 0; } }
        public static void InFlight(int delta) { inFlight += delta; }
        /// <summary>The object under the person's finger while the player taps it (one touch: Began, then Ended).</summary>
        public static GameObject Tapped;
        public static TouchPhase TapPhase;
        public static void Press(string key) { keysNext.Add(key.ToLowerInvariant()); }
        internal static bool KeyHeld(string k) { return keysHeld.Contains(k.ToLowerInvariant()); }
        internal static bool KeyDown(string k) { return keysDown.Contains(k.ToLowerInvariant()); }
        internal static bool KeyUp(string k) { return keysUp.Contains(k.ToLowerInvariant()); }

        // ---------------------------------------------------------------- the frame
        public static void Step()
        {
            Task[] wait;
            lock (pending) { wait = pending.ToArray(); pending.Clear(); }
            try { Task.WaitAll(wait, 30000); } catch (Exception) { }
            while (arrived.TryDequeue(out Action done)) done();
            keysUp.Clear(); keysUp.UnionWith(keysDown);
            keysDown.Clear(); keysDown.UnionWith(keysNext);
            keysHeld.Clear(); keysHeld.UnionWith(keysNext);
            keysNext = new HashSet<string>();
            Time.Advance(FrameStep);
            for (int pass = 0; pass < 3; pass++)
                foreach (Component c in components.ToArray())
                    if (!c.started && c is Behaviour b && !c.destroyed && b.en && c.awoken && c.go.activeInHierarchy) { c.started = true; Call(c, "Start"); }
            Each("FixedUpdate");
            Each("Update");
            foreach (InvokeEntry i in invokes.ToArray())
            {
                if (!invokes.Contains(i) || Time.time < i.at) continue;
                if (i.rate < 0) invokes.Remove(i); else i.at += Math.Max(i.rate, FrameStep);
                if (!i.owner.destroyed) Call(i.owner, i.method);
            }
            RunCoroutines(false);
            Each("LateUpdate");
            GUILayout.labels.Clear();
            Each("OnGUI");
            GUILayout.clicked = null;
            RunCoroutines(true);
            foreach (var d in toDestroy.ToArray()) if (Time.time >= d.at) { toDestroy.Remove(d); DestroyNow(d.obj); }
            if (sceneToLoad != null && (sceneLoad == null || sceneLoad.allowSceneActivation))
            {
                string name = sceneToLoad; var op = sceneLoad;
                sceneToLoad = null; sceneLoad = null;
                LoadSceneNow(name);
                op?.Finish();
            }
        }
        static void Each(string message)
        {
            foreach (Component c in components.ToArray())
                if (c.started && !c.destroyed && c is Behaviour b && b.en && c.go.activeInHierarchy) Call(c, message);
        }
        /// <summary>The labels of the OnGUI buttons drawn in the last frame.</summary>
        public static IEnumerable<string> GUILabels { get { return GUILayout.labels.ToArray(); } }
        /// <summary>Clicks the OnGUI button with this label in the next frame; false when none shows it.</summary>
        public static bool ClickGUI(string label)
        {
            if (!GUILayout.labels.Contains(label)) return false;
            GUILayout.clicked = label;
            Step();
            return true;
        }
        /// <summary>Runs frames for the given game time, then on while web requests are in flight.</summary>
        public static void Run(float seconds)
        {
            float end = Time.time + seconds;
            while (Time.time < end - 0.0001f && !QuitRequested) Step();
            for (int i = 0; i < 2000 && Busy && !QuitRequested; i++) Step();
        }
        /// <summary>What Unity does on quitting: OnApplicationQuit to every behaviour.</summary>
        public static void Quit()
        {
            foreach (Component c in components.ToArray()) if (!c.destroyed && c is MonoBehaviour) Call(c, "OnApplicationQuit");
            foreach (GameObject r in roots.ToArray().Reverse()) DestroyNow(r); // then the player's end destroys every object (OnDisable, OnDestroy), the kept ones last
            PlayerPrefs.Save();
            QuitRequested = true;
        }
        /// <summary>Builds a prefab template (not in any scene) for Resources.Load.</summary>
        public static Object LoadAsset(string path, Type type)
        {
            string key = type.Name + ":" + path;
            if (assets.TryGetValue(key, out var o)) return o;
            return assets[key] = Resources.Make(path, type);
        }
        internal static GameObject BuildPrefab(string path)
        {
            if (PrefabBuilder == null) return null;
            GameObject g = null;
            bool was = buildingAsset; buildingAsset = true;
            try { BuildScene(() => g = PrefabBuilder(path)); } finally { buildingAsset = was; }
            return g;
        }
        internal static GameObject PlainAsset(string name)
        {
            bool was = buildingAsset; buildingAsset = true;
            try { return new GameObject(name); } finally { buildingAsset = was; }
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string method;
        internal object wait;
        internal int frame;
        internal float until;
        internal bool done;
    }
}
