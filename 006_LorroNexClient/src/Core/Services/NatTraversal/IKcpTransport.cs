/*
 * Declares a KCP transport. StartAsync starts it on a local endpoint and Stop ends it. IsRunning
 * reports its state, SendAsync targets one remote endpoint, and incoming data arrives through
 * PacketReceived.
 */
using System.Net;

namespace LorroNex.Client.Core.Services.NatTraversal;

/// <summary>
/// KCP Transport Service for reliable transmission over UDP
/// </summary>
public interface IKcpTransport
{
    Task StartAsync(IPEndPoint localEndpoint, CancellationToken cancellationToken = default);

    void Stop();

    Task<int> SendAsync(
        IPEndPoint remoteEndpoint,
        byte[] data,
        CancellationToken cancellationToken = default);

    event EventHandler<KcpPacketReceivedEventArgs> PacketReceived;

    bool IsRunning { get; }

    KcpTransportStatistics GetStatistics();
}
