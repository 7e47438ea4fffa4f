/*
 * Keeps a single shop and order popup alive across scenes. It moves the popup under a
 * scene-specific anchor whenever the active scene changes or, on GVR and GVRSDK devices, the VR
 * mode toggles. SetShopPanelsPosTran creates the popup on first use and chooses a parent by scene
 * name: this object, a tagged anchor, or an ImaxUIController anchor. It then resets the popup's
 * local transform, with a scale chosen by device model and VR flag. Start subscribes and OnDestroy
 * unsubscribes under the same device check, so the two stay paired.
 */
using ZENNETO.StanderMobile.Utilites;
using Newtonsoft.Json.Linq;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneOrderUIManager : Singleton<SceneOrderUIManager>
{
    //下单解锁相关预设
    public GameObject PopupShopManagerUIPrefab;


    /// <summary>
    /// Created on the first SetShopPanelsPosTran call and reused afterwards; later calls only
    /// change its parent and local transform.
    /// </summary>
    private GameObject CurPopupProductOrderManagerObj;


    void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
        // Subscribing in Awake means every later scene activation repositions the popup for that
        // scene.
        SceneManager.activeSceneChanged += OnSceneChangedCallBack;
    }
    void Start()
    {
        if (SDKGlobalManager.Instance != null)
        {
            if (SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.GVR || SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.GVRSDK)
                VRViewManager.Instance.OnVRModeChanged += OnVRModeChanged;
        }
    }
    private void OnDestroy()
    {
        SceneManager.activeSceneChanged -= OnSceneChangedCallBack;
        if (SDKGlobalManager.Instance != null)
        {
            if (SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.GVR || SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.GVRSDK)
                VRViewManager.Instance.OnVRModeChanged -= OnVRModeChanged;
        }
    }

    private void OnVRModeChanged(bool isVR)
    {
        // Placement is recomputed for the current scene because IMAX scenes pick their anchor, and
        // the non-HVR scale its value, from Global.Instance.isVR.
        SetShopPanelsPosTran(SceneManager.GetActiveScene());
    }
    private void OnSceneChangedCallBack(Scene arg0, Scene arg1)
    {
        SetShopPanelsPosTran(arg1);
    }
    /// <summary>
    /// 更新选购UI挂点
    /// </summary>
    /// <param name="target"></param>
    public void SetShopPanelsPosTran(Scene target)
    {
        Debug.LogError("DevA====>SetShopPanelsPosTran " + target.name);

        if (CurPopupProductOrderManagerObj == null)
        {
            GameObject newObj = Instantiate(PopupShopManagerUIPrefab);
            newObj.SetActive(true);
            CurPopupProductOrderManagerObj = newObj;
        }

        // The scene name selects the anchor, so a scene named "Demo360" uses the
        // PlayScene_ShopTran tag. When a tagged anchor is missing or the name matches nothing, the
        // popup keeps its previous parent, but the transform reset below still runs.
        if (target.name.Equals("InitScene"))
        {
            // Back in InitScene the popup returns under this persistent object, so it survives
            // while scene anchors are destroyed.
            this.CurPopupProductOrderManagerObj.transform.SetParent(this.transform);
        }
        else if (target.name.Equals("MainScene"))
        {
            GameObject go = GameObject.FindGameObjectWithTag("EPG_ShopTran");
            if (go != null)
            {
                this.CurPopupProductOrderManagerObj.transform.SetParent(go.transform);
            }
        }
        else if (target.name.EndsWith("180") || target.name.EndsWith("360"))
        {
            GameObject go = GameObject.FindGameObjectWithTag("PlayScene_ShopTran");
            if (go != null)
            {
                this.CurPopupProductOrderManagerObj.transform.SetParent(go.transform);
            }
        }
        else if (target.name.EndsWith("IMAX"))
        {
            ImaxUIController imaxUI = FindObjectOfType<ImaxUIController>();
            if (imaxUI == null)
            {
                // Returning here also skips the local transform reset at the end.
                return;
            }

            // VR mode uses ShopTran, and the flat view uses NakeShopTran.
            if (Global.Instance.isVR)
            {
                if (imaxUI.ShopTran != null)
                {
                    this.CurPopupProductOrderManagerObj.transform.SetParent(imaxUI.ShopTran);
                }
            }
            else
            {
                if (imaxUI.NakeShopTran != null)
                {
                    this.CurPopupProductOrderManagerObj.transform.SetParent(imaxUI.NakeShopTran);
                }
            }
        }

        // HVR places the popup 250 units back along local z at scale 0.6. Other models sit at the
        // anchor origin at scale 0.7 in VR and 0.55 otherwise.
        if (CurPopupProductOrderManagerObj != null)
        {
            if (Singleton<SDKGlobalManager>.Instance.sdkDefaultModel == EquipmentModel.HVR)
            {
                CurPopupProductOrderManagerObj.transform.localPosition = new Vector3(0, 0, -250);
                CurPopupProductOrderManagerObj.transform.localRotation = Quaternion.identity;
                CurPopupProductOrderManagerObj.transform.localScale = Vector3.one * 0.6f;
            }
            else
            {
                CurPopupProductOrderManagerObj.transform.localPosition = Vector3.zero;
                CurPopupProductOrderManagerObj.transform.localRotation = Quaternion.identity;
                CurPopupProductOrderManagerObj.transform.localScale = Global.Instance.isVR ? Vector3.one * 0.7f : Vector3.one * 0.55f;
            }            
        }
    }
}
