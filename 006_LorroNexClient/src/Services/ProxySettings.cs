/*
 * Holds one process-wide ProxyConfig and turns it into connection settings on a
 * SocketsHttpHandler. Initialize swaps the stored config under a lock. Apply reads it once and
 * picks the system proxy, SOCKS5 through a custom connect callback, an HTTP WebProxy, or a direct
 * connection, falling back to direct when host or port is unusable. Handlers already set up keep
 * their settings, and a later Initialize affects only later Apply calls.
 */
using System.Net;
using System.Net.Http;
using LorroNex.Client.Models.Config;
using Serilog;

namespace LorroNex.Client.Services;

/// <summary>
/// System proxy settings (static holder)
/// </summary>
public static class ProxySettings
{
    private static readonly object _lock = new();
    /// <summary>
    /// A null config is treated as mode "none", which means a direct connection.
    /// </summary>
    private static ProxyConfig? _current;

    /// <summary>
    /// Initialize proxy config
    /// </summary>
    public static void Initialize(ProxyConfig? config)
    {
        lock (_lock)
        {
            _current = config;
        }
        var mode = config?.Mode ?? "none";
        Log.Information("Proxy settings initialized: mode={Mode}", mode);
    }

    /// <summary>
    /// Apply current proxy settings to SocketsHttpHandler
    /// </summary>
    public static void Apply(SocketsHttpHandler handler)
    {
        ProxyConfig? config;
        lock (_lock)
        {
            config = _current;
        }

        // Modes are matched case-sensitively; anything other than "system" or "manual", such as
        // "System", gives a direct connection.
        var mode = config?.Mode ?? "none";

        switch (mode)
        {
            case "system":
                handler.UseProxy = true;
                handler.Proxy = null; // null → Use default proxy
                return;

            case "manual":
                // Continue below for manual proxy configuration or SOCKS5
                break;

            default:
                handler.UseProxy = false;
                return;
        }

        // SOCKS5 proxy branch
        if (string.Equals(config!.Scheme, "socks5", StringComparison.OrdinalIgnoreCase))
        {
            // Reaching this check implies a non-null config, because only "manual" gets past the
            // switch. Ports outside 1 to 65535 fall back to direct.
            if (string.IsNullOrWhiteSpace(config.Host) || config.Port is < 1 or > 65535)
            {
                Log.Warning("SOCKS5 proxy configuration incomplete (Host='{Host}', Port={Port}), downgraded to direct connection",
                    config.Host, config.Port);
                handler.UseProxy = false;
                return;
            }

            var socks = new Socks5ProxyEndpoint(config.Host.Trim(), config.Port,
                config.Username, config.Password);
            // With UseProxy off, the handler makes no HTTP proxy hop, and the connect callback
            // opens each new connection through the SOCKS5 connector to the requested host and
            // port.
            handler.UseProxy = false;
            handler.Proxy = null;
            handler.ConnectCallback = (context, ct) =>
                Socks5Connector.ConnectAsync(context.DnsEndPoint, socks, ct);
            Log.Information("SOCKS5 proxy enabled: {Host}:{Port}", socks.Host, socks.Port);
            return;
        }

        // Any scheme other than socks5, including none, is treated as an HTTP proxy.
        var (proxy, error) = BuildManualProxy(config);
        if (proxy != null)
        {
            handler.UseProxy = true;
            handler.Proxy = proxy;
        }
        else
        {
            Log.Warning("Manual proxy configuration incomplete ({Error}), downgraded to direct connection", error);
            handler.UseProxy = false;
        }
    }

    private static (IWebProxy? proxy, string error) BuildManualProxy(ProxyConfig config)
    {
        if (string.IsNullOrWhiteSpace(config.Host))
        {
            return (null, "Host 为空");
        }

        if (config.Port is < 1 or > 65535)
        {
            return (null, $"端口非法: {config.Port}");
        }

        var builder = new UriBuilder("http", config.Host.Trim(), config.Port);
        var webProxy = new WebProxy(builder.Uri);

        if (!string.IsNullOrWhiteSpace(config.Username))
        {
            // Credentials are attached only when a username is set, and a null password becomes an
            // empty string.
            webProxy.Credentials = new NetworkCredential(config.Username, config.Password ?? string.Empty);
        }

        return (webProxy, string.Empty);
    }
}
