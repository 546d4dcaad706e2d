/*
 * Exposes notifications as an observable collection for UI binding; Show adds one of a given type,
 * Dismiss and ClearAll remove them.
 */
using System.Collections.ObjectModel;

namespace LorroNex.Gui.Core.Services;

/// <summary>
/// 全局通知/提示管理，绑定到前端的右下角通知区域（替代 MessageBox 以避免阻塞异步线程）。
/// </summary>
public interface INotificationService
{
    ObservableCollection<NotificationItem> Notifications { get; }
    void Show(string message, NotificationType type = NotificationType.Info);
    void Dismiss(NotificationItem notification);
    void ClearAll();
}
