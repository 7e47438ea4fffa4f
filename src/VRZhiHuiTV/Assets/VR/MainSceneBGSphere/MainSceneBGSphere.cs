/*
 * Picks the background sphere material once at Start, based on the SDK's default equipment model.
 * Models other than GVR and GVRSDK keep the renderer's existing material.
 */
using UnityEngine;
using ZENNETO.StanderMobile.Utilites;
using ZENNETO.StanderMobile;

public class MainSceneBGSphere : MonoBehaviour {
    public Material GVRBGSphere;
    public Material SDKBGSphere;

    private MeshRenderer bgMeshRender;

    void Awake() {
        // Cached in Awake so that SwitchBGSphere can use it in Start.
        bgMeshRender = transform.GetComponent<MeshRenderer>();
    }

    void Start() {
        SwitchBGSphere();
    }

    /// <summary>
    /// 切换背景图
    /// </summary>
    void SwitchBGSphere() {
        Debug.LogError("evan----MainSceneBGSphere---不同平台切换不同的背景图");
        if (Singleton<SDKGlobalManager>.Instance.sdkDefaultModel == EquipmentModel.GVR) {
            bgMeshRender.material = GVRBGSphere;
        } else if (Singleton<SDKGlobalManager>.Instance.sdkDefaultModel == EquipmentModel.GVRSDK) {
            bgMeshRender.material = SDKBGSphere;
        }
        Debug.LogError("evan----MainSceneBGSphere---当前平台:" + Singleton<SDKGlobalManager>.Instance.sdkDefaultModel + "当前背景图:" + bgMeshRender.material);
    }
}
