/*
 * Resolves the network components from the dependency-injection container, initializes each one,
 * and keeps them in a name-keyed dictionary that drives start, stop, lookup and disposal. Callers
 * must run InitializeAsync before StartAsync, and StopAsync clears the initialized flag so the
 * sequence can run again. Exactly one topology is resolved per initialization, chosen by the
 * topology mode. The handlers wired afterwards turn component events into log entries, connection
 * state transitions and, when quality degrades, a rate-limited peer reconnect through the
 * PeerConnectionManager supplied later by a setter. Every lifecycle step is also reported through
 * ComponentStateChanged, raised synchronously on the calling thread.
 */
using System.Collections.Concurrent;
using Microsoft.Extensions.DependencyInjection;
using Serilog;
using LorroNex.Client.Core.Services.Network.Connection;
using LorroNex.Client.Core.Services.Network.Metrics;
using LorroNex.Client.Core.Services.Network.Multipath;
using LorroNex.Client.Core.Services.Network.Routing;
using LorroNex.Client.Core.Services.Network.Topology;
using LorroNex.Client.Core.Services.Telemetry;
using LorroNex.Client.Middleware.Traffic;
using LorroNex.Client.Services;
using ConnectionQualityMonitor = LorroNex.Client.Core.Services.Network.Metrics.ConnectionQualityMonitor;
using ConnectionQuality = LorroNex.Client.Core.Services.Network.Connection.ConnectionQuality;

namespace LorroNex.Client.Core.Services.Network;

/// <summary>
/// Network Component Orchestrator - Coordinates all network components
/// Implements dependency injection and event-driven architecture
/// </summary>
public class NetworkComponentOrchestrator : INetworkComponentOrchestrator
{
    private readonly IServiceProvider _serviceProvider;
    private readonly ILogger _logger;
    // _disposed is accessed concurrently. Volatile prevents a reader seeing a stale
    // "not disposed" after Dispose begins and proceeds to null-out fields.
    private volatile bool _disposed;
    /// <summary>
    /// Keyed by the name passed to RegisterComponentAsync, and reusing a name replaces the earlier
    /// entry. Start, stop, GetComponent and Dispose all work from this dictionary.
    /// </summary>
    private readonly ConcurrentDictionary<string, INetworkComponent> _components = new();
    /// <summary>
    /// Cancelled at the start of StopAsync and in Dispose, then disposed in Dispose.
    /// </summary>
    private readonly CancellationTokenSource _cts = new();

    /// <summary>
    /// Reference to the actual NetworkManager for tunnel operations (peer routing updates)
    /// </summary>
    private INetworkManager? _networkManager;

    /// <summary>
    /// Reference to PeerConnectionManager for endpoint reselection and reconnection
    /// </summary>
    private IPeerConnectionManager? _peerConnectionManager;

    /// <summary>
    /// Minimum interval between endpoint reselection attempts per node (to prevent flapping)
    /// </summary>
    private static readonly TimeSpan MinEndpointSwitchInterval = TimeSpan.FromSeconds(30);

    /// <summary>
    /// Track last endpoint switch time per node to prevent flapping
    /// </summary>
    private readonly ConcurrentDictionary<string, DateTime> _lastEndpointSwitchTime = new();
    
    // Core Components
    public ConnectionStateMachine? ConnectionStateMachine { get; private set; }
    public ConnectionQualityMonitor? QualityMonitor { get; private set; }
    public HubSpokeTopology? HubSpokeTopology { get; private set; }
    public FullMeshTopology? FullMeshTopology { get; private set; }
    public HierarchicalNetwork? HierarchicalNetwork { get; private set; }
    public MultipathManager? MultipathManager { get; private set; }
    public SubnetRouter? SubnetRouter { get; private set; }
    public PrometheusMetricsService? MetricsService { get; private set; }
    /// <summary>
    /// Resolved during initialization but not registered in the dictionary, so the start, stop and
    /// dispose loops and GetComponent do not cover it.
    /// </summary>
    public ITrafficStatisticsMiddleware? TrafficMiddleware { get; private set; }
    
    // State
    private volatile bool _isInitialized;
    /// <summary>
    /// The setter writes the volatile field directly and has no lifecycle side effects. StopAsync
    /// also resets the field to false.
    /// </summary>
    public bool IsInitialized
    {
        get => _isInitialized;
        set => _isInitialized = value;
    }
    
