/*
 * Registers the client's core services with the Microsoft dependency injection container, nearly
 * all as singletons, so one instance is shared per service provider. Many pairs of lines register
 * a concrete singleton and then a factory that resolves it again under an interface, so both names
 * return the same object. Services that need settings are built in factories that read
 * IConfigService when first resolved, so IConfigService must be resolvable by then or
 * GetRequiredService throws. AddLorroNexCore ends by calling AddConnectionStrategies, which
 * registers the connection strategies in a fixed order and passes them to the strategy factory,
 * the path selector and the peer connection manager.
 */
using LorroNex.Client.Services;
using LorroNex.Client.Services.Network.Strategies;
using LorroNex.Client.Models;
using LorroNex.Client.Models.Config;
using LorroNex.Client.Core.Services;
using LorroNex.Client.Core.Services.Auth;
using LorroNex.Client.Core.Services.Network;
using LorroNex.Client.Core.Services.Network.Connection;
using LorroNex.Client.Core.Services.Network.Metrics;
using LorroNex.Client.Core.Services.Network.Multipath;
using LorroNex.Client.Core.Services.Network.Routing;
using LorroNex.Client.Core.Services.Network.Topology;
using LorroNex.Client.Core.Services.NatTraversal;
using LorroNex.Client.Core.Services.Telemetry;
using LorroNex.Client.Core.Services.Traffic;
using LorroNex.Client.Middleware.Traffic;
using LorroNex.Shared.Services;
using LorroNex.Shared.Models;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.Linq;

