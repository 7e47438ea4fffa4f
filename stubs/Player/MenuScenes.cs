// Stand-in for the Unity project's start and menu scenes (InitScene, UpdateScene, MainScene) and the prefabs they load.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Player
{
    public static partial class Scenes
    {
        static void InitScene() { }
        static void UpdateScene() { }
        static void MainScene() { }
        static void MenuPrefabs(Dictionary<string, Func<GameObject>> p) { }
    }
}
