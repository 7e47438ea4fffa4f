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
            bool bo = true;
            if (SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.GVR || SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.GVRSDK)
            {
                bo = true;
            }
            else
            {
                bo = false;
            }
            boxCollider.enabled = bo;
        }
    }
}
