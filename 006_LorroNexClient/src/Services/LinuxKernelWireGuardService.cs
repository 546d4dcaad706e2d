using System.Collections.Concurrent;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using LorroNex.Client.Middleware.Traffic;
using LorroNex.Client.Models;
using WireGuard.NET;
using Serilog;

namespace LorroNex.Client.Services;

/// <summary>
/// Linux kernel WireGuard service using native wg/wg-quick tools
/// </summary>
public class LinuxKernelWireGuardService : BaseWireGuardService
{
    private readonly string _wgQuickPath;
    private readonly bool _wgQuickAvailable;
    private readonly Dictionary<string, string> _interfaceConfigPaths = new();
    private readonly Dictionary<string, WireGuardInterfaceConfig> _interfaceConfigs = new();

    // DERP local relay: injected DERP packets are routed via local UDP loopback
    // to be received by kernel WireGuard on a virtual interface.
    private System.Action<string, byte[], byte[]>? _derpPacketHandler;
    private CancellationTokenSource? _relayCts;

    // Per-peer local relay sockets. Each DERP peer gets its own UDP receive loop
    // so we can attribute outbound packets (kernel WG -> relayPort)
    // back to the correct DERP peer pubkey even when multiple peers transit.
    private readonly ConcurrentDictionary<string, UdpClient> _peerRelaySockets =
        new(StringComparer.OrdinalIgnoreCase);

    // Reverse lookup: relay port -> DERP peer pubkey (Base64).
    private readonly ConcurrentDictionary<int, string> _relayPortToPeerKey = new();

    // Map: peer public key (Base64) -> raw key bytes.
    private readonly ConcurrentDictionary<string, byte[]> _peerPublicKeyMap = new(
        StringComparer.OrdinalIgnoreCase);

    // Session age guard: if a peer already has an established loopback (DERP)
    // session younger than this, changing the endpoint triggers a handshake
    // rollback. Skip endpoint update for recently-connected DERP peers.
    private static readonly TimeSpan RecentDerpSessionGuardWindow = TimeSpan.FromSeconds(30);
    private static readonly TimeSpan SessionEstablishedWindow = TimeSpan.FromSeconds(180); // WireGuard ~2-3min rekey

    /// <summary>
    /// Tracks per-peer traffic snapshots for heuristic rx/tx time detection.
    /// Key: "interfaceName|publicKeyBase64"
    /// </summary>
    private readonly ConcurrentDictionary<string, (long PrevRx, long PrevTx, DateTime LastRxChange, DateTime LastTxChange)>
        _peerTrafficTracker = new(StringComparer.Ordinal);

    public LinuxKernelWireGuardService(string configPath) : base(configPath)
    {
        _wgQuickPath = FindWireGuardTool("wg-quick");
        // A path that is not rooted or does not exist counts as wg-quick unavailable. Bring-up and
        // tear-down then use raw ip/wg commands.
        _wgQuickAvailable = Path.IsPathRooted(_wgQuickPath) && File.Exists(_wgQuickPath);
        Log.Information("LinuxKernelWireGuardService initialized, wg={WgPath}, wg-quick={WgQuickPath}, wgQuickAvailable={WgQuickAvailable}", _wgPath, _wgQuickPath, _wgQuickAvailable);
    }

