/*
 * Builds and parses the two Noise_IKpsk2 handshake messages of WireGuard for one local static key
 * pair. As initiator, CreateInitiation returns a framed message plus the NoiseHandshakeState that
 * the caller keeps and later hands to ProcessResponse, which yields the send and receive keys. As
 * responder, ProcessInitiation runs ReadInitiation, which checks framing and MAC1 and then tries
 * each known peer key. It then enforces per-peer timestamp monotonicity in
 * _lastInitiationTimestamps under _timestampLock, and CreateResponse writes the reply and splits
 * the keys. Every outgoing message gets MAC1 and MAC2 appended as its last 32 bytes.
 */
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using WireGuard.NET.Crypto;
using WireGuard.NET.Protocol.Noise;

namespace WireGuard.NET.Protocol;

/// <summary>
/// WireGuard Noise_IKpsk2 handshake. MAC1/MAC2 are raw keyed hashes appended after the
/// Noise message — they are NOT mixed back into the chaining key.
/// </summary>
public class WireGuardHandshake : IDisposable
{
    /// <summary>Per-peer rate limiter used for handshake-response amplification mitigations.</summary>
    public RateLimiter? PeerRateLimiter { get; set; }
    /// <summary>
    /// Prefixed to a public key and hashed to derive the MAC1 key, both when MACs are computed and
    /// when MAC1 is validated.
    /// </summary>
    private static readonly byte[] Mac1Label = Encoding.UTF8.GetBytes("mac1----");

    /// <summary>
    /// A clone of the constructor argument, so Dispose zeroes this copy and never the caller's
    /// array.
    /// </summary>
    private byte[] _privateKey;
    private readonly byte[] _publicKey;
    /// <summary>
    /// Read only by ReadInitiation when it creates candidate states; CreateInitiation takes its key
    /// from its own parameter.
    /// </summary>
    private byte[]? _presharedKey;
    private bool _disposed;

    /// <summary>
    /// Maps a peer public key, in Base64, to the last accepted 12-byte initiation timestamp for
    /// that peer; entries are only added or overwritten.
    /// </summary>
    private readonly Dictionary<string, byte[]> _lastInitiationTimestamps = new();
    private readonly object _timestampLock = new();

    public event EventHandler<string>? OnDebugLog;
    private void DebugLog(string message) => OnDebugLog?.Invoke(this, message);

    public void SetPresharedKey(byte[]? presharedKey)
    {
        // Cloning keeps later changes to the caller's array out of this object; passing null
        // clears the key for later candidate states.
        _presharedKey = presharedKey?.Clone() as byte[];
    }

    public WireGuardHandshake(byte[] privateKey)
    {
        // Precondition: exactly 32 bytes, checked before any key work so a bad key never reaches
        // X25519.
        if (privateKey.Length != 32)
            throw new ArgumentException("Private key must be 32 bytes", nameof(privateKey));
        _privateKey = privateKey.Clone() as byte[]
            ?? throw new InvalidOperationException("Key clone failed");
        // Derived once; it keys the responder's MAC1 check in ReadInitiation and appears in debug
        // logs.
        _publicKey = X25519Crypto.GeneratePublicKey(_privateKey);

        OnDebugLog?.Invoke(this, $"WireGuardHandshake ctor: pubKey={Convert.ToBase64String(_publicKey)}");
    }

