using LorroNex.Client.Models.Config;

namespace LorroNex.Client.Options;

/// <summary>
/// Configuration options for CoordinationClient
/// </summary>
public class CoordinationClientOptions
{
    /// <summary>
    /// WebSocket server URL for coordination
    /// </summary>
    public string ServerUrl { get; set; } = string.Empty;

    /// <summary>
    /// Connection timeout in seconds
    /// </summary>
    public int ConnectionTimeoutSeconds { get; set; } = 30;

    /// <summary>
    /// Reconnect interval in seconds
    /// </summary>
    public int ReconnectIntervalSeconds { get; set; } = 5;

    /// <summary>
    /// Whether to skip SSL certificate validation (for self-signed certificates)
    /// </summary>
    public bool SkipSslCertificateValidation { get; set; } = false;

    /// <summary>
    /// Maximum reconnect attempts before giving up (0 = unlimited)
    /// </summary>
    public int MaxReconnectAttempts { get; set; } = 0;

    /// <summary>
    /// Request timeout for API calls (in seconds)
    /// </summary>
    public int RequestTimeoutSeconds { get; set; } = 30;

    /// <summary>
    /// Create from application config
    /// </summary>
    public static CoordinationClientOptions FromConfig(LorroNex.Client.Models.Config.ClientConfig config, string serverUrl)
    {
        // Missing sections fall back to the property defaults: 30 s timeouts, 5 s reconnect
        // interval and 0 attempts, meaning unlimited. The connection timeout comes from Timeouts,
        // not Connection. ServerUrl comes from the argument, not config.Control.
        return new CoordinationClientOptions
        {
            ServerUrl = serverUrl,
            SkipSslCertificateValidation = config.Control?.SkipSslCertificateValidation ?? false,
            ConnectionTimeoutSeconds = config.Timeouts?.ConnectionSeconds ?? 30,
            ReconnectIntervalSeconds = config.Connection?.ReconnectIntervalSeconds ?? 5,
            MaxReconnectAttempts = config.Connection?.MaxReconnectAttempts ?? 0,
            RequestTimeoutSeconds = config.Timeouts?.DefaultSeconds ?? 30,
        };
    }
}
