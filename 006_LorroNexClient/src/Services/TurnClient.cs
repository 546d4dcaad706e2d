/*
 * Speaks TURN over one UDP socket per allocation: AllocateAsync opens the socket, starts a
 * background receive loop and runs Allocate, first unauthenticated and then again with long-term
 * credentials after a 401 challenge. Requests go through TransactAsync, which holds a
 * one-at-a-time lock, picks a fresh transaction id, signs with MESSAGE-INTEGRITY once a key exists
 * and retries once on a stale nonce. SendRequestAsync registers a completion source in _pending
 * and retransmits until the receive loop matches a response by transaction id. The loop raises
 * DataReceived for Data indications; SendToAsync sends Send indications without waiting for a
 * reply, and DisposeAsync releases the allocation with a zero-lifetime Refresh.
 */
using System.Buffers.Binary;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using Serilog;
using LorroNex.Shared.Protocol;

namespace LorroNex.Client.Services;

/// <summary>
/// TURN client over UDP (RFC 5766, long-term credentials of RFC 5389 §10.2):
/// Allocate, Refresh, CreatePermission, Send indications out and Data indications in.
/// </summary>
public class TurnClient : ITurnClient
{
    /// <summary>
    /// Method numbers are ORed with a class to form the message type, e.g. MethodAllocate |
    /// ClassSuccess = 0x0103, MethodAllocate | ClassError = 0x0113, MethodData | ClassIndication =
    /// 0x0017.
    /// </summary>
    private const ushort MethodAllocate = 0x0003;
    private const ushort MethodRefresh = 0x0004;
    private const ushort MethodSend = 0x0006;
    private const ushort MethodData = 0x0007;
    private const ushort MethodCreatePermission = 0x0008;
    private const ushort ClassIndication = 0x0010;
    private const ushort ClassSuccess = 0x0100;
    private const ushort ClassError = 0x0110;

    private const ushort AttrLifetime = 0x000D;
    private const ushort AttrData = 0x0013;
    private const ushort AttrRequestedTransport = 0x0019;

    /// <summary>
    /// Requested in every Allocate and Refresh, and also used when a response has no 4-byte
    /// LIFETIME attribute.
    /// </summary>
    private const int DefaultLifetimeSeconds = 600;
    private static readonly TimeSpan RequestTimeout = TimeSpan.FromSeconds(3);
    /// <summary>
    /// Each request is sent up to this many times, waiting RequestTimeout after each, so an
    /// unanswered request fails after about nine seconds.
    /// </summary>
    private const int MaxTransmissions = 3;

    /// <summary>
    /// Waiters for responses, keyed by the hex string of their transaction id; the receive loop
    /// completes them.
    /// </summary>
    private readonly ConcurrentDictionary<string, TaskCompletionSource<byte[]>> _pending = new();
    /// <summary>
    /// Peers with the time of their last successful CreatePermission; only the keys are read, by
    /// RefreshAsync to renew them.
    /// </summary>
    private readonly ConcurrentDictionary<IPEndPoint, DateTime> _permissions = new();
    /// <summary>
    /// Serializes transactions so nonce updates and stale-nonce retries of concurrent callers don't
    /// interleave.
    /// </summary>
    private readonly SemaphoreSlim _requestLock = new(1, 1);

    private UdpClient? _socket;
    private CancellationTokenSource? _receiveCts;
    private Task? _receiveTask;
    private IPEndPoint? _server;
    private string _username = string.Empty;
    private string? _realm;
    private string? _nonce;
    /// <summary>
    /// Stays null until a 401 challenge supplies realm and nonce; while null, requests asked to
    /// authenticate are sent without credentials.
    /// </summary>
    private byte[]? _key;
    /// <summary>
    /// Never null: replaced by AllocateAsync or Fail, and its ExpiresAt is moved forward in place
    /// by RefreshAsync.
    /// </summary>
    private TurnAllocation _allocation = new();
    private bool _disposed;

