/*
 * Produces and checks the two 16-byte MACs at the end of handshake messages, and runs the cookie
 * exchange around them. Initialize derives our mac1 key and cookie-encryption key from our public
 * key. ValidateMac1 and ValidateMac2 check incoming packets against that key and against our
 * current random cookie, which CreateCookieReply generates and encrypts for a sender. On the
 * sending side, ComputeMacs keys mac1 with the peer's key and records it per endpoint, and
 * ProcessCookieReply uses that record to decrypt the peer's cookie so later ComputeMacs calls can
 * fill mac2. Our cookie is guarded by _cookieLock, while per-endpoint peer state lives in
 * concurrent dictionaries pruned by an optional timer.
 */
using System.Collections.Concurrent;
using System.Net;
using System.Security.Cryptography;
using WireGuard.NET.Crypto;

namespace WireGuard.NET.Protocol;

public class CookieProtector : IDisposable
{
    /// <summary>
    /// Both our cookie and peers' cookies count as valid for 120 seconds from when they were set or
    /// received. The cleanup timer also runs every 2 minutes, so an expired peer entry can stay
    /// stored for almost twice that, though every lookup rechecks its age.
    /// </summary>
    private static readonly TimeSpan CookieLifetime = TimeSpan.FromSeconds(120);
    private static readonly TimeSpan CleanupInterval = TimeSpan.FromMinutes(2);
    /// <summary>
    /// Eight-byte ASCII labels placed before a public key when hashing it into a key.
    /// </summary>
    private static readonly byte[] Mac1Label = System.Text.Encoding.UTF8.GetBytes("mac1----");
    private static readonly byte[] CookieLabel = System.Text.Encoding.UTF8.GetBytes("cookie--");

    /// <summary>
    /// Peer cookies and their arrival times are kept in separate maps keyed by endpoint. A cookie
    /// counts only when both entries exist and the time is less than CookieLifetime old.
    /// </summary>
    private readonly ConcurrentDictionary<IPEndPoint, byte[]> _remoteCookies = new();
    private readonly ConcurrentDictionary<IPEndPoint, DateTime> _remoteCookieTimes = new();
    /// <summary>
    /// Holds the latest mac1 sent to each endpoint, which is needed as associated data to decrypt
    /// that endpoint's cookie reply.
    /// </summary>
    private readonly ConcurrentDictionary<IPEndPoint, byte[]> _lastSentMac1 = new();
    /// <summary>
    /// Guards _cookie and _cookieBirthTime together, so a reader never pairs a new cookie with an
    /// old birth time.
    /// </summary>
    private readonly object _cookieLock = new();

    /// <summary>
    /// Our current 16-byte cookie; it stays null until the first CreateCookieReply or SetCookie.
    /// </summary>
    private byte[]? _cookie;
    /// <summary>
    /// volatile so other threads see the keys written by Initialize; ValidateMac1 and
    /// CreateCookieReply copy the field to a local before checking and using it.
    /// </summary>
    private volatile byte[]? _mac1Key;
    private volatile byte[]? _mac2Key;
    /// <summary>
    /// A default value (DateTime.MinValue) means no cookie has been created, and IsCookieValid
    /// treats that as invalid.
    /// </summary>
    private DateTime _cookieBirthTime;

    private Timer? _cleanupTimer;
    private bool _disposed;

    public void Initialize(byte[] publicKey)
    {
        // The mac1 key hashes "mac1----" plus the local public key and checks received messages,
        // and the key that encrypts our cookie replies hashes "cookie--" plus it. What we send to
        // a peer, and its cookie replies, use the same hashes of the peer's key. Until this runs,
        // ValidateMac1 returns false and ComputeMacs and CreateCookieReply throw.
        _mac1Key = Blake2s.Hash(Combine(Mac1Label, publicKey));
        _mac2Key = Blake2s.Hash(Combine(CookieLabel, publicKey));
    }

