/*
 * Manages userspace WireGuard devices by interface name, keeping each device and its converted
 * config in dictionaries that share one lock. CreateInterfaceAsync must run first. It builds the
 * device, routes its log output into Serilog and attaches packet filters. The peer, status and
 * up/down methods then look the device up by name. SetInterfaceUpAsync creates the TUN device and
 * starts it on a dedicated thread with a timeout, then turns known OS errors into messages or into
 * one of two recovery paths that stop, recreate and restart the device. Every public async method
 * checks _disposed first, while the handler, injection, compression and transport-status overrides
 * forward straight to base-class methods without that check.
 */
using System.ComponentModel;
using LorroNex.Client.Models;

namespace LorroNex.Client.Services;

/// <summary>
/// WireGuard service backed by the WireGuard.NET userspace implementation (TUN device)
/// </summary>
public class WireGuardNETService : BaseWireGuardService
{
    public WireGuardNETService(string configPath) : base(configPath)
    {
    }

    /// <summary>
    /// Runs synchronously and returns a completed task. The whole build happens under _lock, so no
    /// other call can see a name whose old device is disposed but whose new one is not yet
    /// registered.
    /// </summary>
    public override Task CreateInterfaceAsync(string interfaceName, WireGuardInterfaceConfig config)
    {
        if (_disposed) throw new ObjectDisposedException(nameof(WireGuardNETService));

        Serilog.Log.Information("Creating WireGuard.NET interface {InterfaceName}", interfaceName);
        lock (_lock)
        {
            if (_devices.TryGetValue(interfaceName, out var existing))
            {
                Serilog.Log.Warning("WireGuard.NET interface {InterfaceName} already exists in service, disposing previous device before recreate (prevents UDP port leak)", interfaceName);
                // A failure while tearing down the previous device is logged and swallowed so the
                // recreate still goes ahead. The old entry is removed either way.
                try
                {
                    existing.Stop();
                    existing.Dispose();
                }
                catch (Exception ex)
                {
                    Serilog.Log.Warning(ex, "Error disposing previous WireGuard device {InterfaceName}", interfaceName);
                }
                _devices.Remove(interfaceName);
            }

            var wgConfig = ConvertToWireGuardConfig(config);
            // The derived public key is only logged, so it can be compared with the key peers are
            // configured with. It is not stored.
            var publicKey = Convert.ToBase64String(WireGuard.NET.Crypto.X25519Crypto.GeneratePublicKey(wgConfig.PrivateKey));
            Serilog.Log.Information("WireGuard.NET config: DerivedPublicKey={PubKey}", publicKey);
            // The config is stored before the device is constructed. If the constructor below
            // throws, _configs holds an entry for a name that _devices lacks. DeleteInterfaceAsync
            // removes from _configs unconditionally, so it clears that state.
            _configs[interfaceName] = wgConfig;

            var device = new WireGuard.NET.WireGuardDevice(wgConfig, false);
            // Read once at creation. Raising or lowering the Serilog level later does not change
            // the flag on an existing device.
            device.IsDebugEnabled = Serilog.Log.IsEnabled(Serilog.Events.LogEventLevel.Debug);
            device.OnLog += (sender, args) =>
            {
                // The event args deconstruct into a level code and a message. Only the three
                // listed codes map to their Serilog levels, and any other code, including an empty
                // one, is logged at Debug.
                var (level, message) = args;
                switch (level)
                {
                    case "ERR":
                        Serilog.Log.Error("[WG-DEV] {Message}", message);
                        break;
                    case "WRN":
                        Serilog.Log.Warning("[WG-DEV] {Message}", message);
                        break;
                    case "INF":
                        Serilog.Log.Information("[WG-DEV] {Message}", message);
                        break;
                    default:
                        Serilog.Log.Debug("[WG-DEV] {Message}", message);
                        break;
                }
            };

            // The device is registered here but not started. SetInterfaceUpAsync must still create
            // the TUN device and start it.
            _devices[interfaceName] = device;
            AttachPacketFilters(device, interfaceName);
        }

        Serilog.Log.Information("WireGuard.NET interface {InterfaceName} created successfully", interfaceName);
        return Task.CompletedTask;
    }