    public event EventHandler<TurnDataReceivedEventArgs>? DataReceived;

    /// <summary>
    /// Needs both a successful allocation and an expiry still in the future, measured against the
    /// UTC clock.
    /// </summary>
    public bool IsAllocated => _allocation.Success && DateTime.UtcNow < _allocation.ExpiresAt;

    public TimeSpan? TimeToExpiry => IsAllocated ? _allocation.ExpiresAt - DateTime.UtcNow : null;

    public TurnAllocation GetAllocation() => _allocation;

    public async Task<TurnAllocation> AllocateAsync(IPEndPoint serverEndpoint, string username, string password,
        CancellationToken cancellationToken = default)
    {
        ObjectDisposedException.ThrowIf(_disposed, this);
        // Each allocation starts over on a new socket, dropping permissions, pending requests and
        // any earlier credentials.
        ResetSocket(serverEndpoint);
        _username = username;
        _realm = null;
        _nonce = null;
        _key = null;

        var attrs = new List<(ushort, byte[])>
        {
            (AttrRequestedTransport, new byte[] { 17, 0, 0, 0 }), // UDP
            (AttrLifetime, U32(DefaultLifetimeSeconds))
        };

        // The first Allocate carries no credentials; a server that requires them answers 401 with
        // the REALM and NONCE needed for the second attempt.
        var response = await TransactAsync(MethodAllocate, attrs, authenticate: false, cancellationToken).ConfigureAwait(false);
        if (response.Type == (ushort)(MethodAllocate | ClassError) && response.ErrorCode == 401)
        {
            _realm = response.GetString(StunConstants.AttributeTypes.Realm);
            _nonce = response.GetString(StunConstants.AttributeTypes.Nonce);
            if (_realm == null || _nonce == null)
                return Fail(serverEndpoint, 401, "401 without REALM/NONCE");
            // The long-term key is the MD5 of "username:realm:password"; it signs every later
            // authenticated request.
            _key = MD5.HashData(Encoding.UTF8.GetBytes($"{username}:{_realm}:{password}"));
            response = await TransactAsync(MethodAllocate, attrs, authenticate: true, cancellationToken).ConfigureAwait(false);
        }

        // Every other outcome, including a second 401, ends here with the error code and reason
        // from the response.
        if (response.Type != (ushort)(MethodAllocate | ClassSuccess))
            return Fail(serverEndpoint, response.ErrorCode, response.ErrorReason ?? "Allocate failed");

        var relayed = response.GetXorAddress(StunConstants.AttributeTypes.XorRelayedAddress);
        var lifetime = TimeSpan.FromSeconds(response.GetU32(AttrLifetime) ?? DefaultLifetimeSeconds);
        if (relayed == null)
            return Fail(serverEndpoint, 0, "Allocate response without XOR-RELAYED-ADDRESS");

        // A new object replaces the previous allocation rather than updating it.
        _allocation = new TurnAllocation
        {
            Success = true,
            RelayedEndpoint = relayed,
            ExpiresAt = DateTime.UtcNow + lifetime
        };
        Log.Information("[TURN] Allocated {Relayed} on {Server} for {Lifetime}s", relayed, serverEndpoint, (int)lifetime.TotalSeconds);
        return _allocation;
    }

