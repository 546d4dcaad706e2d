namespace LorroNex.Shared.Models;

/// <summary>
/// NAT类型枚举 - P2P候选者的基础
/// </summary>
public enum NatType
{
    /// <summary>未知NAT类型</summary>
    Unknown = 0,

    /// <summary>直接连接（无NAT）</summary>
    None = 1,

    /// <summary>完全锥形NAT（最宽松，易打洞）</summary>
    FullCone = 2,

    /// <summary>受限锥形NAT</summary>
    RestrictedCone = 3,

    /// <summary>端口受限锥形NAT</summary>
    PortRestrictedCone = 4,

    /// <summary>对称NAT（最严格，最难穿透）</summary>
    Symmetric = 5,

    /// <summary>UDP被阻断</summary>
    UdpBlocked = 6
}
