// Stand-in for Google VR (GVR) as the app uses it: the Cardboard helpers and the gaze reticle with the app's additions.
// The reticle points at nothing here (isPointerIn stays false); the Cardboard trigger is a screen tap (Input's mouse 0).
using System;
using UnityEngine;

public static class GvrCardboardHelpers
{
    /// <summary>Head tracking is not simulated, so there is no yaw to reset.</summary>
    public static void Recenter() { }
}

public class GvrReticlePointer : MonoBehaviour
{
    public bool isPointerIn;
    public bool iconShown = true;
    public event Action onNormal2DRayBGPointerOutEvent;
    public event Action<bool> onPointerEnterInPlayerUIHandler;
    public void ShowPointerIcon(bool show) { iconShown = show; }
}
