/*
 * Windows side of exit-node setup: IPv4 routes, DNS servers, IP forwarding and interface metric,
 * while NAT calls are no-ops because forwarding happens in userspace. Each setup method shells out
 * through ProcessInvoker to route or PowerShell and keeps what it changed, or the previous state,
 * in fields. The matching remove or restore method uses those fields to undo exactly that, then
 * clears them so a second call does nothing. Setup and restore therefore need to run on the same
 * instance, with setup first.
 */
using System.Collections.Generic;
using System.Net;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Serilog;
using LorroNex.Client.Core.Utilities;

namespace LorroNex.Client.Core.Services.Features.ExitNode.Platform;

public sealed class WindowsExitNodePlatform : IPlatformAdapter, IPlatformRouter, IPlatformNat, IPlatformDns, IPlatformForwarding
{
    private readonly ProcessInvoker _invoker = new();
    /// <summary>
    /// Each entry is the "network MASK mask" text of a route this instance added, kept for
    /// RemoveExitRoutesAsync.
    /// </summary>
    private readonly List<string> _addedRoutes = new();
    private string? _originalDnsJson;
    private string? _forwardingInterface;
    private bool? _savedForwardingEnabled;

    public async Task ConfigureExitRoutesAsync(string virtualIp, string interfaceName, int? physicalInterfaceIndex, string? physicalInterfaceName, CancellationToken ct = default)
    {
        if (!physicalInterfaceIndex.HasValue)
        {
            throw new ArgumentException("Windows 路由配置需要物理接口 index", nameof(physicalInterfaceIndex));
        }

        var commands = new[]
        {
            ($"ADD 0.0.0.0 MASK 128.0.0.0 0.0.0.0 IF {physicalInterfaceIndex} METRIC 5", "0.0.0.0 MASK 128.0.0.0"),
            ($"ADD 128.0.0.0 MASK 128.0.0.0 0.0.0.0 IF {physicalInterfaceIndex} METRIC 5", "128.0.0.0 MASK 128.0.0.0"),
        };

        foreach (var (add, delete) in commands)
        {
            // Only routes whose add succeeded are recorded, so removal never deletes a route this
            // instance did not create.
            if (await _invoker.RunAndCheckAsync($"route {add}").ConfigureAwait(false))
            {
                _addedRoutes.Add(delete);
            }
            else
            {
                Log.Warning("Windows: failed to add exit route: route {Route}", add);
            }
        }

        Log.Information("Windows: exit routes configured ({Count})", _addedRoutes.Count);
    }

    public async Task RemoveExitRoutesAsync(CancellationToken ct = default)
    {
        foreach (var r in _addedRoutes)
        {
            if (!await _invoker.RunAndCheckAsync($"route DELETE {r}").ConfigureAwait(false))
            {
                Log.Warning("Windows: failed to delete exit route: route DELETE {Route} (residual routes possible)", r);
            }
        }

        // The list is cleared even when a delete fails, so failed routes are not retried by a
        // later call.
        _addedRoutes.Clear();
    }

    /// <summary>
    /// Reads the interface's current IPv4 metric through PowerShell and returns it; no index, or
    /// output that is not an integer, gives 0.
    /// </summary>
    public async Task<int> BoostDefaultInterfaceMetricAsync(int? windowsInterfaceIndex, string unixInterfaceName)
    {
        if (!windowsInterfaceIndex.HasValue)
        {
            return 0;
        }

        var result = await _invoker.RunAsync(
            $"powershell -NoProfile -Command \"(Get-NetIPInterface -InterfaceIndex {windowsInterfaceIndex} -AddressFamily IPv4).InterfaceMetric\""
        ).ConfigureAwait(false);

        return int.TryParse(result.StdOut.Trim(), out var current) ? current : 0;
    }

    public async Task RestoreDefaultInterfaceMetricAsync()
    {
        await Task.CompletedTask.ConfigureAwait(false);
    }

    public Task ConfigureNatAsync(string virtualIp, string interfaceName, string physicalInterfaceName, CancellationToken ct = default)
    {
        Log.Debug("Windows: NAT handled by UserspaceForwarder in userspace");
        return Task.CompletedTask;
    }

    public Task RemoveNatAsync(CancellationToken ct = default)
    {
        Log.Debug("Windows: NAT removal handled by UserspaceForwarder.Dispose");
        return Task.CompletedTask;
    }

