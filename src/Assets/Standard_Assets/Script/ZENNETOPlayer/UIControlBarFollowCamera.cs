/*
 * Shows, hides and places a VR video control bar, either by gaze gestures, taps, or controller
 * clicks, depending on which headset SDK model is active. Start and Awake pick the camera,
 * subscribe to pointer, slider, bullet-chat and VR-mode events, and slide the two side panels in;
 * OnDestroy and OnDisable remove those subscriptions. Each frame Update routes to gaze checking
 * (GVR in VR), touch checking (GVR outside VR) or a click toggle (Pico), and the HVR path is
 * driven by input-module events instead. Every visible state ends in a restarted timed call to
 * HideCtrlUI, so the bar hides itself after a quiet period unless a pointer is over it. Pico
 * pointer enter/exit events also drive a text-sliding state machine that tells the detail panel
 * and video list when to scroll text.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using ZENNETO.StanderMobile.Utilites;
using UnityEngine.UI;

public class UIControlBarFollowCamera : MonoBehaviour
{
    /// <summary>
    /// Result of comparing the current gaze direction with the baseline taken when gesture tracking
    /// started; None means no gesture has been found yet.
    /// </summary>
    enum MoveType
    {
        None = 0,
        Up = 1,
        Down = 2,
        Horizontal = 3,
    }

    /// <summary>
    /// Thresholds compared against changes in the camera forward vector's components, which lie
    /// between -1 and 1 because forward is a unit vector.
    /// </summary>
    private float OffsetY_Up = 0.25f;    // Y轴向上偏移量
    private float OffsetY_Down = 0.25f;  // Y轴向下偏移量
    private float LimitX = 0.2f;
    private float OffsetX = 0.25f;       // X轴偏移量
    private float LimitY = 0.1f;

    Camera mainCamera;

    /// <summary>
    /// Height the bar keeps when it is moved in front of the camera; captured once in Start from
    /// the scene placement.
    /// </summary>
    private float originY;

    private CanvasGroup canvasGroup;

    private RectTransform UIRectTran;

    public Transform LeftFavouritePanel;
    public Transform RightDetailPanel;
    /// <summary>
    /// Baseline (X1, Y1) and current (X2, Y2) forward-vector components used by
    /// GetGVRCameraMoveType.
    /// </summary>
    float X1, Y1;
    float X2, Y2;
    private GvrReticlePointer gvrReticlePointer;

    private bool isPicoInterUI;

    /// <summary>
    /// Setting this also updates the control panel's alpha, so pointer-over-UI and panel opacity
    /// stay in step; the null check covers Pico events that arrive in Awake-to-Start, before
    /// PlayerControlUI is looked up.
    /// </summary>
    private bool IsPicoInterUI
    {
        get
        {
            return isPicoInterUI;
        }
        set
        {
            isPicoInterUI = value;
            if (PlayerControlUI != null)
            {
                PlayerControlUI.ChangeCanvasGroupAlpha(isPicoInterUI);
            }
        }
    }

    Vector2 startPos = Vector2.zero;
    Vector2 endPos = Vector2.zero;

    private HVRInputModule hvrInputModule;

    /// <summary>
    /// Runs after Awake, so the panel slide-in and event hookups from Awake are already done when
    /// the camera is chosen here.
    /// </summary>
    void Start()
    {
        if (SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.GVR || SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.GVRSDK)
        {
            // GVR in VR uses the child camera under the VR rig; outside VR it uses the UI camera.
            mainCamera = Global.Instance.isVR ? VRViewManager.Instance.vrCamera.transform.Find("Main Camera").GetComponentInChildren<Camera>() : VRViewManager.Instance.uiCamera.GetComponent<Camera>();
        }
        else if (SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.Pico || SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.PicoLauncher)
        {
            mainCamera = Camera.main;
        }
        else if(SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.HVR)
        {
            
        }

        originY = transform.position.y;
        canvasGroup = transform.GetComponent<CanvasGroup>();
        UIRectTran = GetComponent<RectTransform>();
        // Visibility is tracked by scale rather than active state, so a bar placed at zero scale
        // in the scene starts as hidden.
        isShowing = transform.localScale != Vector3.zero;

        if (PlayMenuUI.Instance != null)
        {
            PlayMenuUI.Instance.OnSliderComDownEvent += OnSliderComDownEvent;
            PlayMenuUI.Instance.OnSliderComExitEvent += OnSliderComExitEvent;
        }

        if (BulletChatInputUI.Instance)
        {
            BulletChatInputUI.Instance.onBulletInputPanelShowCallBack += OnBulletInputPanelShowCallBack;
        }

        // Looked up only here, so alpha updates from the IsPicoInterUI setter and the pointer
        // handlers are skipped until Start has run.
        PlayerControlUI = transform.GetComponent<PlayerControlUI>();
    }

    /// <summary>
    /// Subscribes before OnEnable runs, which is why hvrInputModule is already available when
    /// OnEnable adds the HVR pointer handler.
    /// </summary>
    void Awake()
    {
        if (VRViewManager.Instance != null)
        {
            VRViewManager.Instance.OnVRModeChanged += OnVRModeChanged;
        }
        if (SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.Pico || SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.PicoLauncher)
        {
            if (Singleton<Pvr_UIPointer>.Instance != null)
            {
                Singleton<Pvr_UIPointer>.Instance.UIPointerElementEnter += OnPicoUIPointInter;
                Singleton<Pvr_UIPointer>.Instance.UIPointerElementExit += OnPicoUIPointExit;
            }
        }
        if (SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.HVR)
        {
            hvrInputModule = FindObjectOfType<HVRInputModule>();
            hvrInputModule.OnHandlePendingClickEvent += OnHandlePendingClickEvent;
        }
        // Needs both panel fields assigned in the inspector, as ResetPanelsMove dereferences them
        // directly.
        ResetPanelsMove();
    }

    PlayerControlUI PlayerControlUI;
    void OnPicoUIPointInter(object sender, UIPointerEventArgs e)
    {
        IsPicoInterUI = true;
        Debug.LogError("Dev ——————> Pico RaycastResult Name: " + e.raycastResult.gameObject.name);
        // Each enter and exit also feeds the text-sliding state machine with the element under the
        // pointer.
        TextSlidingEvent(e.currentTarget, true);
    }

    void OnPicoUIPointExit(object sender, UIPointerEventArgs e)
    {
        IsPicoInterUI = false;
        TextSlidingEvent(e.currentTarget, false);
    }

    void OnDestroy()
    {
        if (VRViewManager.Instance != null)
        {
            VRViewManager.Instance.OnVRModeChanged -= OnVRModeChanged;
        }

        if (PlayMenuUI.Instance != null)
        {
            PlayMenuUI.Instance.OnSliderComDownEvent -= OnSliderComDownEvent;
            PlayMenuUI.Instance.OnSliderComExitEvent -= OnSliderComExitEvent;
        }

        if (BulletChatInputUI.Instance)
        {
            BulletChatInputUI.Instance.onBulletInputPanelShowCallBack -= OnBulletInputPanelShowCallBack;
        }

        if (SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.Pico || SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.PicoLauncher)
        {
            if (Singleton<Pvr_UIPointer>.Instance != null)
            {
                Singleton<Pvr_UIPointer>.Instance.UIPointerElementEnter -= OnPicoUIPointInter;
                Singleton<Pvr_UIPointer>.Instance.UIPointerElementExit -= OnPicoUIPointExit;
            }
        }

        if (SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.HVR)
        {
            if (hvrInputModule != null)
            {
                hvrInputModule.OnHandlePendingClickEvent -= OnHandlePendingClickEvent;
            }
        }
    }

    bool isBulletInputPanelShowing = false;
    bool canShow;

    /// <summary>
    /// Opening the bullet-chat input hides the bar at once, and the stored flag stops Update from
    /// running gaze gestures that could reopen it.
    /// </summary>
    private void OnBulletInputPanelShowCallBack(bool isShow)
    {
        if (isShow)
        {
            HideCtrlUI();
        }

        isBulletInputPanelShowing = isShow;
    }

    /// <summary>
    /// Pressing on the slider cancels every pending auto-hide so the bar stays while the user
    /// drags.
    /// </summary>
    private void OnSliderComDownEvent()
    {
        CancelInvoke();
    }

    private void OnSliderComExitEvent()
    {
        CancelInvoke();
        // Releasing the slider restarts the five-second auto-hide.
        Invoke("HideCtrlUI", 5f);
    }

    /// <summary>
    /// Switches the camera used for placement and gestures to match the new mode.
    /// </summary>
    void OnVRModeChanged(bool isVR)
    {
        if (!isVR)//UI 场景
        {
            if (VRViewManager.Instance != null && VRViewManager.Instance.uiCamera != null)
            {
                mainCamera = VRViewManager.Instance.uiCamera.GetComponent<Camera>();
            }

            // Outside VR the bar is not auto-hidden; it is toggled by taps in CheckUserInput.
            CancelInvoke();
        }
        else//VR 场景
        {
            if (VRViewManager.Instance != null && VRViewManager.Instance.vrCamera != null)
            {
                mainCamera = VRViewManager.Instance.vrCamera.GetComponentInChildren<Camera>();
            }

            // Scenes whose name ends in IMAX get no automatic hide on entering VR.
            if (SceneManager.GetActiveScene().name.EndsWith("IMAX") == false)
            {
                CancelInvoke();
                Invoke("HideCtrlUI", 5f);
            }

            // Clearing both gesture fields makes the next gaze check take a fresh baseline from
            // the new camera.
            curMoveType = MoveType.None;

            isStarted = false;
        }
    }

    void OnEnable()
    {
        if (SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.GVR || SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.GVRSDK)
        {
            gvrReticlePointer = FindObjectOfType<GvrReticlePointer>();
            if (gvrReticlePointer != null)
            {
                gvrReticlePointer.onNormal2DRayBGPointerOutEvent += OnNormal2DRayBGPointerOut;
            }
            if (gvrReticlePointer != null)
            {
                gvrReticlePointer.onPointerEnterInPlayerUIHandler += onPointerEnterInPlayerUIHandler;
            }
        }
        if (SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.HVR)
        {
            if (hvrInputModule != null)
            {
                hvrInputModule.m_On_pointer_enterUI += On_Hvr_pointer_enterUI;
            }
        }

        // Any pending hide is dropped and a single fresh five-second hide is scheduled each time
        // the component becomes enabled.
        CancelInvoke();
        Invoke("HideCtrlUI", 5);
    }

    /// <summary>
    /// HVR pointer over the bar cancels the auto-hide; leaving it schedules a hide five seconds
    /// later.
    /// </summary>
    private void On_Hvr_pointer_enterUI(bool isEnter)
    {
        if (PlayerControlUI != null)
        {
            PlayerControlUI.ChangeCanvasGroupAlpha(isEnter);
        }
        if (isEnter)
        {
            CancelInvoke();
        }
        else
        {
            Invoke("HideCtrlUI", 5);
        }
    }

    void onPointerEnterInPlayerUIHandler(bool isIn)
    {
        if (PlayerControlUI != null)
        {
            PlayerControlUI.ChangeCanvasGroupAlpha(isIn);
        }
    }

    void OnDisable()
    {
        if (gvrReticlePointer != null)
        {
            gvrReticlePointer.onNormal2DRayBGPointerOutEvent -= OnNormal2DRayBGPointerOut;
        }
        if (gvrReticlePointer != null)
        {
            gvrReticlePointer.onPointerEnterInPlayerUIHandler -= onPointerEnterInPlayerUIHandler;
        }
        if (hvrInputModule != null)
        {
            hvrInputModule.m_On_pointer_enterUI -= On_Hvr_pointer_enterUI;
            // Assigning null clears every handler on this delegate, not only the one removed on
            // the line above.
            hvrInputModule.m_On_pointer_enterUI = null;
        }
    }

    private void OnNormal2DRayBGPointerOut()
    {

    }

    /// <summary>
    /// Jumps both side panels off to the sides (x of -1500 and 1500) and tweens them to their
    /// resting spots over one second; Restart replays the tween from its start each time the bar is
    /// shown.
    /// </summary>
    private void ResetPanelsMove()
    {
        LeftFavouritePanel.localPosition = new Vector3(-1500, 0, -444);
        RightDetailPanel.localPosition = new Vector3(1500, 0, -260);

        LeftFavouritePanel.DOLocalMove(new Vector3(-80.0f, 0, 787), 1.0f).Restart();
        RightDetailPanel.DOLocalMove(new Vector3(150, 0, 869), 1.0f).Restart();
    }

    bool isIn = false;
    bool isShowing = false;
    /// <summary>
    /// The single place that shows or hides the bar; scale is set to one or zero instead of
    /// deactivating the object, so Update keeps running and can detect the gesture or tap that
    /// reopens it.
    /// </summary>
    public void SetCtrlUIEnable(bool isEnable)
    {
        if (gvrReticlePointer != null)
        {
			if(SceneManager.GetActiveScene().name.EndsWith("IMAX")==false)
			{
				gvrReticlePointer.ShowPointerIcon(isEnable);
			}
		}
        isShowing = isEnable;

        // The slide-in replays only on a hidden-to-shown change, not when an already visible bar
        // is shown again.
        if (isEnable && transform.localScale != Vector3.one)
        {
            ResetPanelsMove();
        }

        transform.localScale = isEnable ? Vector3.one : Vector3.zero;

        // Resetting the gesture state means the next gaze check uses the gaze at this moment as
        // its new baseline.
        isStarted = false;
        curMoveType = MoveType.None;

        PlayMenuUI playMenu = transform.GetComponentInChildren<PlayMenuUI>();
        if (playMenu != null)
        {
            // Any open settings on the child play menu are closed whenever the bar is shown or
            // hidden.
            playMenu.Setting = false;
        }
    }

    bool isStarted = false;
    MoveType curMoveType = MoveType.None;
    void ResetCamMoveCheckCondition()
    {
        isStarted = false;
    }

    /// <summary>
    /// The first call after a reset stores the current forward as the baseline and compares it with
    /// itself, so it always returns None; later calls compare against that stored baseline.
    /// Example: baseline Y1 = 0.1, current Y2 = -0.2 gives a difference of 0.3 ≥ 0.25 with Y1 &gt;
    /// Y2, so Down; a rise from 0.1 to 0.4 gives Up.
    /// </summary>
    MoveType GetGVRCameraMoveType()
    {
        MoveType mType = MoveType.None;

        if (!isStarted)
        {
            isStarted = true;

            X1 = mainCamera.transform.forward.x;
            Y1 = mainCamera.transform.forward.y;
        }

        if (isStarted)
        {
            X2 = mainCamera.transform.forward.x;
            Y2 = mainCamera.transform.forward.y;

            if (Math.Abs(Y1 - Y2) >= OffsetY_Down)
            {
                if (Y1 > Y2)
                {
                    mType = MoveType.Down;
                }
            }

            if (Math.Abs(Y1 - Y2) >= OffsetY_Up)
            {
                if (Y1 < Y2)
                {
                    mType = MoveType.Up;
                }
            }

            // In IMAX scenes with the menu unlocked, a sideways change of at least 0.25 in
            // forward.x overrides an Up or Down result with Horizontal.
            if (SceneManager.GetActiveScene().name.EndsWith("IMAX"))
            {
                if (PlayMenuUI.Instance != null)
                {
                    if (PlayMenuUI.Instance.Locking == false && Math.Abs(X1 - X2) >= OffsetX)
                    {
                        mType = MoveType.Horizontal;
                    }
                }
            }
        }
        return mType;
    }

    int count = 0;
    bool isSlidingEvent;
    string oldName = "";
    bool isNotBack;
    bool isPointerInUI;
    /// <summary>
    /// Three cases in priority order: reticle over the bar (cancel the hide), reticle just left the
    /// bar (restart the five-second hide), otherwise look for a gaze gesture.
    /// </summary>
    void CheckGVRCameraMovement()
    {
        if (gvrReticlePointer != null && gvrReticlePointer.isPointerIn)
        {
            Debug.Log("CheckGVRCameraMovement 瞄点移进 UI面板");
            isIn = true;

            CancelInvoke();

            curMoveType = MoveType.None;
        }
        else if (gvrReticlePointer != null && gvrReticlePointer.isPointerIn == false && isIn)
        {
            Debug.Log("CheckGVRCameraMovement 瞄点移出 UI面板");
            isIn = false;
            // 视线移出UI面板
            // 等待自动隐藏机制
            curMoveType = MoveType.None;
            CancelInvoke();
            Invoke("HideCtrlUI", 5f);
        }
        else
        {
            // A new gesture is looked for only while curMoveType is None; after a gesture is found
            // it stays set until SetCtrlUIEnable, a pointer enter/exit or a VR mode change resets
            // it.
            if (curMoveType == MoveType.None)
            {
                curMoveType = GetGVRCameraMoveType();

                // IMAX视频
                if (SceneManager.GetActiveScene().name.EndsWith("IMAX"))
                {
                    if (PlayMenuUI.Instance == null)
                    {
                        return;
                    }

                    // With the IMAX menu locked, gestures behave as in a normal video: looking up
                    // hides after 0.75 seconds and looking down recentres and shows.
                    if (PlayMenuUI.Instance.Locking)
                    {
                        if (curMoveType == MoveType.Up)
                        {
                            CancelInvoke();
                            Invoke("HideCtrlUI", 0.75f);
                        }
                        else if (curMoveType == MoveType.Down)
                        {
                            UpdateCtrlUITransform(true);

                            SetCtrlUIEnable(true);

                            CancelInvoke();
                            Invoke("HideCtrlUI", 5f);
                        }
                    }
                    else
                    {
                        // Unlocked IMAX shows the bar for a down or sideways look without moving
                        // it in front of the camera.
                        if (curMoveType == MoveType.Up)
                        {
                            CancelInvoke();

                            Invoke("HideCtrlUI", 0.75f);
                        }
                        else if (curMoveType == MoveType.Horizontal || curMoveType == MoveType.Down)
                        {
                            SetCtrlUIEnable(true);

                            CancelInvoke();
                            Invoke("HideCtrlUI", 5f);
                        }
                    }
                }
                // 普通视频
                else
                {
                    if (curMoveType == MoveType.Up)
                    {
                        CancelInvoke();

                        Invoke("HideCtrlUI", 0.75f);
                    }
                    else if (curMoveType == MoveType.Down)
                    {
                        UpdateCtrlUITransform(true);

                        SetCtrlUIEnable(true);

                        CancelInvoke();
                        Invoke("HideCtrlUI", 5f);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Target of every string-based Invoke in this class; the method name must stay in step with
    /// those strings.
    /// </summary>
    void HideCtrlUI()
    {
        Debug.LogError("CheckGVRCameraMovement  自动隐藏  控制UI");

        SetCtrlUIEnable(false);
    }

    /// <summary>
    /// Only the first touch is read, and only outside IMAX scenes with a UI camera present.
    /// </summary>
    void CheckUserInput()
    {
        if (SceneManager.GetActiveScene().name.EndsWith("IMAX") == false)
        {
            if (VRViewManager.Instance != null && VRViewManager.Instance.uiCamera != null)
            {
                if(Input.touchCount>0)
                {
                    if (Input.GetTouch(0).phase == TouchPhase.Began)
                    {
                        MouseOrTouchDown(Input.GetTouch(0).position);
                    }
                    if (Input.GetTouch(0).phase == TouchPhase.Moved)
                    {
                        MouseOrTouch(Input.GetTouch(0).position);
                    }
                    if (Input.GetTouch(0).phase == TouchPhase.Ended)
                    {
                        MouseOrTouchUp(Input.GetTouch(0).position);
                    }

                }
            }
        }
    }

    /// <summary>
    /// A touch that hits any physics collider through the UI camera counts as on the UI and cancels
    /// the pending hide.
    /// </summary>
    private void  MouseOrTouchDown(Vector2 pos)
    {
        startPos = pos;

        RaycastHit hit;

        Ray ray = VRViewManager.Instance.uiCamera.GetComponent<Camera>().ScreenPointToRay(pos);

        if (Physics.Raycast(ray, out hit))
        {
            isPointerInUI = true;

            CancelInvoke();
        }
        else
        {
            isPointerInUI = false;
        }
    }

    private void MouseOrTouch(Vector2 pos)
    {
    }

    /// <summary>
    /// A release counts as a tap only if it moved little: (startPos - endPos).sqrMagnitude ≤ 15,
    /// for example 3 px right and 2 px up gives 9 + 4 = 13.
    /// </summary>
    private void MouseOrTouchUp(Vector2 pos )
    {
        if (isPointerInUI)
        {
            isPointerInUI = false;
            CancelInvoke();
            Invoke("HideCtrlUI", 5);
        }
        else
        {
            endPos = pos;

            if ((startPos - endPos).sqrMagnitude <= 15)
            {
                // Taps in a strip within 220 px of the right edge and between 265 px from the
                // bottom and 200 px from the top leave the bar unchanged.
                if (pos.x > Screen.width - 220 && pos.y > 265 && pos.y < Screen.height - 200)
                {
                }
                else
                {
                    // Any other tap toggles the bar; showing it also places it in front of the
                    // camera and starts the five-second hide.
                    if (isShowing)
                    {
                        SetCtrlUIEnable(false);
                    }
                    else
                    {
                        UpdateCtrlUITransform(true);
                        SetCtrlUIEnable(true);
                        CancelInvoke();
                        Invoke("HideCtrlUI", 5f);
                    }
                }
            }
        }
    }

    void Update()
    {
        if (SDKGlobalManager.Instance == null)
        {
            return;
        }
        if (SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.GVR || SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.GVRSDK)
        {
            if (Global.Instance.isVR)
            {
                if (!isBulletInputPanelShowing)
                {
                    CheckGVRCameraMovement();
                }
            }
            else
            {
                CheckUserInput();
            }
        }
        else if (SDKGlobalManager.Instance.sdkDefaultModel.ToString().Contains(EquipmentModel.Pico.ToString()))
        {
            int hand = Pvr_UnitySDKAPI.Controller.UPvr_GetMainHandNess();
            if (Input.GetKeyDown(KeyCode.JoystickButton0))
            {
                Debug.LogError("Tester>>>Pico UIControlBarFollowCamera 确定键按下 =========成功========Input.GetKeyDown(KeyCode.JoystickButton0)==="+ Input.GetKeyDown(KeyCode.JoystickButton0));
            }
            // The touchpad, joystick button 0 or left mouse toggles the bar, but only while the
            // Pico pointer is not over a UI element.
            if ((Pvr_UnitySDKAPI.Controller.UPvr_GetKeyDown(hand, Pvr_UnitySDKAPI.Pvr_KeyCode.TOUCHPAD) || Input.GetKeyDown(KeyCode.JoystickButton0) || Input.GetKeyDown(KeyCode.Mouse0)) && IsPicoInterUI == false)
            {
                isShowing = !isShowing;
                SetCtrlUIEnable(isShowing);
            }

        }
        else if (SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.HVR)
        {
        }
        // Checked every frame, so the bar cannot stay visible while the bullet-chat input object
        // is active.
        if (BulletChatInputUI.Instance != null && BulletChatInputUI.Instance.gameObject.activeSelf && isShowing)
        {
            SetCtrlUIEnable(false);
        }
    }

    /// <summary>
    /// An HVR click away from the bar toggles it, and a click outside the UI restarts the
    /// five-second hide.
    /// </summary>
    private void OnHandlePendingClickEvent()
    {
        if (hvrInputModule != null)
        {
            if (hvrInputModule.IsPointerIn == false)
            {
                isShowing = !isShowing;
                SetCtrlUIEnable(isShowing);
            }
            if (hvrInputModule.IsInUI == false)
            {
                CancelInvoke();
                Invoke("HideCtrlUI", 5);
            }
        }
    }

    /// <summary>
    /// Re-reads the camera for the current mode first, since it may have changed since Start.
    /// </summary>
    private void UpdateCtrlUITransform(bool isDirect = false)
    {
        if (Global.Instance.isVR == false)//全景视频
        {
            if (VRViewManager.Instance != null && VRViewManager.Instance.uiCamera != null)
            {
                mainCamera = VRViewManager.Instance.uiCamera.GetComponent<Camera>();
            }
        }
        else//VR场景里面全景视频
        {
            if (VRViewManager.Instance != null && VRViewManager.Instance.vrCamera != null)
            {
                mainCamera = VRViewManager.Instance.vrCamera.GetComponentInChildren<Camera>();
            }
        }

        Vector3 cameraForward = mainCamera.transform.forward;
        // Flattening forward keeps the bar level in front of the user when they look up or down;
        // e.g. forward (0, -0.6, 0.8) becomes (0, 0, 1) and the bar lands 4.5 units ahead at
        // height originY.
        cameraForward.y = 0;
        cameraForward.Normalize();
        Debug.Log("CheckUserInput 全景播放时,更新控制UI面板的位置：" + cameraForward + " mainCamera==="+ mainCamera.gameObject.name);
        transform.position = mainCamera.transform.position + cameraForward * 4.5f;
        transform.position = new Vector3(transform.position.x, originY, transform.position.z);
        if (isDirect)
        {
            transform.forward = Vector3.ProjectOnPlane(mainCamera.transform.forward, Vector3.up);
        }
        else
        {
            // With a factor of 1 Lerp returns the target, so this branch also ends facing the
            // flattened camera direction.
            transform.forward = Vector3.Lerp(transform.forward, Vector3.ProjectOnPlane(mainCamera.transform.forward, Vector3.up), 1f);
        }
        
    }

    /// <summary>
    /// True when a ScrollRect sits on the object, any child, or any parent.
    /// </summary>
    private bool CheckIsSliderCom(GameObject self)
    {
        Debug.LogError("CheckIsSliderCom self=======>"+self.gameObject.name);
        bool isSliderCom = false;
        if (self.transform.GetComponent<ScrollRect>() || self.transform.GetComponentInChildren<ScrollRect>() || self.transform.GetComponentInParent<ScrollRect>())
        {
            isSliderCom = true;
        }
        return isSliderCom;
    }

    /// <summary>
    /// A text-sliding state machine fed by Pico pointer enter and exit. A target outside any
    /// ScrollRect stops sliding at once. When idle, a target tagged VerticalSliding or
    /// HorizontalSliding starts sliding and records its name. While sliding, each event increments
    /// count; if any of the next nine events lands on a sliding-tagged target, isNotBack is set,
    /// and on the tenth (count 10) sliding stops only when no such target was seen, after which the
    /// count starts over.
    /// </summary>
    private void TextSlidingEvent(GameObject self,bool isEnter)
    {
        if (self == null||(self!=null && !CheckIsSliderCom(self)) )
        {
            Debug.LogError("Dev ——————> Pico self null");
            if (isSlidingEvent)
            {
                isSlidingEvent = false;
                isNotBack = false;
                count = 0;
                StopTextSliding();
            }
            return;
        }
        if (!isSlidingEvent)
        {
            bool isTextVerticalSliding = self.tag == "VerticalSliding";
            Debug.LogError("Dev ——————> Pico 文本 垂直滑动 Tag：" + self.tag);
            if (isTextVerticalSliding)
            {
                isSlidingEvent = true;
                isNotBack = false;
                count = 0;
                if (VodVideoDetailPanel.Instance)
                {
                    VodVideoDetailPanel.Instance.InitTextSliding(true, self.name);
                }
            }
            bool isTextHorizontalSliding = self.tag == "HorizontalSliding";
            if (isTextHorizontalSliding)
            {
                isSlidingEvent = true;
                isNotBack = false;
                count = 0;
                PlaySceneLeftVideoList.TextSlidingEvent?.Invoke(true, self.name);
                if (VodVideoDetailPanel.Instance)
                {
                    VodVideoDetailPanel.Instance.InitTextSliding(true, self.name);
                }
            }
            // Stored even when the target has neither tag, so StopTextSliding names the last
            // scroll element seen while idle.
            oldName = self.name;
        }
        else
        {
            count++;
            if (count > 9)
            {
                if (!isNotBack)
                {
                    Debug.LogError("Dev ——————> Pico UI Back");
                    if (isSlidingEvent)
                    {
                        isSlidingEvent = false;
                        StopTextSliding();
                    }
                }
                isNotBack = false;
                count = 0;
            }
            else
            {
                bool isTextVerticalSliding = self.tag == "VerticalSliding";
                bool isTextHorizontalSliding = self.tag == "HorizontalSliding";
                if (isTextVerticalSliding || isTextHorizontalSliding)
                {
                    isNotBack = true;
                }
            }
        }
    }

    /// <summary>
    /// Sends the stop signal with the stored name to both the detail panel and the video list
    /// listeners.
    /// </summary>
    void StopTextSliding()
    {
        if (VodVideoDetailPanel.Instance)
        {
            VodVideoDetailPanel.Instance.InitTextSliding(false, oldName);
        }
        PlaySceneLeftVideoList.TextSlidingEvent?.Invoke(false, oldName);
    }
}
