using System;
using System.Collections.Generic;
using System.Linq;
using WireGuard.NET.Crypto;
using WireGuard.NET.Keys;

namespace WireGuard.NET.Protocol.Noise;

/// <summary>
/// Implements the Noise_IKpsk2_25519_ChaChaPoly_BLAKE2s handshake pattern.
/// This is the handshake used by WireGuard for establishing secure connections.
///
/// Pattern:
///   I => R: e, es, s, ss
///   R => I: e, ee, se, psk
///
/// The pre-shared key is mixed in at the end of the responder's message.
/// </summary>
public class NoiseHandshakeState : IDisposable
{
    /// <summary>
    /// This name is 37 bytes, more than 32, so the constructor hashes it instead of padding it.
    /// </summary>
    private const string Construction = "Noise_IKpsk2_25519_ChaChaPoly_BLAKE2s";
    /// <summary>
    /// Mixed into the hash straight after initialisation. Both peers must use identical bytes, or
    /// every later tag check fails.
    /// </summary>
    private const string Identifier = "WireGuard v1 handshake peer@host.example";

    /// <summary>
    /// Holds the chaining key, the hash and the current cipher key. Every token advances this
    /// state, so both peers must process tokens in the same order.
    /// </summary>
    private NoiseSymmetricState _symmetric;

    // Diffie-Hellman key pairs
    private byte[] _s; // Local static key (identity)
    private byte[] _e; // Ephemeral key (session)
    private byte[] _rs; // Remote static key (peer's identity)
    private byte[] _re; // Remote ephemeral key
    private byte[] _psk; // Pre-shared key

    // State machine fields
    private bool _initiator;
    private int _messagePatternsIndex;
    private readonly List<List<Token>> _messagePatterns;
    private bool _disposed;

    public event EventHandler<string>? OnDebugLog;
    private void DebugLog(string message) => OnDebugLog?.Invoke(this, message);

    /// <summary>
    /// Initialize Noise handshake state
    /// </summary>
    /// <param name="localStaticPrivate">Local static private key (32 bytes)</param>
    /// <param name="remoteStaticPublic">Remote peer's static public key (32 bytes)</param>
    /// <param name="initiator">True if initiating handshake, false if responding</param>
    /// <param name="presharedKey">Pre-shared key (32 bytes, optional)</param>
    public NoiseHandshakeState(byte[] localStaticPrivate, byte[]? remoteStaticPublic, bool initiator, byte[]? presharedKey = null)
    {
        // Keys are cloned so that Dispose zeroes only this instance's copies, not the caller's
        // arrays.
        _s = (byte[])localStaticPrivate.Clone();
        // May be null for a responder. It is filled in when the initiator's encrypted static key
        // is read.
        _rs = remoteStaticPublic != null ? (byte[])remoteStaticPublic.Clone() : null;
        _initiator = initiator;
        _messagePatternsIndex = 0;

        // If no preshared key provided, use 32 zero bytes (psk2 pattern)
        _psk = presharedKey != null ? (byte[])presharedKey.Clone() : new byte[32];

        // Derive local public key for diagnostics
        var localPubKeyDiag = X25519Crypto.GeneratePublicKey(_s);
        // Only public key material is passed to OnDebugLog.
        DebugLog($"NoiseHandshakeState ctor: initiator={initiator}, pubKey={Convert.ToBase64String(localPubKeyDiag)}");

        // Generate protocol name
        var protoBytes = System.Text.Encoding.UTF8.GetBytes(Construction);
        byte[] protocolName;
        // Noise rule: a name of up to 32 bytes is zero-padded to 32, and a longer name is hashed
        // to 32 bytes.
        if (protoBytes.Length <= 32)
        {
            protocolName = new byte[32];
            Buffer.BlockCopy(protoBytes, 0, protocolName, 0, protoBytes.Length);
        }
        else
        {
            protocolName = Blake2s.Hash(protoBytes);
        }

        // Prepare chainingKey/hash as *copies* so protocolName is not mutated
        var chainingKey = (byte[])protocolName.Clone();
        // Starts equal to the chaining key but is kept as a separate array, because the two evolve
        // independently and are zeroed separately.
        var hash        = (byte[])protocolName.Clone();  // currently identical to chainingKey
        _symmetric = new NoiseSymmetricState(chainingKey, hash);

        // Order matters: the identifier goes first, then the responder's static public key,
        // mirroring the peer. Otherwise the hashes diverge.
        _symmetric.MixHash(System.Text.Encoding.UTF8.GetBytes(Identifier));

        // Mix in responder's static key (remote peer is responder for this pattern)
        if (_initiator)
        {
            // As initiator, we know remote static key
            if (_rs != null)
                _symmetric.MixHash(_rs);
        }
        else
        {
            // As responder, our own static public key is the responder's static key
            var ourPub = X25519Crypto.GeneratePublicKey(_s);
            // Both roles mix the same key here. The initiator mixes the peer key it already knows,
            // and the responder mixes its own public key.
            _symmetric.MixHash(ourPub);
        }

        // Initialize message patterns for IKpsk2
        _messagePatterns = new List<List<Token>>
        {
            // Message 0: Initiator sends ephemeral, then static
            new List<Token> { Token.E, Token.DhEs, Token.S, Token.DhSs },

            // Message 1: Responder sends ephemeral, completes DH operations, then PSK
            new List<Token> { Token.E, Token.DhEe, Token.DhSe, Token.Psk }
        };
    }

