/*
 * Holds two independent states. Using an exit node covers IsUsingExitNode, CurrentExitNode, the
 * bypass routes and the health loop. Serving as one covers IsExitNode and the recorded iptables
 * rules. Every public change waits on a one-slot semaphore, so enabling, disabling and server
 * updates never interleave. The tunnel name, the exit peer's AllowedIPs and the bypass addresses
 * are read from the WireGuard device, DERP client and peer-endpoint provider when
 * EnableExitNodeAsync runs, so those setters matter before it. All route and firewall changes are
 * made by running the ip and iptables commands.
 */
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using WireGuard.NET;

namespace LorroNex.Client.Services;

/// <summary>
/// Exit nodes on Linux, both ways round.
/// Using one: all internet traffic goes into the tunnel through two half-default routes
/// (0.0.0.0/1, 128.0.0.0/1 and the IPv6 halves), the exit peer gets those halves in its
/// AllowedIPs, and the addresses the tunnel itself needs (peer endpoints, the DERP server,
/// the control server) keep host routes through the physical gateway. A health check turns
/// the exit node off after repeated failures when the config allows automatic switching.
/// Being one (the server says so): IP forwarding and NAT (MASQUERADE) for the mesh network.
/// </summary>
public class ExitNodeService : IDisposable
{
    /// <summary>
    /// The two /1 prefixes together cover the whole address space and are more specific than the /0
    /// default, so they win over it without the physical default route being deleted.
    /// </summary>
    private static readonly string[] HalfDefaultRoutesV4 = { "0.0.0.0/1", "128.0.0.0/1" };
    private static readonly string[] HalfDefaultRoutesV6 = { "::/1", "8000::/1" };
    private static readonly TimeSpan HandshakeStaleAfter = TimeSpan.FromMinutes(3);
    /// <summary>
    /// Consecutive failing health checks needed before automatic turn-off.
    /// </summary>
    private const int FailureThreshold = 3;

    private readonly IConfigService _configService;
    /// <summary>
    /// Serializes EnableExitNodeAsync, DisableExitNodeAsync and
    /// UpdateExitNodeStatusFromServerAsync.
    /// </summary>
    private readonly SemaphoreSlim _gate = new(1, 1);
    /// <summary>
    /// Only host routes whose add succeeded are listed, so RemoveRoutesAsync deletes exactly those.
    /// </summary>
    private readonly List<string> _bypassRoutes = new();
    /// <summary>
    /// Each entry is table, chain and rule arguments joined by U+001F so StopServingAsync can split
    /// it back. It holds the filter FORWARD rules as well as the NAT rule.
    /// </summary>
    private readonly List<string> _natRules = new();

    private WireGuardDevice? _device;
    private IDerpClient? _derpClient;
    private Func<List<(string NodeId, List<string> Endpoints)>>? _peerEndpointsProvider;
    /// <summary>
    /// Used to find the exit peer on the WireGuard device by its allowed IP, both for AllowedIPs
    /// changes and for health checks.
    /// </summary>
    private string? _exitPeerVirtualIp;
    private string? _tunnelInterface;
    private CancellationTokenSource? _healthCts;
    /// <summary>
    /// Reset by a healthy check and by every enable.
    /// </summary>
    private int _consecutiveFailures;
    private bool _disposed;

    public ExitNodeService(IConfigService configService)
    {
        _configService = configService;
    }

    /// <summary>True while this node serves as an exit node for the network.</summary>
    public bool IsExitNode { get; private set; }

    /// <summary>True while this node sends its internet traffic through an exit node.</summary>
    public bool IsUsingExitNode { get; private set; }

    /// <summary>Node ID of the exit node in use.</summary>
    public string? CurrentExitNode { get; private set; }

    /// <summary>Called after the health check turned the exit node off by itself, so the server can be told.</summary>
    public Func<Task>? OnAutoDisabledNotifyServerAsync { get; set; }

    public void SetWireGuardDevice(WireGuardDevice? device) => _device = device;

    public void SetDerpClient(IDerpClient? derpClient) => _derpClient = derpClient;

    public void SetPeerEndpointsProvider(Func<List<(string NodeId, List<string> Endpoints)>> provider) => _peerEndpointsProvider = provider;