    /// <summary>
    /// Handlers run synchronously inside the lifecycle methods, so an exception thrown by a
    /// subscriber surfaces in the method that raised the event.
    /// </summary>
    public event EventHandler<ComponentStateChangedEventArgs>? ComponentStateChanged;
    
    public NetworkComponentOrchestrator(IServiceProvider serviceProvider)
    {
        // The provider is kept for the object's lifetime because every component is resolved from
        // it inside InitializeAsync rather than in the constructor.
        _serviceProvider = serviceProvider ?? throw new ArgumentNullException(nameof(serviceProvider));
        // ForContext<NetworkComponentOrchestrator> tags every log event from this class with it as
        // the source context.
        _logger = Log.ForContext<NetworkComponentOrchestrator>();
    }
    
    /// <summary>
    /// Initialize all network components
    /// </summary>
    public async Task InitializeAsync(
        string nodeId, 
        string? networkId, 
        NetworkTopologyMode topologyMode)
    {
        // Blocks only a second call while initialized. After StopAsync resets the flag,
        // initialization runs again and resolves and registers every component again.
        if (IsInitialized)
        {
            _logger.Warning("Network components already initialized");
            return;
        }
        
        try
        {
            _logger.Information("Initializing network components for node {NodeId} with topology {Topology}", 
                nodeId, topologyMode);
            
            // Orchestrator-level transitions use the fixed name "Orchestrator", so subscribers
            // tell them apart from component entries by that name.
            OnComponentStateChanged("Orchestrator", ComponentState.Uninitialized, ComponentState.Initializing);
            
            // Initialize Connection State Machine
            ConnectionStateMachine = _serviceProvider.GetRequiredService<ConnectionStateMachine>();
            // The property is assigned before registration, so if the component's InitializeAsync
            // fails it still references the resolved but unregistered component.
            await RegisterComponentAsync("ConnectionStateMachine", ConnectionStateMachine);
            _logger.Debug("ConnectionStateMachine initialized");
            
            // Initialize Connection Quality Monitor
            QualityMonitor = _serviceProvider.GetRequiredService<ConnectionQualityMonitor>();
            await RegisterComponentAsync("QualityMonitor", QualityMonitor);
            _logger.Debug("ConnectionQualityMonitor initialized");
            
            // Initialize Multipath Manager
            MultipathManager = _serviceProvider.GetRequiredService<MultipathManager>();
            await RegisterComponentAsync("MultipathManager", MultipathManager);
            _logger.Debug("MultipathManager initialized");
            
            // Initialize Topology based on mode; only the chosen topology stays registered.
            _components.TryRemove("HubSpokeTopology", out _);
            _components.TryRemove("HierarchicalNetwork", out _);
            _components.TryRemove("FullMeshTopology", out _);
            HubSpokeTopology = null;
            HierarchicalNetwork = null;
            FullMeshTopology = null;
            switch (topologyMode)
            {
                case NetworkTopologyMode.HubSpoke:
                    HubSpokeTopology = _serviceProvider.GetRequiredService<HubSpokeTopology>();
                    await RegisterComponentAsync("HubSpokeTopology", HubSpokeTopology);
                    // The topology's own Initialize runs after the lifecycle InitializeAsync done
                    // by registration, with this node starting in the Spoke role.
                    HubSpokeTopology.Initialize(nodeId, NodeRole.Spoke); // Default to spoke, will be elected
                    _logger.Debug("HubSpokeTopology initialized");
                    break;
                    
                case NetworkTopologyMode.Hierarchical:
                    HierarchicalNetwork = _serviceProvider.GetRequiredService<HierarchicalNetwork>();
                    await RegisterComponentAsync("HierarchicalNetwork", HierarchicalNetwork);
                    // The ! only silences the nullable warning; whatever networkId the caller
                    // passed, null included, reaches Initialize unchanged.
                    HierarchicalNetwork.Initialize(nodeId, networkId!, NodeTier.Edge);
                    _logger.Debug("HierarchicalNetwork initialized");
                    break;
                    
                case NetworkTopologyMode.FullMesh:
                // Any mode value not matched above, undefined values included, falls through to
                // full mesh.
                default:
                    FullMeshTopology = _serviceProvider.GetRequiredService<FullMeshTopology>();
                    await RegisterComponentAsync("FullMeshTopology", FullMeshTopology);
                    FullMeshTopology.Initialize(nodeId);
                    _logger.Debug("FullMeshTopology initialized");
                    break;
            }
            
            // Initialize Subnet Router
            SubnetRouter = _serviceProvider.GetRequiredService<SubnetRouter>();
            await RegisterComponentAsync("SubnetRouter", SubnetRouter);
            _logger.Debug("SubnetRouter initialized");
            
            // Initialize Prometheus Metrics Service
            MetricsService = _serviceProvider.GetRequiredService<PrometheusMetricsService>();
            await RegisterComponentAsync("MetricsService", MetricsService);
            _logger.Debug("PrometheusMetricsService initialized");
            
            // Initialize Traffic Statistics Middleware
            TrafficMiddleware = _serviceProvider.GetRequiredService<ITrafficStatisticsMiddleware>();
            // No InitializeAsync is called on it here; it is only resolved and kept in the
            // property.
            _logger.Debug("TrafficStatisticsMiddleware initialized");
            
            // Wire up event handlers
            WireUpComponentEvents();
            
            // Set only after all registrations and the event wiring succeed. Any earlier exception
            // leaves it false, while components registered before the failure stay in the
            // dictionary.
            IsInitialized = true;
            OnComponentStateChanged("Orchestrator", ComponentState.Initializing, ComponentState.Initialized);
            _logger.Information("All network components initialized successfully");
        }
        catch (Exception ex)
        {
            // ex.Message travels with the Error transition so subscribers see the cause, and the
            // exception itself is rethrown to the caller.
            OnComponentStateChanged("Orchestrator", ComponentState.Initializing, ComponentState.Error, ex.Message);
            _logger.Error(ex, "Failed to initialize network components");
            throw;
        }
    }
    