    public (byte[] Message, NoiseHandshakeState State, uint LocalIndex)
        CreateInitiation(byte[] peerPublicKey, byte[]? presharedKey = null, byte[]? cookie = null)
    {
        if (peerPublicKey is null || peerPublicKey.Length != 32)
            throw new ArgumentException("Peer public key must be 32 bytes", nameof(peerPublicKey));

        // Masking clears the top bit, so the index lies in 0..2^31-1; for example a draw of -5
        // (0xFFFFFFFB) becomes 0x7FFFFFFB.
        var localIndex = (uint)(RandomNumberGenerator.GetInt32(int.MinValue, int.MaxValue) & 0x7FFFFFFF);
        // This same instance must be passed to ProcessResponse later to finish the handshake and
        // derive keys.
        var state = new NoiseHandshakeState(_privateKey, peerPublicKey, initiator: true, presharedKey);

        var timestamp = GenerateTimestamp();
        // The 12-byte timestamp is the encrypted payload; responders compare it per peer to reject
        // replayed initiations.
        var noiseMsg = state.WriteMessage(timestamp);

        var message = BuildInitiationMessage(localIndex, noiseMsg);
        // MACs cover the whole framed message, header included, and are keyed by the peer's public
        // key because the receiver validates MAC1 with its own public key.
        var (mac1, mac2) = ComputeMacs(peerPublicKey, message, cookie);

        // Layout: msg[0..115] | mac1[0..15] | mac2[0..15]
        var initMsg = new byte[message.Length + 32];
        System.Buffer.BlockCopy(message, 0, initMsg, 0, message.Length);
        System.Buffer.BlockCopy(mac1,    0, initMsg, message.Length, 16);
        System.Buffer.BlockCopy(mac2,    0, initMsg, message.Length + 16, 16);

        return (initMsg, state, localIndex);
    }

    /// <summary>
    /// Not supported: a Noise_IKpsk2 responder needs the known peer public keys to identify the
    /// initiator. Use <see cref="ProcessInitiation(byte[], IEnumerable{byte[]}, byte[])"/> instead.
    /// </summary>
    public (NoiseHandshakeState State, uint SenderIndex, byte[] PeerPublicKey,
            byte[] Message, uint LocalIndex, byte[] SendKey, byte[] RecvKey)
        ProcessInitiation(byte[] message, byte[]? presharedKey = null)
    {
        // Always throws; responder processing needs the list of known peers to try.
        throw new InvalidOperationException(
            "ProcessInitiation(message, psk) is not supported in Noise_IKpsk2 mode without known peer public keys. " +
            "Use the overload that takes knownPeerPublicKeys.");
    }

    /// <summary>
    /// Responder: decrypts initiation, matching the encrypted sender static key against
    /// <paramref name="knownPeerPublicKeys"/>, and builds the response, returning the resulting state
    /// and keys so callers can enumerate configured peers without pre-knowing the initiator's public key.
    /// </summary>
    public (NoiseHandshakeState State, uint SenderIndex, byte[] PeerPublicKey,
            byte[] Message, uint LocalIndex, byte[] SendKey, byte[] RecvKey)
        ProcessInitiation(byte[] message, IEnumerable<byte[]>? knownPeerPublicKeys, byte[]? presharedKey = null)
    {
        // ReadInitiation throws on bad length, type or MAC1, or when no candidate matches, so only
        // an authenticated initiation reaches the timestamp check.
        var (state, senderIndex, peerPub, timestamp) = ReadInitiation(message, knownPeerPublicKeys);

        // A timestamp equal to or older than the last accepted one for this peer is refused and
        // the state disposed, so a captured initiation cannot be replayed to get a fresh response.
        if (!TryAcceptInitiationTimestamp(peerPub, timestamp))
        {
            state.Dispose();
            throw new CryptographicException("Initiation timestamp is not newer than the last accepted one");
        }

        if (presharedKey is not null) state.SetPresharedKey(presharedKey);

        // Keys are split right after the response is written, so the responder holds transport
        // keys before the initiator has answered.
        var (responseMsg, localIndex, sendKey, recvKey) = CreateResponse(state, senderIndex, peerPub);
        return (state, senderIndex, peerPub, responseMsg, localIndex, sendKey, recvKey);
    }

    /// <summary>
    /// Responder step 1 without a list of known peers. A Noise_IKpsk2 responder needs the
    /// known peer public keys, so this fails with a <see cref="CryptographicException"/>.
    /// </summary>
    public (NoiseHandshakeState State, uint SenderIndex, byte[] PeerPublicKey)
        ReadInitiation(byte[] message)
    {
        // Even without a list, length and type are checked first, so a malformed message raises
        // ArgumentException and a well-formed one CryptographicException.
        var (state, idx, peerPub, _) = ReadInitiation(message, knownPeerPublicKeys: null);
        return (state, idx, peerPub);
    }