    public bool ValidateMac1(byte[] packet)
    {
        var currentMac1Key = _mac1Key;
        if (currentMac1Key == null) return false;
        // A message ends with mac1 and then mac2, 16 bytes each, so mac1 covers bytes 0 to
        // Length-33 and sits at Length-32. Example: a 148-byte packet has mac1 over bytes 0..115,
        // stored at 116..131.
        if (packet.Length < 32) return false;
        int macOffset = packet.Length - 32;
        var dataBeforeMacs = packet.Take(macOffset).ToArray();
        var receivedMac1 = packet.Skip(macOffset).Take(16).ToArray();

        var computedMac1 = Blake2s.Hash128(dataBeforeMacs, currentMac1Key);
        return ConstantTimeEquals(computedMac1, receivedMac1);
    }

    public bool ValidateMac2(byte[] packet)
    {
        // mac2 covers everything before the last 16 bytes, including mac1.
        if (packet.Length < 16) return false;

        byte[]? cookie;
        lock (_cookieLock)
        {
            // An expired cookie is treated as absent, so every mac2 fails after 120 seconds until
            // CreateCookieReply makes a new cookie.
            cookie = IsCookieValid() ? _cookie : null;
        }
        if (cookie == null) return false;
        int macOffset = packet.Length - 16;
        var dataBeforeTagMac2 = packet.Take(macOffset).ToArray();
        var receivedMac2 = packet.Skip(macOffset).Take(16).ToArray();
        // An all-zero mac2 is what ComputeMacs writes when it has no cookie, so it is rejected
        // without hashing.
        if (receivedMac2.All(b => b == 0)) return false;

        var computedMac2 = Blake2s.Hash128(dataBeforeTagMac2, cookie);
        return ConstantTimeEquals(computedMac2, receivedMac2);
    }

    public (byte[] Mac1, byte[] Mac2) ComputeMacs(byte[] messageWithoutMacs, byte[] peerPublicKey, IPEndPoint? endpoint)
    {
        // Keyed with the receiving peer's key, which its ValidateMac1 holds as its own.
        var currentMac1Key = WireGuardHandshake.ComputeMac1Key(peerPublicKey);
        // This check only ensures Initialize ran; the mac1 computed below is keyed with the peer's
        // key, not with _mac1Key.
        if (_mac1Key == null) throw new InvalidOperationException("CookieProtector not initialized");
        var mac1 = Blake2s.Hash128(messageWithoutMacs, currentMac1Key);

        if (endpoint != null)
        {
            // Recorded for ProcessCookieReply to use as associated data; a later call for the same
            // endpoint overwrites it.
            _lastSentMac1[endpoint] = mac1;
        }

        byte[] mac2;
        // With a fresh peer cookie, mac2 is keyed by that cookie over the message plus the new
        // mac1, which is what ValidateMac2 checks on the other side; otherwise it is 16 zero
        // bytes.
        if (endpoint != null && _remoteCookies.TryGetValue(endpoint, out var cookie) && 
            _remoteCookieTimes.TryGetValue(endpoint, out var cookieTime) && 
            (DateTime.UtcNow - cookieTime) < CookieLifetime)
        {
            mac2 = Blake2s.Hash128(Combine(messageWithoutMacs, mac1), cookie);
        }
        else
        {
            mac2 = new byte[16];
        }

        return (mac1, mac2);
    }

