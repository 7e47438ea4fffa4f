/// <summary>
/// 视频格式，序号同 zjVrPlayType；None/Default 为不指定测试格式
/// </summary>
public enum VideoFormat
{
    None = 0,
    Default = 0,
    Normal2D = 1,
    Normal3DUD = 2,
    Normal3DLR = 3,
    Sphere3DLR = 4,
    Sphere3DUD = 5,
    Sphere2D = 6,
    Hemi3DLR = 7,
    Hemi2D = 8,
}

/// <summary>
/// 网络类型
/// </summary>
public enum NetWorkSingleType
{
    NWST_None,
    NWST_Wifi,
    NWST_4G,
}