    /// <summary>
    /// Responder step 1 (with peer enumeration): tries each candidate peer public key against the
    /// encrypted static key. The first matching candidate wins. A MAC1 pre-check guards against
    /// obvious forgeries. Does not produce a response — call <see cref="CreateResponse"/> afterwards.
    /// </summary>
    public (NoiseHandshakeState State, uint SenderIndex, byte[] PeerPublicKey, byte[] Timestamp)
        ReadInitiation(byte[] message, IEnumerable<byte[]>? knownPeerPublicKeys)
    {
        // 148 bytes: the 116-byte framed initiation plus 32 MAC bytes.
        if (message.Length != WireGuardConstants.HANDSHAKE_INITIATION_LEN)
            throw new ArgumentException($"Invalid initiation message length: {message.Length}, expected 148");

        // Reads the first four bytes in host byte order and keeps the low byte, which on
        // little-endian hosts is the first byte; the other three are ignored.
        var msgType = BitConverter.ToUInt32(message, 0) & 0xFF;
        if (msgType != WireGuardConstants.TYPE_INITIATION)
            throw new ArgumentException($"Invalid message type: {msgType}");

        // The initiator's index, which the response echoes back as its receiver index.
        var senderIndex = BitConverter.ToUInt32(message, 4);
        var noiseMsg = new byte[WireGuardConstants.INITIATION_NOISE_PAYLOAD_LEN];
        System.Buffer.BlockCopy(message, WireGuardConstants.INITIATION_HEADER_LEN, noiseMsg, 0, WireGuardConstants.INITIATION_NOISE_PAYLOAD_LEN);

        DebugLog($"ReadInitiation: senderIndex={senderIndex}, myPubKey={Convert.ToBase64String(_publicKey)}");
        DebugLog($"ReadInitiation: noiseMsg ephemeral={BitConverter.ToString(noiseMsg, 0, 16)}...");

        // A null list throws here; an empty list passes on, fails MAC1 or finds no candidate, and
        // ends in the "No matching peer" exception.
        if (knownPeerPublicKeys is null)
        {
            throw new CryptographicException(
                "Noise_IKpsk2 responder requires known peer public keys list to perform pre-message MixHash");
        }

        // MAC1 is keyed by our own public key, so it is checked once before any per-candidate
        // work; for 148 bytes the offset is 116, MAC1 covers bytes 0..115 and sits at 116..131,
        // and MAC2 is not checked.
        if (!ValidateMac1(_publicKey, message, message.Length - 32))
        {
            DebugLog($"ReadInitiation: MAC1 validation failed (responder={Convert.ToBase64String(_publicKey)})");
            throw new CryptographicException("MAC1 validation failed");
        }
        DebugLog("ReadInitiation: MAC1 validated, attempting peer-key iterations");

        NoiseHandshakeState? matched = null;
        byte[]? matchedPub = null;
        byte[]? timestamp = null;

        // Each candidate gets a fresh state, and a failed attempt's state is disposed and never
        // reused for the next candidate.
        foreach (var candidatePub in knownPeerPublicKeys)
        {
            // Null or wrongly sized entries are skipped without logging.
            if (candidatePub is null || candidatePub.Length != 32) continue;

            var candidate = new NoiseHandshakeState(_privateKey, candidatePub, initiator: false, _presharedKey);
            candidate.OnDebugLog += (s, msg) => DebugLog($"[NoiseState candidate={Convert.ToBase64String(candidatePub).Substring(0, 12)}] {msg}");
            try
            {
                // Decrypts the initiation with this candidate; a tag failure surfaces as
                // NoiseAuthenticationException.
                var decrypted = candidate.ReadMessage(noiseMsg, senderIndex);
                // Verify the candidate's static key matches the encrypted s.
                var remoteStatic = candidate.GetRemoteStaticKey();
                // The decrypted static key must equal the candidate, compared in fixed time;
                // otherwise the candidate is discarded and the loop goes on.
                if (remoteStatic is { Length: 32 } rs &&
                    CryptographicOperations.FixedTimeEquals(rs, candidatePub))
                {
                    // Peer-based amplification defence: per-peer rate-limit
                    if (PeerRateLimiter != null && !PeerRateLimiter.AllowPublicKey(candidatePub))
                    {
                        candidate.Dispose();
                        break;
                    }
                    matched = candidate;
                    matchedPub = candidatePub;
                    // The decrypted payload is taken as the timestamp; its 12-byte length is
                    // enforced later by TryAcceptInitiationTimestamp.
                    timestamp = decrypted; // should equal TAI64N(12)
                    break;
                }
                candidate.Dispose();
                DebugLog($"ReadInitiation: candidate {Convert.ToBase64String(candidatePub)} decrypted but rs mismatch");
            }
            catch (NoiseAuthenticationException)
            {
                // A tag failure is the normal outcome for a non-matching candidate, so it is not
                // logged.
                candidate.Dispose();
                continue;
            }
            catch (Exception ex)
            {
                // Any other failure is logged and the loop moves on to the next candidate.
                candidate.Dispose();
                DebugLog($"ReadInitiation: candidate {Convert.ToBase64String(candidatePub)} failed: {ex.Message}");
            }
        }

        // Also reached when the list is empty or the rate limiter refused the matched peer.
        if (matched is null || matchedPub is null)
        {
            throw new CryptographicException(
                "No matching peer found for initiation message (all candidates failed authentication tag verification)");
        }

        DebugLog($"ReadInitiation: matched peer {Convert.ToBase64String(matchedPub)}, " +
                 $"timestamp={BitConverter.ToString(timestamp ?? Array.Empty<byte>()).Substring(0, Math.Min(24, (timestamp?.Length ?? 0) * 3))}...");
        // The returned state belongs to the caller, who must dispose it or pass it to
        // CreateResponse.
        return (matched, senderIndex, matchedPub, timestamp ?? Array.Empty<byte>());
    }

