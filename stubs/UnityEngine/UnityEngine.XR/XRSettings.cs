// Stand-in for Unity's UnityEngine.XR.XRSettings: the VR devices of the player settings ("None", "cardboard") and the
// one loaded; a device asked for is loaded at once.
namespace UnityEngine.XR
{
    public static class XRSettings
    {
        public static bool enabled { get; set; }
        public static string[] supportedDevices { get { return new[] { "None", "cardboard" }; } }
        public static string loadedDeviceName { get; internal set; } = "None";
        public static void LoadDeviceByName(string deviceName) { loadedDeviceName = deviceName; }
    }
}
