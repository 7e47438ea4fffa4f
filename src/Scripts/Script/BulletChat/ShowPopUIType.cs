/// <summary>
/// 弹幕输入时显示的弹出面板
/// </summary>
public enum ShowPopUIType
{
    Common,
    Emoji,
    Color,
    Record,
}

/// <summary>
/// 表情/输入切换按钮状态
/// </summary>
public enum BtnStateType
{
    Common,
    Emoji,
}
