/*
 * Keeps an in-memory, newest-first list of notifications for view binding, capped at 50 items.
 * Each mutating method first checks whether it is running on the synchronization context captured
 * at construction. If not, it posts the same call there and returns, so the ObservableCollection
 * is only changed on that context. If no context was captured, changes happen directly on the
 * caller's thread.
 */
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;

namespace LorroNex.Gui.Core.Services;

/// <summary>
/// 通知项。
/// </summary>
public class NotificationItem : ObservableObject
{
    /// <summary>消息内容。</summary>
    public string Message { get; init; } = string.Empty;

    /// <summary>通知类型。</summary>
    public NotificationType Type { get; init; }

    /// <summary>时间戳（UTC）。</summary>
    public DateTime Timestamp { get; init; } = DateTime.UtcNow;

    /// <summary>是否已关闭。</summary>
    public bool IsDismissed { get; set; }
}

/// <summary>
/// 进程内内存通知服务实现。
/// </summary>
public class NotificationService : INotificationService
{
    /// <summary>创建时捕获的 UI 线程同步上下文；非 UI 实例（测试/后台）退化为同步修改。</summary>
    private readonly SynchronizationContext? _uiContext = SynchronizationContext.Current;

    /// <summary>最大通知数。</summary>
    private const int MaxNotifications = 50;

    /// <summary>未关闭通知列表（绑定视图用）。</summary>
    public ObservableCollection<NotificationItem> Notifications { get; } = new();

    /// <inheritdoc/>
    public void Show(string message, NotificationType type = NotificationType.Info)
    {
        if (_uiContext is not null && SynchronizationContext.Current != _uiContext)
        {
            // Post is asynchronous, so Show returns before the item is in the list. The re-entered
            // call then runs on the UI context and passes the check.
            _uiContext.Post(_ => Show(message, type), null);
            return;
        }

        var notification = new NotificationItem { Message = message, Type = type };
        Notifications.Insert(0, notification);

        // New items go in at index 0, so trimming from the end drops the oldest; inserting a 51st
        // item removes the last one.
        while (Notifications.Count > MaxNotifications)
        {
            Notifications.RemoveAt(Notifications.Count - 1);
        }
    }

    /// <inheritdoc/>
    public void Dismiss(NotificationItem notification)
    {
        if (_uiContext is not null && SynchronizationContext.Current != _uiContext)
        {
            _uiContext.Post(_ => Dismiss(notification), null);
            return;
        }

        // The item is flagged as dismissed before removal; Remove does nothing if the item is no
        // longer in the list.
        notification.IsDismissed = true;
        Notifications.Remove(notification);
    }

    /// <inheritdoc/>
    public void ClearAll()
    {
        if (_uiContext is not null && SynchronizationContext.Current != _uiContext)
        {
            _uiContext.Post(_ => ClearAll(), null);
            return;
        }

        // Clear removes every item without setting IsDismissed on any of them.
        Notifications.Clear();
    }
}
