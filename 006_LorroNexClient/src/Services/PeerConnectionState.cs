/*
 * Holds one peer's connection record: its mode, attempt and success counts, last successful
 * strategy and endpoint, error, latency and timestamps. It has no logic of its own.
 */
using LorroNex.Coordination.V1;

namespace LorroNex.Client.Services;

/// <summary>
/// 端对端连接状态
/// </summary>
public class PeerConnectionState
{
    /// <summary>
    /// Declared non-null but starts as null, so callers must assign Peer after construction.
    /// </summary>
    public PeerInfo Peer { get; set; } = null!;
    public ConnectionMode ConnectionMode { get; set; }
    public DateTime? LastConnectionAttempt { get; set; }
    public int ConnectionSuccessCount { get; set; }
    public int FailedAttempts { get; set; }
    public double P2PSuccessRate { get; set; }
    public string? LastSuccessfulStrategy { get; set; }
    public string? LastSuccessfulEndpoint { get; set; }

    public DateTime AddedAt { get; set; }
    public DateTime? LastUpdatedAt { get; set; }
    public DateTime? LastConnectedAt { get; set; }
    public string? LastErrorMessage { get; set; }
    public int LastLatencyMs { get; set; }
}
