using System;

namespace LorroNex.Client.Services;

/// <summary>
/// 对端传输层状态
/// </summary>
public class PeerTransportStatus
{
    /// <summary>
    /// 是否存在传输通道
    /// </summary>
    public bool HasTransport { get; set; }

    /// <summary>
    /// 是否连接到 DERP
    /// </summary>
    public bool IsDerpConnected { get; set; }

    /// <summary>
    /// 是否连接到 TCP
    /// </summary>
    public bool IsTcpConnected { get; set; }

    /// <summary>
    /// 是否连接到 WebSocket
    /// </summary>
    public bool IsWebSocketConnected { get; set; }

    /// <summary>
    /// 最后握手时间
    /// </summary>
    public DateTime LastHandshake { get; set; }

    /// <summary>
    /// 最后接收数据时间
    /// </summary>
    public DateTime LastRxTime { get; set; }

    /// <summary>
    /// 最后发送数据时间
    /// </summary>
    public DateTime LastTxTime { get; set; }

    /// <summary>
    /// 传输层连接是否已建立
    /// </summary>
    public bool IsEstablished { get; set; }
}
