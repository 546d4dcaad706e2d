/*
 * Declares a TCP transport. It listens on a port and connects to remote endpoints. It sends either
 * without a target or to a peer identified by public key, and it reports received packets and
 * closed connections through events.
 */
using System.Net;

namespace LorroNex.Client.Core.Services.NatTraversal;

/// <summary>
/// TCP Transport Service for fallback transmission when UDP is blocked
/// </summary>
public interface ITcpTransportService
{
    /// <summary>
    /// StartAsync and ConnectAsync both report success as a bool.
    /// </summary>
    Task<bool> StartAsync(int listenPort, CancellationToken cancellationToken = default);

    Task<bool> ConnectAsync(IPEndPoint remoteEndpoint, CancellationToken cancellationToken = default);

    Task<int> SendAsync(byte[] data, CancellationToken cancellationToken = default);

    /// <summary>
    /// Maps a public key to an endpoint; the keyed SendAsync overload takes the same public key.
    /// </summary>
    void RegisterPeerEndpoint(string publicKey, IPEndPoint endpoint);

    Task<int> SendAsync(string publicKey, byte[] data, CancellationToken cancellationToken = default);

    void Disconnect(IPEndPoint remoteEndpoint);

    event EventHandler<TcpPacketReceivedEventArgs> PacketReceived;

    event EventHandler<TcpConnectionClosedEventArgs> ConnectionClosed;

    bool IsRunning { get; }

    void Stop();
}
