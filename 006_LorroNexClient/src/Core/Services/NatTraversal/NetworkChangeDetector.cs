using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using Serilog;

namespace LorroNex.Client.Core.Services.NatTraversal;

public class NetworkChangeDetector : INetworkChangeDetector, IDisposable
{
    private readonly ILogger _logger;
    private readonly ConcurrentQueue<NetworkChangedEventArgs> _pendingChanges = new();
    private NetworkChangeInfo? _lastState;
    private bool _monitoring;
    private bool _disposed;
    private Timer? _checkTimer;
    private Timer? _debounceTimer;
    private Timer? _externalNotifyTimer;
    private readonly object _debounceLock = new();
    // Serialises detection passes so they compare against and replace one baseline in turn.
    private readonly object _detectLock = new();
    /// <summary>
    /// MinValue makes the first event after start run detection at once rather than wait for the
    /// debounce timer.
    /// </summary>
    private DateTime _lastDebounceFire = DateTime.MinValue;

    // Fallback poll interval in case a platform network event is not raised.
    private static readonly TimeSpan CheckInterval = TimeSpan.FromSeconds(10);

    // Coalesce bursts of network change events into a single detection pass
    private static readonly TimeSpan DebounceInterval = TimeSpan.FromSeconds(2);
    /// <summary>
    /// An event arriving 5s or more after the last detection pass runs detection immediately;
    /// otherwise the 2s timer restarts. With an event every second from t=0, passes run at t=0,
    /// t=5, t=10 and so on, so a steady stream cannot postpone detection forever.
    /// </summary>
    private static readonly TimeSpan DebounceMaxWait = TimeSpan.FromSeconds(5);

    // External pushes (e.g. Wi-Fi SSID-change hints) debounce on their own
    // short window.
    private static readonly TimeSpan ExternalNotifyDebounce = TimeSpan.FromSeconds(3);

    // An individual TCP connect to a DNS server can stall for seconds independently
    // of real Internet connectivity. Probing several endpoints soaks up
    // per-destination stalls, and the result is cached with hysteresis below so only
    // a sustained loss of connectivity ever surfaces.
    private static readonly (string Host, int Port)[] ConnectivityProbes = ProbesFromEnvironment() ?? new[]
    {
        ("223.5.5.5", 53),
        ("119.29.29.29", 53),
        ("180.76.76.76", 53)
    };

    /// <summary>
    /// LORRONEX_CONNECTIVITY_PROBES ("host:port,host:port") replaces the public probes above,
    /// e.g. to keep a test run on this machine.
    /// </summary>
    private static (string Host, int Port)[]? ProbesFromEnvironment() =>
        Environment.GetEnvironmentVariable("LORRONEX_CONNECTIVITY_PROBES") is { Length: > 0 } probes
            ? probes.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
                .Select(p => (p[..p.LastIndexOf(':')], int.Parse(p[(p.LastIndexOf(':') + 1)..])))
                .ToArray()
            : null;

    private bool _connectivityCached;
    private bool _connectivityValue;
    private int _connectivityStrikes;
    /// <summary>
    /// With no network events, a real outage shows after two expired caches: the probe at about 60s
    /// gives strike 1 and the one at about 120s flips the value.
    /// </summary>
    private const int ConnectivityFlipStrikes = 2;
    private static readonly TimeSpan ConnectivityCacheTtl = TimeSpan.FromSeconds(60);
    private static readonly TimeSpan ConnectivityProbeTimeout = TimeSpan.FromSeconds(2);
    private readonly object _connectivityLock = new();
    /// <summary>
    /// MinValue makes the next GetCachedConnectivity call probe regardless of the TTL.
    /// </summary>
    private DateTime _connectivityProbedAt = DateTime.MinValue;

    public event EventHandler<NetworkChangedEventArgs>? NetworkChanged;

    public NetworkChangeDetector()
    {
        _logger = Log.ForContext<NetworkChangeDetector>();
    }

