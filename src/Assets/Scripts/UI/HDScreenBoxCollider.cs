/*
 * Enables this object's BoxCollider at start only when the SDK's default equipment model is GVR or
 * GVRSDK, and disables it for any other model. Objects without a BoxCollider are left untouched.
 */
using ZENNETO.StanderMobile.Utilites;
using UnityEngine;

public class HDScreenBoxCollider : MonoBehaviour
{
    private BoxCollider boxCollider;

    void Start()
    {
        boxCollider = GetComponent<BoxCollider>();

        if (boxCollider != null)
        {
            bool enableCollider = true;
            if (SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.GVR || SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.GVRSDK)
            {
                enableCollider = true;
            }
            else
            {
                enableCollider = false;
            }
            boxCollider.enabled = enableCollider;
        }
    }
}
