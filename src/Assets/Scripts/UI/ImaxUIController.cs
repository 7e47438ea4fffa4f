/*
 * Switches the scene between a VR interface and a normal interface to match Global.Instance.isVR.
 * Start caches the loading object's local position and applies the starting mode. Update checks
 * the flag each frame and calls SetUIMode only when it changes.
 */
using ZENNETO.StanderMobile.Utilites;
using UnityEngine;

public class ImaxUIController : MonoBehaviour
{
    bool currentUIMode = false;

    public GameObject vrUI;
    public GameObject normalUI;
    public GameObject normal2D;
    private BoxCollider normal2D_Collider;

    public GameObject plane2D;
    public GameObject loading;
    bool showNormalUI=false;

    bool canPoint = false;
    Vector3 loadingPos;

    public Transform ShopTran;
    public Transform NakeShopTran;

    [HideInInspector]
    public float curPlayRate = 1;
    void Start()
    {
        normal2D_Collider = normal2D.GetComponent<BoxCollider>();
        currentUIMode = Global.Instance.isVR;
        loadingPos = loading.transform.localPosition;
        SetUIMode(currentUIMode);
        if (VRViewManager.Instance != null)
        {
            VRViewManager.Instance.SettingPosition();
        }
    }

    void Update()
    {
        // Comparing against the cached mode keeps SetActive calls from running every frame.
        if (currentUIMode != Global.Instance.isVR)
        {
            SetUIMode(Global.Instance.isVR);
            currentUIMode = Global.Instance.isVR;
        }
    }

    void SetUIMode(bool isVR)
    {
        Debug.Log("DevA---> SetUIMode "+ isVR.ToString());
        vrUI.SetActive(isVR);
        normalUI.SetActive(!isVR);

        if (normal2D_Collider != null)
        {
            normal2D_Collider.enabled = isVR;
        }
        // Only VR mode restores the loading object; normal mode leaves its position and scale as
        // they were.
        if (isVR)
        {
            loading.transform.localPosition = loadingPos;
            loading.transform.localScale = new Vector3(0.02f, 0.02f, 0.02f);
        }
    }

    
}