    public void StartMonitoring()
    {
        if (_monitoring) return;

        _monitoring = true;
        // The baseline is taken before subscribing. If the cache has expired, this call can block
        // the caller for up to 6s (3 probes × 2s timeout).
        _lastState = GetCurrentState();

        // Subscribe to network change events
        NetworkChange.NetworkAddressChanged += OnNetworkAddressChanged;
        NetworkChange.NetworkAvailabilityChanged += OnNetworkAvailabilityChanged;

        // Fallback periodic check for events that don't fire on all platforms
        _checkTimer = new Timer(PeriodicCheck, null, CheckInterval, CheckInterval);

        _logger.Information("Network change detector started monitoring (Platform: {Platform}, Debounce: {DebounceMs}ms)",
            RuntimeInformation.OSDescription, DebounceInterval.TotalMilliseconds);
    }

    public void StopMonitoring()
    {
        if (!_monitoring) return;

        _monitoring = false;

        NetworkChange.NetworkAddressChanged -= OnNetworkAddressChanged;
        NetworkChange.NetworkAvailabilityChanged -= OnNetworkAvailabilityChanged;

        _checkTimer?.Dispose();
        _checkTimer = null;

        // Timers are replaced under this lock in the schedule methods, so they are disposed under
        // it as well.
        lock (_debounceLock)
        {
            _debounceTimer?.Dispose();
            _debounceTimer = null;
            _externalNotifyTimer?.Dispose();
            _externalNotifyTimer = null;
        }

        // Drop queued events so nothing is dispatched after monitoring is off.
        while (_pendingChanges.TryDequeue(out _)) { }

        _logger.Information("Network change detector stopped");
    }

    /// <summary>
    /// Determines whether the specified network interface should be ignored
    /// for WAN IP detection (VPN tunnels, virtual switches, bridges).
    /// Uses platform-independent name/description matching.
    /// </summary>
    private static bool IsIgnoredInterfaceName(string name, string description)
    {
        // Null name or description is treated as empty, so the check never throws on them.
        var ifaceName = name ?? string.Empty;
        var ifaceDesc = description ?? string.Empty;

        // Excluded interfaces never reach Interfaces, the state gateway or RouteSignature. The
        // client's own tunnel ("lorronex", WireGuard) coming up or down therefore raises no
        // change. Matching is by case-insensitive prefix, so any name starting with "tun" or "wg"
        // is dropped.
        return ifaceName.StartsWith("utun", StringComparison.OrdinalIgnoreCase) ||         // macOS
               ifaceName.StartsWith("wg", StringComparison.OrdinalIgnoreCase) ||           // WireGuard/Linux
               ifaceName.StartsWith("tun", StringComparison.OrdinalIgnoreCase) ||
               ifaceName.StartsWith("tap", StringComparison.OrdinalIgnoreCase) ||
               ifaceName.StartsWith("docker", StringComparison.OrdinalIgnoreCase) ||
               ifaceName.StartsWith("br-", StringComparison.OrdinalIgnoreCase) ||
               ifaceName.StartsWith("veth", StringComparison.OrdinalIgnoreCase) ||
               ifaceName.StartsWith("lorronex", StringComparison.OrdinalIgnoreCase) ||
               ifaceName.StartsWith("gif", StringComparison.OrdinalIgnoreCase) ||          // macOS
               ifaceName.StartsWith("stf", StringComparison.OrdinalIgnoreCase) ||          // macOS
               ifaceName.StartsWith("awdl", StringComparison.OrdinalIgnoreCase) ||         // macOS
               ifaceName.StartsWith("llw", StringComparison.OrdinalIgnoreCase) ||          // macOS
               ifaceName.StartsWith("bridge", StringComparison.OrdinalIgnoreCase) ||       // macOS
               ifaceDesc.Contains("WireGuard", StringComparison.OrdinalIgnoreCase) ||
               ifaceDesc.Contains("LorroNex", StringComparison.OrdinalIgnoreCase) ||
               ifaceDesc.Contains("docker", StringComparison.OrdinalIgnoreCase);
    }

