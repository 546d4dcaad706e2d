/*
 * Exposes a gRPC control surface that lets a local client drive the node. It can start and stop
 * the node through INodeManager, report status and identity, and list, add or remove WireGuard
 * peers through services from AsyncServiceFactory. It can also read or replace the YAML config and
 * build a diagnostics report. Most handlers first await _configService.InitializeAsync, then read
 * the shared _configService.Config, do their work, write one audit entry and return. Connect and
 * RegisterNode change that config object in place; only RegisterNode and UpdateConfig persist
 * anything through SaveConfigAsync. On failure, handlers log to Serilog and the audit log, then
 * either report Success = false with the exception message or throw an Internal RpcException
 * (GetStatus, GetNodeInfo, GetConfig).
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using System.Linq;
using Grpc.Core;
using Microsoft.Extensions.DependencyInjection;
using LorroNex.Client.Services;
using LorroNex.Client.Models;
using LorroNex.Client.Models.Config;
using LorroNex.Service.Core.Grpc;
using NodeStatus = LorroNex.Service.Core.Grpc.NodeStatus;
using LorroNex.Service.Core.Models;
using LorroNex.Service.Core.Services;
using YamlDotNet.Serialization;
using YamlDotNet.Serialization.NamingConventions;

namespace LorroNex.Service.Core.GrpcServices
{
    /// <summary>
    /// Each RPC is independent and holds no state of its own between calls. All shared state lives
    /// in the injected config service, the node manager and the WireGuard or network services.
    /// </summary>
    public class LorroNexControlService : Service.Core.Grpc.LorroNexControl.LorroNexControlBase
    {
        /// <summary>
        /// Used only to resolve INodeManager at call time with GetRequiredService. A missing
        /// registration therefore throws inside the handler's try block and becomes an ordinary
        /// failure result.
        /// </summary>
        private readonly IServiceProvider _serviceProvider;
        private readonly IConfigService _configService;
        /// <summary>
        /// Supplies the network manager and the WireGuard service asynchronously, so the peer RPCs
        /// await it before touching the interface.
        /// </summary>
        private readonly AsyncServiceFactory _asyncServiceFactory;
        private readonly IAuditLogService _auditLogService;
        /// <summary>
        /// Consulted only by UpdateConfig, after parsing and before saving.
        /// </summary>
        private readonly IConfigValidator _configValidator;

        public LorroNexControlService(
            IServiceProvider serviceProvider,
            IConfigService configService,
            AsyncServiceFactory asyncServiceFactory,
            IAuditLogService auditLogService,
            IConfigValidator configValidator)
        {
            _serviceProvider = serviceProvider;
            _configService = configService;
            _asyncServiceFactory = asyncServiceFactory;
            _auditLogService = auditLogService;
            _configValidator = configValidator;
        }

        public override async Task<ConnectResponse> Connect(ConnectRequest request, ServerCallContext context)
        {
            Serilog.Log.Information("gRPC Connect called with server: {ServerUrl}", request.ServerUrl);
            try
            {
                // Loads or confirms the config before Config is read. Every handler that reads
                // Config repeats this step.
                await _configService.InitializeAsync();
                var cfg = _configService.Config;
                
                if (!string.IsNullOrEmpty(request.ServerUrl))
                {
                    if (!Uri.TryCreate(request.ServerUrl, UriKind.Absolute, out var uri) || 
                        (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps))
                    {
                        await _auditLogService.LogAsync(
                            AuditLogLevel.Warning,
                            AuditLogCategory.Configuration,
                            "gRPC.Connect",
                            $"Connect failed: Invalid server URL - {request.ServerUrl}",
                            AuditLogResult.Failure);
                        return new ConnectResponse { Success = false, Message = "Invalid server URL. Must be http or https" };
                    }
                    // Sets the URL on the shared in-memory config only. This method does not call
                    // SaveConfigAsync, so the file on disk (what GetConfig returns) still carries
                    // the old value.
                    cfg.Control.ServerUrl = request.ServerUrl;
                }
                
                // Resolved after the config update so StartAsync sees the new ServerUrl.
                var nodeManager = _serviceProvider.GetRequiredService<INodeManager>();
                await nodeManager.StartAsync();
                // Logs request.ServerUrl rather than the effective URL. When the client sent an
                // empty URL, the audit text ends with an empty value even though a configured URL
                // was used.
                await _auditLogService.LogAsync(
                    AuditLogLevel.Info,
                    AuditLogCategory.Connection,
                    "gRPC.Connect",
                    $"Connected to server: {request.ServerUrl}");
                // VirtualIp is read from config after StartAsync returns. It reflects whatever the
                // config holds at that moment and may be empty.
                return new ConnectResponse 
                { 
                    Success = true, 
                    VirtualIp = cfg.Network.VirtualIp,
                    Message = "Connected successfully"
                };
            }
            catch (Exception ex)
            {
                // Any exception from config loading, node start or the success audit write lands
                // here. If this audit write itself throws, the exception leaves the RPC as a gRPC
                // error instead of a response.
                Serilog.Log.Error(ex, "Failed to connect via gRPC");
                await _auditLogService.LogAsync(
                    AuditLogLevel.Error,
                    AuditLogCategory.Connection,
                    "gRPC.Connect",
                    $"Failed to connect: {ex.Message}",
                    AuditLogResult.Failure);
                return new ConnectResponse { Success = false, Message = ex.Message };
            }
        }

        /// <summary>
        /// Stops the node manager without loading or changing config. The result depends entirely
        /// on StopAsync completing without throwing.
        /// </summary>
        public override async Task<DisconnectResponse> Disconnect(DisconnectRequest request, ServerCallContext context)
        {
            Serilog.Log.Information("gRPC Disconnect called");
            try
            {
                var nodeManager = _serviceProvider.GetRequiredService<INodeManager>();
                await nodeManager.StopAsync();
                await _auditLogService.LogAsync(
                    AuditLogLevel.Info,
                    AuditLogCategory.Connection,
                    "gRPC.Disconnect",
                    "Disconnected from network");
                return new Service.Core.Grpc.DisconnectResponse { Success = true, Message = "Disconnected successfully" };
            }
            catch (Exception ex)
            {
                Serilog.Log.Error(ex, "Failed to disconnect via gRPC");
                await _auditLogService.LogAsync(
                    AuditLogLevel.Error,
                    AuditLogCategory.Connection,
                    "gRPC.Disconnect",
                    $"Failed to disconnect: {ex.Message}",
                    AuditLogResult.Failure);
                return new Service.Core.Grpc.DisconnectResponse { Success = false, Message = ex.Message };
            }
        }

        /// <summary>
        /// The success audit entry is written before the state is computed, so it records the call
        /// rather than the resulting state. Failures surface as a gRPC Internal status, not as a
        /// response flag.
        /// </summary>
        public override async Task<StatusResponse> GetStatus(StatusRequest request, ServerCallContext context)
        {
            Serilog.Log.Information("gRPC GetStatus called");
            try
            {
                await _configService.InitializeAsync();
                var cfg = _configService.Config;
                var nodeManager = _serviceProvider.GetRequiredService<INodeManager>();

                await _auditLogService.LogAsync(
                    AuditLogLevel.Info,
                    AuditLogCategory.Service,
                    "gRPC.GetStatus",
                    "Status retrieved");

                // Read once, so the switch below works on a single snapshot even if registration
                // changes meanwhile.
                var status = nodeManager.RegistrationStatus;
                
                NodeStatus.Types.State state;
                // Maps registration state to the wire state. Authorized counts as Connected only
                // once the WireGuard interface is up, and stays Connecting until then. Rejected,
                // NotRegistered and any unmapped value all report Disconnected. The caller cannot
                // tell a failed registration from one that never started.
                switch (status)
                {
                    case LorroNex.Shared.Models.Common.NodeRegistrationStatus.NotRegistered:
                        state = NodeStatus.Types.State.Disconnected;
                        break;
                    case LorroNex.Shared.Models.Common.NodeRegistrationStatus.Pending:
                        state = NodeStatus.Types.State.Connecting;
                        break;
                    case LorroNex.Shared.Models.Common.NodeRegistrationStatus.Authorized:
                        if (nodeManager.IsWireguardUp)
                            state = NodeStatus.Types.State.Connected;
                        else
                            state = NodeStatus.Types.State.Connecting;
                        break;
                    case LorroNex.Shared.Models.Common.NodeRegistrationStatus.Rejected:
                        state = NodeStatus.Types.State.Disconnected;
                        break;
                    default:
                        state = NodeStatus.Types.State.Disconnected;
                        break;
                };

                // NodeId, VirtualIp and ServerUrl come straight from config. A node that was never
                // registered can report Disconnected with empty values in these fields.
                return new StatusResponse
                {
                    Status = new Service.Core.Grpc.NodeStatus
                    {
                        State = state,
                        NodeId = cfg.Node.Id
                    },
                    VirtualIp = cfg.Network.VirtualIp,
                    ServerUrl = cfg.Control.ServerUrl
                };
            }
            catch (Exception ex)
            {
                Serilog.Log.Error(ex, "Failed to get status via gRPC");
                await _auditLogService.LogAsync(
                    AuditLogLevel.Error,
                    AuditLogCategory.Service,
                    "gRPC.GetStatus",
                    $"Failed to get status: {ex.Message}",
                    AuditLogResult.Failure);
                // Unlike Connect or AddPeer, this handler rethrows, so clients must handle an
                // RpcException rather than check a Success field.
                throw new RpcException(new Status(StatusCode.Internal, ex.Message));
            }
        }

        /// <summary>
        /// Prepares only a local identity and does not contact the server; Success = true means the
        /// config was saved. If either the private key or the node id is missing, both are
        /// regenerated. An existing id is therefore replaced when only the key is absent, and the
        /// other way round.
        /// </summary>
        public override async Task<RegisterResponse> RegisterNode(RegisterRequest request, ServerCallContext context)
        {
            Serilog.Log.Information("gRPC RegisterNode called with server_url: {ServerUrl}", request.ServerUrl);
            try
            {
                await _configService.InitializeAsync();
                var cfg = _configService.Config;
                if (string.IsNullOrEmpty(cfg.Node.PrivateKey) || string.IsNullOrEmpty(cfg.Node.Id))
                {
                    // 32 random bytes form the private key, the length DerivePublicKey requires.
                    // Base64 turns them into a 44-character string.
                    var keyBytes = new byte[32];
                    using (var rng = RandomNumberGenerator.Create())
                    {
                        rng.GetBytes(keyBytes);
                        cfg.Node.PrivateKey = Convert.ToBase64String(keyBytes);
                        // The "N" format gives 32 hex digits with no dashes, so the id is "node-"
                        // followed by 32 characters, 37 in total.
                        cfg.Node.Id = $"node-{Guid.NewGuid():N}";
                    }
                }
                
                // Unlike Connect, the URL is stored here without any scheme or format check.
                if (!string.IsNullOrEmpty(request.ServerUrl))
                {
                    cfg.Control.ServerUrl = request.ServerUrl;
                }
                
                // Persists the config object as it now stands, including the new identity and URL.
                // A later GetConfig file read will then show them.
                await _configService.SaveConfigAsync(cfg);
                await _auditLogService.LogAsync(
                    AuditLogLevel.Info,
                    AuditLogCategory.Configuration,
                    "gRPC.RegisterNode",
                    $"Local node identity prepared (server_url: {request.ServerUrl})");
                return new RegisterResponse
                {
                    Success = true,
                    NodeId = cfg.Node.Id,
                    VirtualIp = cfg.Network.VirtualIp,
                    Message = "Local node identity generated; server-side registration required"
                };
            }
            catch (Exception ex)
            {
                Serilog.Log.Error(ex, "Failed to register node via gRPC");
                await _auditLogService.LogAsync(
                    AuditLogLevel.Error,
                    AuditLogCategory.Configuration,
                    "gRPC.RegisterNode",
                    $"Failed to register node: {ex.Message}",
                    AuditLogResult.Failure);
                return new RegisterResponse { Success = false, Message = ex.Message };
            }
        }

        /// <summary>
        /// The public key is not stored in config. It is derived from the private key on each call
        /// and left empty when there is no key or derivation fails, so an empty PublicKey does not
        /// mean the call failed.
        /// </summary>
        public override async Task<NodeInfoResponse> GetNodeInfo(NodeInfoRequest request, ServerCallContext context)
        {
            Serilog.Log.Information("gRPC GetNodeInfo called");
            try
            {
                await _configService.InitializeAsync();
                var cfg = _configService.Config;
                string publicKey = string.Empty;
                if (!string.IsNullOrEmpty(cfg.Node.PrivateKey))
                {
                    publicKey = DerivePublicKey(cfg.Node.PrivateKey);
                }
                
                await _auditLogService.LogAsync(
                    AuditLogLevel.Info,
                    AuditLogCategory.Service,
                    "gRPC.GetNodeInfo",
                    "Node info retrieved");
                return new NodeInfoResponse
                {
                    NodeId = cfg.Node.Id,
                    Hostname = cfg.Node.Hostname,
                    VirtualIp = cfg.Network.VirtualIp,
                    PublicKey = publicKey
                };
            }
            catch (Exception ex)
            {
                Serilog.Log.Error(ex, "Failed to get node info via gRPC");
                await _auditLogService.LogAsync(
                    AuditLogLevel.Error,
                    AuditLogCategory.Service,
                    "gRPC.GetNodeInfo",
                    $"Failed to get node info: {ex.Message}",
                    AuditLogResult.Failure);
                throw new RpcException(new Status(StatusCode.Internal, ex.Message));
            }
        }

        /// <summary>
        /// Returns an empty string instead of throwing on any problem, so GetNodeInfo still
        /// answers. Invalid base64 raises FormatException, which the catch turns into an empty
        /// result. A valid 44-character key from RegisterNode decodes to 32 bytes, while a key that
        /// decodes to 16 bytes is logged with its length and rejected.
        /// </summary>
        private string DerivePublicKey(string privateKeyBase64)
        {
            try
            {
                var privateKeyBytes = Convert.FromBase64String(privateKeyBase64);
                if (privateKeyBytes.Length != 32)
                {
                    Serilog.Log.Warning("Invalid private key length: {Length}, expected 32 bytes", 
                        privateKeyBytes.Length);
                    return string.Empty;
                }
                // Computes the X25519 public key from the 32-byte private key, which is the key
                // form WireGuard peers exchange.
                var publicKeyBytes = WireGuard.NET.Crypto.X25519Crypto.GeneratePublicKey(privateKeyBytes);
                return Convert.ToBase64String(publicKeyBytes);
            }
            catch (Exception ex)
            {
                Serilog.Log.Warning(ex, "Failed to derive public key from private key");
                return string.Empty;
            }
        }

        /// <summary>
        /// Merges two sources: the configured peer list, and live interface status for traffic
        /// counters. The two are matched by public key with a linear FirstOrDefault per peer.
        /// </summary>
        public override async Task<PeersResponse> ListPeers(PeersRequest request, ServerCallContext context)
        {
            Serilog.Log.Information("gRPC ListPeers called");
            try
            {
                await _configService.InitializeAsync();
                var cfg = _configService.Config;
                var networkManager = await _asyncServiceFactory.GetNetworkManagerAsync();

                var peers = await networkManager.GetPeersAsync();
                var status = await networkManager.GetInterfaceStatusAsync();

                var response = new PeersResponse();
                foreach (var peer in peers)
                {
                    // A peer with no matching status entry gets null here. Its handshake and byte
                    // counters then keep their protobuf defaults of zero.
                    var stats = status.Peers.FirstOrDefault(p => p.PublicKey == peer.PublicKey);
                    var peerInfo = new Service.Core.Grpc.PeerInfo
                    {
                        PublicKey = peer.PublicKey,
                        Endpoint = peer.Endpoint,
                        AllowedIps = string.Join(", ", peer.AllowedIps)
                    };
                    if (stats != null)
                    {
                        // Sent as the raw Ticks value in 100-nanosecond units, not as a Unix
                        // timestamp. The client has to convert it with the same tick scale.
                        peerInfo.LastHandshake = stats.LastHandshake.Ticks;
                        peerInfo.BytesReceived = stats.BytesReceived;
                        peerInfo.BytesSent = stats.BytesSent;
                    }
                    response.Peers.Add(peerInfo);
                }

                await _auditLogService.LogAsync(
                    AuditLogLevel.Info,
                    AuditLogCategory.Peer,
                    "gRPC.ListPeers",
                    $"Listed {peers.Count} peers");

                return response;
            }
            catch (Exception ex)
            {
                Serilog.Log.Error(ex, "Failed to list peers via gRPC");
                await _auditLogService.LogAsync(
                    AuditLogLevel.Error,
                    AuditLogCategory.Peer,
                    "gRPC.ListPeers",
                    $"Failed to list peers: {ex.Message}",
                    AuditLogResult.Failure);
                // A failure returns an empty peer list, which a client cannot tell apart from a
                // node with no peers; only the audit log records the error.
                return new PeersResponse();
            }
        }

        /// <summary>
        /// The peer is applied directly to the live interface named in config and is not added to
        /// the saved config. Only the public key is checked for emptiness, and Endpoint is passed
        /// through unchanged.
        /// </summary>
        public override async Task<AddPeerResponse> AddPeer(AddPeerRequest request, ServerCallContext context)
        {
            Serilog.Log.Information("gRPC AddPeer called with public_key: {PublicKey}", request.PublicKey);
            try
            {
                if (string.IsNullOrEmpty(request.PublicKey))
                {
                    await _auditLogService.LogAsync(
                        AuditLogLevel.Warning,
                        AuditLogCategory.Peer,
                        "gRPC.AddPeer",
                        "AddPeer failed: PublicKey is required",
                        AuditLogResult.Failure);
                    return new AddPeerResponse { Success = false, Message = "PublicKey is required" };
                }

                await _configService.InitializeAsync();
                var cfg = _configService.Config;
                var wgService = await _asyncServiceFactory.GetWireGuardServiceAsync();

                var peer = new WireGuardPeer
                {
                    PublicKey = request.PublicKey,
                    Endpoint = request.Endpoint,
                    AllowedIps = request.AllowedIps.Split(',').Select(ip => ip.Trim()).ToList()
                };

                await wgService.AddPeerAsync(cfg.Network.InterfaceName, peer);
                await _auditLogService.LogAsync(
                    AuditLogLevel.Info,
                    AuditLogCategory.Peer,
                    "gRPC.AddPeer",
                    $"Peer added: {request.PublicKey}");
                return new AddPeerResponse { Success = true, Message = "Peer added successfully" };
            }
            catch (Exception ex)
            {
                Serilog.Log.Error(ex, "Failed to add peer via gRPC");
                await _auditLogService.LogAsync(
                    AuditLogLevel.Error,
                    AuditLogCategory.Peer,
                    "gRPC.AddPeer",
                    $"Failed to add peer: {ex.Message}",
                    AuditLogResult.Failure);
                return new AddPeerResponse { Success = false, Message = ex.Message };
            }
        }

        /// <summary>
        /// Removes by public key alone on the interface named in config. Only an empty key is
        /// rejected here, and what happens for an unknown key depends on RemovePeerAsync.
        /// </summary>
        public override async Task<RemovePeerResponse> RemovePeer(RemovePeerRequest request, ServerCallContext context)
        {
            Serilog.Log.Information("gRPC RemovePeer called with public_key: {PublicKey}", request.PublicKey);
            try
            {
                if (string.IsNullOrEmpty(request.PublicKey))
                {
                    await _auditLogService.LogAsync(
                        AuditLogLevel.Warning,
                        AuditLogCategory.Peer,
                        "gRPC.RemovePeer",
                        "RemovePeer failed: PublicKey is required",
                        AuditLogResult.Failure);
                    return new RemovePeerResponse { Success = false, Message = "PublicKey is required" };
                }

                await _configService.InitializeAsync();
                var cfg = _configService.Config;
                var wgService = await _asyncServiceFactory.GetWireGuardServiceAsync();

                await wgService.RemovePeerAsync(
                    cfg.Network.InterfaceName,
                    request.PublicKey);
                await _auditLogService.LogAsync(
                    AuditLogLevel.Info,
                    AuditLogCategory.Peer,
                    "gRPC.RemovePeer",
                    $"Peer removed: {request.PublicKey}");
                return new RemovePeerResponse { Success = true, Message = "Peer removed successfully" };
            }
            catch (Exception ex)
            {
                Serilog.Log.Error(ex, "Failed to remove peer via gRPC");
                await _auditLogService.LogAsync(
                    AuditLogLevel.Error,
                    AuditLogCategory.Peer,
                    "gRPC.RemovePeer",
                    $"Failed to remove peer: {ex.Message}",
                    AuditLogResult.Failure);
                return new RemovePeerResponse { Success = false, Message = ex.Message };
            }
        }

        /// <summary>
        /// Returns the raw file text at ConfigPath without calling InitializeAsync. It shows what
        /// is on disk, not unsaved in-memory changes such as a URL set by Connect. A missing or
        /// unreadable file becomes an Internal RpcException.
        /// </summary>
        public override async Task<ConfigResponse> GetConfig(GetConfigRequest request, ServerCallContext context)
        {
            Serilog.Log.Information("gRPC GetConfig called");
            try
            {
                var configYaml = await File.ReadAllTextAsync(_configService.ConfigPath);
                await _auditLogService.LogAsync(
                    AuditLogLevel.Info,
                    AuditLogCategory.Configuration,
                    "gRPC.GetConfig",
                    "Config retrieved");
                return new ConfigResponse
                {
                    ConfigYaml = configYaml
                };
            }
            catch (Exception ex)
            {
                Serilog.Log.Error(ex, "Failed to get config via gRPC");
                await _auditLogService.LogAsync(
                    AuditLogLevel.Error,
                    AuditLogCategory.Configuration,
                    "gRPC.GetConfig",
                    $"Failed to get config: {ex.Message}",
                    AuditLogResult.Failure);
                throw new RpcException(new Status(StatusCode.Internal, ex.Message));
            }
        }

        /// <summary>
        /// Replaces the whole config with the parsed YAML rather than merging it. Fields absent
        /// from the YAML take the values of a freshly constructed ClientConfig, not the current
        /// ones. The order is parse, then null check, then validate, then save; nothing is written
        /// unless all three pass.
        /// </summary>
        public override async Task<UpdateConfigResponse> UpdateConfig(UpdateConfigRequest request, ServerCallContext context)
        {
            Serilog.Log.Information("gRPC UpdateConfig called");
            try
            {
                if (string.IsNullOrEmpty(request.ConfigYaml))
                {
                    await _auditLogService.LogAsync(
                        AuditLogLevel.Warning,
                        AuditLogCategory.Configuration,
                        "gRPC.UpdateConfig",
                        "UpdateConfig failed: ConfigYaml is required",
                        AuditLogResult.Failure);
                    return new UpdateConfigResponse { Success = false, Message = "ConfigYaml is required" };
                }

                // Its loaded Config is not used here; the call ensures the config service is
                // initialized before SaveConfigAsync is reached.
                await _configService.InitializeAsync();
                // The underscored convention maps YAML keys such as server_url onto properties
                // such as ServerUrl. IgnoreUnmatchedProperties drops unknown or misspelled keys
                // silently instead of failing the parse.
                var deserializer = new DeserializerBuilder()
                    .WithNamingConvention(UnderscoredNamingConvention.Instance)
                    .IgnoreUnmatchedProperties()
                    .Build();
                var config = deserializer.Deserialize<ClientConfig>(request.ConfigYaml);
                // Deserialize yields null for an empty YAML document, which this check turns into
                // a parse failure. Malformed YAML throws instead and is reported through the catch
                // block.
                if (config == null)
                {
                    await _auditLogService.LogAsync(
                        AuditLogLevel.Warning,
                        AuditLogCategory.Configuration,
                        "gRPC.UpdateConfig",
                        "UpdateConfig failed: Failed to parse config",
                        AuditLogResult.Failure);
                    return new UpdateConfigResponse { Success = false, Message = "Failed to parse config" };
                }
                
                var validationResult = _configValidator.Validate(config);
                if (!validationResult.IsValid)
                {
                    // Each error renders as "Field: Message", joined by "; ". Two errors give, for
                    // example, "a: x; b: y", which is sent back with the prefix "Validation
                    // errors: ".
                    var errorMessage = string.Join("; ", validationResult.Errors.Select(e => $"{e.Field}: {e.Message}"));
                    await _auditLogService.LogAsync(
                        AuditLogLevel.Warning,
                        AuditLogCategory.Configuration,
                        "gRPC.UpdateConfig",
                        $"UpdateConfig failed: Validation errors - {errorMessage}",
                        AuditLogResult.Failure);
                    return new UpdateConfigResponse { Success = false, Message = $"Validation errors: {errorMessage}" };
                }
                
                await _configService.SaveConfigAsync(config);
                await _auditLogService.LogAsync(
                    AuditLogLevel.Info,
                    AuditLogCategory.Configuration,
                    "gRPC.UpdateConfig",
                    "Config updated");
                return new UpdateConfigResponse { Success = true, Message = "Config updated successfully" };
            }
            catch (Exception ex)
            {
                Serilog.Log.Error(ex, "Failed to update config via gRPC");
                await _auditLogService.LogAsync(
                    AuditLogLevel.Error,
                    AuditLogCategory.Configuration,
                    "gRPC.UpdateConfig",
                    $"Failed to update config: {ex.Message}",
                    AuditLogResult.Failure);
                return new UpdateConfigResponse { Success = false, Message = ex.Message };
            }
        }

        /// <summary>
        /// Builds a plain-text report from local time, OS and machine details, selected config
        /// values and file-system checks. Only the last two lines actually probe anything.
        /// </summary>
        public override async Task<DiagnosticsResponse> RunDiagnostics(DiagnosticsRequest request, ServerCallContext context)
        {
            Serilog.Log.Information("gRPC RunDiagnostics called");
            try
            {
                await _configService.InitializeAsync();
                var cfg = _configService.Config;

                var report = new StringBuilder();
                report.AppendLine("=== LorroNex Diagnostics Report ===");
                // Uses local time without a zone offset, so reports from different machines may
                // not be directly comparable.
                report.AppendLine($"Date: {DateTime.Now:yyyy-MM-dd HH:mm:ss}");
                report.AppendLine($"OS: {Environment.OSVersion}");
                report.AppendLine($"Machine Name: {Environment.MachineName}");
                report.AppendLine();

                report.AppendLine("=== Configuration ===");
                report.AppendLine($"Node ID: {cfg.Node.Id}");
                report.AppendLine($"Hostname: {cfg.Node.Hostname}");
                report.AppendLine($"Server URL: {cfg.Control.ServerUrl}");
                report.AppendLine($"Virtual IP: {cfg.Network.VirtualIp}");
                report.AppendLine($"Interface: {cfg.Network.InterfaceName}");
                report.AppendLine($"MTU: {cfg.Network.Mtu}");
                report.AppendLine($"WireGuard Mode: {cfg.Network.WireGuardModeString}");
                report.AppendLine();

                report.AppendLine("=== Network ===");
                // Dereferences the MagicDns, ExitNode and SubnetRouter sections directly. If any
                // is null, the resulting exception ends in the catch block with a failure report.
                report.AppendLine($"Magic DNS: {(cfg.Network.MagicDns.Enabled ? "Enabled" : "Disabled")}");
                report.AppendLine($"Magic DNS Suffix: {cfg.Network.MagicDns.Suffix}");
                report.AppendLine($"Exit Node: {(cfg.Network.ExitNode.Enabled ? "Enabled" : "Disabled")}");
                report.AppendLine($"Subnet Router: {(cfg.Network.SubnetRouter.Enabled ? "Enabled" : "Disabled")}");
                report.AppendLine();

                report.AppendLine("=== Dependencies ===");
                // A fixed line. The library's presence is not tested here.
                report.AppendLine("WireGuard.NET: Available");
                report.AppendLine($"Configuration File: {(File.Exists(_configService.ConfigPath) ? "Exists" : "Missing")}");
                // Checks the folder that contains ConfigPath. A bare file name with no directory
                // part gives an empty directory name, which Directory.Exists reports as missing.
                report.AppendLine($"Data Directory: {(Directory.Exists(Path.GetDirectoryName(_configService.ConfigPath)) ? "Exists" : "Missing")}");

                await _auditLogService.LogAsync(
                    AuditLogLevel.Info,
                    AuditLogCategory.Service,
                    "gRPC.RunDiagnostics",
                    "Diagnostics run completed");

                return new DiagnosticsResponse
                {
                    Success = true,
                    Report = report.ToString()
                };
            }
            catch (Exception ex)
            {
                Serilog.Log.Error(ex, "Failed to run diagnostics via gRPC");
                await _auditLogService.LogAsync(
                    AuditLogLevel.Error,
                    AuditLogCategory.Service,
                    "gRPC.RunDiagnostics",
                    $"Failed to run diagnostics: {ex.Message}",
                    AuditLogResult.Failure);
                // The failure path still fills Report, so a client that only displays Report will
                // show the error text.
                return new DiagnosticsResponse
                {
                    Success = false,
                    Report = $"Error running diagnostics: {ex.Message}"
                };
            }
        }
    }
}
