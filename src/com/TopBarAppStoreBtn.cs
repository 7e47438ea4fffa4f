/*
 * When the attached Button is clicked, this asks an Android helper class to open the package
 * com.picovr.store, using the current Unity activity; any exception from the Java bridge is caught
 * and only logged.
 */
using UnityEngine;
using UnityEngine.UI;

public class TopBarAppStoreBtn : MonoBehaviour {

	// Use this for initialization
	void Start () {
        GetComponent<Button>().onClick.AddListener(OpenAppStoreHandler);
	}

    void OpenAppStoreHandler()
    {
        try
        {
            // Unity's player class exposes the running Activity as the static field
            // currentActivity, which is passed to openAPK.
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaObject intentKit = new AndroidJavaObject("com.priteto.utils.IntentUtlis");
            intentKit.Call<bool>("openAPK"
                                         , jo
                                         , "com.picovr.store"
                                        );
        }
        catch
        {
            Debug.LogError("打开应用商城出错");
        }
    }

	// Update is called once per frame
	void Update () {
		
	}
}
