using LorroNex.Client.Core.Services.Network.Connection;
using LorroNex.Client.Core.Services.Network.Metrics;
using LorroNex.Client.Core.Services.Network.Multipath;
using LorroNex.Client.Core.Services.Network.Routing;
using LorroNex.Client.Core.Services.Network.Topology;
using LorroNex.Shared.Models;

namespace LorroNex.Client.Core.Services.Network;

/// <summary>
/// Network topology mode
/// </summary>
public enum NetworkTopologyMode
{
    /// <summary>
    /// FullMesh is 0, so a defaulted mode means full mesh. The values match TopologyType's first
    /// three. TopologyType.Hybrid (3) has no counterpart here, so a cast from TopologyType can give
    /// an undefined value.
    /// </summary>
    FullMesh,
    HubSpoke,
    Hierarchical
}

/// <summary>
/// Network Component Orchestrator
/// Coordinates initialization and lifecycle of all network components
/// </summary>
public interface INetworkComponentOrchestrator : IDisposable
{
    /// <summary>
    /// Connection state machine
    /// </summary>
    ConnectionStateMachine ConnectionStateMachine { get; }

    /// <summary>
    /// Quality monitor
    /// </summary>
    ConnectionQualityMonitor QualityMonitor { get; }

    /// <summary>
    /// Hub-Spoke topology manager
    /// </summary>
    HubSpokeTopology HubSpokeTopology { get; }

    /// <summary>
    /// Hierarchical network manager
    /// </summary>
    HierarchicalNetwork HierarchicalNetwork { get; }

    /// <summary>
    /// Multipath manager
    /// </summary>
    MultipathManager MultipathManager { get; }

    /// <summary>
    /// Subnet router
    /// </summary>
    SubnetRouter SubnetRouter { get; }

    /// <summary>
    /// Metrics service
    /// </summary>
    LorroNex.Client.Core.Services.Telemetry.PrometheusMetricsService MetricsService { get; }

    /// <summary>
    /// Traffic statistics middleware
    /// </summary>
    LorroNex.Client.Middleware.Traffic.ITrafficStatisticsMiddleware TrafficMiddleware { get; }

    /// <summary>
    /// Whether the orchestrator is initialized
    /// </summary>
    bool IsInitialized { get; }

    /// <summary>
    /// Initialize all components
    /// </summary>
    Task InitializeAsync(string nodeId, string networkId, NetworkTopologyMode topologyMode);

    /// <summary>
    /// Start all components in the correct order
    /// </summary>
    Task StartAsync(CancellationToken cancellationToken = default);

    /// <summary>
    /// Stop all components in reverse order
    /// </summary>
    Task StopAsync(CancellationToken cancellationToken = default);

    /// <summary>
    /// Gets a component by type
    /// </summary>
    T GetComponent<T>() where T : class, INetworkComponent;

    /// <summary>
    /// Event raised when a component state changes
    /// </summary>
    event EventHandler<ComponentStateChangedEventArgs>? ComponentStateChanged;
}