    public async Task<bool> RefreshAsync(CancellationToken cancellationToken = default)
    {
        // Checks only Success, not expiry, so a refresh is attempted even when ExpiresAt has
        // passed.
        if (!_allocation.Success || _socket == null) return false;
        var response = await TransactAsync(MethodRefresh, new List<(ushort, byte[])> { (AttrLifetime, U32(DefaultLifetimeSeconds)) },
            authenticate: true, cancellationToken).ConfigureAwait(false);
        if (response.Type != (ushort)(MethodRefresh | ClassSuccess))
        {
            Log.Debug("[TURN] Refresh failed: {Code} {Reason}", response.ErrorCode, response.ErrorReason);
            return false;
        }
        var lifetime = TimeSpan.FromSeconds(response.GetU32(AttrLifetime) ?? DefaultLifetimeSeconds);
        // The new expiry counts from now with the lifetime the server granted, or 600 s when it
        // sent none.
        _allocation.ExpiresAt = DateTime.UtcNow + lifetime;

        // Permissions last 5 minutes (RFC 5766 §8); renew the ones in use.
        foreach (var peer in _permissions.Keys.ToList())
            await CreatePermissionAsync(peer, cancellationToken).ConfigureAwait(false);
        // Permission renewals run one after another and their results don't affect the return
        // value; a failed renewal leaves the peer in the set.
        return true;
    }

    public async Task<bool> CreatePermissionAsync(IPEndPoint peerEndpoint, CancellationToken cancellationToken = default)
    {
        if (!IsAllocated || _socket == null) return false;
        // Attributes are built per transaction id because an IPv6 XOR-PEER-ADDRESS is masked with
        // it, and each stale-nonce retry uses a new id.
        var response = await TransactAsync(MethodCreatePermission,
            txId => new List<(ushort, byte[])> { (StunConstants.AttributeTypes.XorPeerAddress, EncodeXorAddress(peerEndpoint, txId)) },
            authenticate: true, cancellationToken).ConfigureAwait(false);
        var ok = response.Type == (ushort)(MethodCreatePermission | ClassSuccess);
        if (ok) _permissions[peerEndpoint] = DateTime.UtcNow;
        else Log.Debug("[TURN] CreatePermission {Peer} failed: {Code} {Reason}", peerEndpoint, response.ErrorCode, response.ErrorReason);
        return ok;
    }

    /// <summary>
    /// A Send indication gets no response and carries no credentials; the return value is the
    /// payload length, or 0 when there is no live allocation.
    /// </summary>
    public async Task<int> SendToAsync(byte[] data, IPEndPoint peerEndpoint, CancellationToken cancellationToken = default)
    {
        if (!IsAllocated || _socket == null || _server == null) return 0;
        // The transaction id here serves only to mask the peer address; nothing waits on it.
        var txId = RandomNumberGenerator.GetBytes(StunConstants.TransactionIdSize);
        var message = BuildMessage((ushort)(MethodSend | ClassIndication), txId, new List<(ushort, byte[])>
        {
            (StunConstants.AttributeTypes.XorPeerAddress, EncodeXorAddress(peerEndpoint, txId)),
            (AttrData, data)
        }, authenticate: false);
        await _socket.SendAsync(message, _server, cancellationToken).ConfigureAwait(false);
        return data.Length;
    }

    public async ValueTask DisposeAsync()
    {
        if (_disposed) return;
        // Set before the deallocation so a second DisposeAsync call returns at once.
        _disposed = true;
        if (_allocation.Success && _socket != null)
        {
            try
            {
                // A Refresh with lifetime 0 deletes the allocation.
                using var cts = new CancellationTokenSource(RequestTimeout);
                // The timeout token bounds the whole deallocation, waiting for the request lock
                // included; a server that doesn't answer can't hold up disposal beyond
                // RequestTimeout.
                await TransactAsync(MethodRefresh, new List<(ushort, byte[])> { (AttrLifetime, U32(0)) }, true, cts.Token).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                Log.Debug(ex, "[TURN] Deallocation failed");
            }
        }
        // Runs even when deallocation failed, closing the socket and cancelling every waiting
        // request.
        StopSocket();
        GC.SuppressFinalize(this);
    }

    private TurnAllocation Fail(IPEndPoint server, int code, string message)
    {
        Log.Debug("[TURN] Allocate on {Server} failed: {Code} {Message}", server, code, message);
        // Replacing the allocation makes IsAllocated false, so CreatePermissionAsync and
        // SendToAsync refuse until the next successful AllocateAsync.
        _allocation = new TurnAllocation { Success = false, ErrorMessage = message };
        return _allocation;
    }