    /// <summary>
    /// Register a component and track its state
    /// </summary>
    private async Task RegisterComponentAsync(string name, INetworkComponent component)
    {
        try
        {
            // Reported before the component's own initialization, so subscribers see Initializing
            // for a component that is not yet in the dictionary.
            OnComponentStateChanged(name, ComponentState.Uninitialized, ComponentState.Initializing);
            
            await component.InitializeAsync();
            // A component enters the dictionary only once its InitializeAsync has succeeded, so a
            // component that failed is left out of the orchestrator's start, stop and dispose
            // loops.
            _components[name] = component;
            
            OnComponentStateChanged(name, ComponentState.Initializing, ComponentState.Initialized);
        }
        catch (Exception ex)
        {
            OnComponentStateChanged(name, ComponentState.Initializing, ComponentState.Error, ex.Message);
            throw;
        }
    }
    
    /// <summary>
    /// Start all network components
    /// </summary>
    public async Task StartAsync(CancellationToken cancellationToken = default)
    {
        if (!IsInitialized)
        {
            throw new InvalidOperationException("Orchestrator must be initialized before starting");
        }
        
        _logger.Information("Starting all network components");
        OnComponentStateChanged("Orchestrator", ComponentState.Initialized, ComponentState.Starting);
        
        // Components start one at a time in the dictionary's enumeration order. The first failure
        // reports Error and rethrows, which leaves the components already started running and the
        // orchestrator's last reported state at Starting.
        foreach (var (name, component) in _components)
        {
            try
            {
                OnComponentStateChanged(name, ComponentState.Initialized, ComponentState.Starting);
                await component.StartAsync(cancellationToken);
                OnComponentStateChanged(name, ComponentState.Starting, ComponentState.Running);
                
                _logger.Debug("Component {ComponentName} started", name);
            }
            catch (Exception ex)
            {
                OnComponentStateChanged(name, ComponentState.Starting, ComponentState.Error, ex.Message);
                _logger.Error(ex, "Failed to start component {ComponentName}", name);
                throw;
            }
        }
        
        // Reached only when every component started, so the orchestrator's Running state means all
        // registered components reported Running.
        OnComponentStateChanged("Orchestrator", ComponentState.Starting, ComponentState.Running);
        _logger.Information("All network components started successfully");
    }
    
