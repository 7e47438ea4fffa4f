/// <summary>
/// 设备机型，BuildConfig 的 device_model 即其序号
/// </summary>
public enum EquipmentModel
{
    GVR,
    GVRSDK,
    Pico,
    PicoLauncher,
    HVR,
    Skyworth,
    PicoMobile,
    PicoMobileAR,
}

/// <summary>
/// 触摸板滑动方向
/// </summary>
public enum SdkSwipeDirection
{
    SwipeUp,
    SwipeDown,
    SwipeLeft,
    SwipeRight,
}
