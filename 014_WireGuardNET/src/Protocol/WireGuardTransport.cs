using System;
using System.Buffers.Binary;
using WireGuard.NET.Crypto;
using System.Threading;

namespace WireGuard.NET.Protocol;

/// <summary>
/// Implements WireGuard transport encryption (post-handshake data encryption).
/// Handles encryption/decryption of DATA packets after Noise handshake completes.
/// </summary>
public class WireGuardTransport : IDisposable
{
    private byte[] _sendKey;
    private byte[] _recvKey;
    private ulong _sendCounter;
    private readonly ReplayProtector _replayProtector;
    private bool _disposed;
    /// <summary>
    /// Per-thread scratch buffers avoid an allocation per packet. Every call overwrites them, so
    /// nothing may keep a reference to them across calls.
    /// </summary>
    [ThreadStatic] private static byte[]? _tsNonce;
    [ThreadStatic] private static byte[]? _tsHeader;
    private static byte[] GetNonce() => _tsNonce ??= new byte[12];
    private static byte[] GetHeader() => _tsHeader ??= new byte[16];

    /// <summary>
    /// Create a new transport instance with derived keys from Noise handshake
    /// </summary>
    public WireGuardTransport(byte[] sendKey, byte[] recvKey)
    {
        if (sendKey.Length != 32)
            throw new ArgumentException("Send key must be 32 bytes", nameof(sendKey));
        if (recvKey.Length != 32)
            throw new ArgumentException("Receive key must be 32 bytes", nameof(recvKey));

        // The keys are stored by reference, not copied. Dispose therefore zeroes the caller's
        // arrays as well.
        _sendKey = sendKey;
        _recvKey = recvKey;
        _sendCounter = 0;
        _replayProtector = new ReplayProtector();
    }

    /// <summary>
    /// Encrypt an IP packet for transmission to peer
    /// Returns encrypted packet with transport header and Poly1305 tag
    /// </summary>
    public byte[] EncryptPacket(byte[] packet, uint receiverIndex)
    {
        if (_disposed)
            throw new ObjectDisposedException("WireGuardTransport", "Transport key material has been zeroed");

        // Increment counter atomically for thread safety
        var counter = Interlocked.Increment(ref _sendCounter) - 1;

        // Build 12Byte nonce: 4 bytes zeros + 8 bytes counter (little-endian)
        var nonce = GetNonce();
        // The buffer is shared per thread and may still hold the previous counter, so it is
        // cleared first. Example: counter 1 gives 4 zero bytes, then 01 00 00 00 00 00 00 00 on a
        // little-endian host.
        Array.Clear(nonce, 0, 12);
        BitConverter.GetBytes(counter).CopyTo(nonce, 4);

        var header = GetHeader();
        // Header layout, 16 bytes: type 4 as a uint, receiver index, then the 64-bit counter.
        // BitConverter writes host byte order, and DecryptPacket reads it back the same way.
        BitConverter.TryWriteBytes(header.AsSpan(0, 4), (uint)4);
        BitConverter.TryWriteBytes(header.AsSpan(4, 4), receiverIndex);
        BitConverter.TryWriteBytes(header.AsSpan(8, 8), counter);

        // Encrypt packet with ChaCha20-Poly1305; empty AAD
        var encrypted = ChaCha20Poly1305.Encrypt(_sendKey, nonce, packet, Array.Empty<byte>());

        // Combine header + encrypted payload
        var result = new byte[16 + encrypted.Length];
        // Output is the header followed by the ciphertext. Example: a 100-byte packet with a
        // 16-byte Poly1305 tag gives 16 + 100 + 16 = 132 bytes.
        Buffer.BlockCopy(header, 0, result, 0, 16);
        Buffer.BlockCopy(encrypted, 0, result, 16, encrypted.Length);

        return result;
    }

    /// <summary>
    /// Decrypt an encrypted packet from peer
    /// Returns decrypted IP packet or throws if authentication fails
    /// </summary>
    public byte[] DecryptPacket(byte[] encryptedPacket, out uint receiverIndex)
    {
        if (_disposed)
            throw new ObjectDisposedException("WireGuardTransport", "Transport key material has been zeroed");

        // Anything shorter has no complete header to read. A packet of exactly 16 bytes passes
        // this check with an empty payload.
        if (encryptedPacket.Length < WireGuardConstants.DATA_PACKET_MIN_LEN)
            throw new ArgumentException("Packet too short", nameof(encryptedPacket));

        // Extract transport header using little-endian to match WireGuard protocol and EncryptPacket
        var messageType = BitConverter.ToUInt32(encryptedPacket, 0) & 0xFF;
        // Only the low byte of the first word is treated as the type. The mask ignores the upper
        // three bytes.
        if (messageType != WireGuardConstants.TYPE_DATA)
            throw new ArgumentException($"Not a data packet: type={messageType}", nameof(encryptedPacket));

        receiverIndex = BitConverter.ToUInt32(encryptedPacket, 4);
        // The counter is read before authentication. It reaches the replay window only after
        // Decrypt returns, because Decrypt throws when authentication fails.
        var counter = BitConverter.ToUInt64(encryptedPacket, 8);

        // Reconstruct 12-byte nonce: 4 bytes zeros + 8 bytes counter
        var nonce = GetNonce();
        Array.Clear(nonce, 0, 12);
        BitConverter.GetBytes(counter).CopyTo(nonce, 4);

        // Copy of the transport header
        var header = GetHeader();
        Buffer.BlockCopy(encryptedPacket, 0, header, 0, 16);

        // Extract encrypted payload (rest of packet)
        var encryptedPayload = encryptedPacket.AsSpan(16).ToArray();

        // Decrypt w/ ChaCha20-Poly1305; empty AAD
        var decrypted = ChaCha20Poly1305.Decrypt(_recvKey, nonce, encryptedPayload, Array.Empty<byte>());

        // Message has been authenticated
        if (!_replayProtector.ValidateCounter(counter))
            throw new InvalidOperationException($"Replay attack detected or invalid counter (counter={counter}, windowLast={_replayProtector.LastCounter})");

        return decrypted;
    }

    /// <summary>
    /// Get current send counter (for monitoring)
    /// </summary>
    public ulong GetCurrentSendCounter() => Interlocked.Read(ref _sendCounter);

    /// <summary>
    /// Get last received counter
    /// </summary>
    public ulong LastReceivedCounter => _replayProtector.LastCounter;

    /// <summary>
    /// Reset replay protection (for new sessions)
    /// </summary>
    public void ResetReplayWindow()
    {
        // Only the replay window is reset. The keys and the send counter are left as they are.
        _replayProtector.Reset();
    }

    /// <summary>
    /// Zero out cryptographic material on disposal.
    /// </summary>
    public void Dispose()
    {
        // Repeat calls do nothing. After the first call, both encrypt and decrypt throw
        // ObjectDisposedException.
        if (_disposed) return;
        System.Security.Cryptography.CryptographicOperations.ZeroMemory(_sendKey);
        System.Security.Cryptography.CryptographicOperations.ZeroMemory(_recvKey);
        _disposed = true;
    }
}
