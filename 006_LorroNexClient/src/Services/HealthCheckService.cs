/*
 * Builds a point-in-time health report for the client. It runs four built-in probes: the WireGuard
 * interface, the control-plane connection, a ping to the virtual-network gateway, and process
 * memory. Any checks registered at runtime run alongside them. CheckHealthAsync starts every
 * probe, awaits them together, copies the results into a HealthReport and folds their statuses
 * into one overall status. Each probe times itself and turns an exception into an Unhealthy result
 * instead of faulting the report. Custom checks live in a concurrent dictionary that is read on
 * every run, so a registration takes effect on the next call.
 */
using System.Collections.Concurrent;
using System.Diagnostics;
using LorroNex.Client.Models;

namespace LorroNex.Client.Services;

/// <summary>
/// 健康检查服务 - 监控客户端健康状态
/// </summary>
public class HealthCheckService : IHealthCheckService
{
    private readonly IWireGuardService _wireGuardService;
    private readonly ICoordinationClient _coordinationClient;
    private readonly ConfigService _configService;
    /// <summary>
    /// Maps a check name to its delegate. The concurrent dictionary lets RegisterCheck run while
    /// CheckHealthAsync is enumerating it.
    /// </summary>
    private readonly ConcurrentDictionary<string, Func<CancellationToken, Task<HealthCheckResult>>> _customChecks = new();

    public HealthCheckService(
        IWireGuardService wireGuardService,
        ICoordinationClient coordinationClient,
        ConfigService configService)
    {
        _wireGuardService = wireGuardService;
        _coordinationClient = coordinationClient;
        _configService = configService;
    }

    /// <summary>
    /// 注册自定义健康检查
    /// </summary>
    public void RegisterCheck(string name, Func<CancellationToken, Task<HealthCheckResult>> check)
    {
        // This uses indexer assignment rather than Add, so registering a duplicate name replaces
        // the earlier delegate instead of throwing.
        _customChecks[name] = check;
        Log.Information("Registered health check: {CheckName}", name);
    }

    /// <summary>
    /// 执行所有健康检查
    /// </summary>
    public async Task<HealthReport> CheckHealthAsync(CancellationToken cancellationToken = default)
    {
        var stopwatch = Stopwatch.StartNew();
        // SystemInfo is gathered synchronously before any probe starts, and Timestamp marks the
        // start of the run, not its end.
        var report = new HealthReport
        {
            Timestamp = DateTime.UtcNow,
            SystemInfo = GetSystemInfo()
        };

        // 执行内置检查
        var checks = new List<Task<HealthCheckResult>>
        {
            CheckWireGuardAsync(cancellationToken),
            CheckControlPlaneAsync(cancellationToken),
            CheckNetworkInterfaceAsync(cancellationToken),
            CheckMemoryAsync(cancellationToken)
        };

        // 执行自定义检查
        foreach (var customCheck in _customChecks)
        {
            // Calling the wrapper starts the custom check at once, alongside the built-in probes
            // that started while the list was being built. CheckMemoryAsync has no awaits, so it
            // has already finished by this point.
            checks.Add(WrapCustomCheckAsync(customCheck.Key, customCheck.Value, cancellationToken));
        }

        // 等待所有检查完成
        var results = await Task.WhenAll(checks);
        // Task.WhenAll returns results in list order. Checks therefore holds the four built-in
        // results first, in the order above, then custom results in whatever order the dictionary
        // enumerated them.
        report.Checks.AddRange(results);

        stopwatch.Stop();
        // This is the elapsed time of the whole concurrent run, so it tracks the slowest probe
        // rather than the sum of the per-check ResponseTimeMs values.
        report.TotalResponseTimeMs = stopwatch.ElapsedMilliseconds;

        // 计算总体状态
        report.Status = CalculateOverallStatus(results);

        return report;
    }

    /// <summary>
    /// 检查WireGuard接口状态
    /// </summary>
    private async Task<HealthCheckResult> CheckWireGuardAsync(CancellationToken cancellationToken)
    {
        var stopwatch = Stopwatch.StartNew();
        var result = new HealthCheckResult { Name = "WireGuard" };

        try
        {
            var config = _configService.Config;
            // Falls back to "lorronex" when the config has no network section.
            var interfaceName = config.Network?.InterfaceName ?? "lorronex";

            // Existence decides the status: a missing interface is only Degraded. Only an
            // exception from the service makes this probe Unhealthy.
            var exists = await _wireGuardService.InterfaceExistsAsync(interfaceName);
            result.Data["InterfaceName"] = interfaceName;
            result.Data["InterfaceExists"] = exists;

            if (exists)
            {
                var status = await _wireGuardService.GetInterfaceStatusAsync(interfaceName);
                // Byte totals are sums over all peers. With zero peers they are 0, and the status
                // is still Healthy.
                result.Data["PeerCount"] = status.Peers.Count;
                result.Data["TotalBytesSent"] = status.Peers.Sum(p => p.BytesSent);
                result.Data["TotalBytesReceived"] = status.Peers.Sum(p => p.BytesReceived);

                result.Status = HealthStatus.Healthy;
                result.Description = $"WireGuard接口 '{interfaceName}' 正常运行，{status.Peers.Count} 个对等节点";
            }
            else
            {
                result.Status = HealthStatus.Degraded;
                result.Description = $"WireGuard接口 '{interfaceName}' 不存在";
            }
        }
        catch (Exception ex)
        {
            result.Status = HealthStatus.Unhealthy;
            result.Description = $"WireGuard检查失败";
            result.Exception = ex.Message;
        }

        stopwatch.Stop();
        result.ResponseTimeMs = stopwatch.ElapsedMilliseconds;
        return result;
    }

