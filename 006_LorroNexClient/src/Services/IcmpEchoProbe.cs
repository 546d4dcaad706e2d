using System;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace LorroNex.Client.Services;

/// <summary>
/// Result of a single ICMP echo probe. All failures are reported as Success=false.
/// </summary>
public readonly record struct IcmpEchoReply(bool Success, int RoundtripTime, string? Address, int Ttl);

public static class IcmpEchoProbe
{
    public static IcmpEchoReply Failed => new(false, 0, null, 0);

    /// <summary>
    /// Sends a single ICMP echo request to <paramref name="host"/> and waits for the reply
    /// (or <paramref name="timeoutMs"/>). <paramref name="ttl"/> carries the packet TTL when set.
    /// On Android a datagram ICMP socket is used; elsewhere the framework-managed
    /// <see cref="Ping"/> is used. Never throws.
    /// </summary>
    public static Task<IcmpEchoReply> SendAsync(string host, int timeoutMs, int payloadSize = 32, int? ttl = null, CancellationToken cancellationToken = default)
    {
        if (string.IsNullOrWhiteSpace(host))
            return Task.FromResult(Failed);

        if (!OperatingSystem.IsAndroid())
        {
            return SendWithManagedPingAsync(host, timeoutMs, payloadSize, ttl, cancellationToken);
        }

        return SendWithIcmpSocketAsync(host, timeoutMs, payloadSize, ttl, cancellationToken);
    }

    /// <summary>
    /// Datagram ICMP socket path with a per-attempt response budget and up to 3 attempts.
    /// The reply is matched on the echo type and sequence we sent; foreign ICMP traffic
    /// is skipped without ending the attempt. Any failure returns Failed.
    /// </summary>
    private static async Task<IcmpEchoReply> SendWithIcmpSocketAsync(string host, int timeoutMs, int payloadSize, int? ttl, CancellationToken cancellationToken)
    {
        // ResolveAsync prefers IPv4, so a dual-stack host name is probed over IPv4. An address
        // literal is used as given.
        var address = await ResolveAsync(host, cancellationToken).ConfigureAwait(false);
        if (address is null)
            return Failed;

        var isV6 = address.AddressFamily == AddressFamily.InterNetworkV6;
        // The clamp to 8..1024 keeps the 8-byte header plus payload well inside the 2048-byte
        // receive buffer.
        var payload = Math.Clamp(payloadSize, 8, 1024);
        var expectedType = isV6 ? 129 : 0;   // EchoReply (v4=0, v6=129)
        var buffer = new byte[2048];
        Socket? socket = null;

        try
        {
            socket = new Socket(address.AddressFamily, SocketType.Dgram, isV6 ? ProtocolType.IcmpV6 : ProtocolType.Icmp);
            if (ttl is > 0)
            {
                if (isV6) socket.SetSocketOption(SocketOptionLevel.IPv6, SocketOptionName.HopLimit, ttl.Value);
                else socket.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.IpTimeToLive, ttl.Value);
            }
            // ICMP has no ports. Connecting to port 0 only fixes the peer, so Send and Receive
            // need no address.
            await socket.ConnectAsync(new IPEndPoint(address, 0), cancellationToken).ConfigureAwait(false);

            // Whole-probe budget bounds the multi-attempt loop; each attempt gets
            // a third of it, with a 200ms floor.
            using var timeoutCts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
            timeoutCts.CancelAfter(Math.Max(1, timeoutMs));
            // With 900 ms, each attempt gets 300 ms and all three fit. With 300 ms, the 200 ms
            // floor lets the whole-probe budget cut the second attempt short and leaves nothing
            // for the third.
            var perAttemptBudget = Math.Max(200, timeoutMs / 3);
            var packet = new byte[8 + payload];
            // Echo request type is 8 for ICMP and 128 for ICMPv6, with code 0. Bytes 4-5 hold a
            // random identifier in 1..65534, and bytes 6-7 hold the attempt number as the
            // sequence.
            packet[0] = (byte)(isV6 ? 128 : 8);
            packet[1] = 0;
            var id = (ushort)Random.Shared.Next(1, 65535);
            packet[4] = (byte)id;
            packet[5] = (byte)(id >> 8);
            Array.Fill<byte>(packet, (byte)'a', 8, payload);

            ushort attempt = 1;
            while (attempt <= 3)
            {
                packet[6] = (byte)(attempt >> 8);
                packet[7] = (byte)attempt;
                // Only ICMPv4 gets a checksum here. The ICMPv6 checksum covers a pseudo-header
                // that this code doesn't build, and it stays zero here.
                if (!isV6)
                {
                    packet[2] = 0;
                    packet[3] = 0;           // previous attempt's checksum must not be folded in again
                    var checksum = ComputeChecksum(packet);
                    packet[2] = (byte)checksum;
                    packet[3] = (byte)(checksum >> 8);
                }

                using var attemptCts = CancellationTokenSource.CreateLinkedTokenSource(timeoutCts.Token);
                attemptCts.CancelAfter(perAttemptBudget);

                // Timing starts before the send and includes time spent skipping foreign packets,
                // so the RTT reads high when other ICMP traffic arrives.
                var stopwatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    await socket.SendAsync(packet, SocketFlags.None, attemptCts.Token).ConfigureAwait(false);

                    // Replies are matched on type and sequence only; the identifier is not
                    // compared.
                    while (!attemptCts.IsCancellationRequested)
                    {
                        var bytesReceived = await socket.ReceiveAsync(buffer, SocketFlags.None, attemptCts.Token).ConfigureAwait(false);
                        // Anything shorter than an ICMP header cannot carry a type and sequence.
                        if (bytesReceived < 8)
                            continue;

                        // Skip any stray/lagging ICMP that isn't our echo reply; keep waiting
                        // for ours within the remaining per-attempt budget.
                        if (buffer[0] != expectedType || buffer[6] != packet[6] || buffer[7] != packet[7])
                            continue;

                        stopwatch.Stop();
                        // Reports the requested TTL; the reply's own TTL is not read.
                        return new IcmpEchoReply(true, (int)Math.Max(0L, stopwatch.ElapsedMilliseconds), address.ToString(), ttl ?? 0);
                    }
                }
                catch (OperationCanceledException) when (!cancellationToken.IsCancellationRequested)
                {
                    // per-attempt timeout; fall through to the next attempt
                }

                // A per-attempt or whole-probe timeout arrives as cancellation and moves on to the
                // next attempt. Caller cancellation skips that filter and leaves through the outer
                // catch as Failed. Once the whole budget has expired, the remaining attempts fail
                // at once.
                attempt++;
            }

