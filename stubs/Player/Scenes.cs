// Stand-in for the Unity project's scenes and prefabs (which the first commit does not hold): per scene and per
// Resources prefab path, the root objects, their names and components, and the links the scripts need that the
// scene-object rules of the stand-in engine can't give. No positions, art or layout.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Player
{
    public static partial class Scenes
    {
        public const string First = "InitScene";
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>
        {
            { "InitScene", InitScene }, { "UpdateScene", UpdateScene }, { "MainScene", MainScene },
            { "PlaySceneIMAX", PlaySceneIMAX }, { "PlayScene180", PlayScene180 }, { "PlayScene360", PlayScene360 },
            { "ShowWebView", ShowWebView }, { "TestWebViewLoadMenu", TestWebViewLoadMenu }, { "APIToolScene", APIToolScene },
            { "TestGlob", TestGlob },
        };
        static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
        static Scenes() { MenuPrefabs(prefabs); PlayPrefabs(prefabs); }

        public static void Install()
        {
            Host.SceneNames = new List<string>(scenes.Keys);
            // each scene has its EventSystem, as Unity's UI scenes do
            Host.SceneBuilder = name => { Action build; if (!scenes.TryGetValue(name, out build)) return false; build(); new GameObject("EventSystem", typeof(UnityEngine.EventSystems.EventSystem)); return true; };
            Host.PrefabBuilder = path => { Func<GameObject> build; return prefabs.TryGetValue(path, out build) ? build() : null; };
        }

        // ------------------------------------------------------------ helpers
        /// <summary>An object with these components, under a parent (a root when null), active or not.</summary>
        static GameObject Obj(string name, Transform parent, bool active, params Type[] components)
        {
            var g = new GameObject(name);
            if (parent != null) g.transform.SetParent(parent, false);
            foreach (Type t in components) g.AddComponent(t);
            if (!active) g.SetActive(false);
            return g;
        }
        static GameObject Obj(string name, Transform parent, params Type[] components) { return Obj(name, parent, true, components); }
        static GameObject Root(string name, params Type[] components) { return Obj(name, null, true, components); }
        static void Link<T>(GameObject g, string field, object value) where T : Component { Host.Link(g.GetComponent<T>(), field, value); }
    }
}