    private void ResetSocket(IPEndPoint server)
    {
        StopSocket();
        _permissions.Clear();
        _server = server;
        _socket = new UdpClient(server.AddressFamily);
        // Binds an ephemeral port on the wildcard address of the server's family so the socket can
        // reach an IPv4 or IPv6 server.
        _socket.Client.Bind(new IPEndPoint(server.AddressFamily == AddressFamily.InterNetworkV6 ? IPAddress.IPv6Any : IPAddress.Any, 0));
        _receiveCts = new CancellationTokenSource();
        // The loop gets this socket and token as locals, so it stays tied to them even after a
        // later ResetSocket replaces the fields.
        var socket = _socket;
        var token = _receiveCts.Token;
        _receiveTask = Task.Run(() => ReceiveLoopAsync(socket, token));
    }

    private void StopSocket()
    {
        // Cancel can throw ObjectDisposedException if the source was already disposed; that is
        // ignored so the rest of the teardown still runs.
        try { _receiveCts?.Cancel(); } catch (ObjectDisposedException) { }
        _socket?.Dispose();
        _socket = null;
        _receiveCts?.Dispose();
        _receiveCts = null;
        // Waiters are cancelled so callers in SendRequestAsync end now instead of after their
        // retransmission timeouts.
        foreach (var tcs in _pending.Values) tcs.TrySetCanceled();
        _pending.Clear();
    }

    /// <summary>
    /// Sends a request and waits for the response with the same transaction id, retransmitting
    /// on timeout. A 438 (stale nonce) answer is retried once with the new nonce.
    /// </summary>
    private Task<StunMessage> TransactAsync(ushort method, List<(ushort, byte[])> attrs, bool authenticate,
        CancellationToken cancellationToken)
        => TransactAsync(method, _ => attrs, authenticate, cancellationToken);

    /// <summary>
    /// As above, with attributes built per transaction id (XOR-PEER-ADDRESS of an IPv6 peer
    /// depends on it).
    /// </summary>
    private async Task<StunMessage> TransactAsync(ushort method, Func<byte[], List<(ushort, byte[])>> attrsFor, bool authenticate,
        CancellationToken cancellationToken)
    {
        await _requestLock.WaitAsync(cancellationToken).ConfigureAwait(false);
        try
        {
            // At most two rounds: the second happens only after a 438, and a second 438 falls
            // through to the exception below.
            for (var staleRetry = 0; staleRetry < 2; staleRetry++)
            {
                var txId = RandomNumberGenerator.GetBytes(StunConstants.TransactionIdSize);
                // Credentials are attached only when a key exists, which lets AllocateAsync's
                // first, unauthenticated attempt pass through here.
                var request = BuildMessage(method, txId, attrsFor(txId), authenticate && _key != null);
                var raw = await SendRequestAsync(request, txId, cancellationToken).ConfigureAwait(false);
                // A response with the wrong magic cookie or a length beyond the datagram surfaces
                // as InvalidDataException.
                var response = StunMessage.Parse(raw) ?? throw new InvalidDataException("Malformed TURN response");
                if (response.ErrorCode == 438 && authenticate)
                {
                    // The retry uses the nonce from the 438 answer, or keeps the old one if the
                    // answer carried none.
                    _nonce = response.GetString(StunConstants.AttributeTypes.Nonce) ?? _nonce;
                    continue;
                }
                return response;
            }
            throw new InvalidOperationException("TURN server kept answering 438 Stale Nonce");
        }
        finally
        {
            _requestLock.Release();
        }
    }