    /// <summary>
    /// Repeated deletes are harmless: an unknown name skips the device branch and still logs
    /// success. Stop and Dispose errors are swallowed, so the entry is always removed.
    /// </summary>
    public override Task DeleteInterfaceAsync(string interfaceName)
    {
        if (_disposed) throw new ObjectDisposedException(nameof(WireGuardNETService));

        Serilog.Log.Information("Deleting WireGuard.NET interface {InterfaceName}", interfaceName);
        lock (_lock)
        {
            if (_devices.TryGetValue(interfaceName, out var device))
            {
                try
                {
                    device.Stop();
                    device.Dispose();
                }
                catch (Exception ex)
                {
                    Serilog.Log.Warning(ex, "Error stopping WireGuard device {InterfaceName}", interfaceName);
                }
                _devices.Remove(interfaceName);
            }
            // Runs whether or not a device was found, which also clears a config left behind by a
            // failed create.
            _configs.Remove(interfaceName);
        }

        Serilog.Log.Information("WireGuard.NET interface {InterfaceName} deleted successfully", interfaceName);
        return Task.CompletedTask;
    }

    /// <summary>
    /// The lookup runs under _lock, so it never reads the dictionary while a create or delete is
    /// changing it.
    /// </summary>
    public override Task<bool> InterfaceExistsAsync(string interfaceName)
    {
        if (_disposed) throw new ObjectDisposedException(nameof(WireGuardNETService));

        lock (_lock)
        {
            return Task.FromResult(_devices.ContainsKey(interfaceName));
        }
    }

    public override Task AddPeerAsync(string interfaceName, WireGuardPeer peer)
    {
        if (_disposed) throw new ObjectDisposedException(nameof(WireGuardNETService));

        Serilog.Log.Information("Adding peer to WireGuard.NET interface {InterfaceName}", interfaceName);
        lock (_lock)
        {
            // Add, remove and update throw a plain Exception for an unknown interface, whereas
            // GetPeersAsync returns an empty list.
            if (!_devices.TryGetValue(interfaceName, out var device))
                throw new Exception($"Interface {interfaceName} not found");

            var peerConfig = ConvertToPeerConfig(peer);
            device.AddPeer(peerConfig);
        }

        // Raised after the lock is released, so event handlers never run while holding _lock. It
        // is raised only when AddPeer returned without throwing.
        OnPeerAdded(new WireGuardPeerAddedEventArgs
        {
            InterfaceName = interfaceName,
            PublicKey = peer.PublicKey,
            Endpoint = peer.Endpoint
        });
        Serilog.Log.Information("Peer added to WireGuard.NET interface {InterfaceName}", interfaceName);
        return Task.CompletedTask;
    }

    public override Task RemovePeerAsync(string interfaceName, string publicKey)
    {
        if (_disposed) throw new ObjectDisposedException(nameof(WireGuardNETService));

        Serilog.Log.Information("Removing peer from WireGuard.NET interface {InterfaceName}", interfaceName);
        lock (_lock)
        {
            if (!_devices.TryGetValue(interfaceName, out var device))
                throw new Exception($"Interface {interfaceName} not found");

            // A key that is not valid Base64 throws FormatException before the device is touched.
            // No event is raised for removals.
            var keyBytes = Convert.FromBase64String(publicKey);
            device.RemovePeer(keyBytes);
        }

        Serilog.Log.Information("Peer removed from WireGuard.NET interface {InterfaceName}", interfaceName);
        return Task.CompletedTask;
    }

    public override Task UpdatePeerAsync(string interfaceName, WireGuardPeer peer)
    {
        if (_disposed) throw new ObjectDisposedException(nameof(WireGuardNETService));

        Serilog.Log.Debug("Updating peer in WireGuard.NET interface {InterfaceName}", interfaceName);
        lock (_lock)
        {
            if (!_devices.TryGetValue(interfaceName, out var device))
                throw new Exception($"Interface {interfaceName} not found");

            UpdatePeerCore(device, interfaceName, peer);
        }

        Serilog.Log.Debug("Peer updated in WireGuard.NET interface {InterfaceName}", interfaceName);
        return Task.CompletedTask;
    }

    public override Task<List<WireGuardPeer>> GetPeersAsync(string interfaceName)
    {
        if (_disposed) throw new ObjectDisposedException(nameof(WireGuardNETService));

        lock (_lock)
        {
            // An unknown interface yields an empty list rather than an exception.
            if (!_devices.TryGetValue(interfaceName, out var device))
                return Task.FromResult(new List<WireGuardPeer>());

            return Task.FromResult(ConvertPeers(device.GetAllPeers()));
        }
    }

    public override Task<WireGuardInterfaceStatus> GetInterfaceStatusAsync(string interfaceName)
    {
        if (_disposed) throw new ObjectDisposedException(nameof(WireGuardNETService));

        lock (_lock)
        {
            // The TryGetValue result is ignored, so BuildInterfaceStatus receives null for an
            // unknown name and builds the status from that.
            _devices.TryGetValue(interfaceName, out var device);
            return Task.FromResult(BuildInterfaceStatus(interfaceName, device));
        }
    }

