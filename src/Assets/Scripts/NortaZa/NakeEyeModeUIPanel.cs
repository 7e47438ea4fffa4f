/*
 * Runs a panel that stays alive across scene loads and holds four buttons for naked-eye viewing:
 * exit, reset view, gyroscope toggle and VR/naked-eye switch. Awake wires the buttons and a
 * scene-change handler, and Start, for GVR and GVRSDK models only, forces the gyroscope off and
 * subscribes to VRViewManager's mode event. On each scene or mode change, the content is shown
 * only outside VR mode, and ShowNakeUIType then picks the visible buttons by scene name. The
 * button handlers delegate to VRViewManager, InitUIPanelManager or AndroidInterface, and OnDestroy
 * undoes the subscriptions.
 */
using ZENNETO.StanderMobile.AndroidInterface;
using ZENNETO.StanderMobile.Utilites;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class NakeEyeModeUIPanel : Singleton<NakeEyeModeUIPanel> {

    public GameObject content;

    public Button ExitBtn;

    public Button ResetBtn;

    public Button GvroscopeOpenBtn;

    public Button ModeBtn;

    public CanvasGroup group;

    /// <summary>
    /// Backing flag for the gyroscope state; writing through the property also keeps the toggle
    /// button's sprite in step.
    /// </summary>
    private bool isGvrscopeEnable = false;

    public bool IsGvrscopeEnable{
        get => isGvrscopeEnable; set {
            isGvrscopeEnable = value;
            // Needs an Image on GvroscopeOpenBtn; true shows gvroscope_open, false shows
            // gvroscope_off.
            GvroscopeOpenBtn.GetComponent<Image>().sprite = value ? gvroscope_open : gvroscope_off;
        }
    }

    public Sprite gvroscope_open;

    public Sprite gvroscope_off;

    void Awake() {
        // The object survives scene loads, so the static activeSceneChanged subscription below
        // outlives any one scene and must be removed in OnDestroy.
        DontDestroyOnLoad(this);
        ExitBtn.onClick.AddListener(OnExitBtnClick);
        ResetBtn.onClick.AddListener(OnResetBtnClick);
        GvroscopeOpenBtn.onClick.AddListener(OnGvroscopeOpenBtnClick);
        ModeBtn.onClick.AddListener(OnModeBtnClick);
        SceneManager.activeSceneChanged += SceneManager_activeSceneChanged;
    }

    /// <summary>
    /// arg1 is the newly active scene. GVR hides the content in InitScene or in VR, GVRSDK hides it
    /// only in VR, and any other model always hides it.
    /// </summary>
    private void SceneManager_activeSceneChanged(Scene arg0, Scene arg1) {
        if (SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.GVR) {
            if (arg1.name.Equals("InitScene")) {
                SetEnable(false);
            } else {
                if (Global.Instance.isVR) {
                    SetEnable(false);
                } else {

                    SetEnable(true);
                    ShowNakeUIType(arg1.name);
                }
            }
        } else if (SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.GVRSDK) {
            if (Global.Instance.isVR) {
                SetEnable(false);
            } else {
                SetEnable(true);
                ShowNakeUIType(arg1.name);

            }
        } else {
            SetEnable(false);
        }

    }

    /// <summary>
    /// Called through VRViewManager.OnVRModeChanged, which Start subscribes; leaving VR re-applies
    /// the button layout for the current scene.
    /// </summary>
    void OnVRModeChanged(bool isVR) {
        if (isVR) {
            SetEnable(false);
        } else {
            SetEnable(true);
            ShowNakeUIType(SceneManager.GetActiveScene().name);
        }
    }


    public void SetEnable(bool isEnable) {
        content.SetActive(isEnable);
        if (isEnable) {
            // Scale is re-applied on every show; hiding leaves the scale unchanged.
            transform.localScale = Vector3.one * 0.45f;
        }
    }

    public bool GetEnable() {
        // Reports the content child's state, not the panel's own GameObject.
        return content.activeSelf;
    }

    void Start() {
        if (SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.GVR || SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.GVRSDK) {
            // If no VRViewManager exists at Start, the mode event is never subscribed and the
            // gyroscope sprite keeps its default.
            if (VRViewManager.Instance == null) return;
            VRViewManager.Instance.GyroScopeEnable = false;
            // Reads the flag back after forcing it off, so the sprite matches VRViewManager's
            // actual state.
            IsGvrscopeEnable = VRViewManager.Instance.GyroScopeEnable;
            VRViewManager.Instance.OnVRModeChanged += OnVRModeChanged;
        }
    }

    /// <summary>
    /// InitScene, UpdateScene, MainScene and ShowWebView show all four buttons; any name starting
    /// with PlayScene (e.g. PlaySceneIMAX) hides only Exit; any other name leaves the buttons as
    /// they are. Comparisons are exact and case-sensitive.
    /// </summary>
    private void ShowNakeUIType(string curSceneName) {
        if (curSceneName.Equals("InitScene")) {
            if (!ExitBtn.gameObject.activeSelf) {
                ExitBtn.gameObject.SetActive(true);
            }
            if (!ResetBtn.gameObject.activeSelf) {
                ResetBtn.gameObject.SetActive(true);
            }
            if (!GvroscopeOpenBtn.gameObject.activeSelf) {
                GvroscopeOpenBtn.gameObject.SetActive(true);
            }
            if (!ModeBtn.gameObject.activeSelf) {
                ModeBtn.gameObject.SetActive(true);
            }

        } else if (curSceneName.Equals("UpdateScene") || curSceneName.Equals("MainScene") || curSceneName.Equals("ShowWebView")) {
            if (!ExitBtn.gameObject.activeSelf) {
                ExitBtn.gameObject.SetActive(true);
            }
            if (!ResetBtn.gameObject.activeSelf) {
                ResetBtn.gameObject.SetActive(true);
            }
            if (!GvroscopeOpenBtn.gameObject.activeSelf) {
                GvroscopeOpenBtn.gameObject.SetActive(true);
            }
            if (!ModeBtn.gameObject.activeSelf) {
                ModeBtn.gameObject.SetActive(true);
            }
        } else if (curSceneName.StartsWith("PlayScene")) {
            if (ExitBtn.gameObject.activeSelf) {
                ExitBtn.gameObject.SetActive(false);
            }
            if (!ResetBtn.gameObject.activeSelf) {
                ResetBtn.gameObject.SetActive(true);
            }
            if (!GvroscopeOpenBtn.gameObject.activeSelf) {
                GvroscopeOpenBtn.gameObject.SetActive(true);
            }

            if (!ModeBtn.gameObject.activeSelf) {
                ModeBtn.gameObject.SetActive(true);
            }
        }
    }

    private void OnDestroy() {
        ExitBtn.onClick.RemoveListener(OnExitBtnClick);
        ResetBtn.onClick.RemoveListener(OnResetBtnClick);
        GvroscopeOpenBtn.onClick.RemoveListener(OnGvroscopeOpenBtnClick);
        ModeBtn.onClick.RemoveListener(OnModeBtnClick);
        SceneManager.activeSceneChanged -= SceneManager_activeSceneChanged;
        // Same model check as Start, so it only unsubscribes where Start could have subscribed.
        if (SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.GVR || SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.GVRSDK) {
            if (VRViewManager.Instance != null)
                VRViewManager.Instance.OnVRModeChanged -= OnVRModeChanged;
        }
    }

    void OnModeBtnClick() {
        Debug.Log("NakeEye  OnModeBtnClick");
        try {
            // Only PlaySceneIMAX under GVRSDK asks Play2DMenuUI to close its UI first; a true
            // result delays the switch by 0.5 s.
            if (SceneManager.GetActiveScene().name == "PlaySceneIMAX" && SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.GVRSDK) {
                // 处理普通GVRSDK在播放器中调换VR和裸眼模式
                if (Play2DMenuUI.instance.EndUI()) {    // 处理滑动屏幕条件
                    Debug.LogError("dev----隐藏呼出的UI");
                    // Invoke finds the method by name, so renaming SwitchIsVR breaks this call
                    // without a compile error.
                    base.Invoke("SwitchIsVR", 0.5f);        // 等UI关闭后需要等待一段时间才能调用切换
                } else {
                    this.SwitchIsVR();
                }
            } else {
                this.SwitchIsVR();
            }
        } catch  {
            Debug.LogError("dev----NakeEyeModeUIPane--VR与裸眼模式切换按钮报错");
        }
    }
    public void SwitchIsVR() {
        if (VRViewManager.Instance != null) {
            
            // The new mode is the opposite of Global.Instance.isVR, and the camera is reset right
            // after.
            VRViewManager.Instance.SetMode(!Global.Instance.isVR);
            VRViewManager.Instance.ResetCamera();
        }
    }

    void OnGvroscopeOpenBtnClick() {
        Debug.Log("NakeEye  OnGvroscopeBtnClick");
        if (VRViewManager.Instance != null) {
            // Toggles VRViewManager's flag, then mirrors it into IsGvrscopeEnable so the sprite
            // follows.
            VRViewManager.Instance.GyroScopeEnable = !VRViewManager.Instance.GyroScopeEnable;
            IsGvrscopeEnable = VRViewManager.Instance.GyroScopeEnable;
        }

    }

    void OnResetBtnClick() {
        Debug.Log("NakeEye  OnResetBtnClick");
        if (VRViewManager.Instance != null) {
            VRViewManager.Instance.ResetUICameraRot();
        }
    }

    void OnExitBtnClick() {
        Debug.Log("NakeEye  OnExitBtnClick");
        // GVR reopens the init panel, GVRSDK quits through the Android bridge, and any other model
        // does nothing.
        if (SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.GVR) {
            if (InitUIPanelManager.Instance != null) {
                InitUIPanelManager.Instance.ShowInitUIPanel(true);
            }
        } else if (SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.GVRSDK) {
            Debug.Log("NakeEye  OnExitBtnClick当前是GVRSDK");
            AndroidInterface.Instance.QuitSDK();
        }
    }

    void Update() {
    }

    void SetCanvasShow(){
        // CanvasGroup is fetched lazily from this object when not assigned in the inspector.
        if (group==null)
            group = transform.GetComponent<CanvasGroup>();
        group.alpha = 1.0f;
    }
}