    /// <summary>
    /// Stop all network components
    /// </summary>
    public async Task StopAsync(CancellationToken cancellationToken = default)
    {
        _logger.Information("Stopping all network components");
        // StopAsync does not check IsInitialized, so the Running to Stopping transition is
        // reported even when nothing was started.
        OnComponentStateChanged("Orchestrator", ComponentState.Running, ComponentState.Stopping);

        _cts.Cancel();

        // Stop in reverse order
        var reversed = _components.ToList();
        // ToList takes a snapshot, so the loop is unaffected if the dictionary changes while
        // components are being stopped; that snapshot is then reversed.
        reversed.Reverse();

        foreach (var (name, component) in reversed)
        {
            try
            {
                OnComponentStateChanged(name, ComponentState.Running, ComponentState.Stopping);
                // The caller's token is passed to each component's stop; it is separate from the
                // internal source cancelled above.
                await component.StopAsync(cancellationToken);
                OnComponentStateChanged(name, ComponentState.Stopping, ComponentState.Stopped);

                _logger.Debug("Component {ComponentName} stopped", name);
            }
            catch (Exception ex)
            {
                // Unlike StartAsync, a failing stop is logged and skipped so the remaining
                // components still get stopped.
                OnComponentStateChanged(name, ComponentState.Stopping, ComponentState.Error, ex.Message);
                _logger.Error(ex, "Error stopping component {ComponentName}", name);
            }
        }
        
        // Clearing the flag lets InitializeAsync run again and makes StartAsync refuse until it
        // does; the dictionary keeps its entries.
        _isInitialized = false;
        OnComponentStateChanged("Orchestrator", ComponentState.Stopping, ComponentState.Stopped);
        _logger.Information("All network components stopped");
    }
    
    /// <summary>
    /// Get a component by type
    /// </summary>
    public T? GetComponent<T>() where T : class, INetworkComponent
    {
        // Returns the first registered component assignable to T in enumeration order, or null
        // when none matches. Asking for a shared base type or interface such as INetworkComponent
        // therefore returns whichever entry enumerates first.
        foreach (var component in _components.Values)
        {
            if (component is T typedComponent)
            {
                return typedComponent;
            }
        }
        return null;
    }
    
    /// <summary>
    /// Publish component state change event
    /// </summary>
    private void OnComponentStateChanged(string componentName, ComponentState oldState, ComponentState newState, string? message = null)
    {
        // With no subscribers the ?. skips the call; a new args object is built for every
        // transition.
        ComponentStateChanged?.Invoke(this, new ComponentStateChangedEventArgs
        {
            ComponentName = componentName,
            OldState = oldState,
            NewState = newState,
            Message = message
        });
    }
    
