/// <summary>
/// 消息派发类型
/// </summary>
public enum DispatchType
{
    UpdateFavorite,
}
