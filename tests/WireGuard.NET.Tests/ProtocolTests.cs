using System.Net;
using WireGuard.NET.Keys;
using WireGuard.NET.Protocol;

namespace WireGuard.NET.Tests;

public class ProtocolTests
{
    [Fact]
    public void HandshakeMacsAndCookieRepliesUseThePeersKey()
    {
        using var keyA = KeyPair.Generate();
        using var keyB = KeyPair.Generate();
        using var a = new CookieProtector();
        using var b = new CookieProtector();
        a.Initialize(keyA.PublicKey);
        b.Initialize(keyB.PublicKey);
        IPEndPoint endpointA = new(IPAddress.Loopback, 51820), endpointB = new(IPAddress.Loopback, 51821);
        var message = new byte[116];
        message[0] = 1;

        var (mac1, mac2) = a.ComputeMacs(message, keyB.PublicKey, endpointB);
        var initiation = message.Concat(mac1).Concat(mac2).ToArray();
        Assert.True(b.ValidateMac1(initiation));

        a.ProcessCookieReply(b.CreateCookieReply(initiation, endpointA), endpointB, keyB.PublicKey);
        (mac1, mac2) = a.ComputeMacs(message, keyB.PublicKey, endpointB);
        Assert.True(b.ValidateMac2(message.Concat(mac1).Concat(mac2).ToArray()));
    }
}
