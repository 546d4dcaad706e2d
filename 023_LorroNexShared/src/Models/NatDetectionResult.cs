/*
 * Holds the outcome of one NAT probe: the detected type plus public and local endpoints, stamped
 * with the UTC time of construction. The computed properties derive traversal hints from NatType
 * alone. For NatType.Unknown, both SupportsUdpHolePunching and RequiresTurnRelay are false, and
 * TraversalDifficulty falls to the default arm, 5.
 */
namespace LorroNex.Shared.Models;

/// <summary>
/// NAT检测结果
/// </summary>
public class NatDetectionResult
{
    /// <summary>
    /// NAT类型
    /// </summary>
    public NatType NatType { get; set; }

    /// <summary>
    /// 外部IP地址（经过NAT转换后的公网IP）
    /// </summary>
    public string? PublicIp { get; set; }

    /// <summary>
    /// 外部端口（经过NAT转换后的端口）
    /// </summary>
    public int? PublicPort { get; set; }

    /// <summary>
    /// 内部IP地址
    /// </summary>
    public string? LocalIp { get; set; }

    /// <summary>
    /// 内部端口
    /// </summary>
    public int? LocalPort { get; set; }

    /// <summary>
    /// 检测时间
    /// </summary>
    public DateTime DetectedAt { get; set; } = DateTime.UtcNow;

    /// <summary>
    /// 是否支持UDP打洞
    /// </summary>
    public bool SupportsUdpHolePunching =>
        NatType is NatType.FullCone or NatType.RestrictedCone or NatType.PortRestrictedCone or NatType.None;

    /// <summary>
    /// 是否需要TURN中继
    /// </summary>
    public bool RequiresTurnRelay =>
        NatType is NatType.Symmetric or NatType.UdpBlocked;

    /// <summary>
    /// 打洞难度（1-10，1最容易，10最难）
    /// </summary>
    public int TraversalDifficulty =>
        NatType switch
        {
            NatType.None => 1,
            NatType.FullCone => 2,
            NatType.RestrictedCone => 4,
            NatType.PortRestrictedCone => 5,
            NatType.Symmetric => 8,
            NatType.UdpBlocked => 10,
            _ => 5
        };

    /// <summary>
    /// 获取NAT类型的描述
    /// </summary>
    public string GetNatTypeDescription()
    {
        // Unknown and any value outside the listed members get the same text, so the description
        // cannot tell them apart.
        return NatType switch
        {
            NatType.Unknown => "未知NAT类型",
            NatType.None => "无NAT (公网IP)",
            NatType.FullCone => "全锥形NAT (Full Cone)",
            NatType.RestrictedCone => "受限锥形NAT (Restricted Cone)",
            NatType.PortRestrictedCone => "端口受限锥形NAT (Port Restricted Cone)",
            NatType.Symmetric => "对称NAT (Symmetric)",
            NatType.UdpBlocked => "UDP被阻止",
            _ => "未知NAT类型"
        };
    }
}
