/*
 * Detects that the machine has resumed from sleep and asks the node manager to recover. A periodic
 * timer ticks every 10 seconds and compares wall-clock time with the previous tick; a gap above 60
 * seconds counts as a wake. On Windows it also subscribes to system power-mode changes and treats
 * a Resume event the same way. Both paths go through NotifyNodeManager, which resolves the node
 * manager at call time. The power hook is registered before the loop and removed in its finally
 * block.
 */
using System.Diagnostics;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Win32;
using LorroNex.Client.Services;
using Serilog;

namespace LorroNex.Service.Core.Services;

/// <summary>
/// 睡眠 / 唤醒检测服务
/// 检测方式：
/// 1. 时钟跳变检测：主循环 10s 心跳，若两次检查间隔 &gt; 60s（睡眠/暂停）判定唤醒
/// 2. Windows 电源事件（SystemEvents.PowerModeChanged &amp;&amp; Mode == Resume）：仅在 Windows 上作为补充信号
///
/// 唤醒时调用 NodeManager.NotifyAppForegrounded 主动恢复 VPN 控制面。
/// </summary>
public class SleepWakeMonitorService : BackgroundService
{
    /// <summary>
    /// Example: normal ticks measure about 10 s. After a 5-minute sleep, the next tick measures
    /// roughly 310 s, which exceeds the 60 s gap threshold. A forward system clock change of that
    /// size would be reported the same way.
    /// </summary>
    private static readonly TimeSpan TickInterval = TimeSpan.FromSeconds(10);
    // 两次 tick 间隔超过 60s 判定为睡眠/系统暂停
    private static readonly TimeSpan SleepGapThreshold = TimeSpan.FromSeconds(60);

    private readonly System.IServiceProvider _serviceProvider;
    /// <summary>
    /// Records whether unregistering is needed, so non-Windows runs and failed registrations skip
    /// it.
    /// </summary>
    private bool _powerModeHookRegistered;

    public SleepWakeMonitorService(System.IServiceProvider serviceProvider)
    {
        _serviceProvider = serviceProvider;
    }

    protected override async Task ExecuteAsync(CancellationToken stoppingToken)
    {
        Log.Information(
            "Sleep-wake monitor starting (tick={TickSec}s, sleep gap threshold={GapSec}s)",
            TickInterval.TotalSeconds,
            SleepGapThreshold.TotalSeconds);

        TryRegisterWindowsPowerModeHook();

        try
        {
            // Taken before the first wait, so the first delta is measured from service start.
            var lastTickUtc = DateTime.UtcNow;
            using var timer = new PeriodicTimer(TickInterval);

            while (await timer.WaitForNextTickAsync(stoppingToken))
            {
                var nowUtc = DateTime.UtcNow;
                var delta = nowUtc - lastTickUtc;
                // Updated on every tick, including one that reports a wake, so a single jump
                // produces only one notification.
                lastTickUtc = nowUtc;

                if (delta > SleepGapThreshold)
                {
                    Log.Warning(
                        "Detected wall clock jump {GapSec:F0}s (exceeds threshold {ThresholdSec}s), system likely just woke from sleep, proactively recovering VPN control plane",
                        delta.TotalSeconds,
                        SleepGapThreshold.TotalSeconds);

                    NotifyNodeManager("wall-clock jump");
                }
            }
        }
        catch (OperationCanceledException) when (stoppingToken.IsCancellationRequested)
        {
            // 正常关闭
        }
        finally
        {
            UnregisterWindowsPowerModeHook();
        }

        Log.Information("Sleep-wake monitor stopped");
    }

    private void TryRegisterWindowsPowerModeHook()
    {
        if (!OperatingSystem.IsWindows())
        {
            return;
        }

        try
        {
            // Any exception from subscribing is caught below, and the service continues with
            // wall-clock detection only.
            SystemEvents.PowerModeChanged += OnPowerModeChanged;
            _powerModeHookRegistered = true;
            Log.Information("Sleep-wake monitor: Windows PowerModeChanged hook registered");
        }
        catch (Exception ex)
        {
            Log.Warning(ex,
                "Sleep-wake monitor: failed to register PowerModeChanged hook, falling back to wall-clock detection only");
        }
    }

    private void UnregisterWindowsPowerModeHook()
    {
        if (!_powerModeHookRegistered)
        {
            return;
        }

        try
        {
            SystemEvents.PowerModeChanged -= OnPowerModeChanged;
        }
        catch (Exception ex)
        {
            Log.Debug(ex, "Sleep-wake monitor: failed to unregister PowerModeChanged hook");
        }
        finally
        {
            // Cleared even when removal throws, so a second call does nothing.
            _powerModeHookRegistered = false;
        }
    }

    private void OnPowerModeChanged(object? sender, PowerModeChangedEventArgs e)
    {
        // Suspend and status-change events are ignored; only Resume triggers recovery.
        if (e.Mode != PowerModes.Resume)
        {
            return;
        }

        Log.Warning("Received Windows PowerModeChanged.Resume, system woke from sleep, proactively recovering VPN control plane");
        // Runs on the system-events thread, independently of the tick loop, so one wake can
        // trigger notifications from both paths.
        NotifyNodeManager("PowerModeChanged.Resume");
    }

    private void NotifyNodeManager(string reason)
    {
        try
        {
            // 用具体类型拿到 NodeManager 以调用 NotifyAppForegrounded()
            if (_serviceProvider.GetService<INodeManager>() is not Client.Services.NodeManager nodeManager)
            {
                // Reached when no INodeManager is registered or the registered one is not the
                // concrete NodeManager.
                Log.Debug("Sleep-wake monitor: NodeManager unavailable, skipping wake recovery (reason={Reason})", reason);
                return;
            }

            // Times only the synchronous NotifyAppForegrounded call.
            var sw = Stopwatch.StartNew();
            nodeManager.NotifyAppForegrounded();
            Log.Information("Sleep-wake monitor: notified NodeManager for wake recovery (reason={Reason}, {ElapsedMs}ms)",
                reason, sw.ElapsedMilliseconds);
        }
        catch (Exception ex)
        {
            // Failures are only logged; the next detected wake tries again.
            Log.Warning(ex, "Sleep-wake monitor: wake recovery notification failed (reason={Reason})", reason);
        }
    }
}