    /// <summary>
    /// Write a message for network transmission
    /// </summary>
    /// <param name="payload">Payload to encrypt (may be empty)</param>
    /// <returns>Encrypted message with authentication tag</returns>
    public byte[] WriteMessage(byte[] payload)
    {
        // Each instance covers exactly two messages. The initiator writes index 0 and reads index
        // 1; the responder reads 0 and writes 1.
        if (_messagePatternsIndex >= _messagePatterns.Count)
            throw new NoiseHandshakeConsumedException("No more message patterns available");

        var message = new List<byte>();

        foreach (var token in _messagePatterns[_messagePatternsIndex])
        {
            switch (token)
            {
                case Token.E: // Generate ephemeral key
                    // An existing ephemeral is reused. The generated KeyPair is not disposed
                    // because _e shares its private-key array, which Dispose here zeroes.
                    if (_e == null)
                    {
                        var ephemeralKeyPair = Keys.KeyPair.Generate();
                        _e = ephemeralKeyPair.PrivateKey;
                    }
                    var ephemeralPublic = X25519Crypto.GeneratePublicKey(_e);
                    message.AddRange(ephemeralPublic);
                    _symmetric.MixHash(ephemeralPublic);
                    // Because the pattern contains a PSK token, the ephemeral public key also
                    // feeds the chaining key. ReadMessage does the same.
                    _symmetric.MixKey(ephemeralPublic);
                    break;

                case Token.S: // Use static key (encrypt if we have encryption key)
                    if (_s == null)
                        throw new InvalidOperationException("Static private key (_s) is null when processing Token.S");
                    var staticPublic = X25519Crypto.GeneratePublicKey(_s);
                    // A key already exists from e and es, so this is 32 key bytes plus a 16-byte
                    // tag, giving the 48 bytes ReadMessage expects.
                    var encryptedS = _symmetric.EncryptAndHash(staticPublic);
                    message.AddRange(encryptedS);
                    break;

                case Token.DhEe: // ECDH between our ephemeral and remote ephemeral
                    if (_e == null)
                        throw new InvalidOperationException("_e is null for DhEe");
                    if (_re == null)
                        throw new InvalidOperationException("_re is null for DhEe");
                    var dhEe = X25519Crypto.ScalarMult(_e, _re!);
                    _symmetric.MixKey(dhEe);
                    break;

                // es pairs the initiator's ephemeral with the responder's static key. Each role
                // uses its own private half, so both sides reach the same secret.
                case Token.DhEs: // ECDH between our ephemeral and remote static
                    byte[] dhEs;
                    if (_initiator)
                    {
                        if (_e == null)
                            throw new InvalidOperationException("_e is null for DhEs (initiator)");
                        if (_rs == null)
                            throw new InvalidOperationException("_rs is null for DhEs (initiator)");
                        dhEs = X25519Crypto.ScalarMult(_e, _rs!);
                    }
                    else
                    {
                        if (_s == null)
                            throw new InvalidOperationException("_s is null for DhEs (responder)");
                        if (_re == null)
                            throw new InvalidOperationException("_re is null for DhEs (responder)");
                        dhEs = X25519Crypto.ScalarMult(_s, _re!);
                    }
                    _symmetric.MixKey(dhEs);
                    break;

                // se pairs the initiator's static key with the responder's ephemeral. The branches
                // swap private halves for the same reason as es.
                case Token.DhSe: // ECDH between remote static and our ephemeral
                    byte[] dhSe;
                    if (_initiator)
                    {
                        if (_s == null)
                            throw new InvalidOperationException("_s is null for DhSe (initiator)");
                        if (_re == null)
                            throw new InvalidOperationException("_re is null for DhSe (initiator)");
                        dhSe = X25519Crypto.ScalarMult(_s, _re!);
                    }
                    else
                    {
                        if (_e == null)
                            throw new InvalidOperationException("_e is null for DhSe (responder)");
                        if (_rs == null)
                            throw new InvalidOperationException("_rs is null for DhSe (responder)");
                        dhSe = X25519Crypto.ScalarMult(_e, _rs!);
                    }
                    _symmetric.MixKey(dhSe);
                    break;

                case Token.DhSs: // ECDH between both static keys
                    if (_s == null)
                        throw new InvalidOperationException("_s is null for DhSs");
                    if (_rs == null)
                        throw new InvalidOperationException("_rs is null for DhSs");
                    var dhSs = X25519Crypto.ScalarMult(_s, _rs!);
                    _symmetric.MixKey(dhSs);
                    break;

                case Token.Psk: // Mix in pre-shared key
                    // Mixed last in message 1 (psk2), so the PSK affects both the responder's
                    // payload key and the final split.
                    _symmetric.MixKeyAndHash(_psk);
                    break;
            }
        }

        // Encrypt payload
        var encryptedPayload = _symmetric.EncryptAndHash(payload);
        // The payload is always appended, even when empty. Example: an empty message 1 is 32
        // ephemeral bytes + a 16-byte tag = 48 bytes.
        message.AddRange(encryptedPayload);

        // Moves forward only after the whole message is built.
        _messagePatternsIndex++;
        return message.ToArray();
    }

