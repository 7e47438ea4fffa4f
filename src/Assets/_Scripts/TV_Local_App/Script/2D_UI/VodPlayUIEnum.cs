public delegate void VodPlayUIChange(VodPlayUIEnum type, object sender, object value);

/// <summary>
/// 播放面板操作
/// </summary>
public enum VodPlayUIEnum
{
    Play,
    Pause,
    On,
    Off,
    LightNormal,
    LightHigh,
    LockScreen,
    Next,
    OpenSetting,
    CloseSetting,
    OpenMenu,
    CloseMenu,
    OpenMenulist,
    CloseMenulist,
    Back2Menu,
    Seek,
    SeekDown,
    SeekUp,
}