    /// <summary>
    /// Responder step 2: produce the response message from a successfully processed initiation state.
    /// </summary>
    public (byte[] Message, uint LocalIndex, byte[] SendKey, byte[] RecvKey)
        CreateResponse(NoiseHandshakeState handshake, uint senderIndex, byte[] peerPublicKey, byte[]? cookie = null)
    {
        // Same masking as in CreateInitiation: a fresh 31-bit index for this side of the session.
        var localIndex = (uint)(RandomNumberGenerator.GetInt32(int.MinValue, int.MaxValue) & 0x7FFFFFFF);
        // The response carries an empty payload, only what WriteMessage itself adds.
        var responseNoiseMsg = handshake.WriteMessage(Array.Empty<byte>());
        var message = BuildResponseMessage(localIndex, senderIndex, responseNoiseMsg);
        // Keyed by the initiator's public key, since the initiator validates MAC1 with its own
        // key.
        var (mac1, mac2) = ComputeMacs(peerPublicKey, message, cookie);

        var respMsg = new byte[message.Length + 32];
        System.Buffer.BlockCopy(message, 0, respMsg, 0, message.Length);
        System.Buffer.BlockCopy(mac1,    0, respMsg, message.Length, 16);
        System.Buffer.BlockCopy(mac2,    0, respMsg, message.Length + 16, 16);

        // Split runs after WriteMessage because the response step must have advanced the state
        // before keys are derived from it.
        var (sendKey, recvKey) = handshake.Split();
        return (respMsg, localIndex, sendKey, recvKey);
    }

