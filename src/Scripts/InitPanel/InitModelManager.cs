/*
 * Runs the mode-selection screen, where three model transforms rotate like a carousel and
 * whichever sits in the middle slot decides the mode name, introduction and preview objects shown.
 * Swipes inside the TouchTrigger rectangle and the left/right buttons both pass a time throttle
 * before reaching CycleScrollView, which keeps the models array and a stack of the same transforms
 * in step. Start wires the buttons and calls Init, which restores the saved mode with instant
 * rotations before animation is switched on. The login button saves the middle model's name as the
 * mode, then either launches an external app for Glass or hands off to a scene load.
 */
using ZENNETO.StanderMobile.Utilites;
using DG.Tweening;
using System.Runtime.CompilerServices;
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using ZENNETO.StanderMobile.AndroidInterface;

public class InitModelManager : MonoBehaviour
{
    // 右上角账号
    public TextMeshProUGUI textAccount;
    // 右上角切换账号
    public Button switchBtn;

    // 机型名称
    public TextMeshProUGUI modelName;
    // 向左滚动按钮
    public Button leftScrolBtn;
    // 向右滚动按钮
    public Button rightScrolBtn;
    public GameObject[] modelShowObjs;

    // 设备名称
    public TextMeshProUGUI equipmentName;
    // 切换设备按钮
    public Button changeEquipmentBtn;

    // 模式介绍
    public TextMeshProUGUI modelIntroduce;

    // 提示动画（手指轻触屏幕）
    public GameObject hintAnimation;

    // 登录EPG
    public Button loginBtn;

    // 弹窗 跳转应用市场提示
    public GameObject gotoAppMarketPanel;
    // 去应用市场
    public Button gotoBtn;
    // 关闭弹窗
    public Button closeGotoBtn;

    // 触控区域
    public RectTransform TouchTrigger;
    /// <summary>
    /// Filled once in Awake. Unity's GetWorldCorners order is bottom-left, top-left, top-right,
    /// bottom-right, so index 0 gives the lower and left edges and index 2 gives the upper and
    /// right ones.
    /// </summary>
    private Vector3[] touchCorners = new Vector3[4];
    private float touchYT;
    private float touchYB;
    private float touchXL;
    private float touchXR;
 
    /// <summary>
    /// Where the current single touch began; it is read when the touch ends to compute the swipe
    /// distance.
    /// </summary>
    private Vector2 firstPos = new Vector2(0, 0);
    private Vector2 endPos = new Vector2(0, 0);

    /// <summary>
    /// Holds the same transforms as models, pushed from index 0 upwards so models[2] is on top;
    /// each rotation pops all three and pushes them back in the new order.
    /// </summary>
    private Stack<Transform> stacks = new Stack<Transform>();
    /// <summary>
    /// The rotation logic works on three entries: index 1 is the emphasised middle slot (scale 1.5)
    /// and indices 0 and 2 are the side slots (scale 0.8).
    /// </summary>
    public Transform[] models;
    /// <summary>
    /// Distance an entering model is placed beyond its target before it slides in; for example, a
    /// target x of 100 starts it at 580 when rotating left.
    /// </summary>
    private float scroloffset = 480;

    /// <summary>
    /// Zero makes CycleScrollView jump instead of tween. After Init it is 0.6, which serves as both
    /// the tween length and the minimum gap between rotations.
    /// </summary>
    private float scrolTime = 0;   // 动画时间
 


    public Action SwitchAccountEvent;
    public Action ChooseEquipmentEvent;

    private string curModelType = "";

    /// <summary>
    /// Time.time of the last accepted rotation. Because it starts at 0, rotations in the first 0.6
    /// s of play are ignored.
    /// </summary>
    private float lastTime;

    private void Awake()
    {
        // Cached once, so the touch bounds do not follow the rectangle if it later moves or
        // resizes.
        TouchTrigger.GetWorldCorners(touchCorners);
        touchYT = touchCorners[2].y;
        touchYB = touchCorners[0].y;
        touchXL = touchCorners[0].x;
        touchXR = touchCorners[2].x;
        Debug.LogError("KT ——————> 上: " + touchYT + "  下: " + touchYB + "  左: " + touchXL + "  右: " + touchXR);
    }

