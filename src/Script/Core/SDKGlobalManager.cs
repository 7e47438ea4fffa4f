/*
 * Loads a player prefab that matches the headset model named in the startup settings, then turns
 * each frame's headset and controller state into public flags and events. Init must run first: it
 * sets the model, the player object, the main camera and the per-SDK controller objects that the
 * rest of the class uses. Update searches for the left and right eye cameras until both are found.
 * On Pico models it also polls swipes, touchpad and trigger keys and the back key. A 0.3 second
 * timer then sorts back-key releases into single or double clicks.
 */
using ZENNETO.StanderMobile.Utilites;
using HVRCORE;
using Pvr_UnitySDKAPI;
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class SDKGlobalManager : Singleton<SDKGlobalManager>
{
    [HideInInspector]
    public EquipmentModel sdkDefaultModel = EquipmentModel.GVR;
    [NonSerialized]
    public Camera mainCamera;
    public Camera HVRCamera;              //HVR眼镜主摄像机



    [HideInInspector]
    public Camera leftCamera;
    [HideInInspector]
    public Camera rightCamera;

    //兼容预制体
    public GameObject player;
    HVRPhysicsRaycaster hvrPhysicsRaycaster;

    /// <summary>
    /// The Pico code recomputes these every frame, so isButtonDown and isButtonUp stay true only
    /// for the frame in which the key event happened.
    /// </summary>
    public bool isPress;
    public bool isButtonDown;
    public bool isButtonUp;
    public bool isTouching;

    HVRCORE.IController m_hvrController;

    public Action BackSingleClickEvent;
    public Action BackDoubleClickEvent;
    public Action<SdkSwipeDirection> TouchpadSwipeEvent;
    public Action<string> TouchpadUpEvent;

    /// <summary>
    /// Last swipe direction as text, kept until the next touchpad-up report passes it on and clears
    /// it.
    /// </summary>
    string Swiperichtung;

    /// <summary>
    /// Back-click state: timecount counts down from 0.3 seconds after each back release, clickcount
    /// counts releases inside that window, and isclick marks that a click is waiting to be
    /// dispatched.
    /// </summary>
    float timecount;
    int clickcount = 0;
    bool isclick = false;


    Pvr_ControllerDemo controllerDemo;

    GameObject m_Hand0;
    GameObject m_Hand1;
    GameObject m_Anchor;



    Pvr_UnitySDKAPI.SwipeDirection swipeDirection;


    int HandID;




    /// <summary>
    /// 初始化SDK相关
    /// </summary>
    /// <param name="dic"></param>
    public void Init(Dictionary<string, string> dic)
    {
        // 获取设备机型，加载对应预制体
        sdkDefaultModel = (EquipmentModel)int.Parse(dic["device_model"].ToString());

        // device_model must be present and numeric; a missing key or a non-integer value throws
        // before any prefab is loaded.
        Debug.LogError("dev----SDKGlobalManager---sdkDefaultModel:" + sdkDefaultModel);

        Debug.Log("当前应用SDK:" + sdkDefaultModel);
        // Every model whose enum name contains "Pico" shares Player_Pico, while any other model
        // loads Prefabs/Player_ followed by its enum name, so a matching prefab must exist under
        // Resources.
        if (sdkDefaultModel.ToString().Contains("Pico"))
            player = Instantiate(Resources.Load("Prefabs/Player_Pico")) as GameObject;
        else
            player = Instantiate(Resources.Load(string.Format("Prefabs/Player_{0}", sdkDefaultModel))) as GameObject;
        player.transform.SetParent(Global.Instance.transform);
        player.transform.localPosition = Vector3.zero;
        player.transform.localScale = Vector3.one;

        // Read after the prefab is created so that a MainCamera-tagged camera inside it can be
        // found; the HVR branch below replaces it.
        mainCamera = Camera.main;

        // HandKeyClick clears isclick, so once the double- or single-click event fires it is not
        // raised again on later frames.
        BackDoubleClickEvent += HandKeyClick;
        BackSingleClickEvent += HandKeyClick;

        switch (sdkDefaultModel)
        {
            case EquipmentModel.Pico:
            case EquipmentModel.PicoLauncher:

                controllerDemo = player.transform.Find("ControllerManager").GetComponent<Pvr_ControllerDemo>();
                break;
            case EquipmentModel.GVRSDK:
                // The GVRSDK instance is renamed to the name Instantiate would give a Player_GVR
                // prefab clone.
                player.name = "Player_GVR(Clone)";
                break;
            case EquipmentModel.HVR:
                HVRGameObject();
                break;
        }
    }

    private void HVRGameObject()
    {
        // With no controller handle this returns before the camera and raycaster are set, leaving
        // mainCamera as Camera.main.
        IControllerHandle controller_handle = HvrApi.GetControllerHandle();
        if (controller_handle == null)
            return;
        int[] indices = controller_handle.GetValidIndices();
        // Index 1 of the valid indices is taken, so at least two valid controller indices are
        // needed here.
        m_hvrController = controller_handle.GetControllerByIndex(indices[1]);

        // The left eye camera becomes the main camera and is tagged so that Camera.main also
        // returns it.
        mainCamera = player.transform.Find("HVRCamera/Left Camera").GetComponent<Camera>();
        mainCamera.tag = "MainCamera";

        hvrPhysicsRaycaster = player.transform.Find("HVRController/HVRRightController/EventCamera").GetComponent<HVRPhysicsRaycaster>();
    }

    /// <summary>
    /// 显示隐藏手柄
    /// </summary>
    /// <param name="bol"></param>
    public void HideOrShowHandle(bool bol)
    {
        Debug.Log("手柄 显示隐藏：" + bol);
        // Hiding scales the hand objects to zero instead of deactivating them, while the anchor is
        // deactivated; fields that are still unset are skipped.
        if (!bol)
        {
            if (m_Hand0)
            {
                m_Hand0.transform.localScale = Vector3.zero;
            }

            if (m_Hand1)
            {
                m_Hand1.transform.localScale = Vector3.zero;
            }

            if (m_Anchor)
            {
                m_Anchor.SetActive(false);
            }

        }
        else
        {
            if (m_Hand0)
            {
                m_Hand0.transform.localScale = Vector3.one;
            }

            if (m_Hand1)
            {
                m_Hand1.transform.localScale = Vector3.one;
            }

            if (m_Anchor)
            {
                m_Anchor.SetActive(true);
            }
        }
    }
    /// <summary>
    /// 锁定头控
    /// </summary>
    /// <param name="islock">true：锁定  false：解锁</param>
    public void LockHead(bool islock)
    {
        // Pico locks by turning off head rotation tracking; HVR uses the helmet API; other models
        // are left unchanged.
        if (sdkDefaultModel.ToString().Contains("Pico"))
        {
            player.transform.Find("Head").GetComponent<Pvr_UnitySDKHeadTrack>().trackRotation = !islock;
        }
        else if (sdkDefaultModel == EquipmentModel.HVR)
        {
            if (islock)
            {
                // Locking recenters at once and applies the pose and position locks one frame
                // later through ReSetPos; unlocking clears both locks at once.
                HvrApi.GetHelmetHandle().ResetCenter();

                StartCoroutine(ReSetPos(islock));
            }
            else
            {
                HvrApi.GetHelmetHandle().SetPoseLock(islock);
                HvrApi.GetHelmetHandle().SetPositionLock(islock);
            }
        }
    }
    /// <summary>
    /// 设置眼镜渲染摄像机位置
    /// </summary>
    /// <param name="posv3"></param>
    public void SetPlayerPosition(Vector3 posv3, Vector3 eulerAngles)
    {
        // Sets the world pose of the player root, so the cameras parented under it move with it.
        player.transform.position = posv3;
        player.transform.eulerAngles = eulerAngles;
    }
    void Update()
    {
        FindCamera();

        // Before Init the model is GVR by default, so Pico polling cannot start until Init has set
        // a Pico model.
        if (sdkDefaultModel.ToString().Contains("Pico"))
        {
            UpdatePico();
        }
    }

    void FindCamera()
    {
        // Camera.allCameras lists only enabled cameras, so the search repeats each frame until
        // both eyes are found; the first camera whose name contains Left or Right wins.
        if (leftCamera == null || rightCamera == null)
        {
            foreach (Camera item in Camera.allCameras)
            {
                if (item.gameObject.name.Contains("Left") && leftCamera == null)
                {
                    leftCamera = item;
                }
                if (item.gameObject.name.Contains("Right") && rightCamera == null)
                {
                    rightCamera = item;
                }
            }
        }
    }

    void FindPicoObj()
    {
        m_Hand0 = controllerDemo.controller0;

        m_Hand1 = controllerDemo.controller1;

        if (m_Anchor == null)
        {
            m_Anchor = controllerDemo.HeadSetController.transform.parent.gameObject;
        }
    }

    void UpdatePico()
    {
        #region Pico OSsdk 1.0 
        HandID = Pvr_ControllerManager.controllerlink.mainHandID;
        // A swipe sends a direction to TouchpadSwipeEvent and also stores the matching text for
        // the later touchpad-up report.
        swipeDirection = Pvr_UnitySDKAPI.Controller.UPvr_GetSwipeDirection(HandID);
        switch (swipeDirection)
        {
            case SwipeDirection.SwipeUp:
                Swiperichtung = "Up";
                TouchpadSwipeEvent(SdkSwipeDirection.SwipeUp);
                break;
            case SwipeDirection.SwipeDown:
                Swiperichtung = "Down";
                TouchpadSwipeEvent(SdkSwipeDirection.SwipeDown);
                break;
            case SwipeDirection.SwipeLeft:
                Swiperichtung = "Left";
                TouchpadSwipeEvent(SdkSwipeDirection.SwipeLeft);
                break;
            case SwipeDirection.SwipeRight:
                Swiperichtung = "Right";
                TouchpadSwipeEvent(SdkSwipeDirection.SwipeRight);
                break;
        }

        // The touchpad is checked on the main hand ID and on controller 1, and the trigger on
        // controllers 0 and 1.
        if (Pvr_UnitySDKAPI.Controller.UPvr_GetKeyLongPressed(Pvr_ControllerManager.controllerlink.mainHandID, Pvr_UnitySDKAPI.Pvr_KeyCode.TOUCHPAD) ||
            Pvr_UnitySDKAPI.Controller.UPvr_GetKeyLongPressed(1, Pvr_UnitySDKAPI.Pvr_KeyCode.TOUCHPAD) ||
            Pvr_UnitySDKAPI.Controller.UPvr_GetKeyLongPressed(0, Pvr_UnitySDKAPI.Pvr_KeyCode.TRIGGER) ||
            Pvr_UnitySDKAPI.Controller.UPvr_GetKeyLongPressed(1, Pvr_UnitySDKAPI.Pvr_KeyCode.TRIGGER)
            )
        {
            isPress = true;
        }
        else
        {
            isPress = false;
        }


        //手柄按键事件
        if (Input.GetKeyDown(KeyCode.JoystickButton0) || Input.GetMouseButtonDown(0) ||
            Pvr_UnitySDKAPI.Controller.UPvr_GetKeyDown(0, Pvr_UnitySDKAPI.Pvr_KeyCode.TOUCHPAD) ||
            Pvr_UnitySDKAPI.Controller.UPvr_GetKeyDown(1, Pvr_UnitySDKAPI.Pvr_KeyCode.TOUCHPAD) ||
            Pvr_UnitySDKAPI.Controller.UPvr_GetKeyDown(0, Pvr_UnitySDKAPI.Pvr_KeyCode.TRIGGER) ||
            Pvr_UnitySDKAPI.Controller.UPvr_GetKeyDown(1, Pvr_UnitySDKAPI.Pvr_KeyCode.TRIGGER)
        )
        {
            isButtonDown = true;
        }
        else
        {
            isButtonDown = false;
        }



        // This runs whenever either controller 0 or controller 1 reports no touch, and it passes
        // on the stored swipe text, or null if no swipe was stored.
        if (Pvr_UnitySDKAPI.Controller.UPvr_IsTouching(0) == false || Pvr_UnitySDKAPI.Controller.UPvr_IsTouching(1) == false)
        {
            if (TouchpadUpEvent != null)
            {
                TouchpadUpEvent(Swiperichtung);
            }

            Swiperichtung = null;
        }

        if (Input.GetKeyUp(KeyCode.JoystickButton0) || Input.GetMouseButtonUp(0) ||
            Pvr_UnitySDKAPI.Controller.UPvr_GetKeyUp(0, Pvr_UnitySDKAPI.Pvr_KeyCode.TOUCHPAD) ||
            Pvr_UnitySDKAPI.Controller.UPvr_GetKeyUp(1, Pvr_UnitySDKAPI.Pvr_KeyCode.TOUCHPAD) ||
            Pvr_UnitySDKAPI.Controller.UPvr_GetKeyUp(0, Pvr_UnitySDKAPI.Pvr_KeyCode.TRIGGER) ||
            Pvr_UnitySDKAPI.Controller.UPvr_GetKeyUp(1, Pvr_UnitySDKAPI.Pvr_KeyCode.TRIGGER)
        )
        {
            isButtonUp = true;
        }
        else
        {
            isButtonUp = false;
        }
        #endregion
        //返回键点击触发
        if (Pvr_UnitySDKAPI.Controller.UPvr_GetKeyUp(0, Pvr_UnitySDKAPI.Pvr_KeyCode.APP) ||
            Pvr_UnitySDKAPI.Controller.UPvr_GetKeyUp(1, Pvr_UnitySDKAPI.Pvr_KeyCode.APP) ||
            Input.GetMouseButtonDown(1)
            || Input.GetKeyUp(KeyCode.Joystick1Button1) ||
            Input.GetKeyUp(KeyCode.Escape)
            )
        {
            // Each release restarts the 0.3 second window. For example, releases at 0 s and 0.2 s
            // leave clickcount at 2, so the double-click event fires about 0.3 s after the second
            // release.
            isclick = true;
            timecount = 0.3f;
            clickcount++;

        }
        if (timecount > 0)
        {
            timecount -= Time.deltaTime;
        }
        else
        {
            // The count resets only on a frame that starts with the timer at zero or below, which
            // comes after the dispatch frame below, so the count is still available when the event
            // is chosen.
            clickcount = 0;
        }

        // Fires on the frame in which the countdown first drops below zero, after the final
        // release.
        if (isclick && timecount < 0)
        {
            if (clickcount > 1)
            {
                this.BackDoubleClickEvent();
            }
            else
            {
                this.BackSingleClickEvent();
            }
        }
    }

    /// <summary>
    /// 第一次点击手柄，只是强行聚焦输入框。所以先取消点击情况
    /// </summary>
    void HandKeyClick()
    {
        isclick = false;
    }

    IEnumerator ReSetPos(bool islock)
    {
        // Waits one frame so the recenter from LockHead comes before the locks are applied.
        yield return null;
        HvrApi.GetHelmetHandle().SetPoseLock(islock);
        HvrApi.GetHelmetHandle().SetPositionLock(islock);
    }
}