    /// <summary>
    /// Wire up cross-component event handlers
    /// </summary>
    private void WireUpComponentEvents()
    {
        // Connection State Machine -> Quality Monitor
        if (ConnectionStateMachine != null && QualityMonitor != null)
        {
            // Each block subscribes only when the components it links were resolved. Each handler
            // catches its own exceptions, so a failure inside one is logged and does not reach the
            // component that raised the event.
            ConnectionStateMachine.StateChanged += (sender, args) =>
            {
                try
                {
                    // Update quality monitoring when connection state changes
                    _logger.Debug("State changed for {NodeId}: {OldState} -> {NewState}", 
                        args.NodeId, args.OldState, args.NewState);
                    
                    // Start quality monitoring for connected nodes
                    if (args.NewState == ConnectionState.Connected)
                    {
                        _logger.Debug("Connection established for {NodeId}, quality monitoring active", args.NodeId);
                    }
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Error handling state change event");
                }
            };
        }
        
        // Quality Monitor -> Multipath Manager
        if (QualityMonitor != null && MultipathManager != null)
        {
            QualityMonitor.QualityChanged += (sender, args) =>
            {
                try
                {
                    _logger.Debug("Quality changed for {NodeId}: {OldQuality} -> {NewQuality}",
                        args.NodeId, args.OldQuality, args.NewQuality);

                    // Trigger endpoint reselection if quality degraded significantly
                    if (args.NewQuality > ConnectionQuality.Fair &&
                        args.OldQuality <= ConnectionQuality.Fair)
                    {
                        // Reselection fires only on the crossing of the threshold: the old quality
                        // at or below Fair and the new one above it, with higher enum values
                        // treated as worse. A later change between two values that are both above
                        // Fair does not fire again.
                        _logger.Warning(
                            "Connection quality degraded for {NodeId}: {OldQuality} -> {NewQuality}, triggering endpoint reselection",
                            args.NodeId, args.OldQuality, args.NewQuality);

                        // Trigger endpoint reselection asynchronously
                        _ = Task.Run(async () =>
                        {
                            // Runs on the thread pool so the event raiser is not held up by the
                            // reconnect. Nothing awaits this task, so this try/catch is the only
                            // place its failures are seen.
                            try
                            {
                                await TriggerEndpointReselectionForQualityAsync(args.NodeId);
                            }
                            catch (Exception ex)
                            {
                                _logger.Error(ex, "Failed to trigger endpoint reselection for {NodeId}", args.NodeId);
                            }
                        });
                    }
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Error handling quality change event");
                }
            };
        }
        
        // Hub-Spoke Topology Events
        if (HubSpokeTopology != null)
        {
            // Topology, region and election handlers only log; no state changes in response to
            // role changes or elections.
            HubSpokeTopology.TopologyChanged += (sender, args) =>
            {
                try
                {
                    _logger.Information("Topology changed: Node {NodeId} is now {Role}", args.NodeId, args.Role);
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Error handling topology change event");
                }
            };
            
            HubSpokeTopology.HubElected += (sender, args) =>
            {
                try
                {
                    _logger.Information("Hub elected: {HubId} (Re-election: {IsReelection})",
                        args.HubId, args.IsReelection);
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Error handling hub election event");
                }
            };
        }
        
        // Hierarchical Network Events
        if (HierarchicalNetwork != null)
        {
            HierarchicalNetwork.RegionChanged += (sender, args) =>
            {
                try
                {
                    _logger.Information("Region {RegionId} changed: {ChangeType}", 
                        args.RegionId, args.ChangeType);
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Error handling region change event");
                }
            };
            
            HierarchicalNetwork.SuperNodeElected += (sender, args) =>
            {
                try
                {
                    _logger.Information("SuperNode elected: {NodeId} in region {RegionId}",
                        args.NodeId, args.RegionId);
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Error handling supernode election event");
                }
            };
        }
        
        // Full Mesh Topology Events
        if (FullMeshTopology != null)
        {
            FullMeshTopology.TopologyChanged += (sender, args) =>
            {
                try
                {
                    _logger.Information("Full Mesh topology changed: Node {NodeId} is now {Role}", args.NodeId, args.Role);
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Error handling Full Mesh topology change event");
                }
            };
            
            FullMeshTopology.PeerConnected += (sender, args) =>
            {
                try
                {
                    _logger.Information("Full Mesh peer connected: {PeerId}", args.PeerId);
                    
                    // Update connection state machine
                    if (ConnectionStateMachine != null)
                    {
                        // Full-mesh peer connects and disconnects are mirrored into the
                        // ConnectionStateMachine, keyed by the peer id.
                        ConnectionStateMachine.TransitionTo(args.PeerId, ConnectionState.Connected);
                    }
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Error handling Full Mesh peer connected event");
                }
            };
            
            FullMeshTopology.PeerDisconnected += (sender, args) =>
            {
                try
                {
                    _logger.Warning("Full Mesh peer disconnected: {PeerId}, Reason: {Reason}",
                        args.PeerId, args.Reason);
                    
                    // Update connection state machine
                    if (ConnectionStateMachine != null)
                    {
                        // The transition call sits inside the handler's try, so a rejected
                        // transition is only logged.
                        ConnectionStateMachine.TransitionTo(args.PeerId, ConnectionState.Disconnected);
                    }
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Error handling Full Mesh peer disconnected event");
                }
            };
        }
        
        // Subnet Router Events
        if (SubnetRouter != null)
        {
            // Route changes and newly learned routes are logged only; the orchestrator does not
            // act on them.
            SubnetRouter.RouteChanged += (sender, args) =>
            {
                try
                {
                    _logger.Information("Route changed: {Network} via {NodeId}",
                        args.Network, args.GatewayNodeId);
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Error handling route change event");
                }
            };
            
            SubnetRouter.RouteLearned += (sender, args) =>
            {
                try
                {
                    _logger.Information("Route learned: {Network} via {SourceNodeId}",
                        args.Route.Network, args.SourceNodeId);
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Error handling route learned event");
                }
            };
        }
        
        _logger.Debug("Component event wiring completed");
    }
    