    public NetworkChangeInfo GetCurrentState()
    {
        var state = new NetworkChangeInfo
        {
            LastChecked = DateTime.UtcNow
        };

        try
        {
            foreach (var iface in NetworkInterface.GetAllNetworkInterfaces())
            {
                // Skip loopback and virtual interfaces
                if (iface.NetworkInterfaceType == NetworkInterfaceType.Loopback) continue;
                if (iface.Description.Contains("Loopback", StringComparison.OrdinalIgnoreCase)) continue;
                // Both words are required: only WSL virtual switches are skipped, other vEthernet
                // adapters are kept.
                if (iface.Description.Contains("vEthernet", StringComparison.OrdinalIgnoreCase) &&
                    iface.Description.Contains("WSL", StringComparison.OrdinalIgnoreCase)) continue;

                // 跳过由 LorroNex 或其他工具创建的 VPN/虚拟接口 (Skip VPN/virtual interfaces created by LorroNex or other tools)
                if (IsIgnoredInterfaceName(iface.Name, iface.Description)) continue;

                var info = new InterfaceInfo
                {
                    Name = iface.Name,
                    Description = iface.Description,
                    Type = iface.NetworkInterfaceType,
                    Status = iface.OperationalStatus
                };

                // Get IPv4 and IPv6 addresses
                var ipProps = iface.GetIPProperties();
                foreach (var addr in ipProps.UnicastAddresses)
                {
                    if (!IPAddress.IsLoopback(addr.Address) &&
                        (addr.Address.AddressFamily == AddressFamily.InterNetwork ||
                         addr.Address.AddressFamily == AddressFamily.InterNetworkV6))
                    {
                        info.Addresses.Add(addr.Address);
                    }
                }

                // Get default gateway
                IPAddress? gateway = null;
                // If gateways are unsupported, the interface has no gateway and is left out of
                // RouteSignature.
                try
                {
                    var gatewayInfo = ipProps.GatewayAddresses.FirstOrDefault();
                    if (gatewayInfo != null)
                    {
                        gateway = gatewayInfo.Address;
                    }
                }
                catch (PlatformNotSupportedException)
                {
                    // Gateway not supported on this platform
                }

                if (gateway != null)
                {
                    info.DefaultGateway = gateway;
                    // Every interface keeps its own gateway even when not Up. The state-level
                    // gateway is the first Up interface with one, in enumeration order.
                    if (state.DefaultGateway == null &&
                        iface.OperationalStatus == OperationalStatus.Up)
                    {
                        state.DefaultGateway = gateway;
                    }
                }

                state.Interfaces.Add(info);
            }

            // The route signature tracks the physical uplink's gateway — the one thing a
            // network switch (e.g. Wi-Fi network B -> A) reliably changes while the flat
            // interface fingerprint stays identical.
            state.RouteSignature = string.Join("|", state.Interfaces
                .Where(i => i.Status == OperationalStatus.Up && i.DefaultGateway != null)
                .OrderBy(i => i.Name, StringComparer.Ordinal)
                .Select(i => i.Name + ":" + (i.DefaultGateway?.ToString() ?? "")));

            // If anything above throws, the partial state is returned with an empty signature and
            // HasInternetConnectivity false, and the next comparison works against that.
            state.HasInternetConnectivity = GetCachedConnectivity();
        }
        catch (Exception ex)
        {
            _logger.Debug(ex, "Failed to get network state");
        }

        return state;
    }

    private void OnNetworkAddressChanged(object? sender, EventArgs e)
    {
        _logger.Debug("Network address change detected");
        InvalidateConnectivityCache();
        ScheduleDebouncedDetection();
    }

    /// <summary>
    /// Reports a network change pushed from outside (e.g. a Wi-Fi SSID-change
    /// hint) instead of waiting for the 10s poll. The push debounces like the
    /// platform events and additionally raises a connectivity event of its own.
    /// No-op while monitoring is off.
    /// </summary>
    public void ReportExternalChange(string? source = null)
    {
        // This runs before anything is scheduled, so no timer or pass is started while stopped.
        if (!_monitoring) return;
        _logger.Debug("External network change reported (Source: {Source})", source ?? "unknown");
        InvalidateConnectivityCache();
        ScheduleDebouncedDetection();
        ScheduleExternalConnectivityNotify();
    }

