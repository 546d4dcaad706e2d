/*
 * Runs seven network diagnostics in a fixed order: local interfaces, DNS, control-plane health,
 * DERP relays, STUN/NAT, tunnel and peers. Each item goes to the caller's callback as soon as it
 * finishes. The local service status is fetched once up front and shared by the DNS, control-plane
 * and tunnel checks. If that fetch fails, those checks receive null and report a Warning or Fail
 * instead of throwing. RunOneAsync wraps every check: it times it, turns exceptions into Fail, and
 * always invokes the callback. The control-plane GET uses one static HttpClient built in the
 * static constructor.
 */
using System.Net;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using Microsoft.Extensions.Logging;
using LorroNex.Gui.Core.Models;

namespace LorroNex.Gui.Core.Services;

/// <summary>
/// “网络检测”测试面板的底层检测实现（公开入口见 <see cref="INetworkCheckService"/>）。
/// 逐项独立探测，每项结果经回调上报；单项异常被隔离为 fail。
/// 注意：所有用户可见文案统一经 <see cref="LocalizationService"/>（<c>T(key)</c>）。
/// </summary>
public sealed class NetworkCheckService : INetworkCheckService
{
    /// <summary>
    /// Source of the status, DERP latency, netcheck and dashboard data read by the individual
    /// checks.
    /// </summary>
    private readonly ILocalApiService _localApi;
    private readonly ILogger<NetworkCheckService>? _logger;
    /// <summary>
    /// Shared by all instances and assigned only in the static constructor, so every instance
    /// reuses the same handler and connection pool.
    /// </summary>
    private static readonly HttpClient _http;

    public NetworkCheckService(ILocalApiService localApi, ILogger<NetworkCheckService>? logger = null)
    {
        _localApi = localApi;
        _logger = logger;
    }

    /// <summary>逐项执行诊断；每项完成立刻经 <paramref name="onItemCompleted"/> 上报。</summary>
    public async Task RunAsync(Action<NetworkCheckItem> onItemCompleted, CancellationToken cancellationToken = default)
    {
        // Validated before any network work, so a null callback fails fast instead of inside the
        // finally block of RunOneAsync.
        ArgumentNullException.ThrowIfNull(onItemCompleted);

        // 本机状态一次取回，多个项共享（DNS/控制面/隧道）
        ConnectionStatusInfo? status = null;
        // A failure here is only logged at debug level, so the remaining checks still run; status
        // stays null and the dependent checks degrade on their own.
        try
        {
            status = await _localApi.GetStatusAsync(cancellationToken).ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            _logger?.LogDebug(ex, "NetworkCheck: local API status unavailable");
        }

        // The awaits run strictly one after another, so items are reported in this order. RunAsync
        // never checks the token itself, so after cancellation every remaining item is still built
        // and reported, and whether a check notices depends on that check.
        await RunOneAsync(Build("LocalNetwork", LocalizationService.Instance.T("NetCheck_Item_LocalNetwork")),
            CheckLocalNetworkAsync, onItemCompleted, cancellationToken).ConfigureAwait(false);

        await RunOneAsync(Build("Dns", LocalizationService.Instance.T("NetCheck_Item_Dns")),
            (it, ct) => CheckDnsAsync(it, status, ct), onItemCompleted, cancellationToken).ConfigureAwait(false);

        await RunOneAsync(Build("ControlPlane", LocalizationService.Instance.T("NetCheck_Item_ControlPlane")),
            (it, ct) => CheckControlPlaneAsync(it, status, ct), onItemCompleted, cancellationToken).ConfigureAwait(false);

        await RunOneAsync(Build("Derp", LocalizationService.Instance.T("NetCheck_Item_Derp")),
            CheckDerpAsync, onItemCompleted, cancellationToken).ConfigureAwait(false);

        await RunOneAsync(Build("Stun", LocalizationService.Instance.T("NetCheck_Item_Stun")),
            CheckStunAsync, onItemCompleted, cancellationToken).ConfigureAwait(false);

        await RunOneAsync(Build("Tunnel", LocalizationService.Instance.T("NetCheck_Item_Tunnel")),
            (it, ct) => CheckTunnelAsync(it, status, ct), onItemCompleted, cancellationToken).ConfigureAwait(false);

        await RunOneAsync(Build("Peers", LocalizationService.Instance.T("NetCheck_Item_Peers")),
            CheckPeersAsync, onItemCompleted, cancellationToken).ConfigureAwait(false);
    }