namespace LorroNex.Client.Core.Extensions
{
    /// <summary>
    /// Extension methods for IServiceCollection to register core services
    /// </summary>
    public static class ServiceCollectionExtensions
    {
        /// <summary>
        /// Register all Core services
        /// </summary>
        public static IServiceCollection AddLorroNexCore(this IServiceCollection services)
        {
            // Register NetworkManager
            services.AddSingleton<INetworkManager, NetworkManager>();
            // Resolves through the interface and casts, so asking for NetworkManager or
            // INetworkManager yields one object. The cast works only while INetworkManager
            // resolves to NetworkManager; a later INetworkManager registration of another type
            // would win and make this cast throw.
            services.AddSingleton<NetworkManager>(sp => (NetworkManager)sp.GetRequiredService<INetworkManager>());

            // Register connection state machine manager
            services.AddSingleton<IConnectionStateMachineManager, ConnectionStateMachineManager>();
            
            // Register ConnectionStateMachine as a separate service
            services.AddSingleton<ConnectionStateMachine>();

            // Register Network Component Orchestrator
            services.AddSingleton<NetworkComponentOrchestrator>();
            // Forwards in the opposite direction to NetworkManager: the concrete type owns the
            // instance and the interface borrows it, so both resolve to the same orchestrator.
            services.AddSingleton<INetworkComponentOrchestrator>(sp => sp.GetRequiredService<NetworkComponentOrchestrator>());

            // Register Connection Quality Monitor
            services.AddSingleton<LorroNex.Client.Core.Services.Network.Metrics.ConnectionQualityMonitor>();
            // This is a distinct type from the Metrics monitor on the line above, so the provider
            // holds two separate monitor singletons that share no state through registration.
            services.AddSingleton<LorroNex.Client.Services.ConnectionQualityMonitor>(); // Also register in Services namespace for model compatibility
            // The interface maps only to the Services-namespace monitor. Consumers that ask for
            // IConnectionQualityMonitor, such as SmartPathSelector and PeerConnectionManager
            // below, never receive the Metrics monitor.
            services.AddSingleton<LorroNex.Client.Services.IConnectionQualityMonitor>(sp => sp.GetRequiredService<LorroNex.Client.Services.ConnectionQualityMonitor>());

            // Register Multipath Manager
            services.AddSingleton<MultipathManager>();

            // Register Network Topology models
            services.AddSingleton<HubSpokeTopology>();
            // The topologies are registered only by concrete type, so a consumer must ask for
            // HubSpokeTopology, FullMeshTopology or HierarchicalNetwork by name. Each is created
            // independently on first request.
            services.AddSingleton<FullMeshTopology>();
            services.AddSingleton<HierarchicalNetwork>();

            // Register Subnet Router (Gateway functionality)
            services.AddSingleton(sp => new SubnetRouter(sp.GetRequiredService<IConfigService>().Config.Node.NodeId));

            // Register Observability and Telemetry services
            services.AddSingleton<PrometheusMetricsService>();
            // The factory ignores the provider and passes a default-constructed
            // TelemetryConfiguration, so telemetry settings do not come from IConfigService.
            services.AddSingleton(_ => new TelemetryService(new TelemetryConfiguration()));

            // Register Traffic Statistics service
            services.AddSingleton<TrafficHistoryStore>();
            // Only the interface is registered here, so resolving the concrete
            // TrafficStatisticsMiddleware type directly would fail.
            services.AddSingleton<ITrafficStatisticsMiddleware, TrafficStatisticsMiddleware>();

            // Register STUN client for NAT discovery
            // Register the shared STUN client
            services.AddSingleton<IStunClient, StunClient>();
            // Each configured STUN URL becomes an IceServer with only Url set. Two entries such as
            // "stun:a" and "stun:b" give a two-element list. The shared IStunClient singleton is
            // injected, so ClientStunClient and NatTypeDetector work through the same StunClient
            // instance.
            services.AddSingleton<IClientStunClient>(sp =>
                new LorroNex.Client.Services.ClientStunClient(sp.GetRequiredService<IConfigService>().Config.NatTraversal.StunServers.Select(url => new IceServer { Url = url }).ToList(), sp.GetRequiredService<IStunClient>())
            );

            // Register NAT Type Detector
            services.AddSingleton<LorroNex.Client.Core.Services.NatTraversal.INatTypeDetector>(sp =>
            {
                var stunClient = sp.GetRequiredService<IStunClient>();
                // The list is rebuilt from the same config rather than shared, so this detector
                // and ClientStunClient hold equal lists that are separate objects.
                var iceServers = sp.GetRequiredService<IConfigService>().Config.NatTraversal.StunServers.Select(url => new IceServer { Url = url }).ToList();
                return new LorroNex.Client.Core.Services.NatTraversal.NatTypeDetector(stunClient, iceServers);
            });

            // Register ICE Candidate Enhancer
            services.AddSingleton<IIceCandidateEnhancer, LorroNex.Client.Core.Services.NatTraversal.IceCandidateEnhancer>();

            // Register Port Mapper
            services.AddSingleton<IPortMapper, PortMapper>();

            // Register Hole Punch Coordinator
            services.AddSingleton<IHolePunchCoordinator, LorroNex.Client.Core.Services.NatTraversal.HolePunchCoordinator>();

            // Register NAT Keepalive Service
            services.AddSingleton<INatKeepaliveService, NatKeepaliveService>();

            // Register Adaptive Transport Service
            services.AddSingleton<IAdaptiveTransport, AdaptiveTransport>();

            // Register Network Change Detector
            services.AddSingleton<INetworkChangeDetector, LorroNex.Client.Core.Services.NatTraversal.NetworkChangeDetector>();

            // Register DERP Server Selector
            services.AddSingleton<IDerpServerSelector, LorroNex.Client.Core.Services.NatTraversal.DerpServerSelector>();

            // Register STUN Server Discovery
            services.AddSingleton<IStunServerDiscovery, LorroNex.Client.Core.Services.NatTraversal.StunServerDiscovery>();

            // Register KCP Transport
            services.AddSingleton<IKcpTransport, KcpTransport>();

            // Register TCP Transport Service
            services.AddSingleton<ITcpTransportService, TcpTransportService>();

            // Register WebSocket Transport Service
            services.AddSingleton<IWebSocketTransportService, WebSocketTransportService>();

            // Register Address Family Selector
            services.AddSingleton<IAddressFamilySelector, LorroNex.Client.Core.Services.NatTraversal.AddressFamilySelector>();

            // Register NAT Traversal Orchestrator
            // Note: No parameterless constructor - must be registered with factory
            services.AddSingleton<INatTraversalOrchestrator>(sp =>
            {
                var config = sp.GetRequiredService<IConfigService>();
                // This is a third separate IceServer list built from the same StunServers setting.
                var iceServers = config.Config.NatTraversal.StunServers.Select(url => new IceServer { Url = url }).ToList();
                // Each TURN entry maps Server to Url and Password to Credential. One IceServer is
                // produced per configured TURN server, in config order.
                var turnServers = config.Config.NatTraversal.TurnServers.Select(t => new IceServer
                {
                    Url = t.Server,
                    Username = t.Username,
                    Credential = t.Password
                }).ToList();
                // A null Network makes the lifted comparison false, and so does a ListenPort of 0
                // or below; either case falls back to 51820. For example, 41641 is kept, while 0
                // gives 51820.
                var listenPort = config.Config.Network?.ListenPort > 0 ? config.Config.Network.ListenPort : 51820;
                // Resolving these singletons here creates any that do not exist yet the first time
                // the orchestrator is requested. Their order does not matter, because each
                // resolves to a single instance.
                var natTypeDetector = sp.GetRequiredService<LorroNex.Client.Core.Services.NatTraversal.INatTypeDetector>();
                var iceCandidateEnhancer = sp.GetRequiredService<IIceCandidateEnhancer>();
                var portMapper = sp.GetRequiredService<IPortMapper>();
                var holePunchCoordinator = sp.GetRequiredService<IHolePunchCoordinator>();
                var natKeepaliveService = sp.GetRequiredService<INatKeepaliveService>();
                var adaptiveTransport = sp.GetRequiredService<IAdaptiveTransport>();
                var networkChangeDetector = sp.GetRequiredService<INetworkChangeDetector>();
                var derpServerSelector = sp.GetRequiredService<IDerpServerSelector>();
                var stunServerDiscovery = sp.GetRequiredService<IStunServerDiscovery>();
                var addressFamilySelector = sp.GetRequiredService<IAddressFamilySelector>();
                var kcpTransport = sp.GetRequiredService<IKcpTransport>();
                // GetService returns null instead of throwing when nothing is registered, and the
                // orchestrator then receives null. With AddLorroNexCore's registration above, it
                // resolves to TcpTransportService.
                var tcpTransportService = sp.GetService<ITcpTransportService>(); // Optional
                // Arguments are positional and must match the constructor's order. Network?.Cidr
                // and Network?.CidrV6 both pass null when Network is null.
                return new LorroNex.Client.Core.Services.NatTraversal.NatTraversalOrchestrator(sp.GetRequiredService<IClientStunClient>(), iceServers, turnServers, listenPort, natTypeDetector, iceCandidateEnhancer, portMapper, holePunchCoordinator, natKeepaliveService, adaptiveTransport, networkChangeDetector, derpServerSelector, stunServerDiscovery, addressFamilySelector, kcpTransport, config.Config.Network?.Cidr, config.Config.Network?.CidrV6, tcpTransportService);
            });

            // Register DERP Client for relay fallback
            // Note: IDerpClient interface for polymorphic DERP client access
            services.AddSingleton<DerpClient>(sp =>
            {
                var config = sp.GetRequiredService<IConfigService>();
                // Derp is dereferenced without a null check, while its Servers and CustomServers
                // lists are guarded below.
                var derpConfig = config.Config.Derp;

                // A null list is treated as empty. Built-in servers come first and custom servers
                // follow, with duplicates kept. Two built-ins and one custom server give three
                // entries in that order.
                var allServers = (derpConfig.Servers ?? new List<DerpServerConfig>())
                    .Concat(derpConfig.CustomServers ?? new List<DerpServerConfig>());
                // Copies each config entry field by field into a DerpServerInfo, so DerpClient
                // does not depend on the config type.
                var derpServers = allServers.Select(s => new DerpServerInfo
                {
                    Id = s.Id,
                    Name = s.Name,
                    Hostname = s.Hostname,
                    Port = s.Port,
                    WebSocketPort = s.WebSocketPort,
                    StunPort = s.StunPort,
                    Region = s.Region,
                    UseHttps = s.UseHttps,
                    IsRelayAnchor = s.IsRelayAnchor
                }).ToList();

                // Pass subprotocols from config, or null to use default behavior
                var subprotocols = derpConfig.Subprotocols != null && derpConfig.Subprotocols.Count > 0
                    ? derpConfig.Subprotocols
                    : null;

                // A missing Control section leaves certificate validation on, because the
                // null-coalesce yields false.
                var skipSslValidation = config.Config.Control?.SkipSslCertificateValidation ?? false;

                return new DerpClient(derpServers, skipSslValidation, subprotocols);
            });
            // IDerpClient forwards to the DerpClient singleton built above, so the interface and
            // concrete consumers share one client and its server list.
            services.AddSingleton<IDerpClient>(sp => sp.GetRequiredService<DerpClient>());

            // Register DERP Connection Pool
            services.AddSingleton<DerpConnectionPool>();

            // Register DERP Packet Relay
            services.AddSingleton<LorroNex.Client.Services.Derp.DerpPacketRelay>();

            // Start DERP metrics exporter (background service)
            services.AddHostedService<DerpMetricsExporter>();

            // Register TURN Client (RFC 5766)
            services.AddSingleton<TurnClient>();
            // Same forwarding pattern: ITurnClient and TurnClient resolve to one instance, which
            // TurnRelayStrategy later receives through the interface.
            services.AddSingleton<ITurnClient>(sp => sp.GetRequiredService<TurnClient>());

            // Register MagicDNS service for client-side name resolution
            services.AddSingleton<MagicDnsService>();

            // Register UserCredentialStore for login session persistence
            services.AddSingleton<UserCredentialStore>();

            // Register ClientAuthService
            services.AddSingleton<ClientAuthService>(sp =>
                new ClientAuthService(
                    sp.GetRequiredService<UserCredentialStore>(),
                    sp.GetService<IConfigService>()));

            // Register Exit Node service for routing internet traffic through VPN
            services.AddSingleton<ExitNodeService>();

            // Register Subnet Router service for advertising local subnets
            services.AddSingleton<SubnetRouterService>();

            // Register connection strategies with factory
            AddConnectionStrategies(services);

            // Returns the same collection so calls can be chained.
            return services;
        }

