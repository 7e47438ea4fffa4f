using System;
using System.Collections;
using ZENNETO.StanderMobile.AndroidInterface;
using ZENNETO.StanderMobile.Utilites;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.XR;

public delegate void OnTouchMoveEPGPageHandler(bool isRight);

public class VRViewManager : MonoBehaviour
{
    public static VRViewManager Instance;
    public GameObject uiCamera;
    public GameObject vrCamera;
    AndroidJavaObject iwatchUiLayer;

    #region 陀螺仪

    /// <summary>
    /// 是否开启陀螺仪
    /// </summary>
    private bool gyroScopeEnable;
    public bool GyroScopeEnable
    {
        get { return gyroScopeEnable; }
        set { gyroScopeEnable = value; SetGyroScope(value); }
    }

    public int gvrRate = 30; // 直接调整的类型
    /// <summary>
    /// 陀螺仪值
    /// </summary>
    [HideInInspector]
    public Vector3 gyroInput = Vector3.zero;
    /// <summary>
    /// ui相机欧拉角值
    /// </summary>
    private Vector3 curEuler = Vector3.zero;
    protected Vector3 GyroInput { get { return gyroInput; } set { gyroInput = value; } }
    protected Vector3 CurEuler { get { return curEuler; } set { curEuler = value; } }
    public float gyroFactor = 1f; // 调整系数
    public EGyroInputType gyroInputType;
    protected EGyroInputType GyroInputType { get { return gyroInputType; } set { gyroInputType = value; } }
    protected float GyroFactor { get { return gyroFactor; } set { gyroFactor = value; } }

    void SetGyroScope(bool isEnable)
    {
        if (isEnable)
        {
            Input.gyro.enabled = true;
            CurEuler = uiCamera.transform.rotation.eulerAngles;
        }
        else
        {
            Input.gyro.enabled = false;
        }
    }
    bool isInitAndroidAction = false;
    void Awake()
    {
        iwatchUiLayer = new AndroidJavaObject("com.google.vr.cardboard.IWatchUiLayer");
        Instance = this;
        DontDestroyOnLoad(gameObject);
        if (SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.GVR)
        {
            this.isRotation = false;
            SetMode(false);
        }
    }

    void Start()
    {
        Input.backButtonLeavesApp = false;
    }
    public void OnNakedEyeCallBack(string c)
    {
        #region  球冠设备
        if (SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.GVR)
        {
            if (SceneManager.GetActiveScene().name.EndsWith("IMAX"))
            {
                Debug.Log("Alder>>> OnNakedEyeCallBack 巨幕播放场景，VR模式下点击切换成裸眼模式，在巨幕播放场景弹出 因为版权问题，不能切换为裸眼模式");
                if (FilmCopyRightPrompt.Instance != null)
                {
                    FilmCopyRightPrompt.Instance.ShowCopyRightPrompt();
                }
            }
            else
            {
                Debug.LogError("Birch OnAndroidCallback " + c);
                SetMode(false);
            }
        }
        else
        {
            Debug.LogError("Birch OnAndroidCallback " + c);
            SetMode(false);
        }
     
        #endregion
    }
    void Update()
    {
#if UNITY_ANDROID
        if (Input.GetKeyDown(KeyCode.A))
        {
            SetMode(!VRModeEnabled);
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Debug.Log("VRViewManager======Update======>点击中间X按钮");
            if (SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.GVR)
            {
                if (InitUIPanelManager.Instance != null)
                {
                    InitUIPanelManager.Instance.ShowInitUIPanel(true);
                }
            }
            else if (SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.GVRSDK)
            {
                Debug.Log("NakeEye  OnExitBtnClick当前是GVRSDK");
                AndroidInterface.Instance.QuitSDK();
            }
        }
        if (SceneManager.GetActiveScene().name != "InitScene" && !isInitAndroidAction)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                Debug.LogError("Birch initButtonCallback!!! AAA");
                RegisterAndroid();
                isInitAndroidAction = true;
            }
        }
  

        if (!VRModeEnabled)
        {
            //从输入设备X获取鼠标X轴上的位移值
            float mouseX = Input.GetAxis("Mouse X");
            //从输入设备Y获取鼠标Y轴上的位移值
            float mouseY = Input.GetAxis("Mouse Y");
            //用位移值构建 二维的向量
            Vector2 deltaPosition = new Vector2(mouseX, mouseY);

            if (Input.touchCount > 0)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    if (EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
                    {
                        IsPointerInPlayUIForIMAX_NakeMode = true;
                    }
                    MouseOrTouchDown(Input.GetTouch(0).position);
                }
                else if (Input.GetTouch(0).phase == TouchPhase.Moved)
                {
                    MouseOrTouch(Input.GetTouch(0).position, deltaPosition);
                }
                else if (Input.GetTouch(0).phase == TouchPhase.Ended)
                {
                    MouseOrTouchUp(Input.GetTouch(0).position);
                }
            }
        }
        if (!VRModeEnabled && GyroScopeEnable)
        {
            if (!isTouching)
            {
                Input.gyro.updateInterval = 1f / this.gvrRate;
                GyroInputType = EGyroInputType.RotateRate;
                GyroInput = GetGyroInput(GyroInputType);
                GyroInput *= GyroFactor;
                UpdateCamera();
            }
        }