    /// <summary>
    /// Items start as Running so RunOneAsync can tell when a check returned without setting a final
    /// state.
    /// </summary>
    private static NetworkCheckItem Build(string key, string title) => new()
    {
        Key = key,
        Title = title,
        State = NetworkCheckState.Running,
    };

    private static async Task RunOneAsync(
        NetworkCheckItem item,
        Func<NetworkCheckItem, CancellationToken, Task> check,
        Action<NetworkCheckItem> onItemCompleted,
        CancellationToken cancellationToken)
    {
        // Timing covers the whole check, including the time spent before an exception.
        var sw = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            await check(item, cancellationToken).ConfigureAwait(false);
        }
        catch (OperationCanceledException)
        {
            // Cancellation becomes a Fail with localized text instead of propagating, so RunAsync
            // moves on to the next item.
            item.State = NetworkCheckState.Fail;
            item.Detail = LocalizationService.Instance.T("NetCheck_Cancelled");
        }
        catch (Exception ex)
        {
            // 单项异常只影响本项，绝不中断其余项
            item.State = NetworkCheckState.Fail;
            // The raw exception message is shown as the item detail without localization.
            item.Detail = ex.Message;
        }
        finally
        {
            sw.Stop();
            item.ElapsedMs = sw.ElapsedMilliseconds;
            // Fallback: a check that returns without setting a state is reported as Ok.
            if (item.State == NetworkCheckState.Running)
            {
                item.State = NetworkCheckState.Ok; // 兜底：未显式更新的项（罕见）
            }
            // Called in finally, so each item is reported exactly once, even on failure. An
            // exception thrown by the callback itself is not caught and leaves RunAsync.
            onItemCompleted(item);
        }
    }

    /// <summary>
    /// Collects up to one non-link-local IPv4 address per interface that is up and is not of type
    /// Loopback or Tunnel. It runs synchronously and ignores the token.
    /// </summary>
    private Task CheckLocalNetworkAsync(NetworkCheckItem item, CancellationToken cancellationToken)
    {
        var ups = new List<string>();
        foreach (var nic in NetworkInterface.GetAllNetworkInterfaces())
        {
            if (nic.OperationalStatus != OperationalStatus.Up) continue;
            // Adapters of type Tunnel are excluded, so a virtual adapter alone does not count as
            // local connectivity.
            if (nic.NetworkInterfaceType is NetworkInterfaceType.Loopback or NetworkInterfaceType.Tunnel) continue;
            foreach (var ua in nic.GetIPProperties().UnicastAddresses)
            {
                if (ua.Address.AddressFamily != AddressFamily.InterNetwork) continue;
                var addr = ua.Address.ToString();
                // 169.254.x.x is the IPv4 link-local range, assigned when no address was obtained,
                // so it does not count as a usable network.
                if (addr.StartsWith("169.254.", StringComparison.Ordinal)) continue;
                ups.Add($"{nic.Name} {addr}");
                // Only the first qualifying address per interface is listed.
                break;
            }
        }

        if (ups.Count == 0)
        {
            item.State = NetworkCheckState.Fail;
            item.Detail = LocalizationService.Instance.T("NetCheck_NoLocalNetwork");
        }
        else
        {
            item.State = NetworkCheckState.Ok;
            item.Detail = string.Join(" · ", ups.Take(3));
        }
        return Task.CompletedTask;
    }

    private async Task CheckDnsAsync(NetworkCheckItem item, ConnectionStatusInfo? status, CancellationToken cancellationToken)
    {
        // A null status, a missing ServerUrl or an unparsable one all produce a Warning, not a
        // Fail, because there is nothing to resolve.
        var host = TryGetHost(status?.ServerUrl);
        if (string.IsNullOrWhiteSpace(host))
        {
            item.State = NetworkCheckState.Warning;
            item.Detail = LocalizationService.Instance.T("NetCheck_NoServerUrl");
            return;
        }

        try
        {
            var addressesTask = Dns.GetHostAddressesAsync(host, cancellationToken);
            // Only IPv4 results are kept, so a host that resolves only to IPv6 ends up as Fail
            // with the NoV4 message.
            var addresses = (await addressesTask.ConfigureAwait(false))
                .Where(a => a.AddressFamily == AddressFamily.InterNetwork)
                .Select(a => a.ToString())
                .ToArray();

            if (addresses.Length == 0)
            {
                item.State = NetworkCheckState.Fail;
                item.Detail = string.Format(LocalizationService.Instance.T("NetCheck_DnsNoV4"), host);
                return;
            }

            item.State = NetworkCheckState.Ok;
            // Shows at most three addresses, e.g. "host → a.b.c.d, e.f.g.h".
            item.Detail = $"{host} → {string.Join(", ", addresses.Take(3))}";
        }
        catch (Exception ex)
        {
            // This catch also receives a cancellation thrown by the lookup, which is then reported
            // as a DNS failure rather than as Cancelled.
            item.State = NetworkCheckState.Fail;
            item.Detail = string.Format(LocalizationService.Instance.T("NetCheck_DnsFailed"), host, ex.Message);
        }
    }

    private async Task CheckControlPlaneAsync(NetworkCheckItem item, ConnectionStatusInfo? status, CancellationToken cancellationToken)
    {
        // Without a usable server URL the health probe is skipped with a Warning, mirroring the
        // DNS check.
        var healthUrl = BuildHealthUrl(status?.ServerUrl);
        if (string.IsNullOrWhiteSpace(healthUrl))
        {
            item.State = NetworkCheckState.Warning;
            item.Detail = LocalizationService.Instance.T("NetCheck_NoServerUrl");
            return;
        }

        try
        {
            // ResponseHeadersRead returns once the headers arrive; only the status code is used,
            // and disposing the response releases the connection without reading the body.
            using var response = await _http.GetAsync(healthUrl, HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
            var code = (int)response.StatusCode;
            // Any HTTP response means the server was reached, so a non-2xx code is only a Warning.
            // Exceptions, including the 6 s connect and 8 s overall timeouts, give Fail.
            item.State = response.IsSuccessStatusCode ? NetworkCheckState.Ok : NetworkCheckState.Warning;
            item.Detail = $"GET {healthUrl} → HTTP {code}";
        }
        catch (Exception ex)
        {
            item.State = NetworkCheckState.Fail;
            item.Detail = $"GET {healthUrl} → {ex.GetType().Name}: {ex.Message}";
        }
    }

    private async Task CheckDerpAsync(NetworkCheckItem item, CancellationToken cancellationToken)
    {
        List<DerpServerInfo> servers;
        try
        {
            // If the local service cannot be asked, the relay state is unknown, so this is a
            // Warning rather than a Fail.
            servers = await _localApi.GetDerpLatencyAsync(cancellationToken).ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            item.State = NetworkCheckState.Warning;
            item.Detail = string.Format(LocalizationService.Instance.T("NetCheck_ServiceUnavailable"), ex.Message);
            return;
        }

        if (servers.Count == 0)
        {
            item.State = NetworkCheckState.Fail;
            item.Detail = LocalizationService.Instance.T("NetCheck_NoDerp");
            return;
        }

        // Sorted by ascending latency, so healthy[0] is the fastest healthy relay.
        var healthy = servers.Where(s => s.Healthy).OrderBy(s => s.LatencyMs).ToArray();

        if (healthy.Length == 0)
        {
            item.State = NetworkCheckState.Fail;
            item.Detail = string.Format(LocalizationService.Instance.T("NetCheck_DerpAllDown"), servers.Count);
            return;
        }

        var best = healthy[0];
        // Example: with 3 servers and 2 healthy the state is Warning, and the detail reads 2 of 3
        // with the best relay's name and its latency rounded, 23.6 → 24.
        item.State = healthy.Length < servers.Count ? NetworkCheckState.Warning : NetworkCheckState.Ok;
        item.Detail = string.Format(LocalizationService.Instance.T("NetCheck_DerpDetail"), healthy.Length, servers.Count, best.Name, Math.Round(best.LatencyMs));
    }

    private async Task CheckStunAsync(NetworkCheckItem item, CancellationToken cancellationToken)
    {
        NetcheckResult? result;
        try
        {
            result = await _localApi.GetNetcheckAsync(probe: true, cancellationToken).ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            item.State = NetworkCheckState.Warning;
            item.Detail = string.Format(LocalizationService.Instance.T("NetCheck_ServiceUnavailable"), ex.Message);
            return;
        }

        var nat = result?.Nat;
        // A null result, null NAT info or an empty public endpoint all count as a STUN failure.
        if (nat is null || string.IsNullOrWhiteSpace(nat.PublicEndpoint))
        {
            item.State = NetworkCheckState.Fail;
            item.Detail = LocalizationService.Instance.T("NetCheck_StunFailed");
            return;
        }

        // A public endpoint without hole-punching support is a Warning, since traffic may have to
        // go through a relay.
        item.State = nat.SupportsHolePunching ? NetworkCheckState.Ok : NetworkCheckState.Warning;
        item.Detail = string.Format(LocalizationService.Instance.T("NetCheck_StunDetail"), nat.Type, nat.PublicEndpoint, nat.SupportsHolePunching ? LocalizationService.Instance.T("NetCheck_Yes") : LocalizationService.Instance.T("NetCheck_No"));
    }

    private Task CheckTunnelAsync(NetworkCheckItem item, ConnectionStatusInfo? status, CancellationToken cancellationToken)
    {
        // Status is null when the initial fetch threw or returned null.
        if (status is null)
        {
            item.State = NetworkCheckState.Warning;
            item.Detail = LocalizationService.Instance.T("NetCheck_ServiceNotRunning");
            return Task.CompletedTask;
        }

        var hasVip = !string.IsNullOrWhiteSpace(status.VirtualIp);

        // Three outcomes: connected with a virtual IP is Ok, a virtual IP while not connected is
        // Warning, and no virtual IP is Fail regardless of state.
        if (status.State == ConnectionState.Connected && hasVip)
        {
            item.State = NetworkCheckState.Ok;
            item.Detail = $"{status.InterfaceName} {status.VirtualIp}";
        }
        else if (hasVip)
        {
            item.State = NetworkCheckState.Warning;
            item.Detail = string.Format(LocalizationService.Instance.T("NetCheck_TunnelIdle"), status.InterfaceName, status.VirtualIp);
        }
        else
        {
            item.State = NetworkCheckState.Fail;
            item.Detail = LocalizationService.Instance.T("NetCheck_TunnelMissing");
        }
        return Task.CompletedTask;
    }

    private async Task CheckPeersAsync(NetworkCheckItem item, CancellationToken cancellationToken)
    {
        DashboardInfo? dashboard;
        try
        {
            dashboard = await _localApi.GetDashboardAsync(cancellationToken).ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            item.State = NetworkCheckState.Warning;
            item.Detail = string.Format(LocalizationService.Instance.T("NetCheck_ServiceUnavailable"), ex.Message);
            return;
        }

        // A missing dashboard and zero configured peers are treated the same way: a Warning, not a
        // failure.
        if (dashboard is null || dashboard.TotalPeers == 0)
        {
            item.State = NetworkCheckState.Warning;
            item.Detail = LocalizationService.Instance.T("NetCheck_NoPeers");
            return;
        }

        // Peers that are configured but all offline give Info rather than Warning or Fail.
        item.State = dashboard.OnlinePeers > 0 ? NetworkCheckState.Ok : NetworkCheckState.Info;
        item.Detail = string.Format(LocalizationService.Instance.T("NetCheck_PeersDetail"), dashboard.OnlinePeers, dashboard.TotalPeers, dashboard.DirectPeers, dashboard.DerpPeers);
    }

    private static string? TryGetHost(string? serverUrl)
    {
        if (string.IsNullOrWhiteSpace(serverUrl)) return null;
        // Only absolute URIs are accepted; a relative or malformed value gives null, which the
        // callers treat as "no server URL".
        return Uri.TryCreate(serverUrl, UriKind.Absolute, out var uri) ? uri.Host : null;
    }

    private static string? BuildHealthUrl(string? serverUrl)
    {
        if (string.IsNullOrWhiteSpace(serverUrl)) return null;
        if (!Uri.TryCreate(serverUrl, UriKind.Absolute, out var uri)) return null;
        var builder = new UriBuilder(uri) { Path = "/health", Query = string.Empty };
        return builder.Uri.ToString();
    }

    static NetworkCheckService()
    {
        // A pooled connection lifetime of 2 minutes recycles connections, so DNS changes are
        // picked up. The 6 s connect timeout fires before the client's 8 s overall timeout.
        var handler = new SocketsHttpHandler
        {
            PooledConnectionLifetime = TimeSpan.FromMinutes(2),
            ConnectTimeout = TimeSpan.FromSeconds(6),
        };
        _http = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(8) };
    }
}
