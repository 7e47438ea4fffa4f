/*
 * Opens an Android settings screen when the button is clicked. It builds an Intent from an action
 * string and passes it to the current Unity activity's startActivity.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class TopBarSettingsBtn : MonoBehaviour
{

    AndroidJavaObject context;
    // Use this for initialization
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(OnOpenSettingHandler);
    }

    void OnOpenSettingHandler()
    {
        try
        {
            // On other platforms the Java calls are skipped, yet the log line below still reports
            // success.
            if (Application.platform == RuntimePlatform.Android)
            {
                AndroidJavaClass jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                var currentActivity = jo.GetStatic<AndroidJavaObject>("currentActivity");

                var intent = new AndroidJavaObject("android.content.Intent", new object[] { "pui.settings.action.SETTINGS" });
                currentActivity.Call("startActivity", new object[] { intent });
            }
            Debug.Log("[WFA]打开系统设置");
        }
        catch (Exception e)
        {
            // A failure in the Java bridge ends here and is logged with its message instead of
            // reaching the click event.
            Debug.LogError("[WFA]打开系统设置发生异常" + e.Message);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