    public override async Task SetInterfaceUpAsync(string interfaceName)
    {
        if (_disposed) throw new ObjectDisposedException(nameof(WireGuardNETService));

        Serilog.Log.Information("Bringing up WireGuard.NET interface {InterfaceName}", interfaceName);
        WireGuard.NET.WireGuardDevice device;
        // _lock guards only the lookup. The start below can take up to 35 s and runs outside the
        // lock, so other calls are not blocked meanwhile.
        lock (_lock)
        {
            if (!_devices.TryGetValue(interfaceName, out device!))
                throw new Exception($"Interface {interfaceName} not found");
        }

        try
        {
            await StartDeviceWithTimeoutAsync(device, interfaceName);
            Serilog.Log.Information("WireGuard.NET interface {InterfaceName} started successfully", interfaceName);
        }
        catch (UnauthorizedAccessException ex)
        {
            Serilog.Log.Error(ex, "Access denied creating TUN device for {InterfaceName}", interfaceName);
            // Access denied becomes an InvalidOperationException whose message asks the user to
            // run as administrator.
            throw new InvalidOperationException($"无法创建TUN设备 '{interfaceName}'：访问被拒绝。请以管理员身份运行应用程序。", ex);
        }
        catch (Win32Exception ex) when (ex.NativeErrorCode == 2)
        {
            // Native code 2 is reported as a missing TUN/TAP driver, with a message asking the
            // user to install one.
            Serilog.Log.Error(ex, "TUN/TAP driver not found for {InterfaceName}", interfaceName);
            throw new InvalidOperationException($"无法创建TUN设备 '{interfaceName}'：未找到TUN/TAP驱动。请安装WireGuard或TAP-Windows驱动。", ex);
        }
        catch (Win32Exception ex) when (ex.NativeErrorCode == 183)
        {
            // ERROR_ALREADY_EXISTS: try to reuse the existing device
            await RestartExistingDeviceAsync(device, interfaceName);
        }
        catch (SystemException ex) when (ex.Message.Contains("errno=16"))
        {
            // EBUSY on Linux: the TUN device is still held
            Serilog.Log.Warning("TUN device for {InterfaceName} already exists (errno=16), attempting cleanup and restart", interfaceName);
            // The errno=16 case is matched on message text only. Exceptions thrown by either
            // recovery helper inside these catch blocks are not caught by the later catch-all, so
            // they reach the caller as the helper threw them.
            await CleanupAndRestartDeviceAsync(device, interfaceName);
        }
        catch (Exception ex)
        {
            // Wraps every other failure, including the TimeoutException from
            // StartDeviceWithTimeoutAsync. A start timeout therefore reaches the caller as an
            // InvalidOperationException whose inner exception is that TimeoutException.
            Serilog.Log.Error(ex, "Failed to start WireGuard.NET interface {InterfaceName}", interfaceName);
            throw new InvalidOperationException($"启动WireGuard接口 '{interfaceName}' 失败: {ex.Message}", ex);
        }
    }