    /// <inheritdoc/>
    public override async Task<bool> IsWireGuardAvailableAsync()
    {
        if (!RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
        {
            Log.Warning("Linux kernel WireGuard mode is only supported on Linux");
            return false;
        }

        // Check if wg tool exists
        if (!await CheckToolAvailableAsync(_wgPath, "--help"))
        {
            Log.Warning("wg tool not found. Install: apt install wireguard-tools");
            return false;
        }

        // Check if kernel module is loaded
        if (!await IsKernelModuleLoadedAsync())
        {
            Log.Warning("WireGuard kernel module not loaded. Try: modprobe wireguard");
            return false;
        }

        return true;
    }

    /// <inheritdoc/>
    public override async Task CreateInterfaceAsync(string interfaceName, WireGuardInterfaceConfig config)
    {
        if (_disposed)
        {
            throw new ObjectDisposedException(nameof(LinuxKernelWireGuardService));
        }

        Log.Information("Creating Linux kernel WireGuard interface {InterfaceName}", interfaceName);

        // The name is validated before it becomes part of a file path and command lines.
        if (!ProcessHelper.IsValidInterfaceName(interfaceName))
        {
            throw new ArgumentException($"Invalid interface name: {interfaceName}", nameof(interfaceName));
        }

        // Generate wg-quick config
        var configContent = await GenerateConfigAsync(interfaceName, config);

        // Write config to file
        var wireGuardConfigDir = Path.Combine(_configPath, "wireguard");
        Directory.CreateDirectory(wireGuardConfigDir);
        // The file is <config>/wireguard/<iface>.conf and is overwritten when the interface is
        // created again.
        var configPath = Path.Combine(wireGuardConfigDir, $"{interfaceName}.conf");
        await File.WriteAllTextAsync(configPath, configContent);

        Log.Information("WireGuard config written to {ConfigPath}", configPath);

        // The stored config is what the raw-command fallback, route setup and listen-port fallback
        // read later.
        lock (_lock)
        {
            _interfaceConfigPaths[interfaceName] = configPath;
            _interfaceConfigs[interfaceName] = config;
        }

        Log.Information("Linux kernel WireGuard interface {InterfaceName} config created", interfaceName);
    }

    /// <inheritdoc/>
    public override async Task DeleteInterfaceAsync(string interfaceName)
    {
        if (_disposed)
        {
            throw new ObjectDisposedException(nameof(LinuxKernelWireGuardService));
        }

        Log.Information("Deleting Linux kernel WireGuard interface {InterfaceName}", interfaceName);

        // Ensure interface is down
        try
        {
            // A failure to stop is only logged, so the config file and entries are still removed.
            if (await InterfaceExistsAsync(interfaceName))
            {
                await SetInterfaceDownAsync(interfaceName);
            }
        }
        catch (Exception ex)
        {
            Log.Warning(ex, "Error stopping interface {InterfaceName} during deletion", interfaceName);
        }

        lock (_lock)
        {
            if (_interfaceConfigPaths.TryGetValue(interfaceName, out var configPath))
            {
                try
                {
                    if (File.Exists(configPath))
                    {
                        SecureDeleteFile(configPath);
                        Log.Information("Securely deleted config file: {ConfigPath}", configPath);
                    }
                }
                catch (Exception ex)
                {
                    Log.Warning(ex, "Error deleting config file: {ConfigPath}", configPath);
                }

                // The entry is removed even when deleting the file failed.
                _interfaceConfigPaths.Remove(interfaceName);
            }

            _interfaceConfigs.Remove(interfaceName);
        }

        Log.Information("Linux kernel WireGuard interface {InterfaceName} deleted", interfaceName);
    }

    /// <inheritdoc/>
    public override async Task<bool> InterfaceExistsAsync(string interfaceName)
    {
        if (_disposed)
        {
            throw new ObjectDisposedException(nameof(LinuxKernelWireGuardService));
        }

        if (!ProcessHelper.IsValidInterfaceName(interfaceName))
        {
            return false;
        }

        return await CheckInterfaceExistsViaCommandAsync(interfaceName);
    }

    /// <inheritdoc/>
    public override async Task AddPeerAsync(string interfaceName, WireGuardPeer peer)
    {
        if (_disposed)
        {
            throw new ObjectDisposedException(nameof(LinuxKernelWireGuardService));
        }

        Log.Information("Adding peer to Linux kernel WireGuard interface {InterfaceName}", interfaceName);

        if (!ProcessHelper.IsValidInterfaceName(interfaceName))
        {
            throw new ArgumentException($"Invalid interface name: {interfaceName}", nameof(interfaceName));
        }

        if (string.IsNullOrEmpty(peer.Endpoint) && _relayCts != null)
        {
            RegisterDerpPeer(peer.PublicKey, interfaceName);
            if (_peerRelaySockets.TryGetValue(peer.PublicKey, out var relaySocket))
            {
                int port = ((System.Net.IPEndPoint)relaySocket.Client.LocalEndPoint!).Port;
                peer.Endpoint = $"127.0.0.1:{port}";
            }
        }

        // The relay endpoint is filled in before the session guard runs. For a relayed peer the
        // guard therefore compares the old and new relay ports.
        var peerArgs = BuildPeerArgs(PreparePeerArgsPreservingLiveSession(interfaceName, peer));
        var result = await RunCommandAsync(_wgPath, $"set {interfaceName} {peerArgs}");

        if (result.ExitCode != 0)
        {
            throw new InvalidOperationException($"Failed to add peer to {interfaceName}: {result.Error}");
        }

        OnPeerAdded(new WireGuardPeerAddedEventArgs
        {
            InterfaceName = interfaceName,
            PublicKey = peer.PublicKey,
            Endpoint = peer.Endpoint
        });

        Log.Information("Peer added to Linux kernel WireGuard interface {InterfaceName}", interfaceName);
    }

    /// <inheritdoc/>
    public override async Task RemovePeerAsync(string interfaceName, string publicKey)
    {
        if (_disposed)
        {
            throw new ObjectDisposedException(nameof(LinuxKernelWireGuardService));
        }

        Log.Information("Removing peer from Linux kernel WireGuard interface {InterfaceName}", interfaceName);

        if (!ProcessHelper.IsValidInterfaceName(interfaceName))
        {
            throw new ArgumentException($"Invalid interface name: {interfaceName}", nameof(interfaceName));
        }

        // The key is validated because it is placed directly into the wg command line.
        if (!ProcessHelper.IsValidBase64Key(publicKey))
        {
            throw new ArgumentException("Invalid public key format", nameof(publicKey));
        }

        var result = await RunCommandAsync(_wgPath, $"set {interfaceName} peer {publicKey} remove");

        if (result.ExitCode != 0)
        {
            throw new InvalidOperationException($"Failed to remove peer from {interfaceName}: {result.Error}");
        }

        // Clean up traffic tracker for this peer
        _peerTrafficTracker.TryRemove($"{interfaceName}|{publicKey}", out _);

        Log.Information("Peer removed from Linux kernel WireGuard interface {InterfaceName}", interfaceName);
    }

    /// <inheritdoc/>
    public override async Task UpdatePeerAsync(string interfaceName, WireGuardPeer peer)
    {
        if (_disposed)
        {
            throw new ObjectDisposedException(nameof(LinuxKernelWireGuardService));
        }

        Log.Debug("Updating peer in Linux kernel WireGuard interface {InterfaceName}", interfaceName);

        if (!ProcessHelper.IsValidInterfaceName(interfaceName))
        {
            throw new ArgumentException($"Invalid interface name: {interfaceName}", nameof(interfaceName));
        }

        if (string.IsNullOrEmpty(peer.Endpoint) && _relayCts != null)
        {
            // RegisterDerpPeer is skipped when a socket already exists, so updates do not refresh
            // the stored key bytes.
            if (!_peerRelaySockets.ContainsKey(peer.PublicKey))
            {
                RegisterDerpPeer(peer.PublicKey, interfaceName);
            }
            if (_peerRelaySockets.TryGetValue(peer.PublicKey, out var relaySocket))
            {
                int port = ((System.Net.IPEndPoint)relaySocket.Client.LocalEndPoint!).Port;
                peer.Endpoint = $"127.0.0.1:{port}";
            }
        }

        var peerArgs = BuildPeerArgs(PreparePeerArgsPreservingLiveSession(interfaceName, peer));
        var result = await RunCommandAsync(_wgPath, $"set {interfaceName} {peerArgs}");

        if (result.ExitCode != 0)
        {
            throw new InvalidOperationException($"Failed to update peer on {interfaceName}: {result.Error}");
        }

        Log.Debug("Peer updated in Linux kernel WireGuard interface {InterfaceName}", interfaceName);
    }

    /// <inheritdoc/>
    public override async Task<List<WireGuardPeer>> GetPeersAsync(string interfaceName)
    {
        if (_disposed)
        {
            throw new ObjectDisposedException(nameof(LinuxKernelWireGuardService));
        }
        return await GetPeersFromNativeCommandAsync(interfaceName);
    }

    /// <inheritdoc/>
    public override async Task<WireGuardInterfaceStatus> GetInterfaceStatusAsync(string interfaceName)
    {
        if (_disposed)
        {
            throw new ObjectDisposedException(nameof(LinuxKernelWireGuardService));
        }

        if (!ProcessHelper.IsValidInterfaceName(interfaceName))
        {
            // Invalid names report a down status here instead of throwing, unlike the mutating
            // methods.
            return new WireGuardInterfaceStatus { Name = interfaceName, IsUp = false };
        }

        var result = await RunCommandAsync(_wgPath, $"show {interfaceName}");

        if (result.ExitCode != 0)
        {
            return new WireGuardInterfaceStatus
            {
                Name = interfaceName,
                IsUp = false
            };
        }

        return ParseDetailedNativeStatus(interfaceName, result.Output);
    }

    /// <inheritdoc/>
    public override async Task SetInterfaceUpAsync(string interfaceName)
    {
        if (_disposed)
        {
            throw new ObjectDisposedException(nameof(LinuxKernelWireGuardService));
        }

        Log.Information("Bringing up Linux kernel WireGuard interface {InterfaceName}", interfaceName);

        if (!ProcessHelper.IsValidInterfaceName(interfaceName))
        {
            throw new ArgumentException($"Invalid interface name: {interfaceName}", nameof(interfaceName));
        }

        string? configPath;
        lock (_lock)
        {
            if (!_interfaceConfigPaths.TryGetValue(interfaceName, out configPath))
            {
                throw new InvalidOperationException($"No config found for interface {interfaceName}. Call CreateInterfaceAsync first.");
            }
        }

        if (!File.Exists(configPath))
        {
            throw new InvalidOperationException($"Config file not found: {configPath}");
        }

        if (_wgQuickAvailable)
        {
            var result = await RunCommandAsync(_wgQuickPath, $"up {configPath}");

            if (result.ExitCode != 0)
            {
                // These two errors point to a leftover interface or address and lead to
                // delete-and-recreate. Any other failure goes straight to raw commands. Either way
                // ConfigurePostUpAsync runs next, unless the raw bring-up throws.
                if (result.Error.Contains("already exists") || result.Error.Contains("Address already assigned"))
                {
                    Log.Warning("Interface {InterfaceName} may already be up, attempting recovery", interfaceName);
                    await RecoverInterfaceAsync(interfaceName, configPath);
                }
                else
                {
                    Log.Warning("wg-quick up failed ({Error}), falling back to raw wg/ip commands (OpenWrt-compatible mode)", result.Error);
                    await BringUpViaRawCommandsAsync(interfaceName);
                }
            }
        }
        else
        {
            Log.Information("wg-quick not found, bringing up {InterfaceName} via raw wg/ip commands (OpenWrt-compatible mode)", interfaceName);
            await BringUpViaRawCommandsAsync(interfaceName);
        }

        await ConfigurePostUpAsync(interfaceName);

        Log.Information("Linux kernel WireGuard interface {InterfaceName} is up", interfaceName);
    }

    /// <inheritdoc/>
    public override async Task SetInterfaceDownAsync(string interfaceName)
    {
        if (_disposed)
        {
            throw new ObjectDisposedException(nameof(LinuxKernelWireGuardService));
        }

        Log.Information("Bringing down Linux kernel WireGuard interface {InterfaceName}", interfaceName);

        if (!ProcessHelper.IsValidInterfaceName(interfaceName))
        {
            throw new ArgumentException($"Invalid interface name: {interfaceName}", nameof(interfaceName));
        }

        try
        {
            // Relay state is held per service, not per interface, so bringing down any interface
            // ends every relay loop and clears all peer sockets and key maps. The token is
            // cancelled before the sockets are closed, and closing a socket ends its pending
            // ReceiveAsync. Afterwards _relayCts is null, so peers added later get no relay socket
            // until SetDerpPacketHandler runs again.
            _relayCts?.Cancel();
            _relayCts?.Dispose();
            _relayCts = null;

            foreach (var kv in _peerRelaySockets)
            {
                try
                {
                    kv.Value.Close();
                    kv.Value.Dispose();
                }
                catch (Exception ex)
                {
                    Serilog.Log.Debug(ex, "[LinuxKernelWG] Error closing relay socket");
                }
            }
            _peerRelaySockets.Clear();
            _relayPortToPeerKey.Clear();
            _peerPublicKeyMap.Clear();
        }
        catch (Exception ex)
        {
            Serilog.Log.Debug(ex, "[LinuxKernelWG] Error cleaning up DERP resources");
        }

        string? configPath;
        lock (_lock)
        {
            _interfaceConfigPaths.TryGetValue(interfaceName, out configPath);
        }

        if (configPath != null && File.Exists(configPath) && _wgQuickAvailable)
        {
            var result = await RunCommandAsync(_wgQuickPath, $"down {configPath}");
            if (result.ExitCode != 0)
            {
                Log.Warning("wg-quick down failed for {InterfaceName}: {Error}, trying ip link del fallback", interfaceName, result.Error);
                await FallbackDeleteInterfaceAsync(interfaceName);
            }
        }
        else
        {
            await FallbackDeleteInterfaceAsync(interfaceName);
        }

        Log.Information("Linux kernel WireGuard interface {InterfaceName} is down", interfaceName);
    }

    /// <inheritdoc/>
    public override Task<string> GetActualInterfaceNameAsync(string interfaceName)
    {
        return Task.FromResult(interfaceName);
    }

    /// <inheritdoc/>
    public override void SetDerpPacketHandler(string interfaceName, Action<string, byte[], byte[]> handler)
    {
        // There is one handler for the whole service, so the last registration wins for every
        // interface. It is set before the relay starts so that loops started later forward to it.
        _derpPacketHandler = handler;
        StartDerpLocalRelay(interfaceName);
        Log.Information("DERP packet handler registered for kernel WireGuard interface {InterfaceName}", interfaceName);
    }

    private void StartDerpLocalRelay(string interfaceName)
    {
        try
        {
            // Replacing the CTS cancels the loops started under the previous one.
            var oldCts = _relayCts;
            if (oldCts != null)
            {
                oldCts.Cancel();
                oldCts.Dispose();
            }

            _relayCts = new CancellationTokenSource();

            // Peers that already hold a relay socket get a new loop under the new token.
            var relayToken = _relayCts.Token;
            foreach (var kv in _peerRelaySockets)
            {
                var peerKey = kv.Key;
                var peerSocket = kv.Value;
                _ = Task.Run(() => DerpPeerRelayLoop(interfaceName, peerKey, peerSocket, relayToken), relayToken);
            }

            Log.Information("DERP local relay system initialized for kernel WireGuard interface {InterfaceName}", interfaceName);
        }
        catch (Exception ex)
        {
            Log.Error(ex, "Failed to start DERP local relay for interface {InterfaceName}", interfaceName);
        }
    }

    /// <summary>
    /// Per-DERP-peer UDP receive loop.
    /// Listens for packets that kernel WireGuard sends to this peer's dedicated relay socket and forwards
    /// them to the DERP packet handler, attributing them to the correct peer.
    /// </summary>
    private async Task DerpPeerRelayLoop(string interfaceName, string peerKeyBase64, UdpClient relaySocket, CancellationToken cancellationToken)
    {
        int port = ((IPEndPoint)relaySocket.Client.LocalEndPoint!).Port;
        Log.Information("DERP peer relay started for {Key}... on 127.0.0.1:{Port}",
            peerKeyBase64[..Math.Min(20, peerKeyBase64.Length)], port);

        while (!cancellationToken.IsCancellationRequested)
        {
            try
            {
                var datagram = await relaySocket.ReceiveAsync(cancellationToken);
                var packet = datagram.Buffer;

                // Datagrams shorter than 4 bytes are dropped without forwarding.
                if (packet.Length < 4)
                {
                    continue;
                }

                // Forward to DERP handler using this peer's identity.
                if (_derpPacketHandler != null && _peerPublicKeyMap.TryGetValue(peerKeyBase64, out var peerKeyBytes))
                {
                    string headerStr = packet.Length >= 4
                        ? $"{packet[0]:X2} {packet[1]:X2} {packet[2]:X2} {packet[3]:X2}"
                        : "N/A";
                    _derpPacketHandler(interfaceName, peerKeyBytes, packet);
                    Serilog.Log.Debug("DERP peer relay: forwarded {Size} bytes from kernel WG to DERP for peer {PeerKey}..., header=[{Header}]",
                        packet.Length, peerKeyBase64[..Math.Min(20, peerKeyBase64.Length)], headerStr);
                }
                else
                {
                    Log.Warning("DERP peer relay: received {Size} bytes but no handler or pubkey for peer {PeerKey}..., handler={HasHandler}",
                        packet.Length, peerKeyBase64[..Math.Min(20, peerKeyBase64.Length)], _derpPacketHandler != null);
                }
            }
            catch (OperationCanceledException)
            {
                // Cancellation and a closed or disposed socket under a pending receive all end the
                // loop.
                break;
            }
            catch (ObjectDisposedException)
            {
                break;
            }
            catch (SocketException sex) when (sex.SocketErrorCode == SocketError.Interrupted)
            {
                break;
            }
            catch (Exception ex)
            {
                Serilog.Log.Debug(ex, "DERP peer relay receive error for {Key}...",
                    peerKeyBase64[..Math.Min(20, peerKeyBase64.Length)]);
                // Other receive errors pause 100 ms before retrying, so a persistent error does
                // not spin the loop.
                await Task.Delay(100, cancellationToken);
            }
        }

        Log.Information("DERP peer relay stopped for {Key}... on port {Port}",
            peerKeyBase64[..Math.Min(20, peerKeyBase64.Length)], port);
    }

    /// <summary>
    /// Reverse lookup: relay port -> peer pubkey (Base64).
    /// </summary>
    private string? FindPeerKeyByRelayPort(int port)
    {
        _relayPortToPeerKey.TryGetValue(port, out var key);
        return key;
    }

    /// <summary>
    /// Allocate a dedicated UDP relay socket for a DERP peer and
    /// register it in the per-peer maps. Idempotent: calling twice with the
    /// same key is a no-op.
    /// </summary>
    public void RegisterDerpPeer(string peerPublicKeyBase64, string interfaceName)
    {
        if (string.IsNullOrEmpty(peerPublicKeyBase64)) return;

        try
        {
            // Key bytes are stored before the relay check, so a peer registered while the relay is
            // down is still known to TryGetPeerKeyBase64. A decode failure lands in the catch and
            // no socket is created.
            _peerPublicKeyMap[peerPublicKeyBase64] = Convert.FromBase64String(peerPublicKeyBase64);

            if (_peerRelaySockets.ContainsKey(peerPublicKeyBase64))
            {
                return;
            }

            // Without a relay CTS no socket is allocated, and callers then find no relay socket
            // for the peer.
            if (_relayCts == null) return; // Relay loop not running yet

            // Port 0 lets the OS pick a free port, and the receive buffer is 2 MiB. The socket and
            // its port reverse entry are recorded before the loop starts, so lookups succeed as
            // soon as this method returns.
            var relaySocket = new UdpClient(0);
            relaySocket.Client.ReceiveBufferSize = 2 * 1024 * 1024;
            int port = ((IPEndPoint)relaySocket.Client.LocalEndPoint!).Port;
            _peerRelaySockets[peerPublicKeyBase64] = relaySocket;
            _relayPortToPeerKey[port] = peerPublicKeyBase64;

            var ct = _relayCts.Token;
            var iface = interfaceName;
            var key = peerPublicKeyBase64;
            // Each peer loop gets the token of the relay CTS that is current at registration.
            // Cancelling that CTS ends every loop started under it.
            _ = Task.Run(() => DerpPeerRelayLoop(iface, key, relaySocket, ct), ct);

            Log.Information("DERP peer relay registered for {Key}... on 127.0.0.1:{Port}",
                peerPublicKeyBase64[..Math.Min(20, peerPublicKeyBase64.Length)], port);
        }
        catch (Exception ex)
        {
            Log.Warning(ex, "Failed to register DERP peer {Key}...",
                peerPublicKeyBase64[..Math.Min(20, peerPublicKeyBase64.Length)]);
        }
    }

    /// <summary>
    /// Tear down the relay socket for a specific DERP peer.
    /// </summary>
    public void UnregisterDerpPeer(string peerPublicKeyBase64, string interfaceName)
    {
        if (string.IsNullOrEmpty(peerPublicKeyBase64)) return;

        if (_peerRelaySockets.TryRemove(peerPublicKeyBase64, out var relaySocket))
        {
            try
            {
                int port = ((IPEndPoint)relaySocket.Client.LocalEndPoint!).Port;
                _relayPortToPeerKey.TryRemove(port, out _);
                relaySocket.Close();
                relaySocket.Dispose();
            }
            catch (Exception ex)
            {
                Serilog.Log.Debug(ex, "[LinuxKernelWG] Error removing peer relay socket for {Key}",
                    peerPublicKeyBase64[..12]);
            }
        }

        _peerPublicKeyMap.TryRemove(peerPublicKeyBase64, out _);
        Log.Debug("Unregistered DERP peer {Key}...", peerPublicKeyBase64[..Math.Min(20, peerPublicKeyBase64.Length)]);
    }

    /// <inheritdoc/>
    public override void InjectDerpPacket(string interfaceName, string peerPublicKey, byte[] packet)
    {
        if (packet == null || packet.Length == 0) return;

        try
        {
            // The destination is the interface's kernel listen port, not a relay port. A result of
            // zero or below drops the packet.
            int listenPort = GetInterfaceListenPort(interfaceName);
            if (listenPort <= 0)
            {
                Log.Warning("Cannot inject DERP packet: no listen port for interface {InterfaceName}", interfaceName);
                return;
            }

            // An unknown key is added to the key map as given. If it is not valid Base64 this is
            // only logged, and injection goes on with the string key.
            string? peerKeyBase64 = TryGetPeerKeyBase64(peerPublicKey);
            if (peerKeyBase64 == null)
            {
                peerKeyBase64 = peerPublicKey;
                try { _peerPublicKeyMap.TryAdd(peerKeyBase64, Convert.FromBase64String(peerKeyBase64)); }
                catch (Exception ex) { Serilog.Log.Debug(ex, "[LinuxKernelWG] Invalid Base64 peer key: {Key}", peerKeyBase64!.Substring(0, Math.Min(12, peerKeyBase64!.Length))); }
            }

            // Skip injection entirely when no relay socket is registered for this peer.
            // Relaying to the shared listenPort risks polluting the kernel WG endpoint
            // roaming at 127.0.0.1:listenPort, which breaks direct-endpoint peer handshakes
            // (WireGuard roams to a loopback endpoint and silently drops direct-peer traffic).
            UdpClient? destSocket = null;
            bool injectedViaPeerRelay = false;

            if (_relayCts != null && !string.IsNullOrEmpty(peerKeyBase64))
            {
                EnsureDerpPeerEndpoint(interfaceName, peerKeyBase64);
                // When EnsureDerpPeerEndpoint has just registered a new relay socket, this lookup
                // finds it. The packet is then still sent from the new port, although the kernel
                // endpoint has not yet been re-set to it.
                if (_peerRelaySockets.TryGetValue(peerKeyBase64, out var relaySocket))
                {
                    destSocket = relaySocket;
                    injectedViaPeerRelay = true;
                }
            }

            if (destSocket == null)
            {
                // No per-peer relay yet (e.g., kernel WG still bringing up, or
                // the relay is not running). Skip injection;
                // the subsequent peer sync loop will call UpdatePeerAsync which
                // will set endpoint=127.0.0.1:<port>, after which subsequent
                // injected packets go to the peer's dedicated relay socket.
                Log.Warning("[LinuxKernelWG] skipping DERP injection (peer {Key} has no relay socket, relay not ready) to avoid endpoint roaming pollution",
                    peerKeyBase64[..Math.Min(20, peerKeyBase64.Length)]);
                return;
            }

            destSocket.Send(packet, packet.Length, new IPEndPoint(IPAddress.Loopback, listenPort));

            string headerStr = packet.Length >= 4
                ? $"{packet[0]:X2} {packet[1]:X2} {packet[2]:X2} {packet[3]:X2}"
                : "N/A";
            Serilog.Log.Information("Injected DERP packet via UDP to 127.0.0.1:{Port}, size={Size}, header=[{Header}], via={Via}",
                listenPort, packet.Length, headerStr, injectedViaPeerRelay ? "relay" : "shared");
        }
        catch (Exception ex)
        {
            Log.Warning(ex, "Failed to inject DERP packet via UDP for interface {InterfaceName}", interfaceName);
        }
    }

    /// <summary>
    /// Returns the given key if it is already known in the peer key map.
    /// Returns null if no matching peer is known.
    /// </summary>
    private string? TryGetPeerKeyBase64(string peerPublicKey)
    {
        if (_peerPublicKeyMap.ContainsKey(peerPublicKey))
            return peerPublicKey;
        return null;
    }

    /// <summary>
    /// Re-sets the per-peer endpoint to the peer's dedicated relay port.
    /// If no relay socket is registered yet, one is registered and the endpoint
    /// is left to the next peer update.
    /// </summary>
    private void EnsureDerpPeerEndpoint(string interfaceName, string peerKeyBase64)
    {
        // Register a relay socket first if there is none yet.
        if (!_peerRelaySockets.TryGetValue(peerKeyBase64, out var relaySocket))
        {
            RegisterDerpPeer(peerKeyBase64, interfaceName);
            return;
        }

        // Verify the peer is actually present on the kernel interface before
        // re-setting the endpoint. Otherwise `wg set ... peer X endpoint ...`
        // may create a partial peer entry (no allowed-ips)
        // that races with the subsequent full-peer sync and breaks the real
        // peer's handshake.
        if (!ProcessHelper.IsValidInterfaceName(interfaceName))
        {
            return;
        }

        try
        {
            var peersResult = RunCommandSync(_wgPath, $"show {interfaceName} peers");
            // A non-zero exit and a missing key both skip the re-set. The key must match a listed
            // line exactly after trimming.
            if (peersResult.ExitCode != 0
                || !peersResult.Output.Split('\n', StringSplitOptions.RemoveEmptyEntries)
                    .Any(l => l.Trim() == peerKeyBase64))
            {
                Serilog.Log.Debug("Skip DERP endpoint re-set: peer {Key}... not present on {InterfaceName}, waiting for full peer sync",
                    peerKeyBase64[..Math.Min(20, peerKeyBase64.Length)], interfaceName);
                return;
            }

            // The endpoint is the peer's own relay port, the same one its injected packets are
            // sent from.
            int port = ((System.Net.IPEndPoint)relaySocket.Client.LocalEndPoint!).Port;
            var result = RunCommandSync(_wgPath,
                $"set {interfaceName} peer {peerKeyBase64} endpoint 127.0.0.1:{port}");
            if (result.ExitCode != 0)
            {
                Serilog.Log.Warning("Failed to re-set DERP peer endpoint: {Error}", result.Error);
            }
        }
        catch (Exception ex)
        {
            Serilog.Log.Debug(ex, "Failed to ensure DERP peer endpoint for {Key}...",
                peerKeyBase64[..Math.Min(20, peerKeyBase64.Length)]);
        }
    }

    /// <summary>
    /// Returns the WireGuard listen port for the given interface.
    /// </summary>
    private int GetInterfaceListenPort(string interfaceName)
    {
        if (!ProcessHelper.IsValidInterfaceName(interfaceName))
        {
            return 0;
        }

        try
        {
            // Read actual listen port from kernel using wg native command
            var result = RunCommandSync(_wgPath, $"show {interfaceName} listen-port");
            // The kernel value is read first because a config without ListenPort lets the kernel
            // choose one, so the configured value may be 0. It falls back to the configured port,
            // then to 51820, WireGuard's default port.
            if (result.ExitCode == 0 && int.TryParse(result.Output.Trim(), out var port))
            {
                return port;
            }
        }
        catch (Exception ex)
        {
            Log.Debug(ex, "Failed to get listen port for {InterfaceName}", interfaceName);
        }

        // Fallback: use configured port from in-memory config
        lock (_lock)
        {
            if (_interfaceConfigs.TryGetValue(interfaceName, out var config) && config.ListenPort > 0)
            {
                return config.ListenPort;
            }
        }

        // Last resort: default WireGuard port
        return 51820;
    }

    /// <inheritdoc/>
    /// <summary>
    /// Returns per-peer transport status using kernel WireGuard native wg command.
    /// Uses `wg show {iface} dump` to get handshake, endpoint, and transfer stats.
    /// </summary>
    public override PeerTransportStatus? GetPeerTransportStatus(string interfaceName, string publicKey)
    {
        try
        {
            var snapshot = TryGetPeerSnapshot(interfaceName, publicKey);
            if (snapshot == null)
            {
                return null;
            }

            var now = DateTime.UtcNow;
            var lastHandshakeTime = snapshot.LastHandshakeUnix > 0
                ? DateTimeOffset.FromUnixTimeSeconds(snapshot.LastHandshakeUnix).UtcDateTime
                : DateTime.MinValue;

            // A handshake counts as live for 180 seconds. Example: a handshake 100 s ago gives
            // HasTransport true, while one 200 s ago gives false. A handshake value of 0 means
            // none and maps to DateTime.MinValue.
            bool hasTransport = snapshot.LastHandshakeUnix > 0
                && (now - lastHandshakeTime) < SessionEstablishedWindow;

            // DERP detection via loopback endpoint (127.0.0.1 / ::1)
            bool hasDerpEp = IsLoopbackEndpoint(snapshot.Endpoint);

            // Heuristic: detect rx/tx times by comparing with previous stats
            var key = $"{interfaceName}|{publicKey}";
            // On the first call for a key the baseline is zero, so any nonzero counter sets that
            // time to now. Times move only when a counter grows between calls, so their resolution
            // is the caller's call interval. The key format must match the one RemovePeerAsync
            // clears.
            var (prevRx, prevTx, prevRxTime, prevTxTime) = _peerTrafficTracker.GetOrAdd(key,
                _ => (0L, 0L, DateTime.MinValue, DateTime.MinValue));

            DateTime rxTime = snapshot.RxBytes > prevRx ? now : prevRxTime;
            DateTime txTime = snapshot.TxBytes > prevTx ? now : prevTxTime;

            _peerTrafficTracker[key] = (snapshot.RxBytes, snapshot.TxBytes, rxTime, txTime);

            return new PeerTransportStatus
            {
                HasTransport = hasTransport,
                IsDerpConnected = hasDerpEp,
                LastHandshake = lastHandshakeTime,
                LastRxTime = rxTime,
                LastTxTime = txTime,
                IsEstablished = hasTransport && snapshot.RxBytes > 0 && snapshot.TxBytes > 0
            };
        }
        catch (Exception ex)
        {
            Serilog.Log.Debug(ex, "Failed to get peer transport status from kernel WireGuard for {PublicKey}", publicKey);
            return null;
        }
    }

    /// <summary>
    /// Reads an atomic snapshot of kernel WG state for a single peer via `wg show {iface} dump`.
    /// Returns null if interface/peer not found.
    /// </summary>
    private KernelPeerSnapshot? TryGetPeerSnapshot(string interfaceName, string publicKey)
    {
        // Reject anything that could be interpreted as wg command injection.
        if (!ProcessHelper.IsValidInterfaceName(interfaceName))
        {
            return null;
        }

        if (string.IsNullOrEmpty(publicKey))
        {
            return null;
        }

        var dumpResult = RunCommandAsync(_wgPath,
            $"show {interfaceName} dump").GetAwaiter().GetResult();

        if (dumpResult.ExitCode != 0)
        {
            return null;
        }

        return ParsePeerSnapshotFromDump(dumpResult.Output, publicKey);
    }

    /// <summary>
    /// Parses `wg show {iface} dump` output and returns snapshot for the given peer pubkey.
    /// Dump format per peer line: pubkey, preshared-key, endpoint, allowed-ips,
    /// latest-handshake, transfer-rx, transfer-tx, persistent-keepalive (tab-separated).
    /// </summary>
    internal static KernelPeerSnapshot? ParsePeerSnapshotFromDump(string dumpOutput, string publicKey)
    {
        if (string.IsNullOrEmpty(dumpOutput) || string.IsNullOrEmpty(publicKey))
        {
            return null;
        }

        var lines = dumpOutput.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
        foreach (var line in lines)
        {
            var parts = line.Split('\t');
            // Peer lines are those with exactly eight tab-separated fields whose first field
            // matches the key ordinally. The interface line has a different field count and is
            // skipped. A field that fails to parse keeps its default of 0.
            if (parts.Length != 8 || !string.Equals(parts[0].Trim(), publicKey, StringComparison.Ordinal))
            {
                continue;
            }

            var snapshot = new KernelPeerSnapshot();
            var rawEndpoint = parts[2].Trim();
            // "(none)" or an empty field leaves Endpoint null, and IsLoopbackEndpoint treats null
            // as not loopback.
            if (rawEndpoint != "(none)" && rawEndpoint.Length > 0)
            {
                snapshot.Endpoint = rawEndpoint;
            }
            if (long.TryParse(parts[4].Trim(), out var hs))
            {
                snapshot.LastHandshakeUnix = hs;
            }
            if (long.TryParse(parts[5].Trim(), out var rx))
            {
                snapshot.RxBytes = rx;
            }
            if (long.TryParse(parts[6].Trim(), out var tx))
            {
                snapshot.TxBytes = tx;
            }
            return snapshot;
        }

        return null;
    }

    private static bool IsLoopbackEndpoint(string? endpoint)
    {
        return endpoint != null && (
            endpoint.StartsWith("127.0.0.1:", StringComparison.Ordinal) ||
            endpoint.StartsWith("[::1]:", StringComparison.Ordinal));
    }

    /// <summary>
    /// Minimal snapshot of kernel WG peer state: endpoint, handshake, and transfer counters.
    /// </summary>
    internal sealed class KernelPeerSnapshot
    {
        public string? Endpoint { get; set; }
        public long LastHandshakeUnix { get; set; }
        public long RxBytes { get; set; }
        public long TxBytes { get; set; }
    }

    /// <summary>
    /// Applies a session-age guard for DERP relay changes.
    /// If the peer already has a fresh loopback (DERP) session, re-binding endpoint
    /// can trigger a handshake rollback and break ping/connectivity. Keep current
    /// session endpoint in that case.
    /// </summary>
    private WireGuardPeer PreparePeerArgsPreservingLiveSession(string interfaceName, WireGuardPeer peer)
    {
        // An empty endpoint has nothing to guard. Any failure in the check below also falls back
        // to applying the endpoint as given.
        if (string.IsNullOrEmpty(peer.Endpoint))
        {
            return peer;
        }

        try
        {
            var snapshot = TryGetPeerSnapshot(interfaceName, peer.PublicKey);
            if (snapshot == null || !IsLoopbackEndpoint(snapshot.Endpoint))
            {
                return peer;
            }

            if (snapshot.LastHandshakeUnix <= 0)
            {
                return peer;
            }

            var age = DateTime.UtcNow - DateTimeOffset.FromUnixTimeSeconds(snapshot.LastHandshakeUnix).UtcDateTime;
            if (age >= RecentDerpSessionGuardWindow)
            {
                return peer;
            }

            // Same endpoint: no change needed.
            if (string.Equals(snapshot.Endpoint, peer.Endpoint, StringComparison.OrdinalIgnoreCase))
            {
                return peer;
            }

            // Recent DERP session with different endpoint – keep current session, drop endpoint change.
            Serilog.Log.Debug("Peer {Key}... has recent DERP session ({Age}s ago), not changing endpoint",
                peer.PublicKey[..Math.Min(20, peer.PublicKey.Length)], (int)age.TotalSeconds);

            // The copy carries every field except Endpoint, so no endpoint reaches BuildPeerArgs.
            // Keys, allowed IPs and keepalive are still applied.
            return new WireGuardPeer
            {
                PublicKey = peer.PublicKey,
                PresharedKey = peer.PresharedKey,
                AllowedIps = peer.AllowedIps,
                PersistentKeepalive = peer.PersistentKeepalive
            };
        }
        catch (Exception ex)
        {
            Serilog.Log.Debug(ex, "DERP session endpoint guard check failed for {Key}..., applying endpoint as-is",
                peer.PublicKey[..Math.Min(20, peer.PublicKey.Length)]);
            return peer;
        }
    }

    /// <summary>
    /// Kernel WireGuard does not expose a .NET WireGuardDevice object.
    /// </summary>
    public override WireGuard.NET.WireGuardDevice? GetDevice(string interfaceName)
    {
        return null; // Kernel mode has no .NET device object
    }

    /// <summary>
    /// Sets traffic statistics middleware for polling mode.
    /// In kernel WireGuard, traffic is polled from `wg show {iface} transfer`
    /// rather than via packet middleware injection.
    /// </summary>
    public override void SetTrafficMiddleware(ITrafficStatisticsMiddleware middleware)
    {
        _trafficMiddleware = middleware;
        Log.Information("Traffic statistics middleware attached to LinuxKernelWireGuardService (polling mode)");
    }

    /// <summary>
    /// Starts a background timer that periodically polls `wg show {iface} transfer`
    /// and reports traffic deltas to the attached middleware.
    /// </summary>
    public override void StartTrafficPolling(string interfaceName, int intervalSeconds = 5)
    {
        // Polling starts only if middleware was attached first. The first poll runs one interval
        // after start, not immediately.
        if (_trafficMiddleware == null) return;

        _trafficPollTimer = new Timer(_ =>
        {
            PollKernelTrafficStats(interfaceName);
        }, null, TimeSpan.FromSeconds(intervalSeconds), TimeSpan.FromSeconds(intervalSeconds));

        Log.Information("Kernel traffic polling started for interface {InterfaceName} every {Interval}s",
            interfaceName, intervalSeconds);
    }

    private async Task<bool> IsKernelModuleLoadedAsync()
    {
        try
        {
            // Method 1 (preferred): Check /sys/module/wireguard exists
            // This works when kernel module is built-in (CONFIG_WIREGUARD=y)
            // or loaded as module without /proc/modules entry
            if (Directory.Exists("/sys/module/wireguard"))
            {
                Log.Debug("WireGuard kernel module detected via /sys/module/wireguard");
                return true;
            }

            // Method 2: Check /proc/modules - no process spawn
            // Note: On some systems, wireguard may be built-in and not appear here
            try
            {
                // StartsWith also matches any module whose name begins with "wireguard".
                if (File.ReadLines("/proc/modules").Any(l => l.StartsWith("wireguard", StringComparison.Ordinal)))
                {
                    Log.Debug("WireGuard kernel module detected via /proc/modules");
                    return true;
                }
            }
            catch (Exception ex)
            {
                Log.Debug(ex, "Failed to read /proc/modules, continuing with command-based probes");
            }

            // Method 3: Check via lsmod
            var lsmodResult = await RunCommandAsync("lsmod", "");
            if (lsmodResult.ExitCode == 0 && lsmodResult.Output.Contains("wireguard"))
            {
                return true;
            }

            // Method 4: Dry-run modprobe (works on OpenWrt and other non-systemd distros)
            var modprobeDryRun = await RunCommandAsync("modprobe", "-n --first-time wireguard");
            if (modprobeDryRun.ExitCode == 0)
            {
                Log.Information("WireGuard kernel module available but not loaded, attempting to load");
                var load = await RunCommandAsync("modprobe", "wireguard");
                return load.ExitCode == 0;
            }

            // Method 5: Check dkms status (some distros use DKMS for WireGuard)
            var dkmsResult = await RunCommandAsync("dkms", "status wireguard");
            // Any dkms output counts as available even though the module is not confirmed as
            // loaded.
            if (dkmsResult.ExitCode == 0 && !string.IsNullOrEmpty(dkmsResult.Output))
            {
                Log.Information("WireGuard DKMS module detected: {Status}", dkmsResult.Output.Trim());
                return true;
            }

            // Method 6: Check cat /sys/module/wireguard/version
            var catResult = await RunCommandAsync("cat", "/sys/module/wireguard/version");
            if (catResult.ExitCode == 0)
            {
                Log.Information("WireGuard kernel module version: {Version}", catResult.Output.Trim());
                return true;
            }

            return false;
        }
        catch (Exception ex)
        {
            Log.Debug(ex, "Error checking WireGuard kernel module status");
            return false;
        }
    }

    private async Task<bool> CheckToolAvailableAsync(string toolPath, string testArgs)
    {
        try
        {
            var result = await RunCommandAsync(toolPath, testArgs);
            // wg --help and wg-quick help both return non-zero on some systems,
            // but we just need to confirm the binary exists and can execute.
            return result.ExitCode == 0 || result.ExitCode == 1;
        }
        catch
        {
            return false;
        }
    }

    private async Task ConfigurePostUpAsync(string interfaceName)
    {
        try
        {
            // Ensure MTU is set correctly
            var mtuResult = await RunCommandAsync("ip", $"link set mtu 1280 up dev {interfaceName}");
            if (mtuResult.ExitCode != 0)
            {
                Log.Warning("Failed to set MTU for {InterfaceName}: {Error}", interfaceName, mtuResult.Error);
            }

            // Add routes for peer AllowedIPs to forward through the WireGuard interface
            WireGuardInterfaceConfig? config;
            lock (_lock)
            {
                _interfaceConfigs.TryGetValue(interfaceName, out config);
            }

            if (config != null)
            {
                // Routes come only from peers in the config stored at creation, so peers added
                // later through AddPeerAsync get no route here. "File exists" means the route is
                // already present and is not logged.
                foreach (var peer in config.Peers)
                {
                    if (peer.AllowedIps.Count > 0)
                    {
                        foreach (var allowedIp in peer.AllowedIps)
                        {
                            // Add route for each AllowedIP to the WireGuard interface
                            var routeResult = await RunCommandAsync("ip", $"route add {allowedIp} dev {interfaceName}");
                            if (routeResult.ExitCode != 0 && !routeResult.Error.Contains("File exists"))
                            {
                                Log.Debug("Route add {Route} via {Interface}: {Error}", allowedIp, interfaceName, routeResult.Error.Trim());
                            }
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Log.Warning(ex, "Error during post-up configuration for {InterfaceName}", interfaceName);
        }
    }

    /// <summary>
    /// Polls `wg show {iface} transfer` and reports deltas to the attached traffic middleware.
    /// Called periodically by the background timer started from StartTrafficPolling.
    /// </summary>
    private void PollKernelTrafficStats(string interfaceName)
    {
        // After disposal or without middleware, ticks do nothing.
        if (_disposed || _trafficMiddleware == null) return;

        List<(string PublicKey, long Sent, long Recv)> peersReported;

        try
        {
            var result = RunCommandSync(_wgPath, $"show {interfaceName} transfer");
            if (result.ExitCode != 0) return;

            var transferLines = result.Output.Split(new[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);

            var peerTxBytes = _lastPeerTxBytes.GetOrAdd(interfaceName, _ => new Dictionary<string, long>());
            var peerRxBytes = _lastPeerRxBytes.GetOrAdd(interfaceName, _ => new Dictionary<string, long>());

            // Compute deltas per peer and report to middleware
            peersReported = new List<(string PublicKey, long Sent, long Recv)>(transferLines.Length);

            foreach (var transferLine in transferLines)
            {
                // Each transfer line holds public key, received bytes and sent bytes. Lines with
                // fewer fields or non-numeric counters are skipped.
                var parts = transferLine.Split(new[] { '\t', ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length < 3) continue;

                var peerPublicKey = parts[0];
                if (!long.TryParse(parts[1], out var rxBytes) ||
                    !long.TryParse(parts[2], out var txBytes))
                {
                    continue;
                }

                peerTxBytes.TryGetValue(peerPublicKey, out var prevTx);
                peerRxBytes.TryGetValue(peerPublicKey, out var prevRx);

                // Deltas are taken against the previous reading for this interface and peer, which
                // starts at zero, so the first poll reports the whole cumulative counter. Example:
                // tx 1000 then 1500 reports 500 sent. If a counter drops, the delta is negative,
                // nothing is reported, and the lower value becomes the new baseline.
                long sentDelta = txBytes - prevTx;
                long recvDelta = rxBytes - prevRx;

                peerTxBytes[peerPublicKey] = txBytes;
                peerRxBytes[peerPublicKey] = rxBytes;

                // Peers whose counters did not grow are not reported.
                if (sentDelta > 0 || recvDelta > 0)
                {
                    peersReported.Add((peerPublicKey, sentDelta, recvDelta));
                }
            }
        }
        catch (Exception ex)
        {
            Log.Warning(ex, "Error polling kernel traffic stats for {InterfaceName}", interfaceName);
            return;
        }

        // Report deltas after parsing has completed.
        foreach (var (peerKey, sent, recv) in peersReported)
        {
            if (sent > 0) ReportDeltaToMiddleware(peerKey, sent, isDownload: false);
            if (recv > 0) ReportDeltaToMiddleware(peerKey, recv, isDownload: true);
        }
    }

    private async Task RecoverInterfaceAsync(string interfaceName, string configPath)
    {
        Log.Information("Attempting to recover interface {InterfaceName}", interfaceName);

        // Recovery always removes the existing link first, then repeats the wg-quick-or-raw
        // bring-up.
        await FallbackDeleteInterfaceAsync(interfaceName);
        await Task.Delay(500);

        if (_wgQuickAvailable)
        {
            var result = await RunCommandAsync(_wgQuickPath, $"up {configPath}");
            if (result.ExitCode != 0)
            {
                Log.Warning("wg-quick recovery failed for {InterfaceName} ({Error}), retrying with raw commands", interfaceName, result.Error);
                await BringUpViaRawCommandsAsync(interfaceName);
            }
        }
        else
        {
            await BringUpViaRawCommandsAsync(interfaceName);
        }

        Log.Information("Interface {InterfaceName} recovered successfully", interfaceName);
    }

    /// <summary>
    /// Creates the interface manually when wg-quick is not available (e.g., OpenWrt).
    /// Equivalent to: ip link add dev {name} type wireguard → wg setconf {name} {config} → ip address add ...
    /// </summary>
    private async Task BringUpViaRawCommandsAsync(string interfaceName)
    {
        WireGuardInterfaceConfig? config;
        lock (_lock)
        {
            _interfaceConfigs.TryGetValue(interfaceName, out config);
        }

        if (config == null)
        {
            throw new InvalidOperationException($"No in-memory interface config for {interfaceName}. Call CreateInterfaceAsync first.");
        }

        // Ensure interface does not already exist (idempotent recovery)
        await FallbackDeleteInterfaceAsync(interfaceName);

        // Step 1: Create the wireguard interface
        var addResult = await RunCommandAsync("ip", $"link add dev {interfaceName} type wireguard");
        // The link is deleted first so ip link add does not fail on a leftover link.
        // FallbackDeleteInterfaceAsync swallows its own errors.
        if (addResult.ExitCode != 0)
        {
            throw new InvalidOperationException($"ip link add failed for {interfaceName}: {addResult.Error}");
        }

        // Step 2: Apply WireGuard configuration (the [Interface] and [Peer] sections)
        // wg setconf does NOT understand Address/DNS/PostUp, so we strip those into peer-only config
        var wireGuardConfigDir = Path.Combine(_configPath, "wireguard");
        Directory.CreateDirectory(wireGuardConfigDir);
        var setconfPath = Path.Combine(wireGuardConfigDir, $"{interfaceName}.setconf");
        await File.WriteAllTextAsync(setconfPath, GenerateSetConfContent(config));

        // The setconf file holds the private key. It is deleted right after wg setconf, whether or
        // not that succeeded.
        var setconf = await RunCommandAsync(_wgPath, $"setconf {interfaceName} \"{setconfPath}\"");
        try { SecureDeleteFile(setconfPath); }
        catch (Exception ex) { Serilog.Log.Debug(ex, "Failed to delete setconf temp file {Path}", setconfPath); }

        if (setconf.ExitCode != 0)
        {
            // A failed setconf removes the half-configured link, so a retry starts from nothing.
            await FallbackDeleteInterfaceAsync(interfaceName);
            throw new InvalidOperationException($"wg setconf failed for {interfaceName}: {setconf.Error}");
        }

        // Step 3: Assign IP addresses
        if (!string.IsNullOrWhiteSpace(config.Address))
        {
            foreach (var addr in config.Address.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
            {
                var addrResult = await RunCommandAsync("ip", $"address add {addr} dev {interfaceName}");
                if (addrResult.ExitCode != 0 && !addrResult.Error.Contains("File exists"))
                {
                    Log.Warning("Failed to add address {Addr} to {InterfaceName}: {Error}", addr, interfaceName, addrResult.Error);
                }
            }
        }

        // Step 4: Raise the interface (post-up configuration handled by caller)
    }

    /// <summary>
    /// Generates the content for `wg setconf` which only understands [Interface] PrivateKey, ListenPort and [Peer] sections.
    /// Address, DNS, PostUp, MTU etc. are handled separately via iproute2.
    /// </summary>
    internal static string GenerateSetConfContent(WireGuardInterfaceConfig config)
    {
        var builder = new StringBuilder();

        builder.AppendLine("[Interface]");
        builder.AppendLine($"PrivateKey = {config.PrivateKey}");
        // A zero port omits the line and the kernel picks one. GetInterfaceListenPort reads the
        // actual port back.
        if (config.ListenPort > 0)
        {
            builder.AppendLine($"ListenPort = {config.ListenPort}");
        }

        foreach (var peer in config.Peers)
        {
            builder.AppendLine();
            builder.AppendLine("[Peer]");
            builder.AppendLine($"PublicKey = {peer.PublicKey}");
            if (!string.IsNullOrEmpty(peer.PresharedKey))
            {
                builder.AppendLine($"PresharedKey = {peer.PresharedKey}");
            }
            if (!string.IsNullOrEmpty(peer.Endpoint))
            {
                builder.AppendLine($"Endpoint = {peer.Endpoint}");
            }
            if (peer.AllowedIps.Count > 0)
            {
                builder.AppendLine($"AllowedIPs = {string.Join(", ", peer.AllowedIps)}");
            }
            if (peer.PersistentKeepalive > 0)
            {
                builder.AppendLine($"PersistentKeepalive = {peer.PersistentKeepalive}");
            }
        }

        return builder.ToString();
    }

    private async Task FallbackDeleteInterfaceAsync(string interfaceName)
    {
        try
        {
            var deleteResult = await RunCommandAsync("ip", $"link del {interfaceName}");
            if (deleteResult.ExitCode == 0)
            {
                Log.Information("Deleted interface {InterfaceName} via ip link del", interfaceName);
            }
        }
        catch (Exception ex)
        {
            Log.Debug(ex, "Failed to delete interface {InterfaceName} via ip link del", interfaceName);
        }
    }
}
