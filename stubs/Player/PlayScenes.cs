// Stand-in for the Unity project's play scenes (PlaySceneIMAX, PlayScene180, PlayScene360), the web view scenes and the
// scripts' own test scenes, and the prefabs they load.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Player
{
    public static partial class Scenes
    {
        static void PlaySceneIMAX() { }
        static void PlayScene180() { }
        static void PlayScene360() { }
        static void ShowWebView() { }
        static void TestWebViewLoadMenu() { }
        static void APIToolScene() { }
        static void TestGlob() { }
        static void PlayPrefabs(Dictionary<string, Func<GameObject>> p) { }
    }
}