    /// <summary>Initiator processes the responder's response.</summary>
    public (uint SenderIndex, byte[] SendKey, byte[] RecvKey)
        ProcessResponse(byte[] message, NoiseHandshakeState state)
    {
        // 92 bytes: type, sender and receiver indexes, the noise part and 32 MAC bytes.
        if (message.Length != WireGuardConstants.HANDSHAKE_RESPONSE_LEN)
            throw new ArgumentException($"Invalid response message length: {message.Length}, expected 92");

        var msgType = BitConverter.ToUInt32(message, 0) & 0xFF;
        if (msgType != WireGuardConstants.TYPE_RESPONSE)
            throw new ArgumentException($"Invalid message type: {msgType}");

        // This is the responder's index; the receiver index at offset 8 is not checked against our
        // own here.
        var senderIndex = BitConverter.ToUInt32(message, 4);

        var responseNoiseMsg = new byte[WireGuardConstants.RESPONSE_NOISE_PAYLOAD_LEN];
        System.Buffer.BlockCopy(message, WireGuardConstants.RESPONSE_HEADER_LEN, responseNoiseMsg, 0, WireGuardConstants.RESPONSE_NOISE_PAYLOAD_LEN);

        // ReadMessage must succeed before Split, so keys are only derived from a response that
        // decrypted under this state.
        state.ReadMessage(responseNoiseMsg, 0);

        var (sendKey, recvKey) = state.Split();
        return (senderIndex, sendKey, recvKey);
    }

    // ----------------------------------------------------------------
    // Message builders
    // ----------------------------------------------------------------

    private static byte[] BuildInitiationMessage(uint senderIndex, byte[] noiseContent)
    {
        // type[4] | sender[4] | noise[108] = 116 bytes; MAC1/MAC2 are appended by the caller.
        var message = new byte[8 + noiseContent.Length];
        // Type 1 is written in host byte order; on little-endian hosts it lands in the first byte
        // and the three following bytes stay zero.
        BitConverter.GetBytes((uint)1).CopyTo(message, 0);
        BitConverter.GetBytes(senderIndex).CopyTo(message, 4);
        System.Buffer.BlockCopy(noiseContent, 0, message, 8, noiseContent.Length);
        return message;
    }

    /// <summary>
    /// Layout type[4] | sender[4] | receiver[4] | noise; senderIndex is our new index and
    /// receiverIndex echoes the initiator's.
    /// </summary>
    private static byte[] BuildResponseMessage(uint senderIndex, uint receiverIndex, byte[] noiseContent)
    {
        var message = new byte[12 + noiseContent.Length];
        BitConverter.GetBytes((uint)2).CopyTo(message, 0);
        BitConverter.GetBytes(senderIndex).CopyTo(message, 4);
        BitConverter.GetBytes(receiverIndex).CopyTo(message, 8);
        System.Buffer.BlockCopy(noiseContent, 0, message, 12, noiseContent.Length);
        return message;
    }

    /// <summary>
    /// Compute MAC1 and MAC2:
    ///   mac1 = BLAKE2s-128(BLAKE2s-256("mac1----" || receiverPubKey), msgBeforeMacs)
    ///   mac2 = 0 if no cookie known (zero tag); otherwise BLAKE2s-128(cookie, msgBeforeMacs || mac1)
    /// These are raw BLAKE2s keyed hashes, NOT Noise Mix operations.
    /// </summary>
    private static (byte[] Mac1, byte[] Mac2) ComputeMacs(byte[] peerPublicKey, byte[] message, byte[]? cookie = null)
    {
        // macKey = BLAKE2s-256("mac1----" || peerPublicKey)
        var macKey  = Blake2s.Hash(Combine(Mac1Label, peerPublicKey));
        // A 16-byte keyed hash of the whole framed message.
        var mac1    = Blake2s.Hash128(message, macKey);

        byte[] mac2;
        // A cookie of any length other than 16 counts as absent and yields the all-zero MAC2.
        if (cookie is not null && cookie.Length == 16)
            mac2 = Blake2s.Hash128(Combine(message, mac1), cookie);
        else
            mac2 = new byte[16]; // zero MAC2 when no cookie

        return (mac1, mac2);
    }

