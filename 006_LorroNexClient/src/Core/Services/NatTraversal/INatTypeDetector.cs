using LorroNex.Shared.Models;

namespace LorroNex.Client.Core.Services.NatTraversal;

/// <summary>
/// NAT 类型检测服务接口（RFC 5389 STUN 解析）
/// </summary>
public interface INatTypeDetector
{
    /// <summary>
    /// 执行 NAT 类型检测（使用目标 STUN 服务器）
    /// </summary>
    /// <param name="cancellationToken">取消令牌</param>
    /// <returns>检测结果，包含公网地址、NAT 类型和延迟</returns>
    Task<NatDetectionResult> DetectAsync(CancellationToken cancellationToken = default);

    /// <summary>
    /// 获取最近的检测结果（无需重新检测）
    /// </summary>
    NatDetectionResult? LastResult { get; }

    /// <summary>
    /// 当 NAT 类型变化时触发
    /// </summary>
    event EventHandler<NatDetectionResult>? NatTypeDetected;
}
