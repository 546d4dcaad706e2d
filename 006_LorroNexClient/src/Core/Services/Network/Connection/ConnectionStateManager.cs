/*
 * Data types that describe a peer's connection lifecycle and the events raised when its state or
 * link quality changes. PeerConnectionState exposes internal setters for most fields, so code in
 * this assembly drives the transitions. Each event args type stamps its own UTC time when it is
 * built.
 */
namespace LorroNex.Client.Core.Services.Network.Connection;

/// <summary>
/// 对等节点连接状态
/// </summary>
public class PeerConnectionState
{
    public string NodeId { get; }
    /// <summary>
    /// Can be written only from within this assembly; other code reads it.
    /// </summary>
    public ConnectionState CurrentState { get; internal set; }
    public ConnectionState PreviousState { get; internal set; }
    public DateTime LastStateChange { get; internal set; }
    public string? StateChangeReason { get; internal set; }
    public DateTime ConnectedSince { get; internal set; }
    public TimeSpan TotalConnectedTime { get; internal set; }
    public int ConnectionAttempts { get; internal set; }
    public DateTime LastSuccessfulConnection { get; internal set; }
    public DateTime LastFailedConnection { get; internal set; }
    /// <summary>
    /// Public setters, unlike the lifecycle fields, so any caller may record the endpoint and link
    /// type.
    /// </summary>
    public string? CurrentEndpoint { get; set; }
    public string? ConnectionType { get; set; }

    public PeerConnectionState(string nodeId)
    {
        NodeId = nodeId;
        CurrentState = ConnectionState.Disconnected;
        PreviousState = ConnectionState.Disconnected;
        // Every new peer starts as Disconnected in both current and previous state, with the clock
        // set to creation time.
        LastStateChange = DateTime.UtcNow;
    }
}

/// <summary>
/// 状态变更事件参数
/// </summary>
public class StateChangedEventArgs : EventArgs
{
    public string NodeId { get; }
    public ConnectionState OldState { get; }
    public ConnectionState NewState { get; }
    public DateTime Timestamp { get; }
    public string? Reason { get; }

    public StateChangedEventArgs(string nodeId, ConnectionState oldState, ConnectionState newState, string? reason = null)
    {
        NodeId = nodeId;
        OldState = oldState;
        NewState = newState;
        // Taken when the args object is built, not when the transition happened.
        Timestamp = DateTime.UtcNow;
        Reason = reason;
    }
}

/// <summary>
/// 质量变更事件参数
/// </summary>
public class QualityChangedEventArgs : EventArgs
{
    public string NodeId { get; }
    public ConnectionQuality OldQuality { get; }
    public ConnectionQuality NewQuality { get; }
    public TimeSpan Latency { get; }
    /// <summary>
    /// Unit comes from the raiser; no range is enforced here.
    /// </summary>
    public double PacketLoss { get; }
    public DateTime Timestamp { get; }

    public QualityChangedEventArgs(string nodeId, ConnectionQuality oldQuality, ConnectionQuality newQuality,
        TimeSpan latency, double packetLoss)
    {
        NodeId = nodeId;
        OldQuality = oldQuality;
        NewQuality = newQuality;
        Latency = latency;
        PacketLoss = packetLoss;
        // UTC time of construction, matching StateChangedEventArgs.
        Timestamp = DateTime.UtcNow;
    }
}