    // Belt and braces for hints the address-based comparison cannot see: every
    // pushed hint also raises a guaranteed connectivity event.
    private void ScheduleExternalConnectivityNotify()
    {
        lock (_debounceLock)
        {
            // Each push restarts the 3s window. A burst of hints yields one ConnectivityChanged 3s
            // after the last hint, even if nothing observable changed.
            _externalNotifyTimer?.Dispose();
            _externalNotifyTimer = new Timer(
                _ => FireExternalConnectivityNotify(), null, ExternalNotifyDebounce, Timeout.InfiniteTimeSpan);
        }
    }

    private void FireExternalConnectivityNotify()
    {
        NotifyChange(new NetworkChangedEventArgs { ChangeType = NetworkChangeType.ConnectivityChanged });
    }

    private void OnNetworkAvailabilityChanged(object? sender, NetworkAvailabilityEventArgs e)
    {
        _logger.Information("Network availability changed: {IsAvailable}", e.IsAvailable);
        InvalidateConnectivityCache();
        ScheduleDebouncedDetection();
    }

    private void PeriodicCheck(object? state)
    {
        if (!_monitoring) return;
        DetectAndNotifyChanges();
    }

    private void ScheduleDebouncedDetection()
    {
        lock (_debounceLock)
        {
            var now = DateTime.UtcNow;
            if (now - _lastDebounceFire >= DebounceMaxWait)
            {
                _lastDebounceFire = now;
                _ = Task.Run(() => DetectAndNotifyChanges());
                return;
            }

            _debounceTimer?.Dispose();
            // One-shot timer disposes itself on fire (see OnDebounceTimer).
            _debounceTimer = new Timer(OnDebounceTimer, null, DebounceInterval, Timeout.InfiniteTimeSpan);
        }
    }

    private void OnDebounceTimer(object? state)
    {
        lock (_debounceLock)
        {
            // Recording the trailing fire means another event within 5s is debounced rather than
            // run at once.
            _lastDebounceFire = DateTime.UtcNow;
            _debounceTimer?.Dispose();
            _debounceTimer = null;
        }
        // Detection runs on the thread pool, off the timer callback.
        _ = Task.Run(() => DetectAndNotifyChanges());
    }

