/*
 * Holds one peer session's runtime data: the peer key, the Noise handshake state, the session
 * state, send and receive keys, local and remote indexes, handshake time, and byte counters.
 */
using WireGuard.NET.Protocol.Noise;

namespace WireGuard.NET.Protocol;

/// <summary>
/// Represents a WireGuard peer session
/// </summary>
public class PeerSession
{
    public byte[] PublicKey { get; set; } = [];
    public NoiseHandshakeState? HandshakeState { get; set; }
    public SessionState State { get; set; }
    public byte[]? SendKey { get; set; }
    public byte[]? RecvKey { get; set; }
    public uint LocalIndex { get; set; }
    public uint RemoteIndex { get; set; }
    public DateTime HandshakeTime { get; set; }
    public ulong RxBytes { get; set; }
    public ulong TxBytes { get; set; }
}
