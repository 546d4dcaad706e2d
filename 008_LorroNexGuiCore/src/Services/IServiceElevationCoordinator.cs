using System.Threading;
using System.Threading.Tasks;

namespace LorroNex.Gui.Core.Services;

/// <summary>Windows 下通过计划任务等方式请求 SCM 提权（与业务逻辑解耦，便于单测）。</summary>
public interface IServiceElevationCoordinator
{
    bool IsRunningAsAdmin();

    /// <summary>非管理员场景：创建并执行一次性计划任务以启动已安装服务。</summary>
    Task<bool> StartServiceViaScheduledTaskAsync(CancellationToken cancellationToken = default);

    /// <summary>非管理员场景：计划任务 Stop + Start。</summary>
    Task<bool> RestartServiceViaScheduledTaskAsync(CancellationToken cancellationToken = default);

    /// <summary>
    /// 以 UAC 方式创建一次性计划任务完成重启（首个「是」后记下，后续静默）。
    /// </summary>
    Task<bool?> RestartServiceElevatedAsync(CancellationToken cancellationToken = default);
}
