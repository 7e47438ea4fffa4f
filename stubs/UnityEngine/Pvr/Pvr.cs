// Stand-in for the Pico SDK (Pvr_*): the controller's keys and touchpad swipes read the keys the player presses
// (Host.Press): "touchpad", "trigger", "app", and "swipeup", "swipedown", "swipeleft", "swiperight"; touching the
// touchpad is holding "touchpad". Both hands read the same keys. A key pressed by the player lasts one frame, so it is
// never a long press.
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Pvr_UnitySDKAPI
{
    public enum Pvr_KeyCode { APP, TOUCHPAD, TRIGGER }
    public enum SwipeDirection { No, SwipeUp, SwipeDown, SwipeLeft, SwipeRight }

    public static class Controller
    {
        static string Key(Pvr_KeyCode key) { return key.ToString().ToLowerInvariant(); }
        public static bool UPvr_GetKeyDown(int hand, Pvr_KeyCode key) { return Host.KeyDown(Key(key)); }
        public static bool UPvr_GetKeyUp(int hand, Pvr_KeyCode key) { return Host.KeyUp(Key(key)); }
        public static bool UPvr_GetKeyLongPressed(int hand, Pvr_KeyCode key) { return false; }
        public static bool UPvr_IsTouching(int hand) { return Host.KeyHeld("touchpad"); }
        public static int UPvr_GetMainHandNess() { return Pvr_ControllerManager.controllerlink.mainHandID; }
        public static SwipeDirection UPvr_GetSwipeDirection(int hand)
        {
            foreach (SwipeDirection d in Enum.GetValues(typeof(SwipeDirection)))
                if (Host.KeyDown(d.ToString())) return d;
            return SwipeDirection.No;
        }
    }
}

public class Pvr_ControllerLink { public int mainHandID; }
public class Pvr_ControllerManager : MonoBehaviour { public static Pvr_ControllerLink controllerlink = new Pvr_ControllerLink(); }

public class Pvr_ControllerDemo : MonoBehaviour
{
    public GameObject controller0, controller1, HeadSetController;
    public event Action OnEventPointInter, OnEventPointExit;
}

public class Pvr_UnitySDKHeadTrack : MonoBehaviour { public bool trackRotation = true; }

public struct UIPointerEventArgs
{
    public GameObject currentTarget;
    public RaycastResult raycastResult;
}
public delegate void UIPointerEventHandler(object sender, UIPointerEventArgs e);
public class Pvr_UIPointer : MonoBehaviour { public event UIPointerEventHandler UIPointerElementEnter, UIPointerElementExit; }
