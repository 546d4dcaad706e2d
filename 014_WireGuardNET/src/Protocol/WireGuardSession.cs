/*
 * Keeps one PeerSession per peer public key on top of a single WireGuardHandshake built from the
 * config's private key. CreateInitiation and ProcessInitiation record a session in the Initiating
 * or Responding state, and ProcessResponse or UpdateSessionKeys move it to Established with the
 * derived keys. Every dictionary access goes through _lock, while the handshake crypto runs
 * outside it. ClearSession and ClearAllSessions dispose handshake states and zero key arrays
 * before dropping entries.
 */
using System.Collections.Concurrent;
using System.Security.Cryptography;
using WireGuard.NET;
using WireGuard.NET.Protocol.Noise;

namespace WireGuard.NET.Protocol;
/// <summary>
/// Represents a WireGuard protocol session with a peer
/// </summary>
public class WireGuardSession
{
    private readonly WireGuardConfig _config;
    private readonly WireGuardHandshake _handshake;
    /// <summary>
    /// Lookups go through _comparer instead of reference equality of arrays; the static _comparer
    /// is initialized before any instance exists, even though it is declared below.
    /// </summary>
    private readonly Dictionary<byte[], PeerSession> _peerSessions = new(_comparer);
    private readonly object _lock = new();
    private static readonly ByteArrayComparer _comparer = new();

    public WireGuardSession(WireGuardConfig config)
    {
        _config = config;
        _handshake = new WireGuardHandshake(config.PrivateKey);
    }

    /// <summary>
    /// Create initiation message for a peer
    /// </summary>
    public (byte[] InitiationMessage, NoiseHandshakeState HandshakeState, uint LocalIndex) CreateInitiation(byte[] peerPublicKey)
    {
        // The handshake work runs outside the lock; only the dictionary update is serialized.
        var (initMsg, handshakeState, localIndex) = _handshake.CreateInitiation(peerPublicKey);

        lock (_lock)
        {
            // Overwrites any earlier session for the same peer and stores the caller's key array
            // itself, not a copy.
            _peerSessions[peerPublicKey] = new PeerSession
            {
                PublicKey = peerPublicKey,
                HandshakeState = handshakeState,
                LocalIndex = localIndex,
                State = SessionState.Initiating,
            };
        }

        return (initMsg, handshakeState, localIndex);
    }

    /// <summary>
    /// Process initiation from peer (responder). Returns the response message and the
    /// matched peer's static public key.
    /// </summary>
    public (byte[] ResponseMessage, uint RemoteIndex, uint LocalIndex,
             byte[]? PeerPublicKey,
             NoiseHandshakeState HandshakeState, byte[] SendKey, byte[] RecvKey)
        ProcessInitiation(byte[] message, IEnumerable<byte[]>? knownPeerPublicKeys = null)
    {
        // With the default null list the handshake throws CryptographicException, so callers
        // acting as responder must pass the known peer keys.
        var (state, senderIndex, peerPub, responseMsg, localIndex, sendKey, recvKey)
            = _handshake.ProcessInitiation(message, knownPeerPublicKeys);

        lock (_lock)
        {
            if (peerPub is not null)
            {
                // The keys are already stored, but the state stays Responding until
                // UpdateSessionKeys marks it Established.
                _peerSessions[peerPub] = new PeerSession
                {
                    PublicKey = peerPub,
                    HandshakeState = state,
                    LocalIndex = localIndex,
                    RemoteIndex = senderIndex,
                    SendKey = sendKey,
                    RecvKey = recvKey,
                    State = SessionState.Responding,
                    HandshakeTime = DateTime.UtcNow,
                };
            }
        }

        return (responseMsg, senderIndex, localIndex, peerPub, state, sendKey, recvKey);
    }

