/*
 * Shows the device battery in the top bar. On Android, when the SDK model name contains "Pico",
 * Start gets a battery helper from the vendor AndroidInterface singleton. Each frame, Update then
 * toggles the charging icon and fills the battery image from Unity's battery level. If that helper
 * was never obtained, Update hides the charging icon and shows a fixed half-full bar.
 */
using ZENNETO.StanderMobile.Utilites;
using UnityEngine;
using UnityEngine.UI;

public class TopBarBattery : MonoBehaviour {

    AndroidJavaObject sAndroidInterface;
    AndroidJavaObject batteryUtils;
    public Image imgBattery;
    public Image imgBatteryCharge;

    // Use this for initialization
    void Start () {
        if (Application.platform==RuntimePlatform.Android)
        {
            if (SDKGlobalManager.Instance.sdkDefaultModel.ToString().Contains("Pico"))
            {
                AndroidJavaClass jc =new AndroidJavaClass("com.ssnwt.vr.androidmanager.AndroidInterface");
                sAndroidInterface = jc.CallStatic<AndroidJavaObject>("getInstance");
                // The singleton is initialised before getBatteryUtils is requested from it.
                sAndroidInterface.Call("init");
                batteryUtils = sAndroidInterface.Call<AndroidJavaObject>("getBatteryUtils");
                Debug.Log("初始化BatteryWifi");
            }
        }
    }

    public bool isCharging
    {
        get
        {
            if(batteryUtils != null)
            {
                // Status codes 1 and 2 both count as charging; the bridge call is made a second
                // time whenever the first result is not 1.
                if (batteryUtils.Call<int>("getBatteryStatus")==1||batteryUtils.Call<int>("getBatteryStatus")==2)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // Without the helper, Unity's own status is used, and only Charging counts, not
                // Full.
                return SystemInfo.batteryStatus==BatteryStatus.Charging;
            }
        }
    }
	
	// Update is called once per frame
	void Update () {
		if(batteryUtils!=null)
        {
            imgBatteryCharge.gameObject.SetActive(isCharging);
            // batteryLevel runs from 0 to 1, the same range as fillAmount, so 0.75 fills three
            // quarters.
            imgBattery.fillAmount = SystemInfo.batteryLevel;
        }
        else
        {
            imgBatteryCharge.gameObject.SetActive(false);
            imgBattery.fillAmount = 0.5f;
        }
	}

}
