namespace LorroNex.Service.Core.Services;

/// <summary>
/// 记录 GUI 心跳时间，用于判断 GUI 是否存活。
/// </summary>
public interface IGuiHeartbeatTracker
{
    /// <summary>更新心跳时间。</summary>
    void Touch();

    /// <summary>检查 GUI 是否在指定时间窗口内有心跳。</summary>
    bool IsAlive(TimeSpan ttl);

    /// <summary>获取最后一次心跳时间（UTC）。</summary>
    DateTime? LastTouchUtc { get; }
}