    /// <summary>
    /// Read a message from the network
    /// </summary>
    /// <param name="message">Message bytes received from network</param>
    /// <returns>Decrypted payload from message</returns>
    public byte[] ReadMessage(byte[] message, uint senderIndex = 0)
    {
        // Disposal zeroes the keys, so reads are refused afterwards.
        if (_disposed) throw new ObjectDisposedException("NoiseHandshakeState");
        if (_messagePatternsIndex >= _messagePatterns.Count)
            throw new NoiseHandshakeConsumedException("No more message patterns available");

        int offset = 0;

        var tokens = _messagePatterns[_messagePatternsIndex];
        var ourPubKey = _s != null ? X25519Crypto.GeneratePublicKey(_s) : null;
        string selfPub = ourPubKey != null ? Convert.ToBase64String(ourPubKey) : "null";
        DebugLog($"ReadMessage: initiator={_initiator}, myPubKey={selfPub}, msgLen={message.Length}");

        foreach (var token in tokens)
        {
            switch (token)
            {
                case Token.E: // Read remote's ephemeral key
                    // Bounds check: ephemeral is 32 bytes
                    if (offset + 32 > message.Length)
                        throw new InvalidOperationException("Message too short for Token.E");
                    // Copies 32 bytes, so later changes to message do not affect _re.
                    _re = message.Skip(offset).Take(32).ToArray();
                    offset += 32;
                    _symmetric.MixHash(_re);
                    _symmetric.MixKey(_re);
                    DebugLog("Token.E: re=" + BitConverter.ToString(_re!).Substring(0, Math.Min(24, _re!.Length * 3)) + "...");
                    break;

                case Token.S: // Read remote's static key
                    // Bounds check: Noise_IK static key with AEAD is 32 + 16 = 48 bytes
                    if (offset + 48 > message.Length)
                        throw new InvalidOperationException("Message too short for Token.S");
                    // Fixed at 48 because a key always exists by this token in message 0, after e
                    // and es.
                    var encryptedStaticLength = 48;
                    var encryptedStatic = message.Skip(offset).Take(encryptedStaticLength).ToArray();
                    offset += encryptedStaticLength;
                    // A bad tag throws NoiseAuthenticationException here, before _rs is replaced.
                    var staticPublicDecrypted = _symmetric.DecryptAndHash(encryptedStatic);
                    _rs = staticPublicDecrypted;
                    DebugLog($"Token.S: senderIndex={senderIndex}, rsFingerprint={Convert.ToBase64String(_rs!).Substring(0, 12)}...");
                    break;

                case Token.DhEe: // ECDH between our ephemeral and remote ephemeral
                    if (_e == null)
                        throw new InvalidOperationException("_e is null for DhEe in ReadMessage");
                    if (_re == null)
                        throw new InvalidOperationException("_re is null for DhEe in ReadMessage");
                    var dhEeIn = X25519Crypto.ScalarMult(_e, _re!);
                    _symmetric.MixKey(dhEeIn);
                    DebugLog("Token.DhEe: MixKey applied");
                    break;

                case Token.DhEs: // ECDH between our ephemeral and remote static
                    byte[] dhEsIn;
                    if (_initiator)
                    {
                        if (_e == null)
                            throw new InvalidOperationException("_e is null for DhEs (initiator) in ReadMessage");
                        if (_rs == null)
                            throw new InvalidOperationException("_rs is null for DhEs (initiator) in ReadMessage");
                        dhEsIn = X25519Crypto.ScalarMult(_e, _rs!);
                    }
                    else
                    {
                        if (_s == null)
                            throw new InvalidOperationException("_s is null for DhEs (responder) in ReadMessage");
                        if (_re == null)
                            throw new InvalidOperationException("_re is null for DhEs (responder) in ReadMessage");
                        dhEsIn = X25519Crypto.ScalarMult(_s, _re!);
                    }
                    _symmetric.MixKey(dhEsIn);
                    DebugLog("Token.DhEs: MixKey applied");
                    break;

                case Token.DhSe: // ECDH between remote static and our ephemeral
                    byte[] dhSeIn;
                    if (_initiator)
                    {
                        if (_s == null)
                            throw new InvalidOperationException("_s is null for DhSe (initiator) in ReadMessage");
                        if (_re == null)
                            throw new InvalidOperationException("_re is null for DhSe (initiator) in ReadMessage");
                        dhSeIn = X25519Crypto.ScalarMult(_s, _re!);
                    }
                    else
                    {
                        if (_e == null)
                            throw new InvalidOperationException("_e is null for DhSe (responder) in ReadMessage");
                        if (_rs == null)
                            throw new InvalidOperationException("_rs is null for DhSe (responder) in ReadMessage");
                        dhSeIn = X25519Crypto.ScalarMult(_e, _rs!);
                    }
                    _symmetric.MixKey(dhSeIn);
                    DebugLog("Token.DhSe: MixKey applied");
                    break;

                case Token.DhSs: // ECDH between both static keys
                    if (_s == null)
                        throw new InvalidOperationException("_s is null for DhSs in ReadMessage");
                    if (_rs == null)
                        throw new InvalidOperationException("_rs is null for DhSs in ReadMessage");
                    var dhSs = X25519Crypto.ScalarMult(_s, _rs!);
                    _symmetric.MixKey(dhSs);
                    DebugLog("Token.DhSs: MixKey applied");
                    break;

                case Token.Psk:
                    _symmetric.MixKeyAndHash(_psk);
                    DebugLog("Token.Psk: MixKeyAndHash applied");
                    break;
            }
        }

        // Decrypt and authenticate the payload (all remaining bytes)
        var remainingLength = message.Length - offset;
        DebugLog($"Before DecryptAndHash (payload): remaining={remainingLength} bytes");
        // Every remaining byte is treated as the payload, including its tag.
        var remainingBytes = message.Skip(offset).ToArray();
        var payload = _symmetric.DecryptAndHash(remainingBytes);

        // Moves forward only after the payload has authenticated.
        _messagePatternsIndex++;
        return payload;
    }