    private void DetectAndNotifyChanges()
    {
        Monitor.Enter(_detectLock);
        try
        {
            var currentState = GetCurrentState();

            if (_lastState == null)
            {
                _lastState = currentState;
                return;
            }

            // Compare interfaces
            var lastInterfaces = _lastState.Interfaces.Where(i => i.Status == OperationalStatus.Up).ToDictionary(i => i.Name);
            var currentInterfaces = currentState.Interfaces.Where(i => i.Status == OperationalStatus.Up).ToDictionary(i => i.Name);

            var pendingChanges = new List<NetworkChangedEventArgs>();

            // Check for interface changes (WiFi/Cellular switch)
            foreach (var (name, iface) in currentInterfaces)
            {
                if (!lastInterfaces.ContainsKey(name))
                {
                    pendingChanges.Add(new NetworkChangedEventArgs
                    {
                        ChangeType = NetworkChangeType.InterfaceUp,
                        InterfaceName = name,
                        DefaultGateway = iface.DefaultGateway?.ToString()
                    });
                }
                else
                {
                    var lastIface = lastInterfaces[name];

                    // Check IP address changes
                    var lastAddrs = lastIface.Addresses.Select(a => a.ToString()).ToHashSet();
                    var currentAddrs = iface.Addresses.Select(a => a.ToString()).ToHashSet();

                    if (!lastAddrs.SetEquals(currentAddrs))
                    {
                        // Only one added and one removed address are reported. {a,b} → {a,c} gives
                        // New c, Old b; a pure addition leaves OldIpAddress null.
                        var newAddr = currentAddrs.Except(lastAddrs).FirstOrDefault();
                        var oldAddr = lastAddrs.Except(currentAddrs).FirstOrDefault();

                        pendingChanges.Add(new NetworkChangedEventArgs
                        {
                            ChangeType = NetworkChangeType.AddressChanged,
                            InterfaceName = name,
                            NewIpAddress = newAddr != null ? IPAddress.Parse(newAddr) : null,
                            OldIpAddress = oldAddr != null ? IPAddress.Parse(oldAddr) : null,
                            DefaultGateway = iface.DefaultGateway?.ToString()
                        });
                    }

                    // Check gateway changes
                    if (lastIface.DefaultGateway?.ToString() != iface.DefaultGateway?.ToString())
                    {
                        pendingChanges.Add(new NetworkChangedEventArgs
                        {
                            ChangeType = NetworkChangeType.GatewayChanged,
                            InterfaceName = name,
                            DefaultGateway = iface.DefaultGateway?.ToString()
                        });
                    }
                }
            }

            // Check for interface down
            foreach (var (name, iface) in lastInterfaces)
            {
                if (!currentInterfaces.ContainsKey(name))
                {
                    pendingChanges.Add(new NetworkChangedEventArgs
                    {
                        ChangeType = NetworkChangeType.InterfaceDown,
                        InterfaceName = name
                    });
                }
            }

            // Catch switches that keep every interface, address and gateway while the
            // external route changes, e.g. Wi-Fi network B -> A at the same hotspot.
            if (!string.Equals(_lastState.RouteSignature, currentState.RouteSignature, StringComparison.Ordinal))
            {
                // This can accompany a per-interface GatewayChanged for the same switch. The
                // "route-signature" name lets subscribers tell the two apart, and DefaultGateway
                // here is the state-level one.
                pendingChanges.Add(new NetworkChangedEventArgs
                {
                    ChangeType = NetworkChangeType.GatewayChanged,
                    InterfaceName = "route-signature",
                    DefaultGateway = currentState.DefaultGateway?.ToString()
                });
            }

            // Check connectivity changes
            if (_lastState.HasInternetConnectivity != currentState.HasInternetConnectivity)
            {
                pendingChanges.Add(new NetworkChangedEventArgs
                {
                    ChangeType = NetworkChangeType.ConnectivityChanged
                });
            }

            // The baseline is updated before notifying, so a throwing handler does not cause the
            // same changes to be reported again. It does stop the rest of this batch.
            _lastState = currentState;

            // Notify subscribers about batched changes
            foreach (var change in pendingChanges.OrderBy(c => c.ChangeType switch
            {
                NetworkChangeType.ConnectivityChanged => 0,
                NetworkChangeType.InterfaceDown => 1,
                NetworkChangeType.GatewayChanged => 2,
                NetworkChangeType.AddressChanged => 3,
                NetworkChangeType.InterfaceUp => 4,
                _ => 5
            }).ToList())
            {
                NotifyChange(change);
            }
        }
        catch (Exception ex)
        {
            _logger.Debug(ex, "Error detecting network changes");
        }
        finally
        {
            Monitor.Exit(_detectLock);
        }
    }

    private void NotifyChange(NetworkChangedEventArgs args)
    {
        _logger.Information("Network change: {ChangeType} on {Interface} (New: {NewIp}, Old: {OldIp}, Gateway: {Gateway})",
            args.ChangeType,
            args.InterfaceName ?? "N/A",
            args.NewIpAddress,
            args.OldIpAddress,
            args.DefaultGateway);

        // Handlers run synchronously on timer or thread-pool threads, and calls can come from
        // different sources at once.
        NetworkChanged?.Invoke(this, args);
    }

    private bool CheckInternetConnectivity()
    {
        // Any single endpoint answering proves connectivity: one stalled
        // destination is not an outage.
        foreach (var (host, port) in ConnectivityProbes)
        {
            try
            {
                // Probes use IPv4 only. Disposing the socket abandons a connect that is still
                // pending after the timeout.
                using var socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                var result = socket.BeginConnect(host, port, null, null);
                // True means the attempt finished, not that it connected. EndConnect throws on
                // refusal or unreachable, and the next endpoint is tried.
                var success = result.AsyncWaitHandle.WaitOne(ConnectivityProbeTimeout);
                if (success)
                {
                    try { socket.EndConnect(result); }
                    catch { continue; }
                    return true;
                }
            }
            catch
            {
                // Probe failed, try the next endpoint
            }
        }
        // Worst case: all three time out, 6s spent while holding _connectivityLock.
        return false;
    }

