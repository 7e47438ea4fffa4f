/*
 * Opens another Android app when the button is clicked: the handler takes the current Unity
 * activity and passes it, with a package name, to a Java helper's openAPK method.
 */
using UnityEngine;
using UnityEngine.UI;

public class TopBarFileManagerBtn : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(OpenFileManagerHandler);
    }

    void OpenFileManagerHandler()
    {
        // Any exception from the Java bridge is caught and only logged, so a click never throws.
        try
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaObject intentKit = new AndroidJavaObject("com.priteto.utils.IntentUtlis");
            intentKit.Call<bool>("openAPK"
                                         , jo
                                         , "com.pvr.filemanager"
                                        );
        }
        catch
        {
            Debug.LogError("打开应用商城出错");
        }
    }
}
