namespace LorroNex.Client.Core.Services.Network.Connection;

/// <summary>
/// 连接失败事件参数。
/// </summary>
public class ConnectionFailedEventArgs : EventArgs
{
    /// <summary>
    /// 节点 ID。
    /// </summary>
    public string NodeId { get; }

    /// <summary>
    /// 重试次数。
    /// </summary>
    public int AttemptCount { get; }

    /// <summary>
    /// 失败原因说明。
    /// </summary>
    public string Reason { get; }

    /// <summary>
    /// 事件发生的时间。
    /// </summary>
    public DateTime Timestamp { get; }

    /// <summary>
    /// 初始化事件参数。
    /// </summary>
    /// <param name="nodeId">节点 ID。</param>
    /// <param name="attemptCount">尝试次数。</param>
    /// <param name="reason">失败原因。</param>
    public ConnectionFailedEventArgs(string nodeId, int attemptCount, string reason)
    {
        NodeId = nodeId;
        // The state machine increments its count before raising this event, so the first failure
        // reports 1. Timestamp marks when these arguments were built, in UTC.
        AttemptCount = attemptCount;
        Reason = reason;
        Timestamp = DateTime.UtcNow;
    }
}
