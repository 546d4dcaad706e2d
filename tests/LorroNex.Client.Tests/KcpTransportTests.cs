using System.Net;
using System.Net.Sockets;
using LorroNex.Client.Core.Services.NatTraversal;

namespace LorroNex.Client.Tests;

public class KcpTransportTests
{
    // One-fragment DATA segment in the transport's 28-byte header layout.
    private static byte[] Segment(uint seq, byte[] payload)
    {
        var p = new byte[28 + payload.Length];
        p[3] = 7; // conversation id
        p[4] = 129; // DATA
        p[6] = (byte)(seq >> 24); p[7] = (byte)(seq >> 16); p[8] = (byte)(seq >> 8); p[9] = (byte)seq;
        p[13] = (byte)payload.Length; // total length
        p[21] = 1; // fragment count
        payload.CopyTo(p, 28);
        return p;
    }

    [Fact]
    public async Task Retransmitted_segment_is_delivered_once()
    {
        int port;
        using (var probe = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            port = ((IPEndPoint)probe.Client.LocalEndPoint!).Port;
        using var kcp = new KcpTransport();
        var received = new List<byte[]>();
        var last = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
        kcp.PacketReceived += (_, e) => { lock (received) received.Add(e.Data); if (e.Data[0] == 3) last.TrySetResult(); };
        await kcp.StartAsync(new IPEndPoint(IPAddress.Loopback, port));

        using var peer = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
        var target = new IPEndPoint(IPAddress.Loopback, port);
        var first = Segment(0, [1, 1, 1]);
        await peer.SendAsync(first, target);
        await peer.SendAsync(first, target); // the ACK was lost, so the sender sends it again
        await peer.SendAsync(Segment(2, [3, 3, 3]), target);
        await last.Task.WaitAsync(TimeSpan.FromSeconds(5));

        lock (received)
            Assert.Equal(new[] { (byte)1, (byte)3 }, received.Select(d => d[0]).ToArray());
    }
}