    public void Dispose()
    {
        // The flag is set only at the end, after all cleanup; a call made after that returns here.
        if (_disposed)
        {
            return;
        }
        
        try
        {
            // StopAsync cancels the same source again, which has no further effect once it is
            // cancelled.
            _cts.Cancel();
            
            // Bounded synchronous wait so a hung stop cannot block disposal.
            try
            {
                // If ten seconds pass, Wait returns false without throwing and disposal continues
                // while StopAsync may still be running. A StopAsync failure arrives as an
                // AggregateException and is logged at Debug.
                Task.Run(() => StopAsync()).Wait(TimeSpan.FromSeconds(10));
            }
            catch (Exception ex)
            {
                _logger.Debug(ex, "Error stopping components during dispose");
            }
            
            // Disposed before the components, so nothing after this point may use the token
            // source.
            _cts.Dispose();
            
            foreach (var component in _components.Values)
            {
                try
                {
                    // Only components implementing IDisposable are disposed; an exception from one
                    // is logged and the loop moves on to the rest.
                    if (component is IDisposable d)
                    {
                        d.Dispose();
                    }
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Error disposing component");
                }
            }
            
            // After this GetComponent returns null, while the typed properties keep their
            // references.
            _components.Clear();
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Error during orchestrator disposal");
        }
        
        _disposed = true;
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Set the NetworkManager reference for tunnel operations (called after construction due to circular DI)
    /// </summary>
    public void SetNetworkManager(INetworkManager networkManager)
    {
        _networkManager = networkManager;
    }

    /// <summary>
    /// Set the PeerConnectionManager reference for endpoint reselection (called after construction due to circular DI)
    /// </summary>
    public void SetPeerConnectionManager(IPeerConnectionManager peerConnectionManager)
    {
        // Until this is called, quality-triggered reselection only logs that no manager is
        // available.
        _peerConnectionManager = peerConnectionManager;
    }

    /// <summary>
    /// Trigger endpoint reselection when connection quality degrades.
    /// Uses PeerConnectionManager to attempt reconnection with different endpoints.
    /// </summary>
    private async Task TriggerEndpointReselectionForQualityAsync(string nodeId)
    {
        // Check rate limiting to prevent flapping
        if (_lastEndpointSwitchTime.TryGetValue(nodeId, out var lastSwitch))
        {
            // This is the per-node rate limit. With a switch recorded at time T, a degradation at
            // T+20 s is skipped because 20 s is less than 30 s, while one at T+31 s proceeds.
            if (DateTime.UtcNow - lastSwitch < MinEndpointSwitchInterval)
            {
                _logger.Debug("Skipping endpoint reselection for {NodeId}, last switch was {Seconds}s ago (min interval: {MinInterval}s)",
                    nodeId, (DateTime.UtcNow - lastSwitch).TotalSeconds, MinEndpointSwitchInterval.TotalSeconds);
                return;
            }
        }

        // The timestamp is recorded before the reconnect is attempted, so the 30-second window
        // also starts when no manager or matching peer is found, or when the reconnect fails.
        _lastEndpointSwitchTime[nodeId] = DateTime.UtcNow;

        // Use PeerConnectionManager to reconnect with new endpoints, if available
        if (_peerConnectionManager != null)
        {
            // Does a linear search over all peer states by node id. Only a known peer is
            // reconnected, and the first match wins.
            var peerState = _peerConnectionManager.GetAllPeerStates().FirstOrDefault(s => s.Peer.NodeId == nodeId);
            if (peerState != null)
            {
                _logger.Information("Triggering peer connection reconnection for {NodeId} due to quality degradation", nodeId);
                await _peerConnectionManager.ReconnectPeerAsync(nodeId);
                return;
            }
        }

        _logger.Debug("Cannot trigger endpoint reselection for {NodeId}: no peer connection manager or peer not found", nodeId);
    }
}
