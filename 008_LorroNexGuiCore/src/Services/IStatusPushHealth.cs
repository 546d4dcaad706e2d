namespace LorroNex.Gui.Core.Services;

/// <summary>推送通道是否可用（StatusSubscriptionService 实现）；供 GUI 轮询节流。</summary>
public interface IStatusPushHealth
{
    /// <summary>
    /// In the core registration, this is the same StatusSubscriptionService singleton that runs as
    /// a hosted service.
    /// </summary>
    bool IsConnected { get; }
}