#endif
    }

    protected Vector3 GetGyroInput(EGyroInputType eGyroInputType)
    {
        Vector3 gyroInput = Vector3.zero;
        switch (eGyroInputType)
        {
            case EGyroInputType.RotateRate:
                gyroInput = Input.gyro.rotationRate;
                break;
            case EGyroInputType.RotateRateUniased:
                gyroInput = Input.gyro.rotationRateUnbiased;
                break;
            case EGyroInputType.UserAcceleration:
                gyroInput = Input.gyro.userAcceleration;

                break;
            default:
                Debug.LogError("GyroInputTypeNot defined: " + GyroInputType);
                break;
        }
        return gyroInput;
    }



    protected void UpdateCamera()
    {
        Vector3 axis = new Vector3(-GyroInput.x, -GyroInput.y, 0);
        CurEuler += axis;
        uiCamera.transform.rotation = Quaternion.Euler(CurEuler);
    }

    Quaternion UICameraRotByGyroScope()
    {
        Quaternion quaternion = Input.gyro.attitude;
        quaternion = Quaternion.Euler(90f, 0, 0) * new Quaternion(-quaternion.x, -quaternion.y, quaternion.z, quaternion.w);
        return quaternion;
    }

    public void ResetUICameraRot()
    {
        if (VRModeEnabled)
        {
            return;
        }


        if (GyroScopeEnable)
        {
            Debug.LogError("NakeEye ===陀螺仪开启下 位置重置==");
            CurEuler = Vector3.zero;
            uiCamera.transform.rotation = Quaternion.Euler(CurEuler);
        }
        else
        {
            Debug.LogError("NakeEye ===陀螺仪关闭下 位置重置==");
            uiCamera.transform.rotation = Quaternion.Euler(Vector3.zero);
        }
        x = 0;
        y = 0;
    }
    #endregion

    #region  操作

    /// <summary>
    /// 是否VR模式
    /// </summary>
    public bool VRModeEnabled = true;
    public bool isRotation = true;
    bool isTouching = false;//是否触摸屏幕
    GameObject hitObj;
    Vector3 startPos;
    Vector3 endPos;
    public enum EGyroInputType
    {
        RotateRate, RotateRateUniased, UserAcceleration
    }

    // 陀螺仪控制自体的方向==》开始
    float x;
    float y;
    /// <summary>
    /// epg界面点击 換台，返回或者点击选择视频
    /// </summary>
    public bool isEPGClicking = false;
    public event Action OnVRModeChanged;
    public delegate void Action(bool isVR);
    /// <summary>
    /// 指针(手指,鼠标点击)是否在播放器超出部分面板上 180 360
    /// </summary>
    bool isPointerInPlayerUI = false;
    bool isPointerInPlayUIForIMAX_NakeMode = false;
    bool isScreenZoneClick = false;
    public bool IsPointerInPlayUIForIMAX_NakeMode
    {
        get
        {
            return isPointerInPlayUIForIMAX_NakeMode;
        }

        set
        {
            isPointerInPlayUIForIMAX_NakeMode = value;
        }
    }
    public bool IsScreenZoneClick
    {
        get
        {
            return isScreenZoneClick;
        }

        set
        {
            isScreenZoneClick = value;
        }
    }

    void MouseOrTouchDown(Vector3 position)
    {
        Scene activeScene = SceneManager.GetActiveScene();
        if (activeScene.name.Equals("MainScene"))
        {
            startPos = position;
            Debug.Log("MouseOrTouchDown ==== EPG 屏幕滑动位置  position====:" + position);
            RaycastHit hit;
            if (Physics.Raycast(uiCamera.GetComponent<Camera>().ScreenPointToRay(position), out hit))
            {
                Debug.LogError("MouseOrTouchDown ==== EPG 屏幕滑动位置  滑动位置处在EPG界面上== hit.collider.gameObject==:" + hit.collider.gameObject.name);
                hitObj = hit.collider.gameObject;
            }
            isEPGClicking = false;
        }
        if (SceneManager.GetActiveScene().name.EndsWith("IMAX"))
        {
            startPos = position;
        }

        if (SceneManager.GetActiveScene().name.EndsWith("180") || SceneManager.GetActiveScene().name.EndsWith("360"))
        {

            RaycastHit hit;
            if (Physics.Raycast(uiCamera.GetComponent<Camera>().ScreenPointToRay(position), out hit))
            {
                isPointerInPlayerUI = true;
            }else
            {
                isPointerInPlayerUI = false;
            }
        }
    }

    void MouseOrTouch(Vector3 position, Vector2 deltaPosition)
    {

        if (!isRotation)
        {
            return;
        }
        if (deltaPosition != Vector2.zero)
        {
            isTouching = true;
        }
        else
        {
            isTouching = false;
        }

        if (PlayMenuUI.Instance != null && PlayMenuUI.Instance.isDraging)
        {
            return;
        }


        if (SceneManager.GetActiveScene().name.Equals("MainScene"))
        {
            Debug.Log("MouseOrTouch ==== EPG  滑动中  hitObj="+ "====" + hitObj);
            if (hitObj != null)
            {
                return;
            }
        }
        if (SceneManager.GetActiveScene().name.EndsWith("180") || SceneManager.GetActiveScene().name.EndsWith("360"))
        {

            if (isPointerInPlayerUI)
            {
                return;
            }
        }
        if (SceneManager.GetActiveScene().name.EndsWith("IMAX") && IsPointerInPlayUIForIMAX_NakeMode)
        {
            return;
        }

        x = x - deltaPosition.y;
        x = Mathf.Clamp(x, -89, 89);
        y = y - deltaPosition.x;
        uiCamera.transform.rotation = Quaternion.Euler(new Vector3(-x, y, 0));
        CurEuler = uiCamera.transform.rotation.eulerAngles;
        // 陀螺仪控制自体的方向==》结束
    }

    void MouseOrTouchUp(Vector3 position)
    {
        isTouching = false;
        if (SceneManager.GetActiveScene().name.EndsWith("180") || SceneManager.GetActiveScene().name.EndsWith("360"))
        {
            isPointerInPlayerUI = false;
        }
        if (SceneManager.GetActiveScene().name.EndsWith("IMAX"))
        {
            endPos = position;
            IsScreenZoneClick = false;
            if (Vector3.Distance(startPos, endPos) < 5 && !IsPointerInPlayUIForIMAX_NakeMode)
            {
                IsScreenZoneClick = true;
            }
            IsPointerInPlayUIForIMAX_NakeMode = false;
        }
        if (SceneManager.GetActiveScene().name.Equals("MainScene") && hitObj != null)
        {
            endPos = position;
            bool isRight = endPos.x >= startPos.x ? true : false;
            float distance = Vector3.Distance(startPos, endPos);
            if (distance > 90)
            {
                isEPGClicking = false;
                if (isRight)
                {
                    Debug.LogError("MouseOrTouchUp ==== EPG  向右滑动  NotDo");
                }
                else
                {
                    Debug.LogError("MouseOrTouchUp ==== EPG  向左滑动  NotDo");
                }


                if (onTouchMoveEPGPageHandler != null)
                {
                    onTouchMoveEPGPageHandler(isRight);
                }
            }
            else if (distance < 10f)
            {
                isEPGClicking = true;
            }
            hitObj = null;
        }

    }
    public OnTouchMoveEPGPageHandler onTouchMoveEPGPageHandler;
    public void SetMode(bool enabled)
    {
        Debug.LogError("Cedar---> VRViewManager SetMode = " + enabled);
        VRModeEnabled = enabled;
        #region  状态标识
        if (SceneManager.GetActiveScene().name.EndsWith("IMAX"))
        {
            if (PlayMenuUI.Instance != null)
            {
                if (PlayMenuUI.Instance.Locking)
                {
                    PlayMenuUI.Instance.Locking = false;
                }
            }
        }

        #endregion

        #region 设备模式

        Global.Instance.isVR = enabled;
        Global.Instance.isMode = true;
        StartCoroutine(SetDevicesModel(enabled));

        uiCamera.SetActive(!enabled);
        vrCamera.SetActive(enabled);
        SDKGlobalManager.Instance.mainCamera = enabled ? vrCamera.transform.Find("Main Camera").GetComponent<Camera>() : uiCamera.GetComponent<Camera>();

        if (enabled)
        {
            GvrReticlePointer gvr = vrCamera.GetComponentInChildren<GvrReticlePointer>();
            if (gvr != null)
            {
                gvr.ShowPointerIcon(true);
            }
        }

        if (uiCamera.activeSelf)
        {
            if (SceneManager.GetActiveScene().name.EndsWith("IMAX"))
            {
                var setPlayClass = FindObjectOfType<SetPlayModel>();
                if (setPlayClass != null)
                {
                    setPlayClass.transform.localPosition = new Vector3(0, -2.5f, 0.5f);
                    setPlayClass.transform.localEulerAngles = Vector3.zero;
                    setPlayClass.transform.localScale = Vector3.one;
                }
            }
        }

        if (OnVRModeChanged != null)
        {
            Debug.Log("Cedar---> Send Event OnVRModeChanged");
            OnVRModeChanged(enabled);
        }
        Debug.Log("Birch initButtonCallback!!! BBB");
        RegisterAndroid();
        #endregion
    }

    private void RegisterAndroid()
    {
        StartCoroutine(DelayRegisterAndroidTime());
    }

    private IEnumerator DelayRegisterAndroidTime()
    {
        yield return new WaitForSeconds(0.2f);

        try
        {
            iwatchUiLayer.Call("initButtonCallback");
        }
        catch (Exception)
        {
            
        }
    }

    IEnumerator SetDevicesModel(bool enabled)
    {
        if (enabled)
        {
            XRSettings.LoadDeviceByName(XRSettings.supportedDevices[1].ToString());
            yield return new WaitUntil(() => { return XRSettings.loadedDeviceName == "cardboard"; });
        }
        else
        {
            XRSettings.LoadDeviceByName(XRSettings.supportedDevices[0].ToString());
            yield return new WaitUntil(() => { return XRSettings.loadedDeviceName == "None"; });
        }
        yield return null;
        XRSettings.enabled = true;//「VR」启动
        RegisterAndroid();
    }

    private void OnApplicationFocus(bool focus)
    {
        if (focus)
        {
            if (SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.GVR || SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.GVRSDK)
            {
                RegisterAndroid();
                Debug.Log("Dale ——————> 重新注册android 按键了");
            }
        }
    }

    public void ResetCamera()
    {
        Debug.Log("Dale ——————> 重置 裸眼相机");
        x = 0;
        y = 0;
        CurEuler = Vector3.zero;
        SettingPosition();
        uiCamera.transform.localEulerAngles = Vector3.zero;
    }
    public void SettingPosition()
    {
        if (SceneManager.GetActiveScene().name.Equals("MainScene"))
        {
            Debug.LogError(SceneManager.GetActiveScene().name);
            uiCamera.transform.localPosition = new Vector3(0, -0.2f, 1.9f);
        }
        else if (SceneManager.GetActiveScene().name.EndsWith("IMAX"))
        {
            uiCamera.transform.localPosition = new Vector3(0, -1.5f, 10f);
        }
        else
        {
            Debug.LogError(SceneManager.GetActiveScene().name);
            uiCamera.transform.localPosition = new Vector3(0, 0, 0);
        }
    }
    #endregion
}
