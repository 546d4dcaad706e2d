/*
 * Works out which API version the client should use with a given server over gRPC, and returns the
 * answer as an ApiVersionNegotiationResult. It first asks the server for its version list, then
 * sends a negotiation request that names the configured version and the client's supported
 * versions. Every return path reports Success true, and failures are marked with IsFallback and
 * either "v1" or the configured version. Only successful server negotiations go into a static
 * per-URL cache, which all instances share for the life of the process, so later calls skip both
 * round trips. GetSupportedVersionsAsync runs the list query on its own and turns any failure into
 * an empty list, while SelectBestVersion is a pure helper that no other method in this class
 * calls.
 */
using System.Collections.Concurrent;
using Grpc.Core;
using LorroNex.Client.Models.Config;
using LorroNex.Coordination.V1;
using static LorroNex.Coordination.V1.VersionService;
using ApiVersionInfo = LorroNex.Client.Models.Config.ApiVersionInfo;

namespace LorroNex.Client.Services;

/// <summary>
/// API 版本协商服务实现
/// </summary>
public class ApiVersionNegotiator : IApiVersionNegotiator
{
    /// <summary>
    /// 客户端支持的版本优先顺序（降序）
    /// </summary>
    private static readonly string[] SupportedVersionOrder = { "v2", "v1" };

    /// <summary>
    /// 版本协商结果进程内缓存，键为服务器 URL
    /// </summary>
    private static readonly ConcurrentDictionary<string, ApiVersionNegotiationResult> NegotiatedCache = new();

    /// <summary>
    /// Supplies Api.AutoNegotiateVersion and Api.Version, which are read again on every negotiation
    /// call.
    /// </summary>
    private readonly ClientConfig _config;

    /// <summary>
    /// 构造函数
    /// </summary>
    public ApiVersionNegotiator(ClientConfig config)
    {
        // Fails at construction, so later calls can read _config.Api without a null check.
        _config = config ?? throw new ArgumentNullException(nameof(config));
    }

    /// <summary>
    /// 协商最佳 API 版本
    /// </summary>
    /// <param name="serverUrl">服务器地址</param>
    /// <param name="skipSslValidation">是否跳过 SSL 证书验证</param>
    /// <param name="cancellationToken">取消令牌</param>
    /// <returns>协商结果</returns>
    public async Task<ApiVersionNegotiationResult> NegotiateVersionAsync(string serverUrl, bool skipSslValidation = false, CancellationToken cancellationToken = default)
    {
        Serilog.Log.Information("Starting API version negotiation, server: {ServerUrl}", serverUrl);

        // 如果未启用自动协商，直接返回当前客户端版本
        if (!_config.Api.AutoNegotiateVersion)
        {
            // Makes no network call and skips the cache, so the configured version is returned as
            // is, even one absent from SupportedVersionOrder.
            Serilog.Log.Information("Automatic version negotiation disabled, using configured version: {Version}", _config.Api.Version);
            return new ApiVersionNegotiationResult
            {
                Success = true,
                NegotiatedVersion = _config.Api.Version,
                Message = "使用配置的API版本"
            };
        }

        // 进程内缓存命中则直接复用，避免每次连接都走 GetSupportedVersions + Negotiate 两次往返
        if (NegotiatedCache.TryGetValue(serverUrl, out var cached))
        {
            Serilog.Log.Debug("API version negotiation cache hit: {Version} (server: {ServerUrl})", cached.NegotiatedVersion, serverUrl);
            return cached;
        }

        try
        {
            // One channel serves both RPCs and is disposed when the method returns, whichever
            // return or catch is taken.
            using var channel = GrpcChannelFactory.CreateChannel(serverUrl, skipSslValidation, true);
            var client = new VersionServiceClient(channel);

            // 先获取服务器支持的版本列表
            var supportedVersions = await GetSupportedVersionsCoreAsync(client, cancellationToken);
            // The server answered but listed no versions, so negotiation is skipped. The result is
            // not cached, so the next call asks again.
            if (supportedVersions.Count == 0)
            {
                Serilog.Log.Warning("Server returned no supported version info, using default version v1");
                return new ApiVersionNegotiationResult
                {
                    Success = true,
                    IsFallback = true,
                    NegotiatedVersion = "v1",
                    Message = "服务器未返回版本信息，使用默认版本"
                };
            }

            // 构建协商请求
            var request = new NegotiateVersionRequest
            {
                PreferredVersion = _config.Api.Version
            };
            // The request always offers "v2" then "v1", whatever the server listed. The server's
            // list is used only for the deprecation check below.
            request.SupportedVersions.AddRange(SupportedVersionOrder);

            // 发送协商请求
            var response = await client.NegotiateVersionAsync(request, cancellationToken: cancellationToken);

            if (response.Success)
            {
                Serilog.Log.Information("API version negotiation succeeded, using version: {Version}", response.NegotiatedVersion);

                // 检查协商版本是否已废弃
                var negotiatedInfo = supportedVersions.FirstOrDefault(v => v.Version == response.NegotiatedVersion);
                // A null here means the negotiated version is missing from the server's own list,
                // and then no warning is logged. Deprecation only logs and never changes the
                // result.
                if (negotiatedInfo?.IsDeprecated == true)
                {
                    Serilog.Log.Warning("Negotiated version {Version} is deprecated, upgrade recommended", response.NegotiatedVersion);
                }

                // A server error message takes precedence over the default text even on success.
                var result = new ApiVersionNegotiationResult
                {
                    Success = true,
                    NegotiatedVersion = response.NegotiatedVersion,
                    Message = response.ErrorInfo?.Message ?? "协商成功",
                    RequiresUpgrade = response.RequiresUpgrade,
                    UpgradeUrl = response.UpgradeUrl,
                    ServerVersion = response.ServerVersion
                };

                // 缓存成功的协商结果（按服务器 URL）
                NegotiatedCache[serverUrl] = result;
                return result;
            }

            // The server refused, so this falls back to the configured version rather than "v1".
            // It still passes on the upgrade fields so the caller can prompt, and nothing is
            // cached. When ErrorInfo is null the message is just the prefix.
            Serilog.Log.Warning("API version negotiation failed: {Message}", response.ErrorInfo?.Message);
            return new ApiVersionNegotiationResult
            {
                Success = true,
                IsFallback = true,
                NegotiatedVersion = _config.Api.Version,
                Message = "协商失败，回退到配置版本: " + response.ErrorInfo?.Message,
                RequiresUpgrade = response.RequiresUpgrade,
                UpgradeUrl = response.UpgradeUrl,
                ServerVersion = response.ServerVersion
            };
        }
        catch (RpcException rpcEx) when (rpcEx.StatusCode == Grpc.Core.StatusCode.Unimplemented)
        {
            // 服务器不支持 VersionService，使用默认版本
            Serilog.Log.Warning("Server does not support version negotiation service, using default version v1");
            // This filter runs before the general catch, so a server without VersionService gets
            // "v1" even if the config says "v2".
            return new ApiVersionNegotiationResult
            {
                Success = true,
                IsFallback = true,
                NegotiatedVersion = "v1",
                Message = "服务器不支持版本协商，使用默认版本"
            };
        }
        catch (Exception ex)
        {
            // Every other failure lands here, cancellation included, so a cancelled token gives a
            // fallback result instead of an exception.
            Serilog.Log.Error(ex, "Error during API version negotiation");
            return new ApiVersionNegotiationResult
            {
                Success = true,
                IsFallback = true,
                NegotiatedVersion = _config.Api.Version,
                Message = "协商过程出错，回退到配置版本: " + ex.Message
            };
        }
    }

