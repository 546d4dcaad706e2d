/*
 * Declares the configuration service and the connection quality monitor. The config service loads,
 * saves and caches ClientConfig for each named environment, and it can pick an environment from a
 * server URL. The quality monitor is keyed by node id: monitoring starts and stops for each node,
 * and the monitor records RTT, packet counts, losses and reconnects. It returns metrics on request
 * and raises events for degradation and recovery.
 */
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using LorroNex.Client.Models;
using LorroNex.Client.Models.Config;
using LorroNex.Client.Services;

namespace LorroNex.Client.Services;

/// <summary>
/// 配置管理服务接口
/// </summary>
public interface IConfigService
{
    /// <summary>当前加载的配置。换 env 时由内部原子替换；直接访问 Config.X 保证拿到当前活跃配置而非陈旧快照。</summary>
    ClientConfig Config { get; }
    string ConfigPath { get; }
    string CurrentEnvironment { get; }
    Task InitializeAsync(CancellationToken cancellationToken = default);
    Task SaveConfigAsync(ClientConfig config, CancellationToken cancellationToken = default);
    Task<ClientConfig> LoadConfigAsync();
    Task RefreshCacheAsync(CancellationToken cancellationToken = default);
    /// <summary>
    /// Unlike InitializeAsync and RefreshCacheAsync, this takes no cancellation token.
    /// </summary>
    Task SetEnvironmentAsync(string environment);
    Task<IEnumerable<string>> ListEnvironmentsAsync();
    Task<ClientConfig> LoadEnvironmentConfigAsync(string environment);
    /// <summary>
    /// Returns a bool result for the given serverUrl and accepts cancellation.
    /// </summary>
    Task<bool> ResolveEnvironmentForServerAsync(string serverUrl, CancellationToken cancellationToken = default);
}

/// <summary>
/// 连接质量监控服务接口
/// </summary>
public interface IConnectionQualityMonitor
{
    void StartMonitoring(string nodeId, DateTime connectedAt);

    /// <summary>
    /// This overload also takes an optional endpoint; the two-argument form leaves it out.
    /// </summary>
    void StartMonitoring(string nodeId, DateTime connectedAt, string? endpoint);

    void StopMonitoring(string nodeId);

    void RecordRtt(string nodeId, TimeSpan rtt);

    void RecordPacketStats(string nodeId, long bytesSent, long bytesReceived, long packetsSent, long packetsReceived);

    void RecordPacketLoss(string nodeId, int lostPackets);

    void RecordReconnect(string nodeId);

    /// <summary>
    /// The result is nullable, so callers must handle null for a node.
    /// </summary>
    ConnectionQualityMetrics? GetMetrics(string nodeId);

    IEnumerable<ConnectionQualityMetrics> GetAllMetrics();

    event EventHandler<ConnectionQualityDegradedEventArgs>? QualityDegraded;

    event EventHandler<ConnectionQualityRecoveredEventArgs>? QualityRecovered;
}
