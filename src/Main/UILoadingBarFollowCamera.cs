/*
 * Keeps a loading banner a fixed distance in front of the main camera, turning with the camera's
 * horizontal heading and holding its starting height, and sets its message from the device model.
 */
using ZENNETO.StanderMobile.Utilites;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// 让UI跟随相机移动
/// </summary>
public class UILoadingBarFollowCamera : MonoBehaviour
{
    private float originY;
    private RectTransform UIRectTran;
    private Camera mainCamera;
    private Text txt;

    private void Start()
    {
        originY = transform.position.y;
        UIRectTran = GetComponent<RectTransform>();
        mainCamera = Singleton<SDKGlobalManager>.Instance.mainCamera;
        txt = transform.GetChild(1).GetComponent<Text>();
        Init();
    }

    private void Update()
    {
        // In scenes whose name ends in IMAX, the banner stays wherever it was last placed.
        if (SceneManager.GetActiveScene().name.EndsWith("IMAX"))
            return;

        Vector3 dir=mainCamera.transform.forward;
        dir.y = 0;
        dir.Normalize();
        transform.position = mainCamera.transform.position + dir* 4.5f;
        transform.position = new Vector3(transform.position.x, originY, transform.position.z);
        // A lerp factor of 1 returns the target outright, so the banner snaps to face the camera's
        // flattened heading.
        transform.forward = Vector3.Lerp(transform.forward, Vector3.ProjectOnPlane(mainCamera.transform.forward, Vector3.up), 1);
    }

    private void Init()
    {
        if (Singleton<SDKGlobalManager>.Instance.sdkDefaultModel== EquipmentModel.Pico)
        {
            txt.text = "沉浸新视界正在启动";
        }
        else
        {
            txt.text = "沉浸新视界正在启动，移动5G更精彩";
        }
    }
}
