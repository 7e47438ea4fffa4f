/*
 * Keeps a world-space panel 4.5 units ahead of the main camera's horizontal view direction and
 * turned the same way, except while the pointer is over it. Static members let other code nudge
 * its height through UpYValue or DownYValue and ask for a delayed recenter through
 * FollowCameraEvent. Each instance subscribes to that event in Start and leaves it in OnDestroy.
 * Every 60 frames the CanvasGroup alpha is synced with Global.isVR. Under Pico or HVR SDK models
 * the object deactivates itself.
 */
using System;
using System.Collections;
using ZENNETO.StanderMobile.Utilites;
using UnityEngine;
using UnityEngine.EventSystems;

public class FollowCamera : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    /// <summary>
    /// Set while the pointer is over the panel, which freezes the following so the panel stays put
    /// while it is being aimed at.
    /// </summary>
    bool undock = false;
    public static Vector3 GazePos;
    CanvasGroup group;

    /// <summary>
    /// Frame counter that throttles SetResetShow in Update.
    /// </summary>
    int time = 0;

    /// <summary>
    /// Static, so invoking it reaches the handler of every instance that is currently subscribed.
    /// </summary>
    public static Action FollowCameraEvent;

    void Start()
    {
        FollowCameraEvent += ResetCameraEvent;
        group = transform.GetComponent<CanvasGroup>();
        SetResetShow();
    }

    private void OnEnable()
    {
        // Matches on the enum's name text, so any model whose name contains "Pico" or "HVR" hides
        // the panel as soon as it is enabled.
        if ((Singleton<SDKGlobalManager>.Instance.sdkDefaultModel.ToString().Contains("Pico"))|| (Singleton<SDKGlobalManager>.Instance.sdkDefaultModel.ToString().Contains("HVR")))
        {
            Debug.LogError("rowan----name" + gameObject.name);
            gameObject.SetActive(false);
            Debug.LogError("rowan----当前平台" + Singleton<SDKGlobalManager>.Instance.sdkDefaultModel+ "隐藏复位按钮");
        }
        
    }
    void OnDestroy()
    {
        FollowCameraEvent -= ResetCameraEvent;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        undock = true;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        undock = false;
    }
    
    /// <summary>
    /// One-shot request flag. Because it is static, the first instance whose Update runs applies
    /// the shift and clears it, and other instances then see false.
    /// </summary>
    public static bool UpdateYValue = false;
    public static float mUpdateYValue;
    public static void UpYValue()
    {
        UpdateYValue = true;
        mUpdateYValue = 0.2f;
    }
    public static void DownYValue()
    {
        UpdateYValue = true;
        mUpdateYValue = -0.2f;
    }

    public void OnResetBtnClicked()
    {
        // Recenters Cardboard tracking and then resets the VRViewManager camera.
        GvrCardboardHelpers.Recenter();
        VRViewManager.Instance.ResetCamera();
    }

    void Update()
    {
        // Rechecked every frame, so a Pico model also hides the panel after enabling; HVR is only
        // checked in OnEnable.
        if (Singleton<SDKGlobalManager>.Instance.sdkDefaultModel.ToString().Contains("Pico"))
        {
            gameObject.SetActive(false);
        }
        if (Camera.main == null)
        {
            return;
        }
        if (!undock)
        {
            // The height is kept because it is not driven by the camera, only by the Up/Down
            // requests. Example: a camera at (0,1.6,0) looking along (0.6,-0.8,0) gives dir
            // (1,0,0), position (4.5,1.6,0), and then y is put back to its old value.
            float tempy = transform.position.y;
            Vector3 dir = Camera.main.transform.forward;
            dir.y = 0;
            dir.Normalize();
            transform.position = Camera.main.transform.position + dir * 4.5f;
            transform.position = new Vector3(transform.position.x, tempy, transform.position.z);
            // A Lerp with t of 1 returns the target, so the panel snaps to the camera's yaw with
            // the pitch removed.
            transform.forward = Vector3.Lerp(transform.forward,
            Vector3.ProjectOnPlane(Camera.main.transform.forward, Vector3.up), 1);
        }
        if (UpdateYValue)
        {
            UpdateYValue = false;
            // Applied to localPosition, so the 0.2 step is in parent space.
            transform.localPosition = new Vector3(
                transform.localPosition.x,
                transform.localPosition.y + mUpdateYValue,
                transform.localPosition.z);
        }

        time++;
        // SetResetShow therefore runs once every 60 frames.
        if (time < 60)
        {
            return;
        }
        time = 0;
        SetResetShow();
    }

    void SetResetShow()
    {
        if (this.transform.gameObject.activeInHierarchy)
        {
            // Alpha is 1 in VR and 0 otherwise; the object itself stays active.
            int alpha = 1;
            if (Singleton<Global>.Instance.isVR)
            {
                alpha = 1;
            }
            else
            {
                alpha = 0;
            }
            if (group)
            {
                group.alpha = alpha;
            }
        }
    }

    void ResetCameraEvent()
    {
        // Only active objects can start a coroutine, so inactive instances ignore the event.
        if (gameObject.activeSelf) StartCoroutine(DelayToResetCamera());
    }

    IEnumerator DelayToResetCamera()
    {
        // Waits two frames, then rechecks that the object and VRViewManager still exist before
        // recentering.
        yield return null;
        yield return null;

        if (this.gameObject && this.gameObject.activeInHierarchy && VRViewManager.Instance)
        {
            Debug.LogError($"QZ ——————> 重置 EPG场景");
            GvrCardboardHelpers.Recenter();
            VRViewManager.Instance.ResetCamera();
            
        }
    }
}
