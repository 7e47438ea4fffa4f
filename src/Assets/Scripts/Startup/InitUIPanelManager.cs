/*
 * Drives the startup panels that persist across scene loads: a single instance, reached through
 * the static Instance, switches among the privacy-agreement, login, device-selection (modelPanel),
 * equipment-guide, update and tip panels. Start caches each panel's manager component and
 * subscribes to their events, so the panel managers raise events and this class decides which
 * panels are active. InitUIPanel and the open/close methods use those cached managers, so they
 * expect Start to have run. LogOnMessage calls InitUIPanel and OpenPrivacyAgreementPanel, and
 * ShowInitUIPanel(true) brings a play scene back to device selection.
 */
using System;
using ZENNETO.StanderMobile.Utilites;
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine;

public class InitUIPanelManager : MonoBehaviour
{
  /// <summary>
  /// Set in Awake with no check for an existing instance, so it holds the most recently awakened
  /// one.
  /// </summary>
  public static InitUIPanelManager Instance;
  public GameObject loginPanel;
  public GameObject privacyAgreementPanel;
  public GameObject modelPanel;
  public GameObject equipmentPanel;
  public GameObject updatePanel;
  public GameObject tipPanel;

  /// <summary>
  /// Cached from the panel GameObjects in Start and null until then, which is what the null checks
  /// in OnDestroy, OpenPrivacyAgreementPanel and LoginTips test for.
  /// </summary>
  private InitLoginManager loginManager;
  private InitPrivacyAgreementManager privacyAgreementManager;
  private InitModelManager modelManager;
  private InitEquipmentManager equipmentManager;
  private InitUpdatePanelManager updatePanelManager;
  private InitTipPanelManager tipPanelManager;

  private void Awake()
  {
    // Only GVR forces portrait here, before any panel shows; other models keep the current
    // orientation.
    if (Singleton<SDKGlobalManager>.Instance.sdkDefaultModel == EquipmentModel.GVR)
    {
      Screen.orientation = ScreenOrientation.Portrait;
    }

    Instance = this;
    // Kept across scene loads so Instance stays valid after ShowInitUIPanel loads MainScene, and
    // the scene-change subscription lives until OnDestroy removes it.
    DontDestroyOnLoad(gameObject);
    SceneManager.activeSceneChanged += OnActiveSceneChanged;
  }

  //场景切换
  private void OnActiveSceneChanged(Scene scene0, Scene scene1)
  {
  }

  //退出到登录界面的时候判断退到那个界面
  public void ShowInitUIPanel(bool isShow)
  {
    // Returning from playback: hide the player UI and load MainScene, then turn off VR mode and
    // the naked-eye panel before showing device selection.
    if (isShow == true)
    {
      //需要显示登录界面
      if (SceneManager.GetActiveScene().name.StartsWith("PlayScene"))
      {
        //判断当前场景是播放场景 将播放界面关闭
        ImaxUIController controller = GameObject.FindObjectOfType<ImaxUIController>();
        if (controller != null)
        {
          controller.gameObject.SetActive(false);
        }

        //进入主场景
        SceneManager.LoadSceneAsync("MainScene");
      }
      if (VRViewManager.Instance != null)
      {
        VRViewManager.Instance.SetMode(false);//退出播放game和undistortion关
      }
      if (Singleton<NakeEyeModeUIPanel>.Instance != null)
      {
        Singleton<NakeEyeModeUIPanel>.Instance.SetEnable(false);
      }
    }

    // Applied for both values: true shows device selection in portrait, false hides it and
    // switches to landscape.
    Screen.orientation = isShow ? ScreenOrientation.Portrait : ScreenOrientation.Landscape;
    modelPanel.SetActive(isShow);
  }

  //初始化界面在显示设备选择界面的时候如果横向就变成竖向
  private void Update()
  {
    // Checked every frame while device selection is visible, so a switch to landscape or a
    // re-enabled naked-eye panel is undone on the next frame.
    if (modelPanel.activeSelf)
    {
      Debug.Log("Nina===> SDK InitUIPanelManager Update ======设备选择界面显示====");
      if (Screen.orientation == ScreenOrientation.Landscape)
      {
        Screen.orientation = ScreenOrientation.Portrait;
      }
      if (Singleton<NakeEyeModeUIPanel>.Instance != null)
      {
        if (Singleton<NakeEyeModeUIPanel>.Instance.GetEnable())
        {
          Singleton<NakeEyeModeUIPanel>.Instance.SetEnable(false);
        }
      }
    }
  }

  // Start is called before the first frame update
  private void Start()
  {
    // Wire the login buttons and panel-manager events to the methods below; the matching removals
    // are in OnDestroy.
    loginManager = loginPanel.GetComponent<InitLoginManager>();
    loginManager.agreementBtn.onClick.AddListener(OpenAgreementPanel);
    loginManager.privacyBtn.onClick.AddListener(OpenPrivacyPanel);
    privacyAgreementManager = privacyAgreementPanel.GetComponent<InitPrivacyAgreementManager>();
    modelManager = modelPanel.GetComponent<InitModelManager>();
    modelManager.SwitchAccountEvent += OpenLoginPanel;
    modelManager.ChooseEquipmentEvent += OpenEquipmentPanel;
    equipmentManager = equipmentPanel.GetComponent<InitEquipmentManager>();
    equipmentManager.CloseEquipmentPanelEvent += CloseEquipmentPanel;
    updatePanelManager = updatePanel.GetComponent<InitUpdatePanelManager>();
    updatePanelManager.CloseUpdatePanelEvent += CloseUpdatePanel;
    tipPanelManager = tipPanel.GetComponent<InitTipPanelManager>();
    // Initial state: only the privacy-agreement panel is active; tipPanel keeps whatever state the
    // scene gave it.
    loginPanel.SetActive(false);
    privacyAgreementPanel.SetActive(true);
    modelPanel.SetActive(false);
    equipmentPanel.SetActive(false);
    updatePanel.SetActive(false);
  }

