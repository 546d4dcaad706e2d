using System.Net;
using System.Net.Http;
using Grpc.Core;
using Grpc.Net.Client;
using Serilog;
using static LorroNex.Coordination.V1.CoordinationService;

namespace LorroNex.Client.Services;

/// <summary>
/// 高性能 gRPC 通道工厂
/// 配置连接池、Keep-Alive 和 HTTP/2 优化参数
/// 支持 http:// 开发模式（自动启用 HTTP/2 未加密支持）
/// </summary>
public static class GrpcChannelFactory
{
    /// <summary>
    /// 默认最大消息大小：16 MB
    /// 用于处理大型 Netmap 消息
    /// </summary>
    public const int DefaultMaxReceiveMessageSize = 16 * 1024 * 1024;

    /// <summary>
    /// 默认最大发送消息大小：16 MB
    /// </summary>
    public const int DefaultMaxSendMessageSize = 16 * 1024 * 1024;

    /// <summary>
    /// 连接池空闲超时：5 分钟
    /// </summary>
    public static readonly TimeSpan DefaultPooledConnectionIdleTimeout = TimeSpan.FromMinutes(5);

    /// <summary>
    /// KeepAlivePing 延迟：30 秒
    /// </summary>
    public static readonly TimeSpan DefaultKeepAlivePingDelay = TimeSpan.FromSeconds(30);

    /// <summary>
    /// KeepAlivePing 超时：10 秒内必须收到响应
    /// </summary>
    public static readonly TimeSpan DefaultKeepAlivePingTimeout = TimeSpan.FromSeconds(10);

    /// <summary>
    /// 连接超时：10 秒
    /// </summary>
    public static readonly TimeSpan DefaultConnectTimeout = TimeSpan.FromSeconds(10);

    /// <summary>
    /// 创建高性能 gRPC 通道
    /// 自动检测 http:// 前缀，启用 HTTP/2 未加密模式（开发用）
    /// </summary>
    /// <param name="serverUrl">服务器 URL (http:// 或 https://)</param>
    /// <param name="skipSslCertificateValidation">是否跳过 SSL 证书验证（仅开发使用）</param>
    /// <param name="enableMultipleHttp2Connections">是否允许多条 HTTP/2 连接</param>
    /// <returns>配置好的 gRPC 通道</returns>
    public static GrpcChannel CreateChannel(
        string serverUrl,
        bool skipSslCertificateValidation = false,
        bool enableMultipleHttp2Connections = true)
    {
        var useH2c = serverUrl.StartsWith("http://", StringComparison.OrdinalIgnoreCase);

        // http:// 开发模式：启用 HTTP/2 未加密支持（h2c）
        if (useH2c)
        {
            AppContext.SetSwitch("System.Net.Http.SocketsHttpHandler.Http2UnencryptedSupport", true);
            Log.Debug("Unencrypted HTTP/2 support enabled (dev mode)");
        }

        GrpcChannelOptions options;

        if (useH2c)
        {
            // h2c prior knowledge：使用 HttpClient 精确控制 HTTP 版本
            // ConfigureChannel 回调的 http.Version 不可靠，必须用 HttpClient
            // C# gRPC 硬编码 Version=Version20, VersionPolicy=RequestVersionOrHigher
            // 在任何 HTTP/1.1 协商场景下都会被覆盖
            // 注意：h2c 走明文 HTTP（非 HTTPS），不存在 SSL 证书验证问题
            var h2cHandler = new SocketsHttpHandler
            {
                PooledConnectionIdleTimeout = DefaultPooledConnectionIdleTimeout,
                KeepAlivePingDelay = DefaultKeepAlivePingDelay,
                KeepAlivePingTimeout = DefaultKeepAlivePingTimeout,
                ConnectTimeout = DefaultConnectTimeout,
                EnableMultipleHttp2Connections = enableMultipleHttp2Connections,
                UseProxy = false
            };
            // This runs after UseProxy = false, so anything it sets overrides the initializer
            // values.
            ProxySettings.Apply(h2cHandler);

            // An infinite HttpClient timeout keeps the default 100-second limit from cutting
            // long-lived gRPC streams; per-call deadlines bound calls instead. RequestVersionExact
            // sends HTTP/2 with prior knowledge and no downgrade, so a server that speaks only
            // HTTP/1.1 fails the call.
            var h2cClient = new HttpClient(h2cHandler)
            {
                Timeout = Timeout.InfiniteTimeSpan,
                DefaultRequestVersion = HttpVersion.Version20,
                DefaultVersionPolicy = HttpVersionPolicy.RequestVersionExact
            };

            options = new GrpcChannelOptions
            {
                HttpClient = h2cClient,
                MaxReceiveMessageSize = DefaultMaxReceiveMessageSize,
                MaxSendMessageSize = DefaultMaxSendMessageSize
            };

            Log.Debug("HTTP/2 cleartext mode enabled (h2c prior knowledge), using HttpClient mode");
        }
        else
        {
            // 正常 TLS 模式：使用 HttpHandler
            var handler = new SocketsHttpHandler
            {
                PooledConnectionIdleTimeout = DefaultPooledConnectionIdleTimeout,
                KeepAlivePingDelay = DefaultKeepAlivePingDelay,
                KeepAlivePingTimeout = DefaultKeepAlivePingTimeout,
                ConnectTimeout = DefaultConnectTimeout,
                EnableMultipleHttp2Connections = enableMultipleHttp2Connections,
                UseProxy = false
            };
            ProxySettings.Apply(handler);

            // 开发模式：跳过 SSL 证书验证
            if (skipSslCertificateValidation)
            {
                Log.Warning("SSL certificate validation is disabled. This configuration is risky in untrusted network environments!");
                handler.SslOptions.RemoteCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) => true;
            }

            options = new GrpcChannelOptions
            {
                HttpHandler = handler,
                MaxReceiveMessageSize = DefaultMaxReceiveMessageSize,
                MaxSendMessageSize = DefaultMaxSendMessageSize
            };
        }