    /// <summary>Removes half-default routes a previous run left on the tunnel interface.</summary>
    public async Task InitializeAsync()
    {
        if (!RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
        {
            Serilog.Log.Warning("Exit node routing is implemented for Linux only");
            return;
        }

        var tunnel = TunnelInterfaceName();
        // Skipped while routing through an exit node, since the cleanup would delete the live
        // routes. Deletion results are ignored, so routes that are absent cause no harm.
        if (IsUsingExitNode || string.IsNullOrEmpty(tunnel))
            return;

        foreach (var route in HalfDefaultRoutesV4.Concat(HalfDefaultRoutesV6))
            await RunAsync("ip", FamilyFlag(route), "route", "del", route, "dev", tunnel);
        Serilog.Log.Information("Exit node service initialized (interface {Interface})", tunnel);
    }

    public async Task EnableExitNodeAsync(string nodeId, string? virtualIp = null, string? virtualIpv6 = null)
    {
        if (string.IsNullOrEmpty(nodeId))
            throw new ArgumentException("Exit node ID is empty", nameof(nodeId));
        if (!RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
            throw new PlatformNotSupportedException("Exit node routing is implemented for Linux only");

        await _gate.WaitAsync();
        try
        {
            // Asking for the node already in use changes nothing. A different node is torn down
            // first, so only one exit node's routes exist at a time.
            if (IsUsingExitNode && CurrentExitNode == nodeId)
                return;
            if (IsUsingExitNode)
                await DisableCoreAsync();

            var tunnel = TunnelInterfaceName()
                ?? throw new InvalidOperationException("No tunnel interface to route through");
            // Both the tunnel and the gateway are required before anything is changed, so these
            // throws leave the system untouched.
            var gateway = await GetDefaultRouteAsync()
                ?? throw new InvalidOperationException("No physical default route found; cannot keep the tunnel's own traffic outside the tunnel");

            // Host routes for what the tunnel itself talks to go first, so nothing loops into the tunnel.
            foreach (var ip in CollectBypassAddresses())
            {
                // Only IPv4 addresses that are not loopback get a /32 route via the physical
                // gateway, and IPv6 addresses collected are skipped. "replace" avoids failing on
                // an existing route, and one failed bypass is only logged.
                if (ip.AddressFamily != AddressFamily.InterNetwork || IPAddress.IsLoopback(ip))
                    continue;
                var route = $"{ip}/32";
                var result = await RunAsync("ip", "-4", "route", "replace", route, "via", gateway.Gateway, "dev", gateway.Device);
                if (result.ExitCode == 0)
                    _bypassRoutes.Add(route);
                else
                    Serilog.Log.Warning("Bypass route {Route} via {Gateway} failed: {Error}", route, gateway.Gateway, result.Error.Trim());
            }

            // An explicit virtual IP wins over the configured one, and that address is how the
            // exit peer is found on the device.
            _exitPeerVirtualIp = !string.IsNullOrEmpty(virtualIp) ? virtualIp : _configService.Config.Network.ExitNode.ExitNodeVirtualIp;
            SetExitPeerHalfDefaults(add: true);

            foreach (var route in HalfDefaultRoutesV4)
            {
                // If either IPv4 half fails, the routes added so far and the AllowedIPs are rolled
                // back and the method throws. The state flags are not set yet, so IsUsingExitNode
                // stays false.
                var result = await RunAsync("ip", "-4", "route", "replace", route, "dev", tunnel);
                if (result.ExitCode != 0)
                {
                    await RemoveRoutesAsync(tunnel);
                    SetExitPeerHalfDefaults(add: false);
                    throw new InvalidOperationException($"Route {route} via {tunnel} failed: {result.Error.Trim()}");
                }
            }
            // The IPv6 halves are added only with an IPv6 address or IPv6 enabled, and their
            // failures are ignored.
            if (!string.IsNullOrEmpty(virtualIpv6) || _configService.Config.Network.Ipv6Enabled)
            {
                foreach (var route in HalfDefaultRoutesV6)
                    await RunAsync("ip", "-6", "route", "replace", route, "dev", tunnel);
            }

            // State is recorded only after both IPv4 halves are in place. These values are what
            // DisableCoreAsync later tears down.
            _tunnelInterface = tunnel;
            IsUsingExitNode = true;
            CurrentExitNode = nodeId;
            _consecutiveFailures = 0;
            StartHealthCheck();
            Serilog.Log.Information("Exit node {NodeId} ({VirtualIp}) in use via {Interface}; {Count} bypass route(s) through {Gateway}",
                nodeId, _exitPeerVirtualIp, tunnel, _bypassRoutes.Count, gateway.Gateway);
        }
        finally
        {
            _gate.Release();
        }
    }

    public async Task DisableExitNodeAsync()
    {
        await _gate.WaitAsync();
        try
        {
            await DisableCoreAsync();
        }
        finally
        {
            _gate.Release();
        }
    }

    /// <summary>Applies the server's word on whether this node serves as an exit node.</summary>
    public async Task UpdateExitNodeStatusFromServerAsync(bool isExitNode)
    {
        await _gate.WaitAsync();
        try
        {
            if (isExitNode == IsExitNode)
                return;
            if (isExitNode)
                await StartServingAsync();
            else
                await StopServingAsync();
            // Set only after a start or stop returns. If StartServingAsync throws, IsExitNode
            // stays false and the next true from the server tries again. On non-Linux systems
            // StartServingAsync returns without changes and the flag still becomes true.
            IsExitNode = isExitNode;
        }
        finally
        {
            _gate.Release();
        }
    }

    private async Task DisableCoreAsync()
    {
        // The health loop is stopped even when no exit node is in use, so a leftover loop cannot
        // keep running.
        StopHealthCheck();
        if (!IsUsingExitNode)
            return;

        if (!string.IsNullOrEmpty(_tunnelInterface))
            await RemoveRoutesAsync(_tunnelInterface);
        SetExitPeerHalfDefaults(add: false);

        Serilog.Log.Information("Exit node {NodeId} no longer in use", CurrentExitNode);
        IsUsingExitNode = false;
        CurrentExitNode = null;
        _exitPeerVirtualIp = null;
    }

    private async Task RemoveRoutesAsync(string tunnel)
    {
        // All four halves are deleted whether or not the IPv6 ones were added, and failed
        // deletions are ignored.
        foreach (var route in HalfDefaultRoutesV4.Concat(HalfDefaultRoutesV6))
            await RunAsync("ip", FamilyFlag(route), "route", "del", route, "dev", tunnel);
        foreach (var route in _bypassRoutes)
            await RunAsync("ip", "-4", "route", "del", route);
        _bypassRoutes.Clear();
    }

    /// <summary>In userspace mode the exit peer gets (or loses) the half-default AllowedIPs on the device.</summary>
    private void SetExitPeerHalfDefaults(bool add)
    {
        var device = _device;
        // Returns silently without a device or a parsable exit IP. Kernel routes alone then carry
        // the change.
        if (device == null || string.IsNullOrEmpty(_exitPeerVirtualIp) || !IPAddress.TryParse(_exitPeerVirtualIp, out var vip))
            return;

        var key = device.FindPeerPublicKeyByAllowedIp(vip.GetAddressBytes());
        if (key == null)
        {
            Serilog.Log.Warning("Exit node {VirtualIp} is not a peer of the WireGuard device yet", _exitPeerVirtualIp);
            return;
        }

        device.UpdatePeer(key, peer =>
        {
            var present = peer.AllowedIPs.GetAll();
            foreach (var route in HalfDefaultRoutesV4.Concat(HalfDefaultRoutesV6))
            {
                // Adding skips a prefix already present, and removing skips one already absent.
                // "8000::/1" splits into address 8000:: and prefix 1.
                if (add == present.Contains(route))
                    continue;
                var parts = route.Split('/');
                var address = IPAddress.Parse(parts[0]);
                var prefix = int.Parse(parts[1]);
                if (add)
                    peer.AllowedIPs.AddAllowedIP(address, prefix);
                else
                    peer.AllowedIPs.RemoveAllowedIP(address, prefix);
            }
        });
    }

    private async Task StartServingAsync()
    {
        if (!RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
        {
            Serilog.Log.Warning("Serving as exit node is implemented for Linux only");
            return;
        }

        var meshCidr = _configService.Config.Network.Cidr;
        var tunnel = TunnelInterfaceName();
        if (string.IsNullOrEmpty(meshCidr) || string.IsNullOrEmpty(tunnel))
            throw new InvalidOperationException("Network CIDR or tunnel interface unknown; cannot serve as exit node");

        // Writing "1" turns on kernel IPv4 forwarding.
        await File.WriteAllTextAsync("/proc/sys/net/ipv4/ip_forward", "1");
        await EnsureIptablesRuleAsync("nat", "POSTROUTING", "-s", meshCidr, "!", "-o", tunnel, "-j", "MASQUERADE");
        await EnsureIptablesRuleAsync("filter", "FORWARD", "-i", tunnel, "-j", "ACCEPT");
        await EnsureIptablesRuleAsync("filter", "FORWARD", "-o", tunnel, "-m", "conntrack", "--ctstate", "RELATED,ESTABLISHED", "-j", "ACCEPT");
        Serilog.Log.Information("Serving as exit node for {Cidr} through {Interface}", meshCidr, tunnel);
    }

    private async Task StopServingAsync()
    {
        foreach (var rule in _natRules.ToList())
        {
            // Splits the stored entry into table, chain and rule, and turns it into "iptables -t
            // table -D chain rule..." to delete exactly that rule.
            var args = rule.Split('\u001f');
            // args: table, chain, rule...
            await RunAsync("iptables", new[] { "-t", args[0], "-D", args[1] }.Concat(args.Skip(2)).ToArray());
        }
        _natRules.Clear();
        Serilog.Log.Information("No longer serving as exit node");
    }

    private async Task EnsureIptablesRuleAsync(string table, string chain, params string[] rule)
    {
        // "iptables -C" exits non-zero when the rule is absent, and only then is it appended. The
        // rule is recorded either way, so StopServingAsync deletes it even if it was already
        // present.
        var check = await RunAsync("iptables", new[] { "-t", table, "-C", chain }.Concat(rule).ToArray());
        if (check.ExitCode != 0)
        {
            var add = await RunAsync("iptables", new[] { "-t", table, "-A", chain }.Concat(rule).ToArray());
            if (add.ExitCode != 0)
                throw new InvalidOperationException($"iptables -t {table} -A {chain} {string.Join(' ', rule)} failed: {add.Error.Trim()}");
        }
        _natRules.Add(string.Join('\u001f', new[] { table, chain }.Concat(rule)));
    }

    private void StartHealthCheck()
    {
        StopHealthCheck();
        // The interval is at least 5 s: a configured 2 becomes 5, and 30 stays 30.
        var interval = TimeSpan.FromSeconds(Math.Max(5, _configService.Config.Network.ExitNode.HealthCheckIntervalSeconds));
        var cts = new CancellationTokenSource();
        _healthCts = cts;
        var token = cts.Token;
        _ = Task.Run(async () =>
        {
            using var timer = new PeriodicTimer(interval);
            try
            {
                // Cancelling the token makes WaitForNextTickAsync throw
                // OperationCanceledException, which ends the loop quietly.
                while (await timer.WaitForNextTickAsync(token))
                    await CheckExitNodeHealthAsync();
            }
            catch (OperationCanceledException)
            {
            }
        });
    }

    private void StopHealthCheck()
    {
        // The exchange hands the source to exactly one caller, so two concurrent stops never
        // cancel or dispose it twice.
        var cts = Interlocked.Exchange(ref _healthCts, null);
        cts?.Cancel();
        cts?.Dispose();
    }

    /// <summary>
    /// The exit peer counts as failing while its last handshake is older than three minutes;
    /// after three failing checks in a row it is turned off if the config allows switching.
    /// </summary>
    private async Task CheckExitNodeHealthAsync()
    {
        var device = _device;
        if (!IsUsingExitNode || device == null || !IPAddress.TryParse(_exitPeerVirtualIp, out var vip))
            return;

        var key = device.FindPeerPublicKeyByAllowedIp(vip.GetAddressBytes());
        var peer = key != null ? device.GetPeer(key) : null;
        // A peer that cannot be found counts as failing. A handshake 4 minutes old fails, and with
        // a 30 s interval the third failure in a row arrives about 60 s after the first.
        var healthy = peer != null && DateTime.UtcNow - peer.LastHandshake.ToUniversalTime() < HandshakeStaleAfter;
        if (healthy)
        {
            _consecutiveFailures = 0;
            return;
        }

        _consecutiveFailures++;
        Serilog.Log.Warning("Exit node {NodeId} health check failed ({Count}/{Threshold})", CurrentExitNode, _consecutiveFailures, FailureThreshold);
        // With automatic switching off, failures are only logged and the count keeps rising.
        if (_consecutiveFailures < FailureThreshold || !_configService.Config.Network.ExitNode.AutoSwitchOnFailure)
            return;

        Serilog.Log.Warning("Exit node {NodeId} unreachable, turning exit node routing off", CurrentExitNode);
        // DisableExitNodeAsync takes the gate and, through StopHealthCheck, cancels this very
        // loop. The notification runs afterwards, and its exceptions are only logged.
        await DisableExitNodeAsync();
        var notify = OnAutoDisabledNotifyServerAsync;
        if (notify != null)
        {
            try
            {
                await notify();
            }
            catch (Exception ex)
            {
                Serilog.Log.Warning(ex, "Failed to tell the server the exit node was turned off");
            }
        }
    }

    private IEnumerable<IPAddress> CollectBypassAddresses()
    {
        var result = new HashSet<IPAddress>();
        var device = _device;
        if (device != null)
        {
            foreach (var ip in device.GetAllPeerEndpointIps())
                if (IPAddress.TryParse(ip, out var parsed))
                    result.Add(parsed.IsIPv4MappedToIPv6 ? parsed.MapToIPv4() : parsed);
        }

        try
        {
            // A provider that throws loses only its own addresses. Device endpoints and host
            // lookups still proceed.
            foreach (var (_, endpoints) in _peerEndpointsProvider?.Invoke() ?? new List<(string, List<string>)>())
                foreach (var endpoint in endpoints)
                    if (IPEndPoint.TryParse(endpoint, out var ep))
                        result.Add(ep.Address.IsIPv4MappedToIPv6 ? ep.Address.MapToIPv4() : ep.Address);
        }
        catch (Exception ex)
        {
            Serilog.Log.Debug(ex, "Peer endpoints provider failed");
        }

        var hosts = new List<string>();
        try
        {
            var derpHost = _derpClient?.GetCurrentServer()?.Hostname;
            if (!string.IsNullOrEmpty(derpHost))
                hosts.Add(derpHost);
        }
        catch (Exception ex)
        {
            Serilog.Log.Debug(ex, "No current DERP server");
        }
        // The control server's host is taken from its URL, and an unparsable URL contributes
        // nothing.
        if (Uri.TryCreate(_configService.Config.Control.ServerUrl, UriKind.Absolute, out var control))
            hosts.Add(control.Host);

        foreach (var host in hosts)
        {
            try
            {
                // Resolution blocks the caller and may return IPv6 addresses, which are later
                // skipped. A host that fails to resolve is only logged.
                foreach (var address in Dns.GetHostAddresses(host))
                    result.Add(address);
            }
            catch (Exception ex)
            {
                Serilog.Log.Debug(ex, "Could not resolve {Host} for a bypass route", host);
            }
        }
        return result;
    }

    private string? TunnelInterfaceName()
    {
        // The device's actual TUN name takes precedence over the configured name, and an empty
        // result becomes null.
        var name = _device?.TunInterfaceName;
        if (!string.IsNullOrEmpty(name))
            return name;
        name = _configService.Config.Network.InterfaceName;
        return string.IsNullOrEmpty(name) ? null : name;
    }

    /// <summary>The physical IPv4 default route: "default via G dev D ...".</summary>
    private static async Task<(string Gateway, string Device)?> GetDefaultRouteAsync()
    {
        var result = await RunAsync("ip", "-4", "route", "show", "default");
        foreach (var line in result.Output.Split('\n', StringSplitOptions.RemoveEmptyEntries))
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            var via = Array.IndexOf(words, "via");
            var dev = Array.IndexOf(words, "dev");
            if (via >= 0 && dev >= 0 && via + 1 < words.Length && dev + 1 < words.Length)
                return (words[via + 1], words[dev + 1]);
        }
        return null;
    }

    private static string FamilyFlag(string cidr) => cidr.Contains(':') ? "-6" : "-4";

    /// <summary>
    /// Arguments are joined with spaces into a single command line for ProcessHelper.
    /// </summary>
    private static Task<(int ExitCode, string Output, string Error)> RunAsync(string fileName, params string[] args)
        => ProcessHelper.RunAsync(fileName, string.Join(' ', args));

    public void Dispose()
    {
        // The flag makes a second call a no-op, so the semaphore is disposed once.
        if (_disposed)
            return;
        _disposed = true;
        StopHealthCheck();
        _gate.Dispose();
    }
}
