/*
 * Shows a Wi-Fi signal icon and opens the Wi-Fi settings screen on click. Start creates a Java
 * Wi-Fi helper only on Android and only when the SDK model matches. Update then polls that helper
 * every frame and loads the matching sprite from Resources. Without a helper, it falls back to a
 * fixed icon.
 */
using ZENNETO.StanderMobile.Utilites;
using UnityEngine;
using UnityEngine.UI;

public class TopBarWifi : MonoBehaviour
{

    AndroidJavaObject sAndroidInterface;
    /// <summary>
    /// Both fields stay null unless Start's checks pass; Update uses a null wifiUtils to choose the
    /// fallback icon.
    /// </summary>
    AndroidJavaObject wifiUtils;
    public Image imgWifi;

    // Use this for initialization
    void Start()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // The match is on the enum value's name text, not on the value itself.
            if (SDKGlobalManager.Instance.sdkDefaultModel.ToString().Contains("Pico"))
            {
                AndroidJavaClass jc = new AndroidJavaClass("com.ssnwt.vr.androidmanager.AndroidInterface");
                sAndroidInterface = jc.CallStatic<AndroidJavaObject>("getInstance");
                sAndroidInterface.Call("init");

                wifiUtils = sAndroidInterface.Call<AndroidJavaObject>("getWifiUtils");
                Debug.Log("初始化Wifi");
            }
        }
        GetComponent<Button>().onClick.AddListener(OpenWifiSettings);
    }

    void OpenWifiSettings()
    {
        try
        {
            AndroidJavaClass jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            var currentActivity = jo.GetStatic<AndroidJavaObject>("currentActivity");

            var intent = new AndroidJavaObject("android.content.Intent", new object[] { "pui.settings.action.WIFI_SETTINGS" });
            currentActivity.Call("startActivity", new object[] { intent });
        }
        catch
        {
            Debug.LogError("打开WIFI设置出错");
        }
    }


    // Update is called once per frame
    void Update()
    {
        if (wifiUtils != null)
        {
            // The level is appended to the sprite path, so a level of 3 loads icon/wifi/wifi3.
            int sign = wifiUtils.Call<int>("getWifiRssiLevel");
            // With no reachability, the off icon is shown whatever level was read.
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                imgWifi.sprite = Resources.Load<Sprite>("icon/wifi/wifioff");
            }
            else
            {
                if (Application.platform == RuntimePlatform.Android)
                {
                    imgWifi.sprite = Resources.Load<Sprite>("icon/wifi/wifi" + sign);
                }
                else
                {
                    imgWifi.sprite = Resources.Load<Sprite>("icon/wifi/wifi0");
                }
            }
        }
        else
        {
            imgWifi.sprite = Resources.Load<Sprite>("icon/wifi/wifi0");
        }
    }
}
