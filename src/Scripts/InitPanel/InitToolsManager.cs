/*
 * At Awake, reads the BuildConfig text asset as a JSON string dictionary and uses its DebugOpen
 * entry to switch Unity logging on or off. It then passes the dictionary to the SDK manager's Init
 * and initialises the Android interface.
 */
using ZENNETO.StanderMobile.AndroidInterface;
using ZENNETO.StanderMobile.Utilites;
using Newtonsoft.Json;
using System.Collections.Generic;
using UnityEngine;

public class InitToolsManager : MonoBehaviour
{
    void Awake()
    {
 
        string text = Resources.Load<TextAsset>("BuildConfig").ToString();
        Dictionary<string, string> dic = JsonConvert.DeserializeObject<Dictionary<string, string>>(text);
        bool isopen = false;
        // A missing DebugOpen key throws, and a value that does not parse as a boolean leaves
        // logging off.
        bool.TryParse(dic["DebugOpen"], out isopen);
        Debug.unityLogger.logEnabled = isopen;

        if (Singleton<SDKGlobalManager>.Instance)
        {
            Debug.LogError("kai----InitToolsManager---初始化设备SDK");
            Singleton<SDKGlobalManager>.Instance.Init(dic);
        }

        if (Singleton<ZENNETO.StanderMobile.AndroidInterface.AndroidInterface>.Instance)
        {
            Singleton<ZENNETO.StanderMobile.AndroidInterface.AndroidInterface>.Instance.Init();
        }
    }
}
