/*
 * Settings for reaching the control plane: a primary server URL with an optional list of further
 * servers, the tokens and client key held after sign-in, TLS certificate checking, failover
 * behaviour, offline-message polling and account details.
 */
namespace LorroNex.Client.Models.Config;

public class ControlPlaneConfig
{
    public string ServerUrl { get; set; } = string.Empty;

    /// <summary>
    /// Original server domain for TLS SNI and Host header verification
    /// </summary>
    public string OriginalServerDomain { get; set; } = string.Empty;

    public List<ControlServerConfig> Servers { get; set; } = new();

    public string AuthToken { get; set; } = string.Empty;

    public string NodeToken { get; set; } = string.Empty;

    public string RefreshToken { get; set; } = string.Empty;

    /// <summary>
    /// Nullable, so an unset expiry is distinct from any real timestamp.
    /// </summary>
    public DateTime? TokenExpiresAt { get; set; }

    public string ClientKey { get; set; } = string.Empty;

    public bool SkipSslCertificateValidation { get; set; }

    public HighAvailabilityConfig HighAvailability { get; set; } = new();

    /// <summary>
    /// Offline-message timing in seconds: the first check after 5 by default, then every 30.
    /// </summary>
    public int OfflineMessageInitialDelaySeconds { get; set; } = 5;

    public int OfflineMessagePollIntervalSeconds { get; set; } = 30;

    public AuthConfig Auth { get; set; } = new();
}