            return Failed;
        }
        catch (OperationCanceledException)
        {
            return Failed;
        }
        catch (SocketException)
        {
            return Failed;
        }
        catch (Exception)
        {
            return Failed;
        }
        finally
        {
            socket?.Dispose();
        }
    }

    /// <summary>
    /// Uses the framework-managed ping; any failure returns Failed without throwing.
    /// </summary>
    private static async Task<IcmpEchoReply> SendWithManagedPingAsync(string host, int timeoutMs, int payloadSize, int? ttl, CancellationToken cancellationToken)
    {
        try
        {
            using var ping = new Ping();
            // This path allows up to 65500 payload bytes, unlike the socket path's 1024. TTL
            // defaults to 128, and DontFragment is set.
            var buffer = new byte[Math.Clamp(payloadSize, 1, 65500)];
            Array.Fill<byte>(buffer, (byte)'a');

            var options = new PingOptions(ttl ?? 128, true);
            // Cancellation ends only the wait through WaitAsync; SendPingAsync itself gets no
            // token.
            var reply = await ping.SendPingAsync(host, timeoutMs, buffer, options).WaitAsync(cancellationToken).ConfigureAwait(false);
            // Options can be null on the reply, and TTL then reads 0.
            return new IcmpEchoReply(reply.Status == IPStatus.Success, (int)reply.RoundtripTime, reply.Address?.ToString(), reply.Options?.Ttl ?? 0);
        }
        catch (OperationCanceledException)
        {
            return Failed;
        }
        catch (Exception)
        {
            return Failed;
        }
    }

    private static async Task<IPAddress?> ResolveAsync(string host, CancellationToken cancellationToken)
    {
        if (IPAddress.TryParse(host, out var literal))
            return literal;

        try
        {
            var addresses = await Dns.GetHostAddressesAsync(host, cancellationToken).ConfigureAwait(false);
            return addresses.FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork)
                   ?? addresses.FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetworkV6);
        }
        catch (Exception)
        {
            return null;
        }
    }

    /// <summary>
    /// Internet checksum: sums 16-bit big-endian words, pads an odd last byte with zero on the
    /// right, folds carries back in, then complements. For example, a sum of 0x12345 folds to
    /// 0x2346 and returns 0xDCB9.
    /// </summary>
    private static ushort ComputeChecksum(byte[] data)
    {
        uint sum = 0;
        var index = 0;
        while (index + 1 < data.Length)
        {
            sum += (uint)((data[index] << 8) | data[index + 1]);
            index += 2;
        }

        if (index < data.Length)
            sum += (uint)(data[index] << 8);

        while (sum > 0xFFFF)
            sum = (sum & 0xFFFF) + (sum >> 16);

        return (ushort)~sum;
    }
}