        /// <summary>
        /// Register all connection strategies with factory
        /// </summary>
        private static IServiceCollection AddConnectionStrategies(this IServiceCollection services)
        {
            // Register individual strategies
            services.AddSingleton<P2PDirectStrategy>();
            // INetworkManager is required and throws if absent. The NAT orchestrator and address
            // family selector are optional and may arrive as null, and the third constructor
            // argument is always passed as null.
            services.AddSingleton(sp => new PeerRelayStrategy(sp.GetRequiredService<INetworkManager>(), sp.GetService<INatTraversalOrchestrator>(), null, sp.GetService<IAddressFamilySelector>()));
            // Activated by the container, which picks a constructor it can satisfy from the
            // registered services.
            services.AddSingleton<DerpRelayStrategy>();
            services.AddSingleton<TurnRelayStrategy>(sp =>
            {
                var config = sp.GetRequiredService<IConfigService>();
                // Builds its own TURN list from config, mapped the same way as the orchestrator's,
                // so both see the same servers in separate lists.
                var turnServers = config.Config.NatTraversal.TurnServers.Select(t => new IceServer
                {
                    Url = t.Server,
                    Username = t.Username,
                    Credential = t.Password
                }).ToList();
                // The TURN client is optional via GetService. With AddLorroNexCore it resolves to
                // the TurnClient singleton through the ITurnClient forwarding above.
                return new TurnRelayStrategy(sp.GetRequiredService<INetworkManager>(), sp.GetService<ITurnClient>(), sp.GetService<INatTraversalOrchestrator>(), turnServers);
            });
            services.AddSingleton<WireGuardFallbackStrategy>();
            // The TCP transport and the NAT orchestrator are optional, so this strategy can be
            // built with null for either if they are not registered.
            services.AddSingleton<TcpDirectStrategy>(sp =>
                new TcpDirectStrategy(
                    sp.GetRequiredService<INetworkManager>(),
                    sp.GetService<ITcpTransportService>(),
                    sp.GetService<INatTraversalOrchestrator>()));
            // Mirrors the TCP strategy: only INetworkManager is required, and the WebSocket
            // transport may be null.
            services.AddSingleton<WebSocketTransportStrategy>(sp =>
                new WebSocketTransportStrategy(
                    sp.GetRequiredService<INetworkManager>(),
                    sp.GetService<IWebSocketTransportService>(),
                    sp.GetService<INatTraversalOrchestrator>()));

            // Register primary connection strategies
            services.AddSingleton<IConnectionStrategy>(sp => sp.GetRequiredService<P2PDirectStrategy>());
            // Together with the P2PDirectStrategy line above, these registrations fix the order in
            // which GetServices enumerates IConnectionStrategy: P2P direct, peer relay, TCP
            // direct, WebSocket, DERP, TURN, then WireGuard fallback. Reordering these lines
            // changes the order ConnectionStrategyFactory receives. Each entry forwards to the
            // concrete singleton, so enumeration returns the same instances as resolving each type
            // directly.
            services.AddSingleton<IConnectionStrategy>(sp => sp.GetRequiredService<PeerRelayStrategy>());
            services.AddSingleton<IConnectionStrategy>(sp => sp.GetRequiredService<TcpDirectStrategy>());
            services.AddSingleton<IConnectionStrategy>(sp => sp.GetRequiredService<WebSocketTransportStrategy>());
            services.AddSingleton<IConnectionStrategy>(sp => sp.GetRequiredService<DerpRelayStrategy>());
            services.AddSingleton<IConnectionStrategy>(sp => sp.GetRequiredService<TurnRelayStrategy>());
            services.AddSingleton<IConnectionStrategy>(sp => sp.GetRequiredService<WireGuardFallbackStrategy>());

            // Register strategy factory
            services.AddSingleton(sp => new ConnectionStrategyFactory(sp.GetServices<IConnectionStrategy>()));

            // Register SmartPathSelector with dependency injection
            services.AddSingleton(sp => new SmartPathSelector(
                sp.GetRequiredService<ConnectionStrategyFactory>(),
                sp.GetService<LorroNex.Client.Services.IConnectionQualityMonitor>(),
                sp.GetService<INatTraversalOrchestrator>(),
                sp.GetService<IAdaptiveTransport>()));

            // Register PeerConnectionManager with SmartPathSelector injection
            services.AddSingleton<IPeerConnectionManager>(sp => new PeerConnectionManager(
                sp.GetRequiredService<INetworkManager>(),
                sp.GetRequiredService<ConnectionStrategyFactory>(),
                sp.GetService<INatTraversalOrchestrator>(),
                sp.GetRequiredService<IConnectionStateMachineManager>(),
                sp.GetService<LorroNex.Client.Services.IConnectionQualityMonitor>(),
                sp.GetRequiredService<SmartPathSelector>()));

            // Returns the collection that AddLorroNexCore was given, though AddLorroNexCore
            // ignores this value.
            return services;
        }

        /// <summary>
        /// Register the network component orchestrator with a factory
        /// </summary>
        public static IServiceCollection AddNetworkOrchestrator(this IServiceCollection services)
        {
            // Register with factory to pass IServiceProvider
            services.AddSingleton(sp => new NetworkComponentOrchestrator(sp));

            // When both this method and AddLorroNexCore run, GetRequiredService returns the
            // NetworkComponentOrchestrator registered last. INetworkComponentOrchestrator forwards
            // to that same instance.
            return services;
        }
    }
}