    /// <summary>
    /// 检查控制平面连接
    /// </summary>
    private async Task<HealthCheckResult> CheckControlPlaneAsync(CancellationToken cancellationToken)
    {
        var stopwatch = Stopwatch.StartNew();
        var result = new HealthCheckResult { Name = "ControlPlane" };

        try
        {
            // The URL is recorded for display only. The status depends solely on the IsConnected
            // flag, and this method awaits nothing.
            var serverUrl = _configService.Config.Control?.ServerUrl ?? "未配置";
            result.Data["ServerUrl"] = serverUrl;

            var isConnected = _coordinationClient.IsConnected;
            result.Data["IsConnected"] = isConnected;

            if (isConnected)
            {
                result.Status = HealthStatus.Healthy;
                result.Description = "控制平面连接正常";
            }
            else
            {
                result.Status = HealthStatus.Degraded;
                result.Description = "控制平面未连接";
            }
        }
        catch (Exception ex)
        {
            result.Status = HealthStatus.Unhealthy;
            result.Description = "控制平面检查失败";
            result.Exception = ex.Message;
        }

        stopwatch.Stop();
        result.ResponseTimeMs = stopwatch.ElapsedMilliseconds;
        return result;
    }

    /// <summary>
    /// 检查网络接口
    /// </summary>
    private async Task<HealthCheckResult> CheckNetworkInterfaceAsync(CancellationToken cancellationToken)
    {
        var stopwatch = Stopwatch.StartNew();
        var result = new HealthCheckResult { Name = "NetworkInterface" };

        try
        {
            var config = _configService.Config;
            var virtualIp = config.Network?.VirtualIp;
            result.Data["VirtualIp"] = virtualIp ?? "未分配";

            // A null or empty virtual IP means no address has been assigned. This is reported as
            // Degraded without attempting a ping.
            if (!string.IsNullOrEmpty(virtualIp))
            {
                // 尝试ping网关
                var gatewayIp = virtualIp.Substring(0, virtualIp.LastIndexOf('.') + 1) + "1";

                // The gateway keeps everything up to and including the last dot of the virtual IP
                // and appends 1, so a.b.c.d becomes a.b.c.1. A string with no dot yields just "1".
                // Any unsuccessful probe is labelled TimedOut in both Data and Description,
                // whatever its cause.
                var pingResult = await IcmpEchoProbe.SendAsync(gatewayIp, 1000, 32, null, cancellationToken).ConfigureAwait(false);
                result.Data["GatewayIp"] = gatewayIp;
                result.Data["PingStatus"] = pingResult.Success ? "Success" : "TimedOut";
                result.Data["PingRoundtripTime"] = pingResult.RoundtripTime;

                if (pingResult.Success)
                {
                    result.Status = HealthStatus.Healthy;
                    result.Description = $"网络接口正常，网关 {gatewayIp} 可访问（{pingResult.RoundtripTime}ms）";
                }
                else
                {
                    result.Status = HealthStatus.Degraded;
                    result.Description = $"网关 {gatewayIp} 不可访问: TimedOut";
                }
            }
            else
            {
                result.Status = HealthStatus.Degraded;
                result.Description = "虚拟IP未分配";
            }
        }
        catch (Exception ex)
        {
            result.Status = HealthStatus.Unhealthy;
            result.Description = "网络接口检查失败";
            result.Exception = ex.Message;
        }

        stopwatch.Stop();
        result.ResponseTimeMs = stopwatch.ElapsedMilliseconds;
        return result;
    }