    /// <summary>
    /// The connectivity probe result, cached for ConnectivityCacheTtl and flipped
    /// only after ConnectivityFlipStrikes consecutive disagreeing probes. This
    /// damps probe flukes without hiding a real outage: a genuine loss of
    /// connectivity is still reported on the second consecutive failed probe.
    /// </summary>
    private bool GetCachedConnectivity()
    {
        lock (_connectivityLock)
        {
            var now = DateTime.UtcNow;
            // Within the TTL, callers get the cached value without probing.
            if (_connectivityCached && now - _connectivityProbedAt < ConnectivityCacheTtl)
            {
                return _connectivityValue;
            }

            var probed = CheckInternetConnectivity();
            _connectivityProbedAt = now;

            // The first probe is adopted outright, without hysteresis.
            if (!_connectivityCached)
            {
                _connectivityCached = true;
                _connectivityValue = probed;
                _connectivityStrikes = 0;
                return _connectivityValue;
            }

            // An agreeing probe clears earlier strikes, so the disagreeing probes must be
            // consecutive.
            if (probed == _connectivityValue)
            {
                _connectivityStrikes = 0;
                return _connectivityValue;
            }

            _connectivityStrikes++;
            if (_connectivityStrikes >= ConnectivityFlipStrikes)
            {
                _logger.Information("Internet connectivity state changed after {Strikes} consecutive probes: {Old} -> {New}",
                    _connectivityStrikes, _connectivityValue, probed);
                _connectivityValue = probed;
                _connectivityStrikes = 0;
            }
            else
            {
                _logger.Debug("Internet connectivity probe disagreed ({Probed}), keeping {Current} (strike {Strike}/{Max})",
                    probed, _connectivityValue, _connectivityStrikes, ConnectivityFlipStrikes);
            }

            return _connectivityValue;
        }
    }

    private void InvalidateConnectivityCache()
    {
        lock (_connectivityLock)
        {
            // _connectivityCached stays true, so the next read probes again but still needs two
            // disagreeing probes to flip. Resetting strikes means both of those must come after
            // the latest invalidation.
            _connectivityProbedAt = DateTime.MinValue;
            _connectivityStrikes = 0;
        }
    }

    public void Dispose()
    {
        // Repeated calls are no-ops.
        if (_disposed) return;
        _disposed = true;
        StopMonitoring();
    }
}

/// <summary>
/// InterfaceDown sets only InterfaceName; ConnectivityChanged sets no other field.
/// </summary>
public class NetworkChangedEventArgs : EventArgs
{
    public NetworkChangeType ChangeType { get; set; }
    public string? InterfaceName { get; set; }
    public IPAddress? NewIpAddress { get; set; }
    public IPAddress? OldIpAddress { get; set; }
    public string? DefaultGateway { get; set; }
}

public class NetworkChangeInfo
{
    public List<InterfaceInfo> Interfaces { get; set; } = new();
    /// <summary>
    /// This is the first Up interface that has a gateway, or null if there is none.
    /// </summary>
    public IPAddress? DefaultGateway { get; set; }

    /// <summary>
    /// Stable fingerprint of the physical uplink (Up interfaces that carry a default
    /// gateway, with their gateway address). Unlike the flat interface address snapshot,
    /// this distinguishes two different DHCP routers that happen to hand out the same LAN
    /// address: both the address set and the interface name stay identical across a
    /// Wi-Fi network switch, but the gateway address does not, so comparing the
    /// fingerprint against the previous state lets the detector fire a GatewayChanged
    /// event even though every other observable signal is unchanged.
    /// </summary>
    public string RouteSignature { get; set; } = string.Empty;
    public bool HasInternetConnectivity { get; set; }
    public DateTime LastChecked { get; set; }
}
