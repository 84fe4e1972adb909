namespace Zenlebex.Framework.SyncEntityFramework
{
    /// <summary>
    /// 实体过滤模式（仅当使用ViewFilter时才可在Unity Inspector面板上设定的变量有效）
    /// </summary>
    public enum EntityFilterMode : byte
    {
        /// <summary>
        /// 表示没有过滤规则，在该模式下忽略IDWhiteList和IDBlackList的设定
        /// </summary>
        NoFilter = 0,
        /// <summary>
        /// 表示只使用IDWhiteList过滤规则（仅发送IDWhiteList白名单中的ID的实体属性改变）
        /// </summary>
        UseWhiteList = 1,
        /// <summary>
        /// 表示只使用IDBlackList过滤规则（仅发送IDBlackList黑名单中不存在的ID实体属性改变）
        /// </summary>
        UseBlackList = 2,
    }
}