    /// <summary>Validate MAC1 — used by responder before decryption.</summary>
    public static bool ValidateMac1(byte[] publicKey, byte[] fullMessage, int mac1Offset)
    {
        // If the message is shorter than the offset plus 16, storedMac1 is shorter than 16 bytes
        // and FixedTimeEquals returns false on the length mismatch.
        var msgBeforeMacs  = fullMessage.Take(mac1Offset).ToArray();
        var storedMac1     = fullMessage.Skip(mac1Offset).Take(16).ToArray();

        // Same key derivation as ComputeMacs, so a message built with this public key as the peer
        // key validates.
        var macKey  = Blake2s.Hash(Combine(Mac1Label, publicKey));
        var computed = Blake2s.Hash128(msgBeforeMacs, macKey);

        return CryptographicOperations.FixedTimeEquals(computed, storedMac1);
    }

    /// <summary>
    /// Compute MAC1 key = BLAKE2s-256("mac1----" || peerPublicKey).
    /// Used externally for pre-check validation.
    /// </summary>
    public static byte[] ComputeMac1Key(byte[] publicKey) =>
        Blake2s.Hash(Combine(Mac1Label, publicKey));

    /// <summary>
    /// Produces a TAI64N value: 8 big-endian bytes of seconds then 4 big-endian bytes of
    /// nanoseconds.
    /// </summary>
    private static byte[] GenerateTimestamp()
    {
        var timestamp = new byte[12];
        var epoch = new DateTimeOffset(1970, 1, 1, 0, 0, 0, TimeSpan.Zero);
        var now   = DateTimeOffset.UtcNow;

        // Unix seconds are truncated to whole seconds, then offset by the constant into the
        // seconds field.
        var seconds = (ulong)(now - epoch).TotalSeconds + 0x400000000000000AUL;
        // A tick is 100 ns, so ticks within the current second times 100 gives nanoseconds;
        // 1,234,567 ticks becomes 123,456,700 ns.
        var fraction = (uint)((now.Ticks % TimeSpan.TicksPerSecond) * 100);

        var secondsBytes = BitConverter.GetBytes(seconds);
        // Big-endian order makes byte-wise comparison match chronological order, which
        // TryAcceptInitiationTimestamp relies on.
        if (BitConverter.IsLittleEndian) Array.Reverse(secondsBytes);
        Buffer.BlockCopy(secondsBytes, 0, timestamp, 0, 8);

        var fractionBytes = BitConverter.GetBytes(fraction);
        if (BitConverter.IsLittleEndian) Array.Reverse(fractionBytes);
        Buffer.BlockCopy(fractionBytes, 0, timestamp, 8, 4);

        return timestamp;
    }

    private bool TryAcceptInitiationTimestamp(byte[] peerPublicKey, byte[] timestamp)
    {
        // Any payload that is not exactly 12 bytes is rejected and never stored.
        if (timestamp.Length != 12) return false;
        var key = Convert.ToBase64String(peerPublicKey);
        lock (_timestampLock)
        {
            // The lexicographic comparison orders big-endian timestamps by time; with equal
            // seconds, fraction 00 00 01 00 beats 00 00 00 FF, and an equal timestamp is refused.
            if (_lastInitiationTimestamps.TryGetValue(key, out var last)
                && timestamp.AsSpan().SequenceCompareTo(last) <= 0)
                return false;
            // Stored as a copy so that later changes to the caller's array cannot move the stored
            // high-water mark.
            _lastInitiationTimestamps[key] = (byte[])timestamp.Clone();
            return true;
        }
    }

    /// <summary>
    /// Concatenates the arrays in order; an 8-byte label and a 32-byte key give 40 bytes.
    /// </summary>
    private static byte[] Combine(params byte[][] arrays)
    {
        var result = new byte[arrays.Sum(a => a.Length)];
        int offset = 0;
        foreach (var arr in arrays)
        {
            Buffer.BlockCopy(arr, 0, result, offset, arr.Length);
            offset += arr.Length;
        }
        return result;
    }

    /// <summary>
    /// Idempotent; zeroes the private and preshared keys, while the public key stays as it is.
    /// </summary>
    public void Dispose()
    {
        if (_disposed) return;
        CryptographicOperations.ZeroMemory(_privateKey);
        if (_presharedKey is not null)
            CryptographicOperations.ZeroMemory(_presharedKey);
        _disposed = true;
    }
}
