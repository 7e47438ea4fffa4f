// Stand-in for Unity's UnityEngine.Object, GameObject, Component, Behaviour and MonoBehaviour: Unity's null,
// the lifecycle messages, coroutines, Invoke and the scene-object rules of DESIGN.md. Driven by Host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum HideFlags { None = 0, HideInHierarchy = 1, DontSave = 52, HideAndDontSave = 61 }
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Object
    {
        static int nextId;
        internal int id = ++nextId;
        internal bool destroyed;
        string _name = "";
        public virtual string name { get { return _name; } set { _name = value; } }
        public HideFlags hideFlags { get; set; }
        public int GetInstanceID() { return id; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
        public override int GetHashCode() { return id; }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { Host.Destroy(obj, t); }
        public static void DestroyObject(Object obj) { Destroy(obj, 0f); }
        public static void DestroyImmediate(Object obj) { Host.DestroyNow(obj); }
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { Host.DestroyNow(obj); }
        public static void DontDestroyOnLoad(Object target) { Host.DontDestroy(target); }

        public static T Instantiate<T>(T original) where T : Object { return (T)Host.Clone(original, null, false); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Host.Clone(original, parent, false); }
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Host.Clone(original, parent, worldPositionStays); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return Placed((T)Host.Clone(original, null, false), position, rotation); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return Placed((T)Host.Clone(original, parent, false), position, rotation); }
        public static Object Instantiate(Object original) { return Host.Clone(original, null, false); }
        public static Object Instantiate(Object original, Transform parent) { return Host.Clone(original, parent, false); }
        static T Placed<T>(T o, Vector3 position, Quaternion rotation) where T : Object
        {
            Transform t = o is GameObject g ? g.transform : (o as Component)?.transform;
            if (t != null) { t.position = position; t.rotation = rotation; }
            return o;
        }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static T FindObjectOfType<T>(bool includeInactive) where T : Object { return (T)Host.FindObjects(typeof(T), includeInactive).FirstOrDefault(); }
        public static Object FindObjectOfType(Type type) { return Host.FindObjects(type, false).FirstOrDefault(); }
        public static T[] FindObjectsOfType<T>() where T : Object { return Host.FindObjects(typeof(T), false).Cast<T>().ToArray(); }
        public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object { return Host.FindObjects(typeof(T), includeInactive).Cast<T>().ToArray(); }
        public static Object[] FindObjectsOfType(Type type) { return Host.FindObjects(type, false).ToArray(); }
    }

    public sealed class GameObject : Object
    {
        internal RectTransform tr;
        internal readonly List<Component> comps = new List<Component>();
        internal bool self = true;
        internal bool isScene;   // a scene object: answers Find/GetComponent as a scene holding what scripts look for
        internal bool isAsset;   // a prefab template: no lifecycle
        internal int sceneHandle;
        internal bool wasActive;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, new Type[0]) { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            isAsset = Host.buildingAsset;
            isScene = Host.buildingScene || isAsset;
            tr = new RectTransform();
            tr.go = this;
            comps.Add(tr);
            Host.AddRoot(this);
            foreach (Type t in components) AddComponent(t);
        }

        public Transform transform { get { return tr; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return self; } }
        public bool activeInHierarchy { get { return !destroyed && self && (tr.parentT == null || tr.parentT.go.activeInHierarchy); } }
        public bool isStatic { get; set; }
        public int layer { get; set; }
        public string tag { get; set; } = "Untagged";
        public bool CompareTag(string t) { return tag == t; }
        public SceneManagement.Scene scene { get { return Host.SceneOf(this); } }

        public void SetActive(bool value)
        {
            if (self == value) return;
            self = value;
            Host.Refresh(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type) { return Host.AddComponent(this, type); }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (Component c in comps) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            if (isScene && !destroyed && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !type.IsInterface)
                return AddComponent(type);
            return null;
        }
        public Component GetComponent(string type) { return comps.FirstOrDefault(c => !c.destroyed && c.GetType().Name == type); }
        public bool TryGetComponent<T>(out T component) { component = GetComponents<T>().FirstOrDefault(); return component != null; }
        public T[] GetComponents<T>() { return comps.Where(c => !c.destroyed && c is T).Cast<T>().ToArray(); }
        public Component[] GetComponents(Type type) { return comps.Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray(); }
        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }
        static void Collect<T>(GameObject g, bool inactive, List<T> list)
        {
            if (g.destroyed || (!inactive && !g.activeInHierarchy)) return;
            list.AddRange(g.GetComponents<T>());
            foreach (Transform c in g.tr.children.ToArray()) Collect(c.go, inactive, list);
        }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) { return GetComponentsInChildren<Component>(includeInactive).Where(type.IsInstanceOfType).ToArray(); }
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> result) { result.Clear(); result.AddRange(GetComponentsInChildren<T>(includeInactive)); }
        public T GetComponentInParent<T>()
        {
            for (Transform t = tr; t != null; t = t.parentT)
            {
                T c = t.go.GetComponents<T>().FirstOrDefault();
                if (c != null) return c;
            }
            return default(T);
        }
        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            for (Transform t = tr; t != null; t = t.parentT) list.AddRange(t.go.GetComponents<T>());
            return list.ToArray();
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            foreach (Component c in comps.ToArray())
                if (c is MonoBehaviour m && !c.destroyed) Host.CallMessage(m, methodName, value);
        }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            foreach (MonoBehaviour m in GetComponentsInChildren<MonoBehaviour>(false)) Host.CallMessage(m, methodName, parameter);
        }

        public static GameObject Find(string name) { return Host.Find(name); }
        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
        public static GameObject FindGameObjectWithTag(string tag) { return Host.AllObjects(false).FirstOrDefault(g => g.tag == tag); }
        public static GameObject[] FindGameObjectsWithTag(string tag) { return Host.AllObjects(false).Where(g => g.tag == tag).ToArray(); }
        public static GameObject CreatePrimitive(PrimitiveType type) { var g = new GameObject(type.ToString()); g.AddComponent<MeshRenderer>(); g.AddComponent<MeshFilter>(); return g; }
    }

    public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }

    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken, started, enabledCalled, cloned;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go?.tr; } }
        public override string name { get { return go != null ? go.name : base.name; } set { if (go != null) go.name = value; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public bool CompareTag(string t) { return go.tag == t; }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public Component GetComponent(Type type) { return go.GetComponent(type); }
        public Component GetComponent(string type) { return go.GetComponent(type); }
        public bool TryGetComponent<T>(out T component) { return go.TryGetComponent(out component); }
        public T[] GetComponents<T>() { return go.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return go.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) { return go.GetComponentsInChildren(type, includeInactive); }
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> result) { go.GetComponentsInChildren(includeInactive, result); }
        public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
        public T[] GetComponentsInParent<T>(bool includeInactive = false) { return go.GetComponentsInParent<T>(includeInactive); }
        public void SendMessage(string methodName) { go.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { go.SendMessage(methodName, value, options); }
        public void BroadcastMessage(string methodName, object parameter = null) { go.BroadcastMessage(methodName, parameter); }
    }

    public class Behaviour : Component
    {
        internal bool en = true;
        public bool enabled
        {
            get { return en; }
            set { if (en == value) return; en = value; Host.Refresh(this); }
        }
        public bool isActiveAndEnabled { get { return en && go != null && go.activeInHierarchy && awoken; } }
    }

    public class MonoBehaviour : Behaviour
    {
        public bool useGUILayout { get; set; } = true;
        public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine, null); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = Host.FindMethod(GetType(), methodName);
            var args = m.GetParameters().Length == 0 ? null : new[] { value };
            return Host.StartCoroutine(this, (IEnumerator)m.Invoke(this, args), methodName);
        }
        public void StopCoroutine(Coroutine routine) { Host.StopCoroutines(c => c == routine); }
        public void StopCoroutine(IEnumerator routine) { Host.StopCoroutines(c => c.routine == routine); }
        public void StopCoroutine(string methodName) { Host.StopCoroutines(c => c.owner == this && c.method == methodName); }
        public void StopAllCoroutines() { Host.StopCoroutines(c => c.owner == this); }

        public void Invoke(string methodName, float time) { Host.AddInvoke(this, methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Host.AddInvoke(this, methodName, time, repeatRate); }
        public void CancelInvoke() { Host.invokes.RemoveAll(i => i.owner == this); }
        public void CancelInvoke(string methodName) { Host.invokes.RemoveAll(i => i.owner == this && i.method == methodName); }
        public bool IsInvoking() { return Host.invokes.Any(i => i.owner == this); }
        public bool IsInvoking(string methodName) { return Host.invokes.Any(i => i.owner == this && i.method == methodName); }
        public static void print(object message) { Debug.Log(message); }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)Activator.CreateInstance(typeof(T), true); }
    }
}