    private void OnEnable()
    {
        // Runs on every enable; with no user info, the label keeps whatever text it already had.
        if (Singleton<Global>.Instance.UserInfoData != null)
        {
            textAccount.text = Singleton<Global>.Instance.UserInfoData.userAccount;
        }
    }

    void Start()
    {
        switchBtn.onClick.AddListener(SwitchAccount);
        leftScrolBtn.onClick.AddListener(LeftScrol);
        rightScrolBtn.onClick.AddListener(RightScrol);
        changeEquipmentBtn.onClick.AddListener(ChooseEquipment);
        loginBtn.onClick.AddListener(LoadEPG);
        gotoBtn.onClick.AddListener(GotoAppMarket);
        closeGotoBtn.onClick.AddListener(CloseGotoAppMarketPanel);

        // Init must run before the scaling below, because it reorders models and then sets
        // scrolTime to 0.6. As a result the side models shrink over that time while the middle one
        // snaps to 1.5.
        Init();
 
        models[1].DOScale(Vector3.one * 1.5f, 0);
        models[0].DOScale(Vector3.one * 0.8f, scrolTime);
        models[2].DOScale(Vector3.one * 0.8f, scrolTime);
    }

    private void OnDestroy()
    {
        switchBtn.onClick.RemoveAllListeners();
        leftScrolBtn.onClick.RemoveAllListeners();
        rightScrolBtn.onClick.RemoveAllListeners();
        changeEquipmentBtn.onClick.RemoveAllListeners();
        loginBtn.onClick.RemoveAllListeners();
        gotoBtn.onClick.RemoveAllListeners();
        closeGotoBtn.onClick.RemoveAllListeners();
    }

    public void Show(bool isShow)
    {
        gameObject.SetActive(isShow);
    }

    private void Init()
    {
        // The mode saved at the last login decides how many instant rotations to apply.
        curModelType = Singleton<ZENNETO.StanderMobile.AndroidInterface.AndroidInterface>.Instance.ReadString(PlayerPrefsKeys.ZJModelType.ToString());
        foreach (Transform t in models)
        {
            stacks.Push(t);
        }

        // Zero, so CycleScrollView places models directly rather than tweening during the restore.
        scrolTime = 0;
        switch (curModelType)
        {
            // Glass needs one left rotation and 2D needs two; any other value, including an empty
            // string, leaves the inspector order in place.
            case "Glass":
                CycleScrollView(true);
                break;
            case "2D":
                for (int i = 0; i < 2; i++)
                {
                    CycleScrollView(true);
                }
                break;
        }
        scrolTime = 0.6f; 
        // Shows the hint only on the first run; see SetHintAnimation.
        SetHintAnimation();
        SetEquipmentName();
    }

    void Update()
    {
        TouchMove();
    }

    /// <summary>
    /// The setter activates or deactivates this GameObject. The getter uses activeInHierarchy, so
    /// it reports false when a parent is inactive even if this object itself is active.
    /// </summary>
    public bool SetModelPanel
    {
        set
        {
            gameObject.SetActive(value);
        }
        get
        {
            return gameObject.activeInHierarchy;
        }
    }