    public async Task ConfigureDnsAsync(IReadOnlyList<string> dnsServers, CancellationToken ct = default)
    {
        // Returning here skips the backup too, so any earlier backup in _originalDnsJson is left
        // as it was.
        if (dnsServers.Count == 0)
        {
            Log.Warning("Windows: DNS server list is empty, skipping configuration");
            return;
        }

        // 备份原 DNS（InterfaceIndex + IPv4 地址列表）
        var query = await _invoker.RunAsync(
            "powershell -NoProfile -Command \"Get-NetAdapter | Where-Object { $_.Status -eq 'Up' -and -not $_.Virtual } | Get-DnsClientServerAddress -AddressFamily IPv4 | ConvertTo-Json -Compress\"").ConfigureAwait(false);
        // Empty query output is stored as "[]", which RestoreDnsAsync reads as nothing to restore.
        _originalDnsJson = string.IsNullOrWhiteSpace(query.StdOut) ? "[]" : query.StdOut.Trim();

        // 覆盖绑定到所有 Up 且非虚拟接口
        var serverList = string.Join(",", dnsServers.Where(s => IPAddress.TryParse(s, out _)));
        if (!await _invoker.RunAndCheckAsync(
                $"powershell -NoProfile -Command \"Get-NetAdapter | Where-Object {{ $_.Status -eq 'Up' -and -not $_.Virtual }} | Set-DnsClientServerAddress -ServerAddresses {serverList}\"").ConfigureAwait(false))
        {
            Log.Warning("Windows: failed to set exit DNS (ServerAddresses={Servers})", serverList);
        }
    }

    public async Task RestoreDnsAsync(CancellationToken ct = default)
    {
        // The backup is cleared before use, so a repeated or partly failed restore does not apply
        // it again.
        var snapshot = _originalDnsJson;
        _originalDnsJson = null;

        if (string.IsNullOrEmpty(snapshot))
        {
            return;
        }

        try
        {
            // ConvertTo-Json writes a single object instead of an array when only one adapter
            // matches, so a non-array snapshot is wrapped in brackets to make both shapes
            // enumerable.
            using var doc = JsonDocument.Parse(snapshot.TrimStart().StartsWith("[", StringComparison.Ordinal) ? snapshot : "[" + snapshot + "]");
            foreach (var element in doc.RootElement.EnumerateArray())
            {
                if (!element.TryGetProperty("InterfaceIndex", out var idxEl) ||
                    !element.TryGetProperty("ServerAddresses", out var addrsEl))
                {
                    // Entries missing either property are skipped rather than failing the whole
                    // restore.
                    continue;
                }

                var ifIndex = idxEl.GetInt32();
                var addrs = addrsEl.EnumerateArray().Select(a => a.GetString()).Where(s => !string.IsNullOrEmpty(s)).ToList();
                // An interface backed up with an empty address list is reset with
                // -ResetServerAddresses instead of being given an empty list.
                if (addrs.Count > 0)
                {
                    var serverList = string.Join(",", addrs);
                    await _invoker.RunAndCheckAsync(
                        $"powershell -NoProfile -Command \"Set-DnsClientServerAddress -InterfaceIndex {ifIndex} -ServerAddresses {serverList}\"").ConfigureAwait(false);
                }
                else
                {
                    await _invoker.RunAndCheckAsync(
                        $"powershell -NoProfile -Command \"Set-DnsClientServerAddress -InterfaceIndex {ifIndex} -ResetServerAddresses\"").ConfigureAwait(false);
                }
            }
        }
        catch (JsonException ex)
        {
            Log.Warning(ex, "Windows: failed to parse DNS backup JSON, skipping precise restore (backup content may be corrupted)");
        }
    }

    public async Task EnableAsync(string physicalInterfaceName, CancellationToken ct = default)
    {
        if (string.IsNullOrEmpty(physicalInterfaceName))
        {
            return;
        }

        // The escaped name goes inside single quotes in the PowerShell command, e.g. Wi-Fi 'A'
        // becomes Wi-Fi ''A''.
        var alias = QuotePs(physicalInterfaceName);

        // 备份原 Forwarding 状态
        var query = await _invoker.RunAsync(
            $"powershell -NoProfile -Command \"(Get-NetIPInterface -InterfaceAlias '{alias}' -AddressFamily IPv4).Forwarding\"").ConfigureAwait(false);
        // Only output reading True, in any case, counts as enabled; any other output, including an
        // error, is saved as disabled.
        _savedForwardingEnabled = query.StdOut.Trim().Equals("True", StringComparison.OrdinalIgnoreCase);
        _forwardingInterface = physicalInterfaceName;

        await _invoker.RunAndCheckAsync(
            $"powershell -NoProfile -Command \"Set-NetIPInterface -InterfaceAlias '{alias}' -Forwarding Enabled\"").ConfigureAwait(false);
    }

    public async Task RestoreAsync(CancellationToken ct = default)
    {
        // Restores only when EnableAsync recorded an interface and a state; both fields are then
        // cleared, so a second call does nothing.
        if (_savedForwardingEnabled.HasValue && !string.IsNullOrEmpty(_forwardingInterface))
        {
            var value = _savedForwardingEnabled.Value ? "Enabled" : "Disabled";
            await _invoker.RunAndCheckAsync(
                $"powershell -NoProfile -Command \"Set-NetIPInterface -InterfaceAlias '{QuotePs(_forwardingInterface)}' -Forwarding {value}\"").ConfigureAwait(false);
        }

        _savedForwardingEnabled = null;
        _forwardingInterface = null;
    }

    /// <summary>
    /// Doubling a single quote is how a literal quote is written inside a single-quoted PowerShell
    /// string.
    /// </summary>
    private static string QuotePs(string value) => value.Replace("'", "''");
}
