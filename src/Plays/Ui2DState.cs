/// <summary>
/// 2D 播放菜单显示状态，开始时全部隐藏
/// </summary>
public enum Ui2DState
{
    HideAll,
    ShowCtrlPlane,
    ShowBriefPlabe,
    ShowSpeedPlane,
    ShowSerialPlane,
}
