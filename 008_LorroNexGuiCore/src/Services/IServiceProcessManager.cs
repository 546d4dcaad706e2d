using System;
using System.Threading;
using System.Threading.Tasks;

namespace LorroNex.Gui.Core.Services;

/// <summary>
/// 管理 LorroNex 服务的启停（通过系统服务）。
/// </summary>
public interface IServiceProcessManager
{
    /// <summary>服务是否已安装并正在运行。</summary>
    bool IsServiceRunning { get; }

    /// <summary>系统服务是否已安装。</summary>
    bool IsSystemServiceInstalled { get; }

    /// <summary>启动服务。</summary>
    Task<bool> StartServiceAsync(CancellationToken cancellationToken = default);

    /// <summary>
    /// 若服务尚未安装则安装并启动；若已安装则连带启动服务。
    /// </summary>
    Task<bool> InstallAndStartServiceAsync(CancellationToken cancellationToken = default);

    /// <summary>作为子进程重启服务（测试模式）。</summary>
    Task<bool> RestartAsChildProcessAsync(CancellationToken cancellationToken = default);

    /// <summary>重启服务（Stop → Start）。</summary>
    Task<bool> RestartServiceAsync(CancellationToken cancellationToken = default);

    /// <summary>停止服务。</summary>
    Task StopServiceAsync(CancellationToken cancellationToken = default);

    /// <summary>服务运行状态变化事件（true=运行中，false=已停止）。</summary>
    event EventHandler<bool>? ServiceStateChanged;

    /// <summary>服务最近一次启动失败原因（如运行时未安装、崩溃等），供 GUI 展示。</summary>
    string? LastStartError { get; }

    /// <summary>lorronex-service 可执行文件路径。</summary>
    string ServiceExePath { get; }

    /// <summary>
    /// 异步查询当前系统上的托管服务安装状态（Windows SCM / macOS launchd /
    /// Linux systemd）。供 GUI 仪表盘在打开时立刻判断"是否应显示『安装并启动』按钮"。
    /// </summary>
    Task<ServiceInstallStatus> QueryServiceInstallStatusAsync(CancellationToken cancellationToken = default);
}