    private async Task<byte[]> SendRequestAsync(byte[] request, byte[] txId, CancellationToken cancellationToken)
    {
        var socket = _socket ?? throw new InvalidOperationException("TURN socket not open");
        var key = Convert.ToHexString(txId);
        // Asynchronous continuations keep the caller's code off the receive loop's thread when the
        // loop completes this source.
        var tcs = new TaskCompletionSource<byte[]>(TaskCreationOptions.RunContinuationsAsynchronously);
        // Registered before the first send so a response arriving immediately finds its waiter.
        _pending[key] = tcs;
        try
        {
            var timeout = RequestTimeout;
            for (var i = 0; i < MaxTransmissions; i++)
            {
                // Each retransmission sends the identical bytes, so any of them can be answered
                // with the same transaction id.
                await socket.SendAsync(request, _server!, cancellationToken).ConfigureAwait(false);
                var done = await Task.WhenAny(tcs.Task, Task.Delay(timeout, cancellationToken)).ConfigureAwait(false);
                // A cancellation during the delay makes WhenAny return the cancelled delay; this
                // turns that into an OperationCanceledException.
                cancellationToken.ThrowIfCancellationRequested();
                if (done == tcs.Task) return await tcs.Task.ConfigureAwait(false);
            }
            throw new TimeoutException($"No TURN response from {_server}");
        }
        finally
        {
            // Removed on every path, so responses arriving later find no waiter and are dropped by
            // the receive loop.
            _pending.TryRemove(key, out _);
        }
    }

    private async Task ReceiveLoopAsync(UdpClient socket, CancellationToken token)
    {
        while (!token.IsCancellationRequested)
        {
            UdpReceiveResult result;
            try
            {
                result = await socket.ReceiveAsync(token).ConfigureAwait(false);
            }
            catch (Exception) when (token.IsCancellationRequested) { return; }
            catch (ObjectDisposedException) { return; }
            catch (SocketException ex)
            {
                Log.Debug(ex, "[TURN] Receive error");
                // A SocketException on receive is logged and the loop keeps listening instead of
                // ending.
                continue;
            }

            var buffer = result.Buffer;
            if (buffer.Length < StunConstants.HeaderSize) continue;
            // The type is read from the raw header before any parsing, so Data indications are
            // told apart from responses cheaply.
            var type = BinaryPrimitives.ReadUInt16BigEndian(buffer);
            if (type == (ushort)(MethodData | ClassIndication))
            {
                var msg = StunMessage.Parse(buffer);
                var peer = msg?.GetXorAddress(StunConstants.AttributeTypes.XorPeerAddress);
                var data = msg?.Get(AttrData);
                // Indications missing either the peer address or the data are dropped.
                if (peer != null && data != null)
                {
                    // A throwing handler is logged and doesn't end the receive loop.
                    try { DataReceived?.Invoke(this, new TurnDataReceivedEventArgs { Data = data, PeerEndpoint = peer }); }
                    catch (Exception ex) { Log.Debug(ex, "[TURN] DataReceived handler failed"); }
                }
                continue;
            }

            // Bytes 8 onward hold the transaction id; its hex string is the same key
            // SendRequestAsync registered, and datagrams with no matching waiter are ignored.
            var txKey = Convert.ToHexString(buffer, 8, StunConstants.TransactionIdSize);
            if (_pending.TryGetValue(txKey, out var tcs))
                tcs.TrySetResult(buffer);
        }
    }