  private void OnDestroy()
  {
    SceneManager.activeSceneChanged -= OnActiveSceneChanged;
    if (loginManager != null)
    {
      // RemoveAllListeners clears every listener on these buttons, not only the two added in
      // Start.
      loginManager.agreementBtn.onClick.RemoveAllListeners();
      loginManager.privacyBtn.onClick.RemoveAllListeners();
    }

    if (modelManager != null)
    {
      modelManager.SwitchAccountEvent -= OpenLoginPanel;
      modelManager.ChooseEquipmentEvent -= OpenEquipmentPanel;
    }

    if (equipmentManager != null)
    {
      equipmentManager.CloseEquipmentPanelEvent -= CloseEquipmentPanel;
    }

    if (updatePanelManager != null)
    {
      updatePanelManager.CloseUpdatePanelEvent -= CloseUpdatePanel;
    }
  }

  //初始化UI面板 根据登录状态显示登录面板或者设备选择面板
  public void InitUIPanel()
  {
    Debug.LogError("KJ ——————> InitUIPanelManager 开机自动登录: " + Singleton<EPGLoginManager>.Instance.loginModel);
    // A guest login model shows the login panel; any other model goes straight to device
    // selection.
    if (Singleton<EPGLoginManager>.Instance.loginModel == LoginModel.LoginGuest)
    {
      Debug.LogError("KJ ——————>  " + Singleton<EPGLoginManager>.Instance.loginModel + "模式   游客 or 自动登录失败");
      loginPanel.SetActive(true);
    }
    else
    {
      Debug.LogError("KJ ——————>  " + Singleton<EPGLoginManager>.Instance.loginModel + "模式   自动登录");
      modelPanel.SetActive(true);
    }

    // Update modes 1 and 2 show the update panel over the chosen panel and block touch movement on
    // device selection until CloseUpdatePanel releases it; any other value shows no update panel.
    if (Singleton<Global>.Instance.UpdataModel == 1 || Singleton<Global>.Instance.UpdataModel == 2)
    {
      updatePanel.SetActive(true);
      updatePanelManager.InitUpdatePanel(Singleton<Global>.Instance.UpdataModel);
      modelManager.isBanTouchMove = true;
    }
  }

  //打开登录界面
  public void OpenLoginPanel()
  {
    modelPanel.SetActive(false);
    loginPanel.SetActive(true);
    // This flag is what GetLoginPanelStatus, OpenModelPanel and LoginTips read.
    loginManager.SetLoginPanel = true;
  }

  //获取登陆界面的显示状态
  public bool GetLoginPanelStatus()
  {
    return loginManager.SetLoginPanel;
  }

  //打开隐私政策界面
  public void OpenPrivacyAgreementPanel()
  {
    privacyAgreementPanel.SetActive(true);
    // This can run before Start has cached the manager, for example when LogOnMessage.Start calls
    // it, so the component is fetched here.
    if (privacyAgreementManager == null)
    {
      privacyAgreementManager = privacyAgreementPanel.GetComponent<InitPrivacyAgreementManager>();
    }

    privacyAgreementManager.Init();
  }

  //打开协议界面
  public void OpenAgreementPanel()
  {
    privacyAgreementManager.OpenAgreement();
  }

  //打开隐私界面
  public void OpenPrivacyPanel()
  {
    privacyAgreementManager.OpenPrivacy();
  }

  //打开设备选择界面
  public void OpenModelPanel()
  {
    // Swaps login for device selection only after OpenLoginPanel has set the login flag and while
    // neither the model nor equipment flag is set; otherwise nothing changes.
    if (loginManager.SetLoginPanel && !modelManager.SetModelPanel && !equipmentManager.SetEquipmentPanel)
    {
      loginPanel.SetActive(false);
      modelPanel.SetActive(true);
    }
  }

  //打开设备引导界面
  public void OpenEquipmentPanel()
  {
    loginPanel.SetActive(false);
    modelPanel.SetActive(false);
    equipmentPanel.SetActive(true);
    equipmentManager.SetEquipmentPanel = true;
  }

  //关闭设备引导界面
  public void CloseEquipmentPanel()
  {
    loginPanel.SetActive(false);
    equipmentPanel.SetActive(false);
    modelPanel.SetActive(true);
    // Refreshes the shown device name after returning from the equipment guide.
    modelManager.SetEquipmentName();
  }

  //关闭更新面板
  public void CloseUpdatePanel()
  {
    updatePanel.SetActive(false);
    modelManager.isBanTouchMove = false;
  }

  //登录失败提示tip
  public void LoginTips(string msg)
  {
    if (tipPanelManager != null)
    {
      // The tip appears only while the login flag is set or the privacy panel's paPanel is active;
      // otherwise the message is dropped.
      if (loginManager.SetLoginPanel || privacyAgreementManager.paPanel.activeSelf)
      {
        tipPanel.SetActive(true);
        tipPanelManager.ShowMsg(msg);
      }
    }
  }

  /// <summary>
  /// Unlike LoginTips, shows the message whenever the tip manager is cached, whatever panel is up.
  /// </summary>
  public void ModelTips(string msg)
  {
    if (tipPanelManager != null)
    {
      tipPanel.SetActive(true);
      tipPanelManager.ShowMsg(msg);
    }
  }
}
