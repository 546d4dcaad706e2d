namespace LorroNex.Client.Core.Services.NatTraversal;

/// <summary>
/// WebSocket Transport Service for last-resort fallback when TCP is also blocked
/// </summary>
public interface IWebSocketTransportService
{
    /// <summary>
    /// Takes a URL string, not an IPEndPoint as the TCP and KCP transports do.
    /// </summary>
    Task<bool> ConnectAsync(string url, CancellationToken cancellationToken = default);

    Task<int> SendAsync(byte[] data, CancellationToken cancellationToken = default);

    event EventHandler<WebSocketPacketReceivedEventArgs> PacketReceived;

    bool IsConnected { get; }

    void Disconnect();
}
