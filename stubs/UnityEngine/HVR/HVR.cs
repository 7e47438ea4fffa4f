// Stand-in for the Huawei VR SDK (HVRCORE.HvrApi, HVRInputModule, HVRPhysicsRaycaster): one helmet and two
// controllers; the controller's trigger is the player's key "trigger", a click that the input module hands on
// when the pointer is on no UI.
using System;
using UnityEngine;

namespace HVRCORE
{
    public interface IController { }
    public interface IControllerHandle
    {
        int[] GetValidIndices();
        IController GetControllerByIndex(int index);
    }
    public interface IHelmetHandle
    {
        void ResetCenter();
        void SetPoseLock(bool lockPose);
        void SetPositionLock(bool lockPosition);
    }

    public static class HvrApi
    {
        class Controller : IController { }
        class Controllers : IControllerHandle
        {
            readonly IController[] all = { new Controller(), new Controller() };
            public int[] GetValidIndices() { return new[] { 0, 1 }; }
            public IController GetControllerByIndex(int index) { return all[index]; }
        }
        /// <summary>Head tracking is not simulated: there is no pose to recenter or lock.</summary>
        class Helmet : IHelmetHandle
        {
            public void ResetCenter() { }
            public void SetPoseLock(bool lockPose) { }
            public void SetPositionLock(bool lockPosition) { }
        }
        static readonly Controllers controllers = new Controllers();
        static readonly Helmet helmet = new Helmet();
        public static IControllerHandle GetControllerHandle() { return controllers; }
        public static IHelmetHandle GetHelmetHandle() { return helmet; }
    }
}

public class HVRPhysicsRaycaster : MonoBehaviour { }

public class HVRInputModule : MonoBehaviour
{
    public bool IsPointerIn, IsInUI;
    public Action<bool> m_On_pointer_enterUI;
    public event Action OnHandlePendingClickEvent;
    void Update()
    {
        if (Host.KeyDown("trigger") && !IsInUI) OnHandlePendingClickEvent?.Invoke();
    }
}