    public byte[] CreateCookieReply(byte[] initiationPacket, IPEndPoint endpoint)
    {
        var currentMac2Key = _mac2Key;
        if (currentMac2Key == null) throw new InvalidOperationException("CookieProtector not initialized");

        lock (_cookieLock)
        {
            // A new random cookie replaces ours only when none exists or it has passed
            // CookieLifetime, so replies within one window carry the same cookie.
            if (_cookie == null || !IsCookieValid())
            {
                _cookie = new byte[16];
                RandomNumberGenerator.Fill(_cookie);
                _cookieBirthTime = DateTime.UtcNow;
            }

            // Reply layout: bytes 0..3 hold type 3, bytes 4..7 the initiator's sender index, bytes
            // 8..31 a random nonce, and bytes from 32 the encrypted cookie with its tag.
            var reply = new byte[WireGuardConstants.COOKIE_REPLY_LEN];
            BitConverter.GetBytes((uint)3).CopyTo(reply, 0);
            // Copies bytes 4..7 of the initiation; BitConverter throws if the packet has fewer
            // than 8 bytes.
            var initiationSenderIndex = BitConverter.ToUInt32(initiationPacket, 4);
            BitConverter.GetBytes(initiationSenderIndex).CopyTo(reply, 4);

            var nonce = new byte[24];
            RandomNumberGenerator.Fill(nonce);
            Buffer.BlockCopy(nonce, 0, reply, 8, 24);

            // Include the MAC1 the peer sent us in the AD (peer's MAC1 from the packet we received)
            var receivedMac1 = Array.Empty<byte>();
            // The associated data is the mac1 from the incoming packet. A packet shorter than 32
            // bytes gets empty associated data, which the empty fallback in ProcessCookieReply can
            // still decrypt.
            if (initiationPacket.Length >= 32)
            {
                receivedMac1 = new byte[16];
                Buffer.BlockCopy(initiationPacket, initiationPacket.Length - 32, receivedMac1, 0, 16);
            }

            // Encrypted under the key from Initialize, which the peer rebuilds from our public
            // key.
            var encryptedCookie = XChaCha20Poly1305.Encrypt(currentMac2Key, nonce, _cookie, receivedMac1);
            Buffer.BlockCopy(encryptedCookie, 0, reply, 32, encryptedCookie.Length);

            return reply;
        }
    }

    public void ProcessCookieReply(byte[] packet, IPEndPoint endpoint, byte[] peerPublicKey)
    {
        // The peer encrypts its cookie under "cookie--" plus its own public key.
        var currentMac2Key = Blake2s.Hash(Combine(CookieLabel, peerPublicKey));
        // Input that fails any check is dropped without a return value or exception.
        if (_mac2Key == null) return;
        if (packet.Length != WireGuardConstants.COOKIE_REPLY_LEN) return;
        // Only the low byte of the first 32-bit word is compared as the type.
        var type = BitConverter.ToUInt32(packet, 0) & 0xFF;
        if (type != WireGuardConstants.TYPE_COOKIE) return;

        var nonce = packet.Skip(8).Take(24).ToArray();
        // Takes 32 bytes from offset 32: a 16-byte cookie followed by the 16-byte Poly1305 tag.
        var encryptedCookie = packet.Skip(32).Take(32).ToArray();

        // Try with sent MAC1 first, then without (peer might have rejected our MAC1 for this endpoint)
        var adCandidates = new List<byte[]>(2);
        if (_lastSentMac1.TryGetValue(endpoint, out var sentMac1))
            adCandidates.Add(sentMac1);
        adCandidates.Add(Array.Empty<byte>());

        // The first associated data that decrypts ends processing, and a failed decryption throws
        // and moves to the next candidate. If every candidate fails, nothing is stored.
        foreach (var ad in adCandidates)
        {
            try
            {
                var cookie = XChaCha20Poly1305.Decrypt(currentMac2Key, nonce, encryptedCookie, ad);

                // A decrypted value of any other length is dropped, but it still ends processing.
                if (cookie.Length == 16)
                {
                    _remoteCookies[endpoint] = cookie;
                    _remoteCookieTimes[endpoint] = DateTime.UtcNow;
                }
                return;
            }
            catch (Exception) { }
        }
    }

    public void TrackSentMac1(IPEndPoint endpoint, byte[] messageWithMacs)
    {
        // Reads the mac1 at Length-32 of a finished message; null or short input is ignored.
        if (messageWithMacs == null || messageWithMacs.Length < 32) return;
        var mac1 = new byte[16];
        Buffer.BlockCopy(messageWithMacs, messageWithMacs.Length - 32, mac1, 0, 16);
        _lastSentMac1[endpoint] = mac1;
    }

