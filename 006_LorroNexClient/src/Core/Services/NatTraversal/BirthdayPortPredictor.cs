/*
 * Gathers public UDP mappings for port prediction. CreateCandidatesAsync binds up to SocketCount
 * ephemeral sockets in the STUN server's family, each with its own random transaction id, starts a
 * receive on every socket, then sends one binding request per socket through the rate limiter.
 * Once sending ends, the response timeout is armed; the distinct mapped endpoints are extended by
 * AddPredictions, and the sockets are disposed however the call ends. ParseBindingResponse checks
 * the header and transaction id and decodes the mapped address.
 */
using System.Buffers.Binary;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using LorroNex.Shared.Protocol;
using Serilog;

namespace LorroNex.Client.Core.Services.NatTraversal;

/// <summary>
/// Port prediction for hard (symmetric) NATs: opens many UDP sockets, learns the public port
/// the NAT gives each one through a STUN binding request, and reports those ports plus, when
/// the NAT allocates with a steady step, the next ports it is likely to hand out. A peer
/// probing this set and its own set meets on a shared mapping with birthday-paradox odds.
/// </summary>
public sealed class BirthdayPortPredictor
{
    private readonly BirthdayProbeOptions _options;

    public BirthdayPortPredictor(BirthdayProbeOptions options)
    {
        _options = options ?? throw new ArgumentNullException(nameof(options));
    }

    public async Task<PortPredictionResult> CreateCandidatesAsync(IPEndPoint stunServer, CancellationToken cancellationToken = default)
    {
        var sw = Stopwatch.StartNew();
        // When disabled or with no sockets requested, nothing is opened and the result carries
        // only the elapsed time.
        if (!_options.Enabled || _options.SocketCount <= 0)
            return new PortPredictionResult { Elapsed = sw.Elapsed };

        // Each socket keeps its own transaction id, so a response is accepted only by the socket
        // that asked for it.
        var sockets = new List<(UdpClient Socket, byte[] TxId)>();
        var attempted = 0;
        try
        {
            for (var i = 0; i < _options.SocketCount; i++)
            {
                // Counts every attempt, failed binds included, while SuccessfulSockets reports
                // only the sockets that bound.
                attempted++;
                try
                {
                    var s = new UdpClient(stunServer.AddressFamily);
                    // Port 0 lets the OS pick a separate ephemeral port per socket, so the NAT has
                    // to allocate a separate mapping for each.
                    s.Client.Bind(new IPEndPoint(stunServer.AddressFamily == AddressFamily.InterNetworkV6 ? IPAddress.IPv6Any : IPAddress.Any, 0));
                    sockets.Add((s, RandomNumberGenerator.GetBytes(StunConstants.TransactionIdSize)));
                }
                catch (SocketException ex)
                {
                    Log.Debug("Birthday probe socket {Index} failed to bind: {Message}", i, ex.Message);
                }
            }

            // Receives stop either on caller cancellation or on the response timeout armed below.
            using var cts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
            var limiter = new ProbeRateLimiter(Math.Max(1, _options.ProbesPerSecond));
            // Receives start before any request goes out, and each completes on its first matching
            // response.
            var receives = sockets.Select(s => ReceiveMappingAsync(s.Socket, s.TxId, cts.Token)).ToList();

            foreach (var (socket, txId) in sockets)
            {
                await limiter.WaitAsync(1, cancellationToken).ConfigureAwait(false);
                // A failed send is ignored; that socket's receive just ends with null at the
                // timeout.
                try { await socket.SendAsync(BuildBindingRequest(txId), stunServer, cancellationToken).ConfigureAwait(false); }
                catch (SocketException) { }
            }

            // Armed only now, so the wait ends when every socket has a mapping or ResponseTimeout
            // after the last send, whichever comes first.
            cts.CancelAfter(_options.ResponseTimeout);
            var mapped = (await Task.WhenAll(receives).ConfigureAwait(false))
                .Where(e => e != null)
                .Select(e => e!)
                .Distinct()
                .ToList();
            // Receives turn cancellation into null, so caller cancellation is raised here instead
            // of returning partial results.
            cancellationToken.ThrowIfCancellationRequested();

            return new PortPredictionResult
            {
                Candidates = AddPredictions(mapped),
                AttemptedSockets = attempted,
                SuccessfulSockets = sockets.Count,
                Elapsed = sw.Elapsed
            };
        }
        finally
        {
            // On an early exit, receives still pending end with null once their sockets are
            // disposed.
            foreach (var (socket, _) in sockets)
                socket.Dispose();
        }
    }