    private void TouchMove()
    {
        // Only frames with exactly one touch are examined; a frame with more touches is skipped
        // entirely.
        if (Input.touchCount == 1)
        {
            // While banned, swipes are ignored, but the buttons still rotate the carousel.
            if (isBanTouchMove) return;
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                firstPos = Input.GetTouch(0).position;
            }

            if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                endPos = Input.GetTouch(0).position;

                // Both the start and end points must fall inside the cached rectangle, so a swipe
                // that starts or ends outside it does nothing.
                if (TouchArea(firstPos) && TouchArea(endPos))
                {
                    // Positive when the finger moved left. For example, start x 600 and end x 350
                    // give 250, which is above 180, so the carousel rotates left; movements of 180
                    // or less in either direction are ignored.
                    float deltaX = firstPos.x - endPos.x;
                    if (deltaX > 180)
                    {
                        LeftScrol();
                        // Any accepted swipe hides the hint, even if the throttle rejected the
                        // rotation.
                        hintAnimation.SetActive(false);
                        return;
                    }

                    if (deltaX < -180)
                    {
                        RightScrol();
                        hintAnimation.SetActive(false);
                        return;
                    }
                }
                else
                {
                    Debug.LogError("KT ——————> 滑动坐标 Began：" + firstPos + "  Ended：" + endPos );
                }
            }
        }
    }

    /// <summary>
    /// Rotates only if more than scrolTime seconds have passed since the last accepted rotation.
    /// With scrolTime 0.6, a rotation at 1.0 s blocks another at 1.4 s (gap 0.4) but allows one at
    /// 1.7 s.
    /// </summary>
    private void TouchMoveLimit(bool isleft)
    {
        float time = Time.time - lastTime;
        if (time > scrolTime)
        {
            Debug.LogError("KT ——————>  滑动  间隔时间：" + time);
            CycleScrollView(isleft);
            lastTime = Time.time;
        }
    }

    private void LeftScrol()
    {
        TouchMoveLimit(true);
    }

    private void RightScrol()
    {
        TouchMoveLimit(false);
    }

    /// <summary>
    /// When true, TouchMove ignores swipes; the buttons are unaffected.
    /// </summary>
    public bool isBanTouchMove { get; set; }

    /// <summary>
    /// Inclusive bounds check against the corners cached in Awake.
    /// </summary>
    private bool TouchArea(Vector2 pos)
    {
        if (pos.y <= touchYT && pos.y >= touchYB && pos.x >= touchXL && pos.x <= touchXR)
        {
            return true; ;
        }

        return false;
    }

    /// <summary>
    /// Rotates the three models by one slot; popping yields models[2], models[1], models[0] in that
    /// order. Rotating left moves models[2] into the middle, sends the old middle to slot 0, and
    /// re-enters models[0] at slot 2 from scroloffset further right; rotating right is the mirror
    /// of this. Afterwards the array and stack are rebuilt in the new order, and the middle model's
    /// name refreshes the texts.
    /// </summary>
    private void CycleScrollView(bool isleft)
    {
        if (isleft)
        {
            Debug.LogError("KT ——————> 向左 DO动画");
            Transform tranT1 = stacks.Pop();
            Vector3 toldpos1 = tranT1.position;
            Transform tranT2 = stacks.Pop();
            Vector3 toldpos2 = tranT2.position;
            Transform tranT3 = stacks.Pop();
            Vector3 toldpos3 = tranT3.position;

            // Animated moves change only x; the instant branch below copies whole positions.
            if (scrolTime != 0)
            {
                tranT1.DOMoveX(toldpos2.x, scrolTime);
                tranT2.DOMoveX(toldpos3.x, scrolTime);
                // Placed scroloffset to the right of slot 2's position, so it slides in from that
                // side.
                tranT3.position = new Vector3(toldpos1.x + scroloffset, toldpos1.y, toldpos1.z);
                tranT3.DOMoveX(toldpos1.x, scrolTime);
                tranT1.DOScale(Vector3.one * 1.5f, scrolTime);
                tranT2.DOScale(Vector3.one * 0.8f, scrolTime);
                tranT3.DOScale(Vector3.one * 0.8f, scrolTime);
            }
            else
            {
                Debug.LogError("KT ——————> 向左 平移");
                tranT1.position = toldpos2;
                tranT2.position = toldpos3;
                tranT3.position = toldpos1;
            }
            // Array order follows slot positions: T2 now sits at old slot 0, T1 in the middle and
            // T3 at slot 2.
            models[0] = tranT2;
            models[1] = tranT1;
            models[2] = tranT3;
            // Pushing from index 0 upward keeps models[2] on top of the stack.
            for (int i = 0; i < models.Length; i++)
            {
                stacks.Push(models[i]);
            }
        }
        else
        {
            Debug.LogError("KT ——————> 向右 DO动画");
            Transform tranT1 = stacks.Pop();
            Vector3 toldpos1 = tranT1.position;
            Transform tranT2 = stacks.Pop();
            Vector3 toldpos2 = tranT2.position;
            Transform tranT3 = stacks.Pop();
            Vector3 toldpos3 = tranT3.position;

            if (scrolTime != 0)
            {
                tranT3.DOMoveX(toldpos2.x, scrolTime);
                tranT2.DOMoveX(toldpos1.x, scrolTime);
                tranT2.DOScale(Vector3.one, scrolTime);
                // Placed scroloffset to the left of slot 0's position, so it slides in from that
                // side.
                tranT1.position = new Vector3(toldpos3.x - scroloffset, toldpos3.y, toldpos3.z);
                tranT1.DOMoveX(toldpos3.x, scrolTime);
                tranT1.DOScale(Vector3.one * 0.8f, scrolTime);
                tranT2.DOScale(Vector3.one * 0.8f, scrolTime);
                tranT3.DOScale(Vector3.one * 1.5f, scrolTime);
            }
            else
            {
                Debug.LogError("KT ——————> 向右 平移");
                tranT3.position = toldpos2;
                tranT2.position = toldpos1;
                tranT1.position = toldpos3;
            }

            // After a right rotation, the old slot 2 transform is in slot 0, the old slot 0 is in
            // the middle and the old middle is in slot 2.
            models[0] = tranT1;
            models[1] = tranT3;
            models[2] = tranT2;
            for (int i = 0; i < models.Length; i++)
            {
                stacks.Push(models[i]);
            }
        }
        // The middle model's GameObject name selects the texts shown.
        ShowEquipmentInfo(models[1].name);
    }

    /// <summary>
    /// Keyed on a GameObject name. modelShowObjs[0] is shown only for VR, [1] only for Glass, and
    /// neither for 2D; an unknown name leaves the texts and objects unchanged.
    /// </summary>
    private void ShowEquipmentInfo(string name)
    {
        switch (name)
        {
            case "Glass":
                modelName.text = "分体式眼镜";
                modelShowObjs[0].SetActive(false);
                modelShowObjs[1].SetActive(true);
                modelIntroduce.text = "连接眼镜进入沉浸新视界";
                break;
            case "2D":
                modelName.text = "裸眼模式";
                modelShowObjs[0].SetActive(false);
                modelShowObjs[1].SetActive(false);
                modelIntroduce.text = "裸眼浸享VR新视界";
                break;
            case "VR":
                modelName.text = "VR眼镜";
                modelShowObjs[0].SetActive(true);
                modelShowObjs[1].SetActive(false);
                modelIntroduce.text = "横置手机进入沉浸新视界";
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Reads the saved equipment type; an empty or missing value defaults to Pico C.
    /// </summary>
    public void SetEquipmentName()
    {
        string equipment = Singleton<ZENNETO.StanderMobile.AndroidInterface.AndroidInterface>.Instance.ReadString(PlayerPrefsKeys.ZJEquipmentType.ToString());
        if (string.IsNullOrEmpty(equipment) || equipment == "PicoC")
        {
            equipmentName.text = "Pico C";
        }
        else if (equipment == "NoloN1")
        {
            equipmentName.text = "Nolo N1";
        }
        else
        {
            equipmentName.text = equipment;
        }

        // The font shrinks with length: more than six characters gives 27, so "Nolo N1" (seven)
        // gets 27 while "Pico C" (six) gets 35. Text of six characters or fewer that contains 设备
        // gets 30.
        if(equipmentName.text.Length > 6)
        {
            equipmentName.fontSize = 27;
        }
        else if (equipmentName.text.Contains("设备"))
        {
            equipmentName.fontSize = 30;
        }
        else
        {
            equipmentName.fontSize = 35;
        }
        Debug.LogError("KT ——————> 刷新 设备名称: " + equipmentName.text);
    }

    /// <summary>
    /// A stored value of "true" means the hint was already shown. Any other value shows it and
    /// saves "true", so only the first run sees it.
    /// </summary>
    public void SetHintAnimation()
    {
        string hint = Singleton<ZENNETO.StanderMobile.AndroidInterface.AndroidInterface>.Instance.ReadString(PlayerPrefsKeys.ZJIsHintAnimation.ToString());
        Debug.LogError("KT ——————>  是否开启提示动画：" + hint);
        if (hint == "true")
        {
            hintAnimation.SetActive(false);
        }
        else
        {
            Singleton<ZENNETO.StanderMobile.AndroidInterface.AndroidInterface>.Instance.SaveString(PlayerPrefsKeys.ZJIsHintAnimation.ToString(), "true");
            hintAnimation.SetActive(true);
        }
    }

    /// <summary>
    /// These events are set by whatever owns this panel; when unset, the buttons do nothing.
    /// </summary>
    private void SwitchAccount()
    {
        if (SwitchAccountEvent != null)
            SwitchAccountEvent?.Invoke();
    }

    private void ChooseEquipment()
    {
        if (ChooseEquipmentEvent != null)
            ChooseEquipmentEvent?.Invoke();
    }

    /// <summary>
    /// Saving the middle model's name makes the next Init restore this mode. Glass goes through the
    /// phone-brand check without loading a scene, while 2D and VR set the VR view mode first; every
    /// branch except Glass hides the init UI panel and calls SwitchScene.
    /// </summary>
    private void LoadEPG()
    {
        string modeltyp = models[1].name;
        Debug.LogError("KT ——————> 登录EPG 模式类型: " + modeltyp);
        Singleton<ZENNETO.StanderMobile.AndroidInterface.AndroidInterface>.Instance.SaveString(PlayerPrefsKeys.ZJModelType.ToString(), modeltyp);
        switch (modeltyp)
        {
            case "Glass":
                CheckPhonebrand();
                break;
            case "2D":
                if (VRViewManager.Instance != null)
                {
                    VRViewManager.Instance.SetMode(false);
                }
                if (InitUIPanelManager.Instance != null)
                {
                    InitUIPanelManager.Instance.ShowInitUIPanel(false);
                }
                SwitchScene();
                break;

            case "VR":
                if (VRViewManager.Instance != null)
                {
                    VRViewManager.Instance.SetMode(true);
                }
                SwitchScene();
                if (InitUIPanelManager.Instance != null)
                {
                    InitUIPanelManager.Instance.ShowInitUIPanel(false);
                }
                break;
            default:
                if (InitUIPanelManager.Instance != null)
                {
                    InitUIPanelManager.Instance.ShowInitUIPanel(false);
                }
                SwitchScene();
                break;
        }
    }

    /// <summary>
    /// Loads nothing unless the SDK default model is GVR. In that case, if a UIMainManager exists,
    /// its main menu is shown and MainScene loads; otherwise UpdateScene loads.
    /// </summary>
    private void SwitchScene()
    {
        if (Singleton<SDKGlobalManager>.Instance.sdkDefaultModel == EquipmentModel.GVR)
        {
            VRViewManager.Instance.isRotation = true;
            UIMainManager uimain = FindObjectOfType<UIMainManager>();
            if (uimain != null)
            {
                uimain.ShowMainMenuCanvas();
                SceneManager.LoadScene("MainScene");
            }
            else
            {
                SceneManager.LoadScene("UpdateScene");
            }
        }
    }

    private void CheckPhonebrand()
    {
        string phoneBrand = Singleton<ZENNETO.StanderMobile.AndroidInterface.AndroidInterface>.Instance.Getphonebrand();
        Debug.LogError("KT ——————> 手机品牌：" + phoneBrand);
        // Upper-casing makes the match case-insensitive, so "Huawei" and "HUAWEI" both pass; other
        // brands only get a tip.
        if (phoneBrand.ToUpper().Contains("HUAWEI"))
        {
            GlassScheduling();
        }
        else
        {
            InitUIPanelManager.Instance.ModelTips("当前模式 仅限华为手机使用");
        }
    }

    /// <summary>
    /// Tries the shell launch first, then a direct launch of the same package; the app-market
    /// prompt appears only if both report failure.
    /// </summary>
    private void GlassScheduling()
    {
        if (!Singleton<ZENNETO.StanderMobile.AndroidInterface.AndroidInterface>.Instance.StartAPKShell("com.cmcc.iWatchVR"))
        {
            if (!Singleton<ZENNETO.StanderMobile.AndroidInterface.AndroidInterface>.Instance.StartAPK("com.cmcc.iWatchVR"))
            {
                gotoAppMarketPanel.SetActive(true);
            }
            else
            {
                Debug.LogError("KT ——————> Glass iWatchVR 启动成功");
            }
        }
        else
        {
            Debug.LogError("KT ——————> Glass 套壳 启动成功");
        }
    }


    /// <summary>
    /// Hides the prompt before opening the Huawei app market for the same package.
    /// </summary>
    private void GotoAppMarket()
    {
        gotoAppMarketPanel.SetActive(false);
        Singleton<ZENNETO.StanderMobile.AndroidInterface.AndroidInterface>.Instance.Goto_Huawei_AppMarket("com.cmcc.iWatchVR");
    }

    private void CloseGotoAppMarketPanel()
    {
        gotoAppMarketPanel.SetActive(false);
    }
}
