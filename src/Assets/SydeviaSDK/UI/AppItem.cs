/*
 * One slot in the app grid. Init shows an app's icon and title. A click launches the app by
 * package name through a Java helper, or in deleting state opens the uninstall confirmation for
 * that app.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class AppItem : MonoBehaviour
{
    public GameObject DeleteState;
    public Image AppIcon;
    public TextMeshProUGUI AppName;

    private AppState appState;
    private WelvaVan.AppInfo AppInfo;
    /// <summary>
    /// Setting the state shows the delete marker only in the deleting state.
    /// </summary>
    public AppState AppState
    {
        get { return appState; }
        set
        {
            appState = value;
            DeleteState.SetActive(appState == AppState.Deleting);
        }
    }
    
    // Start is called before the first frame update
    void Start()
    {
        // The listener is wired in Start, so clicks only work after the slot has been active once.
        GetComponent<Button>().onClick.AddListener(OnAppClickCallBack);
    }

    /// <summary>
    /// 初始化应用项
    /// </summary>
    /// <param name="appInfo"></param>
    public void Init(WelvaVan.AppInfo appInfo)
    {
        AppInfo = appInfo;
        gameObject.SetActive(true);
        // Init resets the slot to normal. The panel applies its current state right afterwards.
        AppState = AppState.Normal;
        
        AppIcon.sprite = appInfo.lcon;
        AppName.text = appInfo.baseInfo.title;
    }

    /// <summary>
    /// 清空应用项
    /// </summary>
    public void Clear()
    {
        // Only hides the slot. The stored app stays until the next Init.
        gameObject.SetActive(false);
    }

    public void SwitchAppState(AppState appState)
    {
        AppState = appState;
    }

    private void OnDestroy()
    {
        GetComponent<Button>().onClick.RemoveListener(OnAppClickCallBack);
    }

    void OnAppClickCallBack()
    {
        if(AppState == AppState.Normal)
        {
            //按包名打开应用
            Debug.LogError("ZhangSan OnAppClickCallBack 打开应用 " + AppInfo.baseInfo.title);
            try
            {
                // Gets the current Unity activity and passes it, with the package name, to the
                // helper's openAPK. Any Java exception is caught and logged.
                AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = ajc.GetStatic<AndroidJavaObject>("currentActivity");
                AndroidJavaObject javaobj = new AndroidJavaObject("com.letinvr.utils.IntentUtlis");
                javaobj.Call<bool>("openAPK", jo, AppInfo.baseInfo.packName);
            }
            catch
            {
                Debug.LogError("打开" + AppInfo.baseInfo.title + " 应用失败");
            }
        }
        else if(AppState == AppState.Deleting && AppPopSurePanel.Instance != null)
        {
            AppPopSurePanel.Instance.Show(AppInfo);
        }
    }
}