        // This is used only for the log line.
        var mode = useH2c ? "HTTP/2 cleartext h2c" : "HTTP/2 TLS";
        Log.Debug("gRPC channel created ({Mode}), server: {ServerUrl}", mode, serverUrl);

        // Each branch sets exactly one of HttpClient or HttpHandler, never both.
        return GrpcChannel.ForAddress(serverUrl, options);
    }

    /// <summary>
    /// 创建轻量级健康检测通道
    /// 自动检测 http:// 前缀，启用 HTTP/2 未加密模式（开发用）
    /// </summary>
    /// <param name="serverUrl">服务器 URL</param>
    /// <param name="skipSslCertificateValidation">是否跳过 SSL 证书验证（仅开发使用）</param>
    /// <returns>配置好的健康检测 gRPC 通道</returns>
    public static GrpcChannel CreateHealthCheckChannel(
        string serverUrl,
        bool skipSslCertificateValidation = false)
    {
        var useH2c = serverUrl.StartsWith("http://", StringComparison.OrdinalIgnoreCase);

        if (useH2c)
        {
            AppContext.SetSwitch("System.Net.Http.SocketsHttpHandler.Http2UnencryptedSupport", true);
        }

        // This handler has a 5-second connect timeout, no keep-alive or pool tuning, and default
        // message size limits. The channel serves one call and is then disposed.
        var handler = new SocketsHttpHandler
        {
            ConnectTimeout = TimeSpan.FromSeconds(5),
            UseProxy = false
        };
        ProxySettings.Apply(handler);

        if (!useH2c && skipSslCertificateValidation)
        {
            handler.SslOptions.RemoteCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) => true;
        }

        GrpcChannelOptions options;

        if (useH2c)
        {
            // h2c prior knowledge：使用 HttpClient 精确控制 HTTP 版本
            // ConfigureChannel 回调的 http.Version 不可靠，必须用 HttpClient
            // 注意：h2c 走明文 HTTP（非 HTTPS），不存在 SSL 证书验证问题
            var h2cClient = new HttpClient(handler)
            {
                Timeout = Timeout.InfiniteTimeSpan,
                DefaultRequestVersion = HttpVersion.Version20,
                DefaultVersionPolicy = HttpVersionPolicy.RequestVersionExact
            };
            options = new GrpcChannelOptions { HttpClient = h2cClient };
        }
        else
        {
            options = new GrpcChannelOptions { HttpHandler = handler };
        }

        return GrpcChannel.ForAddress(serverUrl, options);
    }

    /// <summary>
    /// 执行 gRPC 健康检查
    /// 使用 GetDerpServers 作为 Ping，确保同时验证连通性和 API 可用
    /// </summary>
    /// <param name="serverUrl">服务器 URL</param>
    /// <param name="skipSslCertificateValidation">是否跳过 SSL 验证</param>
    /// <param name="timeoutSeconds">超时时间（秒）</param>
    /// <returns>是否可连接且 API 可用</returns>
    public static async Task<bool> PerformHealthCheckAsync(
        string serverUrl,
        bool skipSslCertificateValidation = false,
        int timeoutSeconds = 5)
    {
        GrpcChannel? channel = null;
        try
        {
            channel = CreateHealthCheckChannel(serverUrl, skipSslCertificateValidation);
            var client = new CoordinationServiceClient(channel);

            // 使用 GetDerpServers 作为健康检查，确保完整 API 链路可用
            var request = new Coordination.V1.GetDerpServersRequest();

            // The deadline is an absolute UTC time covering connect plus response. With the
            // default 5, the call must finish within 5 seconds or it fails with DeadlineExceeded,
            // which is caught below.
            await client.GetDerpServersAsync(
                request,
                deadline: DateTime.UtcNow.AddSeconds(timeoutSeconds));

            return true;
        }
        catch
        {
            // Any exception maps to false, including one thrown while building the channel from a
            // malformed URL. The caller never sees why the check failed.
            return false;
        }
        finally
        {
            // The channel is null here only if CreateHealthCheckChannel threw.
            channel?.Dispose();
        }
    }
}