    /// <summary>
    /// Split the completed handshake into two independent cipher contexts
    /// (one for sending, one for receiving)
    /// </summary>
    public (byte[] sendingKey, byte[] receivingKey) Split()
    {
        // The final hash and chaining key are discarded. Only the two derived keys leave this
        // method.
        var (_, _, c1, c2) = _symmetric.Split();

        // Return in order naming: initiator uses c1 for send, c2 for receive
        // Responder uses c2 for send, c1 for receive
        if (_initiator)
        {
            // The responder swaps the pair so that each side's send key equals the other side's
            // receive key.
            return (c1, c2);
        }
        else
        {
            return (c2, c1);
        }
    }

    /// <summary>
    /// Get the remote peer's static public key
    /// </summary>
    public byte[]? GetRemoteStaticKey() => _rs;

    /// <summary>
    /// Update PSK (pre-shared key) used in response message.
    /// Called by WireGuardProtocol when config is set after handshake state initialization.
    /// </summary>
    public void SetPresharedKey(byte[] psk)
    {
        // Takes effect only if set before the Psk token runs in message 1. The old PSK is zeroed
        // before it is replaced.
        if (psk is not { Length: 32 })
            throw new ArgumentException("PSK must be 32 bytes", nameof(psk));
        System.Security.Cryptography.CryptographicOperations.ZeroMemory(_psk);
        _psk = (byte[])psk.Clone();
    }

    /// <summary>
    /// Get the current hash value for diagnostic purposes
    /// </summary>
    public byte[] GetHash() => _symmetric.GetHash();

    private enum Token
    {
        E,       // Ephemeral
        S,       // Static
        DhEe,    // ECDH between ephemerals
        DhEs,    // ECDH between ephemeral and static
        DhSe,    // ECDH between static and ephemeral
        DhSs,    // ECDH between statics
        Psk      // Pre-shared key
    }

    /// <summary>
    /// Zero out cryptographic material on disposal.
    /// </summary>
    public void Dispose()
    {
        // Repeat calls do nothing. The null checks cover _e, _re and _rs, which stay null until a
        // token fills them.
        if (_disposed) return;
        if (_s != null) System.Security.Cryptography.CryptographicOperations.ZeroMemory(_s);
        if (_e != null) System.Security.Cryptography.CryptographicOperations.ZeroMemory(_e);
        if (_re != null) System.Security.Cryptography.CryptographicOperations.ZeroMemory(_re);
        if (_rs != null) System.Security.Cryptography.CryptographicOperations.ZeroMemory(_rs);
        System.Security.Cryptography.CryptographicOperations.ZeroMemory(_psk);
        _disposed = true;
    }
}
