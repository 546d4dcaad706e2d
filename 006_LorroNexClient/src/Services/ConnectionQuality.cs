/*
 * Defines the enums for connection quality, connection mode and state-machine triggers. Unknown is
 * the first member of both the quality and the mode enums, so it is their default value.
 */
namespace LorroNex.Client.Services;

/// <summary>
/// 连接质量状态
/// </summary>
public enum ConnectionQuality
{
    Unknown,
    Excellent,
    Good,
    Fair,
    Poor,
    Unavailable
}

/// <summary>
/// 连接模式类型
/// </summary>
public enum ConnectionMode
{
    Unknown,
    Direct,
    PeerRelay,
    TurnRelay,
    Derp,
    Fallback,
    DirectTcp,
    WebSocketRelay,
    Failed
}

/// <summary>
/// 连接触发器类型
/// </summary>
public enum ConnectionTrigger
{
    /// <summary>
    /// These are the triggers passed to IConnectionStateMachine.Fire and CanFire; Connect is the
    /// default value.
    /// </summary>
    Connect,
    HandshakeComplete,
    ConnectionSuccess,
    ConnectionFailed,
    QualityDegraded,
    QualityRecovered,
    Disconnect,
    Reconnect,
    ReconnectSuccess,
    ReconnectFailed
}
