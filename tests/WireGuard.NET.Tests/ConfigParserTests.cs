/*
 * Checks that the parser reads a wg-quick style text config. The sample has a comment line,
 * interface fields, an IPv4 and an IPv6 address on one line, and one peer whose IPv6 endpoint is
 * in brackets.
 */
using System.Net;
using WireGuard.NET.Config;

namespace WireGuard.NET.Tests;

public class ConfigParserTests
{
    [Fact]
    public void ParsesAWgStyleConfig()
    {
        var config = WireGuardConfigParser.Parse("""
            [Interface]
            # comment
            PrivateKey = AAECAwQFBgcICQoLDA0ODxAREhMUFRYXGBkaGxwdHh8=
            ListenPort = 51820
            Address = 10.8.0.2/24, fd00::2/64
            MTU = 1380

            [Peer]
            PublicKey = HyAhIiMkJSYnKCkqKywtLi8wMTIzNDU2Nzg5Ojs8PT4=
            AllowedIPs = 10.8.0.0/24, fd00::/64
            Endpoint = [fd00::1]:51821
            PersistentKeepalive = 25
            """);

        // The keys are compared as byte sequences against counting sequences built with
        // Enumerable.Range: 0 to 31 for the private key and 31 to 62 for the peer key.
        Assert.Equal(Enumerable.Range(0, 32).Select(i => (byte)i), config.PrivateKey);
        Assert.Equal(51820, config.ListenPort);
        Assert.Equal(1380, config.Mtu);
        Assert.Equal(IPAddress.Parse("10.8.0.2"), config.Address);
        Assert.Equal(24, config.AddressPrefixLength);
        Assert.Equal(IPAddress.Parse("fd00::2"), config.AddressV6);
        var peer = Assert.Single(config.Peers);
        Assert.Equal(Enumerable.Range(31, 32).Select(i => (byte)i), peer.PublicKey);
        Assert.Equal(new[] { "10.8.0.0/24", "fd00::/64" }, peer.AllowedIPs.Select(n => $"{n.Address}/{n.PrefixLength}"));
        // The port after the closing bracket belongs to the IPv6 endpoint.
        Assert.Equal(new IPEndPoint(IPAddress.Parse("fd00::1"), 51821), peer.Endpoint);
        Assert.Equal(25, peer.PersistentKeepalive);
    }
}
