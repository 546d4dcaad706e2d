using System.Net;
using System.Net.Sockets;
using LorroNex.Client.Middleware.Traffic;
using LorroNex.Client.Models;
using LorroNex.Client.Services;
using WireGuard.NET.Crypto;
using WgConfig = WireGuard.NET.Protocol.WireGuardConfig;
using WgNetwork = WireGuard.NET.Protocol.IPNetwork;
using WgPeerConfig = WireGuard.NET.Protocol.PeerConfig;

namespace LorroNex.Client.Tests;

/// <summary>
/// The default VPN path on Linux: WireGuardNETService on a real TUN device, routed by
/// RoutingService, talking to a WireGuard.NET peer (mock TUN) over loopback UDP.
/// </summary>
public class WireGuardUserspaceTests
{
    private static int FreeUdpPort()
    {
        using var probe = new UdpClient(0);
        return ((IPEndPoint)probe.Client.LocalEndPoint!).Port;
    }

    [SkippableFact]
    public async Task PacketsCrossTheUserspaceTunnelBothWays()
    {
        Skip.IfNot(OperatingSystem.IsLinux(), "needs Linux");
        Skip.IfNot(Environment.IsPrivilegedProcess, "needs root (TUN device, routes)");
        Skip.IfNot(File.Exists("/dev/net/tun"), "needs /dev/net/tun");
        Skip.IfNot(new[] { "/usr/sbin/ip", "/sbin/ip", "/usr/bin/ip", "/bin/ip" }.Any(File.Exists), "needs the ip command (iproute2)");

        var iface = $"lnt{Environment.ProcessId % 100000}";
        int portA = FreeUdpPort(), portB = FreeUdpPort();
        var keyA = X25519Crypto.GeneratePrivateKey();
        var keyB = X25519Crypto.GeneratePrivateKey();
        var pubA = X25519Crypto.GeneratePublicKey(keyA);
        var pubB = X25519Crypto.GeneratePublicKey(keyB);

        // Peer B: a plain WireGuard.NET device whose TUN is a mock, so its packets show up as events.
        using var peerB = new WireGuard.NET.WireGuardDevice(new WgConfig
        {
            PrivateKey = keyB,
            ListenPort = portB,
            Peers =
            {
                new WgPeerConfig
                {
                    PublicKey = pubA,
                    Endpoint = new IPEndPoint(IPAddress.Loopback, portA),
                    AllowedIPs = { new WgNetwork { Address = IPAddress.Parse("100.99.0.1"), PrefixLength = 32 } }
                }
            }
        }, useMockTunDevice: true);
        var atB = new TaskCompletionSource<byte[]>(TaskCreationOptions.RunContinuationsAsynchronously);
        peerB.OnPacketReceived += (_, packet) =>
        {
            if (packet.Length >= 32 && packet[9] == 17) atB.TrySetResult(packet);
        };
        peerB.CreateTunDevice("mock");
        await peerB.StartAsync();

        using var service = new WireGuardNETService(Directory.CreateTempSubdirectory("lnwg").FullName);
        var routing = new RoutingService();
        try
        {
            await service.CreateInterfaceAsync(iface, new WireGuardInterfaceConfig
            {
                PrivateKey = Convert.ToBase64String(keyA),
                Address = "100.99.0.1/32",
                ListenPort = portA
            });
            await service.SetInterfaceUpAsync(iface);
            service.SetTrafficRuleEngine(new TrafficRuleEngine());
            await service.AddPeerAsync(iface, new WireGuardPeer
            {
                PublicKey = Convert.ToBase64String(pubB),
                Endpoint = $"127.0.0.1:{portB}",
                AllowedIps = { "100.99.0.2/32" }
            });
            await routing.AddVirtualNetworkRouteAsync("100.99.0.2/32", iface);

            // Out: a datagram to the peer's virtual address goes into the TUN and arrives at B.
            using var sender = new UdpClient();
            for (var i = 0; i < 20 && !atB.Task.IsCompleted; i++)
            {
                await sender.SendAsync(new byte[] { 1, 2, 3, 4 }, new IPEndPoint(IPAddress.Parse("100.99.0.2"), 9999));
                await Task.WhenAny(atB.Task, Task.Delay(250));
            }
            Assert.True(atB.Task.IsCompleted, "no packet reached the peer through the tunnel");
            Assert.Equal(new byte[] { 1, 2, 3, 4 }, atB.Task.Result[^4..]);

            // Back: B sends a datagram to our virtual address; it comes out of the TUN to a local socket.
            using var receiver = new UdpClient(new IPEndPoint(IPAddress.Parse("100.99.0.1"), 0));
            var receiverPort = ((IPEndPoint)receiver.Client.LocalEndPoint!).Port;
            var received = receiver.ReceiveAsync();
            for (var i = 0; i < 20 && !received.IsCompleted; i++)
            {
                await peerB.InjectPacketToPeerAsync(pubA, Udp4("100.99.0.2", "100.99.0.1", 5555, receiverPort, new byte[] { 9, 8, 7 }));
                await Task.WhenAny(received, Task.Delay(250));
            }
            Assert.True(received.IsCompleted, "no packet came back out of the tunnel");
            Assert.Equal(new byte[] { 9, 8, 7 }, received.Result.Buffer);

            var status = await service.GetInterfaceStatusAsync(iface);
            Assert.True(status.IsUp);
            Assert.True(service.GetPeerTransportStatus(iface, Convert.ToBase64String(pubB))?.HasTransport);
        }
        finally
        {
            await routing.CleanupRoutesAsync();
            await service.DeleteInterfaceAsync(iface);
            peerB.Stop();
        }
    }

    /// <summary>An IPv4/UDP packet with a valid header checksum (UDP checksum 0 = none).</summary>
    private static byte[] Udp4(string source, string destination, int sourcePort, int destinationPort, byte[] payload)
    {
        var p = new byte[28 + payload.Length];
        p[0] = 0x45;
        p[2] = (byte)(p.Length >> 8);
        p[3] = (byte)p.Length;
        p[8] = 64;
        p[9] = 17;
        IPAddress.Parse(source).GetAddressBytes().CopyTo(p, 12);
        IPAddress.Parse(destination).GetAddressBytes().CopyTo(p, 16);
        var sum = 0;
        for (var i = 0; i < 20; i += 2) sum += (p[i] << 8) | p[i + 1];
        while (sum >> 16 != 0) sum = (sum & 0xFFFF) + (sum >> 16);
        p[10] = (byte)(~sum >> 8);
        p[11] = (byte)~sum;
        p[20] = (byte)(sourcePort >> 8);
        p[21] = (byte)sourcePort;
        p[22] = (byte)(destinationPort >> 8);
        p[23] = (byte)destinationPort;
        p[24] = (byte)((8 + payload.Length) >> 8);
        p[25] = (byte)(8 + payload.Length);
        payload.CopyTo(p, 28);
        return p;
    }
}