    private byte[] BuildMessage(ushort type, byte[] txId, List<(ushort Type, byte[] Value)> attrs, bool authenticate)
    {
        // Copied so the credential attributes are never added to the caller's list, which
        // TransactAsync may reuse on a retry.
        var all = new List<(ushort Type, byte[] Value)>(attrs);
        if (authenticate)
        {
            all.Add((StunConstants.AttributeTypes.Username, Encoding.UTF8.GetBytes(_username)));
            all.Add((StunConstants.AttributeTypes.Realm, Encoding.UTF8.GetBytes(_realm!)));
            all.Add((StunConstants.AttributeTypes.Nonce, Encoding.UTF8.GetBytes(_nonce!)));
        }

        using var ms = new MemoryStream();
        // The 20-byte header is type, a length left at 0 for now, the magic cookie and the
        // transaction id.
        Span<byte> header = stackalloc byte[StunConstants.HeaderSize];
        BinaryPrimitives.WriteUInt16BigEndian(header, type);
        BinaryPrimitives.WriteUInt32BigEndian(header[4..], StunConstants.MagicCookie);
        txId.CopyTo(header[8..]);
        ms.Write(header);
        foreach (var (attrType, value) in all)
            WriteAttribute(ms, attrType, value);

        var bytes = ms.ToArray();
        if (!authenticate)
        {
            // The length field counts only the attributes after the header, e.g. a 48-byte message
            // gets length 28.
            BinaryPrimitives.WriteUInt16BigEndian(bytes.AsSpan(2), (ushort)(bytes.Length - StunConstants.HeaderSize));
            return bytes;
        }

        // MESSAGE-INTEGRITY: HMAC-SHA1 over the message whose length already counts the
        // 24-byte integrity attribute (RFC 5389 §15.4).
        BinaryPrimitives.WriteUInt16BigEndian(bytes.AsSpan(2), (ushort)(bytes.Length - StunConstants.HeaderSize + 24));
        // The HMAC covers every byte written so far, including the length field already raised by
        // 24 (4-byte attribute header plus the 20-byte SHA-1 digest).
        var hmac = HMACSHA1.HashData(_key!, bytes);
        using var withMi = new MemoryStream();
        withMi.Write(bytes);
        WriteAttribute(withMi, StunConstants.AttributeTypes.MessageIntegrity, hmac);
        return withMi.ToArray();
    }

    private static void WriteAttribute(Stream s, ushort type, byte[] value)
    {
        Span<byte> h = stackalloc byte[4];
        BinaryPrimitives.WriteUInt16BigEndian(h, type);
        BinaryPrimitives.WriteUInt16BigEndian(h[2..], (ushort)value.Length);
        s.Write(h);
        s.Write(value);
        // Values are zero-padded to a multiple of 4 while the length field keeps the unpadded
        // size: 5 value bytes get 3 pad bytes, 8 get none.
        var pad = (4 - value.Length % 4) % 4;
        for (var i = 0; i < pad; i++) s.WriteByte(0);
    }

    private static byte[] U32(int value)
    {
        var b = new byte[4];
        BinaryPrimitives.WriteUInt32BigEndian(b, (uint)value);
        return b;
    }

    internal static byte[] EncodeXorAddress(IPEndPoint ep, byte[] txId)
    {
        var addr = ep.Address.GetAddressBytes();
        var v = new byte[4 + addr.Length];
        // Byte 0 stays zero and byte 1 holds the family; the port is XORed with the upper 16 bits
        // of the magic cookie.
        v[1] = ep.AddressFamily == AddressFamily.InterNetworkV6 ? StunConstants.AddressFamily.IPv6 : StunConstants.AddressFamily.IPv4;
        BinaryPrimitives.WriteUInt16BigEndian(v.AsSpan(2), (ushort)(ep.Port ^ (StunConstants.MagicCookie >> 16)));
        var mask = XorMask(txId);
        // An IPv4 address uses only the first four mask bytes, which come from the magic cookie,
        // while an IPv6 address also uses the transaction-id bytes that follow.
        for (var i = 0; i < addr.Length; i++) v[4 + i] = (byte)(addr[i] ^ mask[i]);
        return v;
    }

    private static byte[] XorMask(byte[] txId)
    {
        // The mask is the magic cookie followed by the transaction id, the same layout used to
        // encode and decode XOR addresses.
        var mask = new byte[16];
        BinaryPrimitives.WriteUInt32BigEndian(mask, StunConstants.MagicCookie);
        txId.CopyTo(mask, 4);
        return mask;
    }

    /// <summary>Parsed STUN/TURN message: type, transaction id and raw attributes.</summary>
    private sealed class StunMessage
    {
        public ushort Type { get; private init; }
        public byte[] TransactionId { get; private init; } = Array.Empty<byte>();
        private readonly Dictionary<ushort, byte[]> _attrs = new();

