using LorroNex.Client.Models;
using LorroNex.Client.Models.Config;
using Microsoft.Extensions.Options;

namespace LorroNex.Client.Services;

/// <summary>
/// 控制面入口选择器：在配置的控制服务器之间按可用性和手动选择偏好选择首选入口。
/// </summary>
public interface IControlPlaneEndpointSelector
{
    /// <summary>
    /// 当前首选控制服务器 URL。
    /// </summary>
    string CurrentServerUrl { get; }

    /// <summary>
    /// 根据当前配置构建控制面候选列表。
    /// </summary>
    IReadOnlyList<ControlServerConfig> BuildCandidates();

    /// <summary>
    /// 探测所有控制面候选入口并按延迟排序返回。
    /// </summary>
    Task<IReadOnlyList<ControlServerConfig>> RankCandidatesAsync(CancellationToken cancellationToken = default);

    /// <summary>
    /// 优先尝试指定地址，用于单个控制面入口注册或 DERP 下载失败后的快速替代。
    /// </summary>
    Task<IReadOnlyList<ControlServerConfig>> RankCandidatesAsync(
        string? preferredUrl,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// 记录当前已连接入口可用。
    /// </summary>
    void ReportSuccess(string serverUrl);

    /// <summary>
    /// 记录入口失败，后续选择时降低其优先级。
    /// </summary>
    void ReportFailure(string serverUrl, string? reason = null);

    /// <summary>
    /// 清空连续失败计数。
    /// </summary>
    void Reset();
}
