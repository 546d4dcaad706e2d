using System.Net.Http.Json;
using System.Text.Json;
using Microsoft.Extensions.Logging;
using LorroNex.Client.Models.Config;

namespace LorroNex.Client.Services;

/// <summary>
/// API版本协商服务接口
/// </summary>
public interface IApiVersionNegotiator
{
    /// <summary>
    /// 协商API版本
    /// </summary>
    Task<ApiVersionNegotiationResult> NegotiateVersionAsync(
        string serverUrl,
        bool skipSslValidation = false,
        CancellationToken cancellationToken = default);
    
    /// <summary>
    /// 获取服务端支持的API版本列表
    /// </summary>
    Task<IReadOnlyList<ApiVersionInfo>> GetSupportedVersionsAsync(
        string serverUrl,
        bool skipSslValidation = false,
        CancellationToken cancellationToken = default);
}
