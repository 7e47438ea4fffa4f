/*
 * Confirmation dialog for uninstalling one app. Show stores the app and opens the dialog, and
 * Cancel closes it. OK asks a Java helper's static UninstallApp to remove the package, then closes
 * whether or not the call threw.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class AppPopSurePanel : MonoBehaviour
{
    public static AppPopSurePanel Instance;

    public Button CancelBtn;
    public Button OkBtn;

    private WelvaVan.AppInfo AppInfo;

    private void Awake()
    {
        Instance = this;
        CancelBtn.onClick.AddListener(OnCancelBtnClick);
        OkBtn.onClick.AddListener(OnOkBtnClick);

        // Hidden at load. Show reactivates it.
        gameObject.SetActive(false);
    }

    private void OnDestroy()
    {
        CancelBtn.onClick.RemoveListener(OnCancelBtnClick);
        OkBtn.onClick.RemoveListener(OnOkBtnClick);
    }

    public void Show(WelvaVan.AppInfo appInfo)
    { 
        // The app is kept until the next Show, and OK uninstalls whichever one was stored last.
        AppInfo = appInfo;
        gameObject.SetActive(true);
    }

    void OnCancelBtnClick()
    {
        gameObject.SetActive(false);
    }

    void OnOkBtnClick()
    {
        Debug.LogError("ZhangSan  AppPopSurePanel OnOkBtnClick 卸载应用 " + AppInfo.baseInfo.title);
        try {
            AndroidJavaObject javaobj = new AndroidJavaObject("com.letinvr.utils.IntentUtlis");
            javaobj.CallStatic("UninstallApp", AppInfo.baseInfo.packName);
        }
        catch
        {
            Debug.LogError("卸载" + AppInfo.baseInfo.title + " 应用失败");
        }
        gameObject.SetActive(false);
    }
}