        public int ErrorCode
        {
            get
            {
                var e = Get(StunConstants.AttributeTypes.ErrorCode);
                // The code is class (low 3 bits of byte 2) times 100 plus number (byte 3): class
                // 4, number 1 gives 401; a missing or short attribute gives 0.
                return e is { Length: >= 4 } ? (e[2] & 0x7) * 100 + e[3] : 0;
            }
        }

        public string? ErrorReason
        {
            get
            {
                var e = Get(StunConstants.AttributeTypes.ErrorCode);
                // The reason phrase is the UTF-8 text after the 4-byte code prefix; null when
                // there is none.
                return e is { Length: > 4 } ? Encoding.UTF8.GetString(e, 4, e.Length - 4) : null;
            }
        }

        public static StunMessage? Parse(byte[] buffer)
        {
            // Returns null for a datagram shorter than the header, a wrong magic cookie, or a
            // declared length beyond the datagram.
            if (buffer.Length < StunConstants.HeaderSize) return null;
            if (BinaryPrimitives.ReadUInt32BigEndian(buffer.AsSpan(4)) != StunConstants.MagicCookie) return null;
            var length = BinaryPrimitives.ReadUInt16BigEndian(buffer.AsSpan(2));
            if (StunConstants.HeaderSize + length > buffer.Length) return null;
            var msg = new StunMessage
            {
                Type = BinaryPrimitives.ReadUInt16BigEndian(buffer),
                TransactionId = buffer.AsSpan(8, StunConstants.TransactionIdSize).ToArray()
            };
            var pos = StunConstants.HeaderSize;
            var end = StunConstants.HeaderSize + length;
            while (pos + 4 <= end)
            {
                var t = BinaryPrimitives.ReadUInt16BigEndian(buffer.AsSpan(pos));
                var l = BinaryPrimitives.ReadUInt16BigEndian(buffer.AsSpan(pos + 2));
                // An attribute whose declared length runs past the message end stops parsing;
                // attributes already read are kept.
                if (pos + 4 + l > end) break;
                // When a type occurs twice, the first occurrence wins.
                msg._attrs.TryAdd(t, buffer.AsSpan(pos + 4, l).ToArray());
                // The next attribute starts after the padding: a 5-byte value moves pos by 4 + 5 +
                // 3 = 12.
                pos += 4 + l + (4 - l % 4) % 4;
            }
            return msg;
        }

        public byte[]? Get(ushort type) => _attrs.TryGetValue(type, out var v) ? v : null;

        public string? GetString(ushort type) => Get(type) is { } v ? Encoding.UTF8.GetString(v) : null;

        /// <summary>
        /// Only a value of exactly 4 bytes counts; any other length returns null, and callers then
        /// fall back to their default.
        /// </summary>
        public int? GetU32(ushort type) => Get(type) is { Length: 4 } v ? (int)BinaryPrimitives.ReadUInt32BigEndian(v) : null;

        public IPEndPoint? GetXorAddress(ushort type)
        {
            var v = Get(type);
            if (v == null || v.Length < 8) return null;
            var family = v[1];
            // Any family value other than IPv6 is read as a 4-byte IPv4 address.
            var len = family == StunConstants.AddressFamily.IPv6 ? 16 : 4;
            if (v.Length < 4 + len) return null;
            var port = BinaryPrimitives.ReadUInt16BigEndian(v.AsSpan(2)) ^ (int)(StunConstants.MagicCookie >> 16);
            // The mask uses this message's own transaction id, which the server echoes from the
            // request, so addresses decode with the id they were encoded with.
            var mask = XorMask(TransactionId);
            var addr = new byte[len];
            for (var i = 0; i < len; i++) addr[i] = (byte)(v[4 + i] ^ mask[i]);
            return new IPEndPoint(new IPAddress(addr), port);
        }
    }
}