    /// <summary>
    /// 检查内存使用
    /// </summary>
    private Task<HealthCheckResult> CheckMemoryAsync(CancellationToken cancellationToken)
    {
        var stopwatch = Stopwatch.StartNew();
        var result = new HealthCheckResult { Name = "Memory" };

        try
        {
            var process = Process.GetCurrentProcess();
            var workingSetBytes = process.WorkingSet64;
            var privateMemoryBytes = process.PrivateMemorySize64;

            // Integer division truncates to whole megabytes. 524,288,000 bytes is exactly 500 MB
            // and stays Healthy, because the test below is strictly greater than 500. 525,336,576
            // bytes is 501 MB and is Degraded. Only the working set affects the status; private
            // memory is recorded but never compared.
            var workingSetMB = workingSetBytes / (1024 * 1024);
            var privateMemoryMB = privateMemoryBytes / (1024 * 1024);

            result.Data["WorkingSetMB"] = workingSetMB;
            result.Data["PrivateMemoryMB"] = privateMemoryMB;

            // 内存阈值：500MB
            if (workingSetMB > 500)
            {
                result.Status = HealthStatus.Degraded;
                result.Description = $"内存使用较高: {workingSetMB}MB";
            }
            else
            {
                result.Status = HealthStatus.Healthy;
                result.Description = $"内存使用正常: {workingSetMB}MB";
            }
        }
        catch (Exception ex)
        {
            result.Status = HealthStatus.Unhealthy;
            result.Description = "内存检查失败";
            result.Exception = ex.Message;
        }

        stopwatch.Stop();
        result.ResponseTimeMs = stopwatch.ElapsedMilliseconds;
        // There are no awaits, so the result is wrapped in an already-completed task to fit the
        // list that Task.WhenAll consumes.
        return Task.FromResult(result);
    }

    /// <summary>
    /// 包装自定义检查
    /// </summary>
    private async Task<HealthCheckResult> WrapCustomCheckAsync(
        string name,
        Func<CancellationToken, Task<HealthCheckResult>> check,
        CancellationToken cancellationToken)
    {
        var stopwatch = Stopwatch.StartNew();
        try
        {
            // The registered name and the measured time overwrite whatever the delegate put in
            // those fields. A null task or a null result throws inside this try and is reported as
            // Unhealthy, like any other exception.
            var result = await check(cancellationToken);
            result.Name = name;
            stopwatch.Stop();
            result.ResponseTimeMs = stopwatch.ElapsedMilliseconds;
            return result;
        }
        catch (Exception ex)
        {
            stopwatch.Stop();
            // Failures, including cancellation that surfaces as an exception, become an Unhealthy
            // result rather than propagating. This keeps Task.WhenAll in CheckHealthAsync from
            // faulting.
            return new HealthCheckResult
            {
                Name = name,
                Status = HealthStatus.Unhealthy,
                Description = "自定义检查执行失败",
                Exception = ex.Message,
                ResponseTimeMs = stopwatch.ElapsedMilliseconds
            };
        }
    }

    /// <summary>
    /// 获取系统信息
    /// </summary>
    private Dictionary<string, object> GetSystemInfo()
    {
        // Values are boxed into object so strings and ints share one dictionary. UtcNow is a
        // round-trip "O" formatted string taken just before the probes start.
        return new Dictionary<string, object>
        {
            ["MachineName"] = Environment.MachineName,
            ["OSVersion"] = Environment.OSVersion.ToString(),
            ["ProcessorCount"] = Environment.ProcessorCount,
            ["DotNetVersion"] = Environment.Version.ToString(),
            ["UtcNow"] = DateTime.UtcNow.ToString("O")
        };
    }

    /// <summary>
    /// 计算总体健康状态
    /// </summary>
    private static HealthStatus CalculateOverallStatus(HealthCheckResult[] results)
    {
        // Precedence is all-Healthy, then any-Unhealthy, then Degraded. {Healthy, Degraded} gives
        // Degraded, and {Degraded, Unhealthy} gives Unhealthy. The array is never empty here
        // because the four built-in results are always present.
        if (results.All(r => r.Status == HealthStatus.Healthy))
        {
            return HealthStatus.Healthy;
        }

        if (results.Any(r => r.Status == HealthStatus.Unhealthy))
        {
            return HealthStatus.Unhealthy;
        }

        return HealthStatus.Degraded;
    }
}

/// <summary>
/// 健康报告
/// </summary>
public class HealthReport
{
    public HealthStatus Status { get; set; }
    public DateTime Timestamp { get; set; }
    public long TotalResponseTimeMs { get; set; }
    public List<HealthCheckResult> Checks { get; set; } = new();
    public Dictionary<string, object> SystemInfo { get; set; } = new();
}

/// <summary>
/// 健康检查结果
/// </summary>
public class HealthCheckResult
{
    public string Name { get; set; } = string.Empty;
    public HealthStatus Status { get; set; }
    public string Description { get; set; } = string.Empty;
    public long ResponseTimeMs { get; set; }
    /// <summary>
    /// Holds probe-specific values keyed by name, such as InterfaceExists or WorkingSetMB. Values
    /// are boxed so each probe can store its own types.
    /// </summary>
    public Dictionary<string, object> Data { get; set; } = new();
    /// <summary>
    /// Only the exception message is kept, not the stack trace. It is null unless a probe caught an
    /// exception or a custom check set it.
    /// </summary>
    public string? Exception { get; set; }
}
