/*
 * Copies the target's local position, rotation and scale onto this UI element every frame, so the
 * two line up when they share the same parent space.
 */
using ZENNETO.StanderMobile.Utilites;
using UnityEngine;

public class ResetBtnRayBGFollow : MonoBehaviour {

    public RectTransform targetRectTran;

    RectTransform selfRectTran;

    void Start() {
        selfRectTran = transform.GetComponent<RectTransform>();
    }

    void Update() {
        selfRectTran.localPosition = targetRectTran.localPosition;
        selfRectTran.localRotation = targetRectTran.localRotation;
        selfRectTran.localScale = targetRectTran.localScale;
    }
}
