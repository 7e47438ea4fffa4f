/// <summary>
/// 应用列表状态：正常 / 卸载中
/// </summary>
public enum AppState
{
    Normal,
    Deleting,
}
