namespace WelvaVan
{
    /// <summary>
    /// 收藏操作，名字即接口的 action 参数
    /// </summary>
    public enum FavoriteAction
    {
        ADD,
        DELETE,
    }
}
