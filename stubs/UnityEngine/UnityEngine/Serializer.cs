// Stand-in for what Unity's serializer gives a script: defaults for serialized fields ("" strings, empty
// lists, new [Serializable] instances), scene objects for object fields a scene would have filled (a declared
// child of the field's name, else a new one), and the field copy of Instantiate with references inside the copy pointed at the copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Serializer
    {
        static readonly Dictionary<Type, FieldInfo[]> cache = new Dictionary<Type, FieldInfo[]>();
        static readonly Assembly engine = typeof(Object).Assembly;
        internal static readonly HashSet<(Component, string)> linked = new HashSet<(Component, string)>();

        internal static FieldInfo[] Fields(Type type)
        {
            if (cache.TryGetValue(type, out var f)) return f;
            var list = new List<FieldInfo>();
            for (Type t = type; t != null && t.Assembly != engine && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo fi in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!fi.IsInitOnly && !fi.IsNotSerialized && (fi.IsPublic || fi.IsDefined(typeof(SerializeField), true))
                        && !typeof(Delegate).IsAssignableFrom(fi.FieldType))
                        list.Add(fi);
            return cache[type] = list.ToArray();
        }

        static bool IsObjectField(Type t) { return t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t); }
        static bool IsSerializableClass(Type t)
        {
            return t.IsClass && !t.IsAbstract && t != typeof(string) && !typeof(Object).IsAssignableFrom(t)
                && t.IsDefined(typeof(SerializableAttribute), false) && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
        }

        internal static void Fill(Component c)
        {
            GameObject g = c.gameObject;
            foreach (FieldInfo f in Fields(c.GetType()))
            {
                Type t = f.FieldType;
                object v = f.GetValue(c);
                if (v != null || linked.Contains((c, f.Name))) continue;
                if (t == typeof(string)) f.SetValue(c, "");
                else if (t.IsArray) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(t));
                else if (IsSerializableClass(t)) f.SetValue(c, Activator.CreateInstance(t, true));
                else if (g.isScene && IsObjectField(t) && !t.IsAbstract && Depth(g) < 8 && !HeldAbove(g, t))
                {
                    Transform named = g.transform.children.FirstOrDefault(k => !k.destroyed && k.name == f.Name);
                    GameObject child = named != null ? named.gameObject : Host.SceneChild(g, f.Name);
                    f.SetValue(c, t == typeof(GameObject) ? (object)child : child.GetComponent(t));
                }
            }
        }
        static int Depth(GameObject g) { int d = 0; for (Transform t = g.transform; t != null; t = t.parent) d++; return d; }
        static bool HeldAbove(GameObject g, Type t)
        {
            if (t == typeof(GameObject) || t == typeof(Transform) || t == typeof(RectTransform)) return false;
            for (Transform p = g.transform; p != null; p = p.parent) if (p.go.comps.Any(x => x.GetType() == t)) return true;
            return false;
        }

        internal static void Copy(Component from, Component to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in Fields(from.GetType())) f.SetValue(to, Map(f.GetValue(from), map));
            if (from is Behaviour) foreach (FieldInfo f in EngineFields(from.GetType())) f.SetValue(to, Map(f.GetValue(from), map));
        }
        // the stand-in engine's own components keep their state in non-public fields named with a trailing underscore
        static IEnumerable<FieldInfo> EngineFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(Behaviour); t = t.BaseType)
                if (t.Assembly == engine)
                    foreach (FieldInfo fi in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!fi.IsInitOnly && (fi.FieldType.IsValueType || fi.FieldType == typeof(string) || typeof(Object).IsAssignableFrom(fi.FieldType))) yield return fi;
        }
        static object Map(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out var n) ? n : v;
            if (v is IList list && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(v.GetType());
                foreach (object e in list) copy.Add(Map(e, map));
                return copy;
            }
            if (v is Array a && v.GetType().GetElementType() != null && !v.GetType().GetElementType().IsValueType)
            {
                var copy = Array.CreateInstance(v.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(Map(a.GetValue(i), map), i);
                return copy;
            }
            return v;
        }
    }
}