    /// <summary>
    /// 获取服务器支持的版本列表
    /// </summary>
    public async Task<IReadOnlyList<ApiVersionInfo>> GetSupportedVersionsAsync(string serverUrl, bool skipSslValidation = false, CancellationToken cancellationToken = default)
    {
        // Opens its own channel, unlike NegotiateVersionAsync, which reuses one for both calls.
        try
        {
            using var channel = GrpcChannelFactory.CreateChannel(serverUrl, skipSslValidation, true);
            var client = new VersionServiceClient(channel);
            return await GetSupportedVersionsCoreAsync(client, cancellationToken);
        }
        catch (RpcException rpcEx) when (rpcEx.StatusCode == Grpc.Core.StatusCode.Unimplemented)
        {
            // 服务器不支持版本查询服务，返回空列表
            Serilog.Log.Debug("Server does not support version query service");
            return Array.Empty<ApiVersionInfo>();
        }
        catch (Exception ex)
        {
            Serilog.Log.Warning(ex, "Failed to get server-supported version list");
            // Both catches return an empty list, so a caller cannot tell an unsupported server
            // from a failed call except through the logs.
            return Array.Empty<ApiVersionInfo>();
        }
    }

    /// <summary>
    /// 从已建立的通道获取版本列表（避免重复建通道）
    /// </summary>
    private async Task<IReadOnlyList<ApiVersionInfo>> GetSupportedVersionsCoreAsync(VersionServiceClient client, CancellationToken cancellationToken = default)
    {
        var request = new GetSupportedVersionsRequest();
        var response = await client.GetSupportedVersionsAsync(request, cancellationToken: cancellationToken);
        Serilog.Log.Information("Server supports {Count} API versions, server version: {ServerVersion}", response.Versions.Count, response.ServerVersion);
        // The proto Timestamp becomes a UTC round-trip "O" string, and a null date stays null.
        // MigrationGuideUrl takes the server's Description field.
        return response.Versions.Select(v => new ApiVersionInfo
        {
            Version = v.Version,
            IsStable = v.IsStable,
            IsDeprecated = v.IsDeprecated,
            DeprecationDate = v.DeprecationDate?.ToDateTime().ToString("O"),
            MigrationGuideUrl = v.Description
        }).ToList();
    }

    /// <summary>
    /// 选择最佳版本（客户端与服务器支持版本的交集中的最高版本）
    /// </summary>
    public static string SelectBestVersion(IEnumerable<string> serverVersions, IEnumerable<string> clientVersions)
    {
        // Intersect is case-sensitive, keeps the server's order and drops duplicates. If nothing
        // is shared it returns "v1" even when neither side lists it.
        var intersection = serverVersions.Intersect(clientVersions).ToList();
        if (intersection.Count == 0)
            return "v1";

        // Checks the highest preference first. Example: server {"v1","v2","v3"} and client
        // {"v3","v2"} give the intersection {"v2","v3"}, which returns "v2", and {"v3"} alone
        // falls through to return "v3".
        foreach (var preferred in SupportedVersionOrder)
        {
            if (intersection.Contains(preferred))
                return preferred;
        }

        // 未命中任何已知版本时，返回按原顺序的第一个
        return intersection.First();
    }
}
