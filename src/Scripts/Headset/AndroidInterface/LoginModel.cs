/// <summary>
/// 登录方式，默认游客（未登录）
/// </summary>
public enum LoginModel
{
    LoginGuest,
    Login4G,
    Login5G,
    LoginWiFi,
}

/// <summary>
/// 替换设备时的登录方式
/// </summary>
public enum ReplaceDeviceModel
{
    ReplaceGuest,
    Replace4G,
    Replace5G,
    ReplaceWiFi,
}
