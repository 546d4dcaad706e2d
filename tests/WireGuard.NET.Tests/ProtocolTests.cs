/*
 * Checks two WireGuard.NET parts. CookieProtector's mac1 and mac2 are tested on a handshake-sized
 * message between two peers with generated keys. A WireGuardPeer encrypting on one thread must not
 * hit a disposed transport while another thread keeps resetting and replacing it.
 */
using System.Net;
using System.Security.Cryptography;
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
        // 116 bytes plus the two 16-byte macs make the 148-byte initiation, whose first byte, type
        // 1, is set here.
        var message = new byte[116];
        message[0] = 1;

        // mac1 is keyed from B's public key, so B can check it with its own key.
        var (mac1, mac2) = a.ComputeMacs(message, keyB.PublicKey, endpointB);
        var initiation = message.Concat(mac1).Concat(mac2).ToArray();
        Assert.True(b.ValidateMac1(initiation));

        // B issues a cookie for endpoint A; once A has processed it, the recomputed mac2 must
        // validate at B.
        a.ProcessCookieReply(b.CreateCookieReply(initiation, endpointA), endpointB, keyB.PublicKey);
        (mac1, mac2) = a.ComputeMacs(message, keyB.PublicKey, endpointB);
        Assert.True(b.ValidateMac2(message.Concat(mac1).Concat(mac2).ToArray()));
    }

    [Fact]
    public void PeerDoesNotUseATransportResetOnAnotherThread()
    {
        using var peer = new WireGuardPeer(RandomNumberGenerator.GetBytes(32));
        var until = DateTime.UtcNow.AddSeconds(1);
        var resets = Task.Run(() =>
        {
            while (DateTime.UtcNow < until)
            {
                peer.ResetTransport();
                peer.SetTransport(RandomNumberGenerator.GetBytes(32), RandomNumberGenerator.GetBytes(32));
            }
        });
        ObjectDisposedException? usedAfterDisposal = null;
        // The loop stops on the first ObjectDisposedException or when the reset task ends.
        while (!resets.IsCompleted && usedAfterDisposal == null)
        {
            try { peer.EncryptPacket(new byte[64], 1); }
            catch (ObjectDisposedException ex) { usedAfterDisposal = ex; }
            catch (InvalidOperationException) { } // between a reset and the next SetTransport
        }
        // Wait rethrows any failure from the reset task before the assertion.
        resets.Wait();
        Assert.Null(usedAfterDisposal);
    }
}