    private async Task StartDeviceWithTimeoutAsync(WireGuard.NET.WireGuardDevice device, string interfaceName)
    {
        Serilog.Log.Information("Creating TUN device for {InterfaceName}...", interfaceName);
        // CreateTunDevice runs on the calling thread, and the timeout does not apply to it. Its
        // exceptions, such as Win32Exception code 183, go straight to the filters in
        // SetInterfaceUpAsync.
        device.CreateTunDevice(interfaceName);
        Serilog.Log.Information("TUN device created, starting device for {InterfaceName}...", interfaceName);

        // These captured locals carry the thread's outcome back. They are read only after Join
        // reports that the thread finished.
        Exception? startEx = null;
        var startCompleted = false;

        // Start on a dedicated thread so a blocking start cannot stall the caller
        var startThread = new Thread(() =>
        {
            try
            {
                Serilog.Log.Information("StartAsync() entering for {InterfaceName}...", interfaceName);
                // GetResult rethrows the original exception rather than an AggregateException.
                // startEx therefore keeps the type that the catch filters in SetInterfaceUpAsync
                // test, for example the SystemException whose message contains errno=16.
                device.StartAsync().GetAwaiter().GetResult();
                Serilog.Log.Information("StartAsync() completed for {InterfaceName}", interfaceName);
                startCompleted = true;
            }
            catch (Exception ex)
            {
                Serilog.Log.Error(ex, "StartAsync() failed for {InterfaceName}", interfaceName);
                startEx = ex;
            }
        })
        {
            // A background thread that is still stuck does not keep the process alive at exit.
            IsBackground = true,
            Name = "WG-Start"
        };
        startThread.Start();

        const int startTimeoutMs = 30000;
        // Join runs on a pool thread and is awaited. Worst case is 30 s, plus 5 s after Stop on
        // timeout: 35 s in total.
        if (!await Task.Run(() => startThread.Join(startTimeoutMs)))
        {
            Serilog.Log.Error("WireGuard.NET interface {InterfaceName} start timed out after 30 seconds, stopping device", interfaceName);
            try
            {
                // Stop is called while the start thread may still be inside StartAsync. The thread
                // then gets another 5 s to finish before the timeout is thrown.
                device.Stop();
            }
            catch (Exception ex)
            {
                Serilog.Log.Debug(ex, "[WireGuardNET] Error stopping device after start timeout");
            }
            // The result of this second Join is ignored. The TimeoutException is thrown whether or
            // not the thread ended, and a thread still running is left as a background thread.
            await Task.Run(() => startThread.Join(5000));
            throw new TimeoutException($"启动 WireGuard 接口 '{interfaceName}' 超时，请检查 TUN/TAP 驱动是否正常。");
        }

        // Rethrown here so the original exception type reaches the awaiting caller.
        if (startEx != null)
            throw startEx;

        // This fallback treats a finished thread that reported neither success nor an exception as
        // a failure.
        if (!startCompleted)
            throw new InvalidOperationException($"启动 WireGuard 接口 '{interfaceName}' 失败：未知错误");

        Serilog.Log.Information("StartDeviceWithTimeoutAsync completed for {InterfaceName}", interfaceName);
    }

    /// <summary>
    /// The first attempt to free the name is best effort. The device is stopped, `ip link del
    /// &lt;name&gt;` is run, and any launch failure is only logged. The TUN device is then
    /// recreated and started with the same 30 s plus 5 s thread pattern as the first start.
    /// </summary>
    private async Task CleanupAndRestartDeviceAsync(WireGuard.NET.WireGuardDevice device, string interfaceName)
    {
        Serilog.Log.Warning("Cleaning up existing TUN device for {InterfaceName}", interfaceName);
        try
        {
            device.Stop();
            await Task.Delay(500);

            try
            {
                var psi = new System.Diagnostics.ProcessStartInfo
                {
                    FileName = "ip",
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    UseShellExecute = false,
                    CreateNoWindow = true
                };
                // Each ArgumentList entry is passed as one argument, so the interface name needs
                // no quoting. UseShellExecute must be false for output redirection.
                psi.ArgumentList.Add("link");
                psi.ArgumentList.Add("del");
                psi.ArgumentList.Add(interfaceName);

                // Process.Start can return null, in which case nothing is awaited or logged. The
                // exit code is not checked, so "Deleted" is logged whenever the process exits.
                using var proc = System.Diagnostics.Process.Start(psi);
                if (proc != null)
                {
                    await proc.WaitForExitAsync();
                    Serilog.Log.Information("Deleted existing network interface {InterfaceName}", interfaceName);
                }
            }
            catch (Exception ex)
            {
                Serilog.Log.Warning(ex, "Failed to delete network interface {InterfaceName}", interfaceName);
            }

            await Task.Delay(500);
            // If the name is still held, this throws, and the outer catch turns that into the
            // InvalidOperationException.
            device.CreateTunDevice(interfaceName);

            Exception? restartEx = null;
            var restartCompleted = false;

            var restartThread = new Thread(() =>
            {
                try
                {
                    device.StartAsync().GetAwaiter().GetResult();
                    restartCompleted = true;
                }
                catch (Exception ex)
                {
                    restartEx = ex;
                }
            })
            {
                IsBackground = true,
                Name = "WG-Restart"
            };
            restartThread.Start();

            // Uses the same 30 s limit, then a further 5 s after Stop, as
            // StartDeviceWithTimeoutAsync.
            if (!await Task.Run(() => restartThread.Join(30000)))
            {
                try
                {
                    device.Stop();
                }
                catch (Exception ex)
                {
                    Serilog.Log.Debug(ex, "[WireGuardNET] Error stopping device after restart timeout");
                }
                await Task.Run(() => restartThread.Join(5000));
                throw new TimeoutException($"重启 WireGuard 接口 '{interfaceName}' 超时");
            }

            if (restartEx != null)
                throw restartEx;

            if (!restartCompleted)
                throw new InvalidOperationException($"重启 WireGuard 接口 '{interfaceName}' 失败：未知错误");

            Serilog.Log.Information("WireGuard.NET interface {InterfaceName} restarted successfully after cleanup", interfaceName);
        }
        catch (Exception ex) when (ex is not TimeoutException)
        {
            // The when-filter lets the TimeoutException thrown above escape unwrapped. Every other
            // failure, including a rethrown restartEx, becomes an InvalidOperationException.
            Serilog.Log.Error(ex, "Failed to cleanup and restart TUN device for {InterfaceName}", interfaceName);
            throw new InvalidOperationException($"无法重启TUN设备 '{interfaceName}'。请检查是否有其他程序正在使用该设备。", ex);
        }
    }

