/*
 * Tray service that does nothing: IsAvailable is false, all calls are ignored, and its events
 * discard handlers, so subscribers are never notified.
 */
namespace LorroNex.Gui.Core.Services;

/// <summary>
/// 托盘服务的空实现（测试/无界面场景）。
/// </summary>
public class NoopTrayIconService : ITrayIconService
{
    public event EventHandler? OpenRequested { add { } remove { } }
    public event EventHandler? RestartServiceRequested { add { } remove { } }
    public event EventHandler? QuitRequested { add { } remove { } }

    public bool IsAvailable => false;
    public void Show(string tooltip) { }
    public void UpdateTooltip(string tooltip) { }
    public void Hide() { }
    public void Dispose() { }
}
