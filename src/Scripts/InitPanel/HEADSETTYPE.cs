/// <summary>
/// GVR 头盔型号，与设备选择面板各开关的对象名相同
/// </summary>
public enum HEADSETTYPE
{
    NoloN1,
    PicoC,
    DefaultHead,
}