    /// <summary>
    /// Unlike the cleanup path, this path pauses only 100 ms, deletes no system interface and
    /// bounds StartAsync with Task.WhenAny instead of a dedicated thread. Its catch has no filter,
    /// so its own timeout also reaches the caller wrapped in InvalidOperationException.
    /// </summary>
    private async Task RestartExistingDeviceAsync(WireGuard.NET.WireGuardDevice device, string interfaceName)
    {
        Serilog.Log.Warning("TUN device for {InterfaceName} already exists, attempting to reuse", interfaceName);
        try
        {
            device.Stop();
            await Task.Delay(100);
            device.CreateTunDevice(interfaceName);

            var restartTask = device.StartAsync();
            var restartTimeoutTask = Task.Delay(TimeSpan.FromSeconds(30));
            if (await Task.WhenAny(restartTask, restartTimeoutTask) == restartTimeoutTask)
                throw new TimeoutException($"重启 WireGuard 接口 '{interfaceName}' 超时");

            // StartAsync has already completed here. Awaiting it surfaces any start exception so
            // the catch below can wrap it.
            await restartTask;
            Serilog.Log.Information("WireGuard.NET interface {InterfaceName} restarted successfully", interfaceName);
        }
        catch (Exception ex)
        {
            Serilog.Log.Error(ex, "Failed to restart TUN device for {InterfaceName}", interfaceName);
            throw new InvalidOperationException($"无法重启TUN设备 '{interfaceName}'。请检查是否有其他程序正在使用该设备。", ex);
        }
    }

    /// <summary>
    /// An unknown name does nothing. The device stays registered so SetInterfaceUpAsync can start
    /// it again, and unlike DeleteInterfaceAsync any Stop exception reaches the caller.
    /// </summary>
    public override Task SetInterfaceDownAsync(string interfaceName)
    {
        if (_disposed) throw new ObjectDisposedException(nameof(WireGuardNETService));

        Serilog.Log.Information("Bringing down WireGuard.NET interface {InterfaceName}", interfaceName);
        lock (_lock)
        {
            if (_devices.TryGetValue(interfaceName, out var device))
                device.Stop();
        }
        return Task.CompletedTask;
    }

    public override void SetDerpPacketHandler(string interfaceName, Action<string, byte[], byte[]> handler)
    {
        SetDerpPacketHandlerInternal(interfaceName, handler);
    }

    public override void InjectDerpPacket(string interfaceName, string peerPublicKey, byte[] packet)
    {
        // The peer key is passed on as a string. RemovePeerAsync, by contrast, decodes its key
        // from Base64 itself before calling the device.
        InjectDerpPacketInternal(interfaceName, peerPublicKey, packet);
    }

    public override void SetTcpPacketHandler(string interfaceName, Action<string, byte[], byte[]> handler)
    {
        SetTcpPacketHandlerInternal(interfaceName, handler);
    }

    public override void InjectTcpPacket(string interfaceName, string peerPublicKey, byte[] packet)
    {
        InjectTcpPacketInternal(interfaceName, peerPublicKey, packet);
    }

    public override void SetWebSocketPacketHandler(string interfaceName, Action<string, byte[], byte[]> handler)
    {
        SetWebSocketPacketHandlerInternal(interfaceName, handler);
    }

    public override void InjectWebSocketPacket(string interfaceName, string peerPublicKey, byte[] packet)
    {
        InjectWebSocketPacketInternal(interfaceName, peerPublicKey, packet);
    }

    public override void EnablePacketCompression(string interfaceName, bool enabled)
    {
        EnablePacketCompressionInternal(interfaceName, enabled);
    }

    public override PeerTransportStatus GetPeerTransportStatus(string interfaceName, string publicKey)
    {
        return GetPeerTransportStatusInternal(interfaceName, publicKey);
    }
}
