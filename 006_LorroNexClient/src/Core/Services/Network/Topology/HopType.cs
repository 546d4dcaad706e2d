namespace LorroNex.Client.Core.Services.Network.Topology;

/// <summary>
/// 路由跳点类型
/// </summary>
public enum HopType
{
    /// <summary>
    /// Uplink is 0, the default value of an unset HopType.
    /// </summary>
    Uplink,  // 上行（去到更高层）
    Downlink,  // 下行（来自更高层）
    CrossSuperNode,  // 跨超级节点
    InterRegion,  // 跨区域
    Direct  // 直连
}
