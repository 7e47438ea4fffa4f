/*
 * Keeps the object 4.5 units in front of the tracked camera, measured horizontally, at the height
 * it had at Start. It also turns the object to match the camera's horizontal facing. On GVR and
 * GVRSDK devices it switches the tracked camera whenever the VR mode changes.
 */
using UnityEngine;
using ZENNETO.StanderMobile.Utilites;

public class SceneUIFollowCamera : MonoBehaviour
{
    private float originY;

    private Camera mainCamera;

    void Start()
    {
        originY = this.transform.position.y;
        mainCamera = Singleton<SDKGlobalManager>.Instance.mainCamera;

        if (SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.GVR || SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.GVRSDK)
            VRViewManager.Instance.OnVRModeChanged += OnVRModeChanged;
    }
    void OnDestroy()
    {
        if (SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.GVR || SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.GVRSDK)
            VRViewManager.Instance.OnVRModeChanged -= OnVRModeChanged;
    }

    private void OnVRModeChanged(bool isVR)
    {
        // VR mode follows the "Main Camera" child of the VR rig, while the flat view follows the
        // UI camera.
        if (isVR)
            this.mainCamera = VRViewManager.Instance.vrCamera.transform.Find("Main Camera").GetComponent<Camera>();
        else
            this.mainCamera = VRViewManager.Instance.uiCamera.GetComponent<Camera>();
    }

    void Update()
    {
        Vector3 cf = mainCamera.transform.forward;
        // Flattening before normalizing keeps the offset 4.5 units horizontally while the camera
        // pitches. For example, forward (0, 0.6, 0.8) becomes (0, 0, 1).
        cf.y = 0;
        cf.Normalize();
        this.transform.position = mainCamera.transform.position + cf * 4.5f;
        this.transform.position = new Vector3(this.transform.position.x, originY, this.transform.position.z);
        // Lerp with t of 1 returns the target exactly, so the facing snaps each frame with no
        // smoothing.
        this.transform.forward = Vector3.Lerp(this.transform.forward,
            Vector3.ProjectOnPlane(mainCamera.transform.forward, Vector3.up), 1f);
    }
}