    public bool HasCookieForEndpoint(IPEndPoint endpoint)
    {
        if (!_remoteCookies.ContainsKey(endpoint)) return false;
        if (!_remoteCookieTimes.TryGetValue(endpoint, out var cookieTime)) return false;
        return (DateTime.UtcNow - cookieTime) < CookieLifetime;
    }

    public byte[]? GetCookieForEndpoint(IPEndPoint endpoint)
    {
        if (_remoteCookies.TryGetValue(endpoint, out var cookie) && 
            _remoteCookieTimes.TryGetValue(endpoint, out var cookieTime) && 
            (DateTime.UtcNow - cookieTime) < CookieLifetime)
        {
            // Returns a copy, so callers cannot change the stored cookie.
            return (byte[])cookie.Clone();
        }
        return null;
    }

    public void SetCookie(byte[] cookie)
    {
        lock (_cookieLock)
        {
            // Stores the caller's array as passed and restarts the 120-second lifetime.
            _cookie = cookie;
            _cookieBirthTime = DateTime.UtcNow;
        }
    }

    public void ClearCookies()
    {
        // Clears only per-endpoint peer state; our own cookie and keys are kept.
        _remoteCookies.Clear();
        _remoteCookieTimes.Clear();
        _lastSentMac1.Clear();
    }

    public void StartCleanup()
    {
        // ??= keeps a single timer however often this is called; the first sweep runs two minutes
        // after the call.
        _cleanupTimer ??= new Timer(CleanupExpiredCookies, null, CleanupInterval, CleanupInterval);
    }

    public void StopCleanup()
    {
        _cleanupTimer?.Dispose();
        _cleanupTimer = null;
    }

    private void CleanupExpiredCookies(object? state)
    {
        var cutoff = DateTime.UtcNow - CookieLifetime;
        // Expired keys are copied with ToList before removal. A recorded mac1 is removed here only
        // for an endpoint that also has a cookie time.
        foreach (var endpoint in _remoteCookieTimes.Where(kvp => kvp.Value < cutoff).Select(kvp => kvp.Key).ToList())
        {
            _remoteCookies.TryRemove(endpoint, out _);
            _remoteCookieTimes.TryRemove(endpoint, out _);
            _lastSentMac1.TryRemove(endpoint, out _);
        }
    }

    private bool IsCookieValid()
    {
        if (_cookie == null || _cookieBirthTime == default) return false;
        return (DateTime.UtcNow - _cookieBirthTime) < CookieLifetime;
    }

    private static bool ConstantTimeEquals(byte[] a, byte[] b)
    {
        // FixedTimeEquals also returns false for unequal lengths; this check just returns earlier.
        if (a.Length != b.Length) return false;
        return CryptographicOperations.FixedTimeEquals(a, b);
    }

    private static byte[] Combine(params byte[][] arrays)
    {
        // Joins the arrays in argument order. Example: an 8-byte label plus a 32-byte key gives 40
        // bytes.
        var result = new byte[arrays.Sum(a => a.Length)];
        int offset = 0;
        foreach (var array in arrays)
        {
            Buffer.BlockCopy(array, 0, result, offset, array.Length);
            offset += array.Length;
        }
        return result;
    }

    public void Dispose()
    {
        if (_disposed) return;

        lock (_cookieLock)
        {
            // Buffers are zeroed in place, so any caller still holding one of these arrays, such
            // as a cookie given to SetCookie, sees zeros.
            if (_cookie != null) CryptographicOperations.ZeroMemory(_cookie);
        }
        if (_mac1Key != null) CryptographicOperations.ZeroMemory(_mac1Key);
        if (_mac2Key != null) CryptographicOperations.ZeroMemory(_mac2Key);

        foreach (var cookie in _remoteCookies.Values)
            CryptographicOperations.ZeroMemory(cookie);

        _remoteCookies.Clear();
        _remoteCookieTimes.Clear();
        _lastSentMac1.Clear();

        _cleanupTimer?.Dispose();
        _cleanupTimer = null;
        _disposed = true;
    }
}