    /// <summary>
    /// Observed mappings first; then, if the observed ports rise by a steady step, the ports
    /// that follow the highest one.
    /// </summary>
    private List<IPEndPoint> AddPredictions(List<IPEndPoint> observed)
    {
        var result = new List<IPEndPoint>(observed);
        // A single mapping, or PredictedPortCount ≤ 0, returns the observed list unchanged.
        if (observed.Count < 2 || _options.PredictedPortCount <= 0)
            return result;

        // Predicts only for the most common public address; on a tie the first group in observed
        // order wins.
        var address = observed.GroupBy(e => e.Address).OrderByDescending(g => g.Count()).First().Key;
        var ports = observed.Where(e => e.Address.Equals(address)).Select(e => e.Port).Distinct().OrderBy(p => p).ToList();
        if (ports.Count < 2) return result;

        var deltas = ports.Zip(ports.Skip(1), (a, b) => b - a).OrderBy(d => d).ToList();
        // Median gap between sorted ports, the upper median for an even count: ports 40000, 40002,
        // 40004 and 40010 give gaps 2, 2 and 6, a step of 2, and predictions 40012, 40014 and so
        // on.
        var step = deltas[deltas.Count / 2];
        if (step <= 0 || step > 16) return result; // random allocation: nothing to extrapolate

        var next = ports[^1];
        for (var i = 0; i < _options.PredictedPortCount; i++)
        {
            next += step;
            if (next > IPEndPoint.MaxPort) break;
            result.Add(new IPEndPoint(address, next));
        }
        return result;
    }

    private static byte[] BuildBindingRequest(byte[] txId)
    {
        // Header-only request: the length field at offset 2 stays zero because no attributes
        // follow.
        var msg = new byte[StunConstants.HeaderSize];
        BinaryPrimitives.WriteUInt16BigEndian(msg, StunConstants.MessageTypes.BindingRequest);
        BinaryPrimitives.WriteUInt32BigEndian(msg.AsSpan(4), StunConstants.MagicCookie);
        txId.CopyTo(msg, 8);
        return msg;
    }

    private static async Task<IPEndPoint?> ReceiveMappingAsync(UdpClient socket, byte[] txId, CancellationToken token)
    {
        // Non-matching datagrams and socket errors are skipped; only cancellation or disposal ends
        // the loop without a mapping.
        while (true)
        {
            UdpReceiveResult r;
            try
            {
                r = await socket.ReceiveAsync(token).ConfigureAwait(false);
            }
            catch (OperationCanceledException) { return null; }
            catch (ObjectDisposedException) { return null; }
            catch (SocketException) { continue; }

            var mapped = ParseBindingResponse(r.Buffer, txId);
            if (mapped != null) return mapped;
        }
    }

    /// <summary>XOR-MAPPED-ADDRESS (or MAPPED-ADDRESS) of a binding success response for txId.</summary>
    internal static IPEndPoint? ParseBindingResponse(byte[] buffer, byte[] txId)
    {
        if (buffer.Length < StunConstants.HeaderSize) return null;
        if (BinaryPrimitives.ReadUInt16BigEndian(buffer) != StunConstants.MessageTypes.BindingResponse) return null;
        if (BinaryPrimitives.ReadUInt32BigEndian(buffer.AsSpan(4)) != StunConstants.MagicCookie) return null;
        if (!buffer.AsSpan(8, StunConstants.TransactionIdSize).SequenceEqual(txId)) return null;

        // The attribute area ends at the declared message length, clipped to the buffer so a false
        // length cannot read past it.
        var end = Math.Min(buffer.Length, StunConstants.HeaderSize + BinaryPrimitives.ReadUInt16BigEndian(buffer.AsSpan(2)));
        IPEndPoint? plain = null;
        var pos = StunConstants.HeaderSize;
        while (pos + 4 <= end)
        {
            var type = BinaryPrimitives.ReadUInt16BigEndian(buffer.AsSpan(pos));
            var len = BinaryPrimitives.ReadUInt16BigEndian(buffer.AsSpan(pos + 2));
            var v = pos + 4;
            if (v + len > end) break;
            if ((type == StunConstants.AttributeTypes.XorMappedAddress || type == StunConstants.AttributeTypes.MappedAddress) && len >= 8)
            {
                var xor = type == StunConstants.AttributeTypes.XorMappedAddress;
                // Any family byte other than IPv6 is read as a 4-byte address.
                var addrLen = buffer[v + 1] == StunConstants.AddressFamily.IPv6 ? 16 : 4;
                if (len >= 4 + addrLen)
                {
                    var port = BinaryPrimitives.ReadUInt16BigEndian(buffer.AsSpan(v + 2));
                    var addr = buffer.AsSpan(v + 4, addrLen).ToArray();
                    if (xor)
                    {
                        // The port is XORed with the cookie's high 16 bits.
                        port ^= (ushort)(StunConstants.MagicCookie >> 16);
                        // The mask is the cookie followed by the transaction id (RFC 5389 §15.2).
                        var mask = new byte[16];
                        BinaryPrimitives.WriteUInt32BigEndian(mask, StunConstants.MagicCookie);
                        txId.CopyTo(mask, 4);
                        // IPv4 uses only the cookie bytes of the mask; IPv6 also uses the
                        // transaction id bytes that follow.
                        for (var i = 0; i < addrLen; i++) addr[i] ^= mask[i];
                        // An XOR attribute is returned at once; a plain one is kept as fallback,
                        // and a later plain one replaces it.
                        return new IPEndPoint(new IPAddress(addr), port);
                    }
                    plain = new IPEndPoint(new IPAddress(addr), port);
                }
            }
            // Skips padding to the next 4-byte boundary: a 5-byte value is followed by 3 padding
            // bytes, an 8-byte value by none.
            pos = v + len + (4 - len % 4) % 4;
        }
        return plain;
    }
}
