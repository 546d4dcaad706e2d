/*
 * Runs two WireGuardDevice instances in one process over loopback UDP, each on an in-memory mock
 * TUN device. The test checks that a packet injected on A's TUN comes out of B's TUN byte for
 * byte, and that A has recorded a handshake. Each side's config names the other side as its only
 * peer. The peer's tunnel address is given as a /32 allowed IP.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using WireGuard.NET.Keys;
using WireGuard.NET.Protocol;
using WireGuard.NET.Tun;
using IPNetwork = WireGuard.NET.Protocol.IPNetwork;

namespace WireGuard.NET.Tests;

public class DeviceTests
{
    private static int FreeUdpPort()
    {
        // Binding to port 0 lets the system pick a free port, which is read back and then released
        // when the probe is disposed.
        using var probe = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
        return ((IPEndPoint)probe.Client.LocalEndPoint!).Port;
    }

    /// <summary>
    /// One side's config: its own address in a /24, and the other device as its only peer, reached
    /// on loopback at peerPort.
    /// </summary>
    private static WireGuardConfig Config(KeyPair own, int port, string address, KeyPair peer, int peerPort, string peerAddress) => new()
    {
        PrivateKey = own.PrivateKey,
        ListenPort = port,
        Address = IPAddress.Parse(address),
        AddressPrefixLength = 24,
        Peers =
        {
            new PeerConfig
            {
                PublicKey = peer.PublicKey,
                Endpoint = new IPEndPoint(IPAddress.Loopback, peerPort),
                AllowedIPs = { new IPNetwork { Address = IPAddress.Parse(peerAddress), PrefixLength = 32 } }
            }
        }
    };

    [Fact]
    public async Task TwoDevicesOnLoopbackHandshakeAndCarryAPacket()
    {
        using var keyA = KeyPair.Generate();
        using var keyB = KeyPair.Generate();
        int portA = FreeUdpPort(), portB = FreeUdpPort();
        var tunA = new MockTunDevice();
        var tunB = new MockTunDevice();
        using var deviceA = new WireGuardDevice(Config(keyA, portA, "10.99.0.1", keyB, portB, "10.99.0.2"));
        using var deviceB = new WireGuardDevice(Config(keyB, portB, "10.99.0.2", keyA, portA, "10.99.0.1"));
        deviceA.SetTunDevice(tunA);
        deviceB.SetTunDevice(tunB);
        await deviceA.StartAsync();
        await deviceB.StartAsync();

        var payload = Encoding.ASCII.GetBytes("through the tunnel");
        // The source is A's address and the destination is B's, so A routes it to its one peer,
        // and B accepts it as coming from the allowed address.
        var packet = TestPackets.Udp("10.99.0.1", "10.99.0.2", payload);
        var deadline = DateTime.UtcNow.AddSeconds(15);
        byte[]? received = null;
        while (received == null && DateTime.UtcNow < deadline)
        {
            // The same packet is injected again every 250 ms until a copy shows up on B, so the
            // test does not depend on the first one getting through. It gives up after 15 seconds.
            tunA.EnqueueReceivedPacket(packet);
            await Task.Delay(250);
            received = tunB.GetSentPackets().FirstOrDefault(p => p.AsSpan().SequenceEqual(packet));
        }

        Assert.NotNull(received);
        // A non-default LastHandshake shows that A recorded a handshake with its only peer.
        Assert.NotEqual(default, deviceA.GetStatus().Peers.Single().LastHandshake);
    }
}