    /// <summary>
    /// Process response as initiator
    /// </summary>
    public (uint RemoteIndex, uint LocalIndex, byte[] SendKey, byte[] RecvKey) ProcessResponse(byte[] peerPublicKey, byte[] message, NoiseHandshakeState handshakeState)
    {
        var (sessionIndex, sendKey, recvKey) = _handshake.ProcessResponse(message, handshakeState);
        // Bytes 8..11 of a response are the receiver index, that is our own index echoed by the
        // responder; it is returned as read, without comparing it to the stored LocalIndex.
        uint localIndex = BitConverter.ToUInt32(message, 8);

        lock (_lock)
        {
            // If the session was cleared meanwhile, the keys are still returned but nothing is
            // recorded.
            if (_peerSessions.TryGetValue(peerPublicKey, out var session))
            {
                session.State = SessionState.Established;
                session.SendKey = sendKey;
                session.RecvKey = recvKey;
                session.RemoteIndex = sessionIndex;
                session.HandshakeTime = DateTime.UtcNow;
            }
        }

        return (sessionIndex, localIndex, sendKey, recvKey);
    }

    /// <summary>
    /// Check if session with peer is established
    /// </summary>
    public bool IsSessionEstablished(byte[] peerPublicKey)
    {
        lock (_lock)
        {
            // A Responding or Initiating session counts as not established.
            return _peerSessions.TryGetValue(peerPublicKey, out var session) &&
                   session.State == SessionState.Established;
        }
    }

    /// <summary>
    /// Get session for a peer
    /// </summary>
    public PeerSession? GetSession(byte[] peerPublicKey)
    {
        lock (_lock)
        {
            // Returns the live object, so changes made by the caller happen outside _lock.
            _peerSessions.TryGetValue(peerPublicKey, out var session);
            return session;
        }
    }

    /// <summary>
    /// Get session for a local session index (the session ID WE assigned during this handshake).
    /// Linear scan of peer sessions.
    /// </summary>
    public PeerSession? GetSessionByLocalIndex(uint localIndex)
    {
        lock (_lock)
        {
            foreach (var session in _peerSessions.Values)
            {
                // Returns the first entry found with this index, in dictionary enumeration order.
                if (session.LocalIndex == localIndex)
                    return session;
            }
            return null;
        }
    }

    /// <summary>
    /// Update session keys after handshake
    /// </summary>
    public void UpdateSessionKeys(byte[] peerPublicKey, byte[] sendKey, byte[] recvKey)
    {
        lock (_lock)
        {
            // Does nothing when the peer has no session.
            if (_peerSessions.TryGetValue(peerPublicKey, out var session))
            {
                session.SendKey = sendKey;
                session.RecvKey = recvKey;
                session.HandshakeTime = DateTime.UtcNow;
                session.State = SessionState.Established;
            }
        }
    }

    /// <summary>
    /// Remove a session
    /// </summary>
    public void ClearSession(byte[] peerPublicKey)
    {
        lock (_lock)
        {
            if (_peerSessions.TryGetValue(peerPublicKey, out var session))
            {
                // Keys are zeroed in place, so arrays earlier returned to callers by
                // ProcessInitiation or ProcessResponse are zeroed too, because the session holds
                // those same arrays.
                session.HandshakeState?.Dispose();
                session.HandshakeState = null;
                if (session.SendKey is not null)
                    CryptographicOperations.ZeroMemory(session.SendKey);
                if (session.RecvKey is not null)
                    CryptographicOperations.ZeroMemory(session.RecvKey);
            }
            _peerSessions.Remove(peerPublicKey);
        }
    }

    /// <summary>
    /// Clear all sessions
    /// </summary>
    public void ClearAllSessions()
    {
        lock (_lock)
        {
            // Same cleanup as ClearSession, applied to every entry before the dictionary is
            // emptied.
            foreach (var session in _peerSessions.Values)
            {
                session.HandshakeState?.Dispose();
                session.HandshakeState = null;
                if (session.SendKey is not null)
                    CryptographicOperations.ZeroMemory(session.SendKey);
                if (session.RecvKey is not null)
                    CryptographicOperations.ZeroMemory(session.RecvKey);
            }
            _peerSessions.Clear();
        }
    }
}
