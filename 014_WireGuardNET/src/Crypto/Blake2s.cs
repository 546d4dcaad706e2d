using System;
using System.Runtime.CompilerServices;
using Org.BouncyCastle.Crypto.Digests;

namespace WireGuard.NET.Crypto;

/// <summary>
/// BLAKE2s hash function wrapper for WireGuard protocol.
/// Uses BouncyCastle's Blake2sDigest implementation.
/// </summary>
public static class Blake2s
{
    /// <summary>
    /// Output size of a BLAKE2s-256 hash
    /// </summary>
    public const int HashSize = 32;

    /// <summary>
    /// Block size used by the HMAC construction
    /// </summary>
    public const int BlockSize = 64;

    /// <summary>
    /// Per-thread digests and output buffers avoid allocations. Every Hash method returns a clone,
    /// so callers never share the scratch buffer.
    /// </summary>
    [ThreadStatic] private static Blake2sDigest? _tsDigest;
    [ThreadStatic] private static Blake2sDigest? _tsDigest128;
    [ThreadStatic] private static byte[]? _tsOutput;
    [ThreadStatic] private static byte[]? _tsOutput128;
    private static byte[] GetOutput() => _tsOutput ??= new byte[HashSize];
    private static byte[] GetOutput128() => _tsOutput128 ??= new byte[16];

    /// <summary>
    /// Compute BLAKE2s-256 hash with scratch buffer reuse.
    /// Returns a clone of the internal buffer (caller owns the result).
    /// </summary>
    public static byte[] Hash(byte[] input)
    {
        var digest = _tsDigest ??= new Blake2sDigest();
        var output = GetOutput();
        // Clears any state left by a previous call on this thread.
        digest.Reset();
        digest.BlockUpdate(input, 0, input.Length);
        digest.DoFinal(output, 0);
        return (byte[])output.Clone();
    }

    /// <summary>
    /// Compute BLAKE2s-256 hash with a key.
    /// </summary>
    public static byte[] Hash(byte[] input, byte[] key)
    {
        // A fresh digest is built on each call because the key is part of the digest's initial
        // state.
        var digest = new Blake2sDigest(key);
        var output = new byte[digest.GetDigestSize()];
        digest.BlockUpdate(input, 0, input.Length);
        digest.DoFinal(output, 0);
        return output;
    }

    /// <summary>
    /// Compute BLAKE2s-128 hash (16 bytes) with optional key — for cookie MAC generation.
    /// </summary>
    public static byte[] Hash128(byte[] input, byte[]? key = null)
    {
        var digest = _tsDigest128;
        if (digest == null
            || (key == null && digest.GetDigestSize() != 16)
            || (key != null && digest.GetDigestSize() != 16))
        {
            // 16-byte BLAKE2s output. A keyed call always builds a new digest bound to that key.
            digest = key != null ? new Blake2sDigest(key, 16, null, null) : new Blake2sDigest(128);
            if (key == null) _tsDigest128 = digest;
        }
        else
        {
            digest.Reset();
            if (key != null)
            {
                digest = new Blake2sDigest(key, 16, null, null);
            }
        }
        var output = GetOutput128();
        digest.BlockUpdate(input, 0, input.Length);
        digest.DoFinal(output, 0);
        return (byte[])output.Clone();
    }

    /// <summary>
    /// Compute BLAKE2s-256 hash over a slice with scratch buffer reuse.
    /// </summary>
    public static byte[] Hash(byte[] input, int offset, int length)
    {
        var digest = _tsDigest ??= new Blake2sDigest();
        var output = GetOutput();
        digest.Reset();
        digest.BlockUpdate(input, offset, length);
        digest.DoFinal(output, 0);
        return (byte[])output.Clone();
    }

    /// <summary>
    /// Simple HMAC-BLAKE2s implementation for WireGuard key derivation
    /// </summary>
    public static byte[] HMAC(byte[] key, byte[] message)
    {
        if (key == null) throw new ArgumentNullException(nameof(key));
        if (message == null) throw new ArgumentNullException(nameof(message));

        // HMAC key — pad or hash to BlockSize
        byte[] kPad;
        // HMAC rule: a key longer than the 64-byte block is first hashed to 32 bytes, and a
        // shorter key is zero-padded to 64. Noise chaining keys are 32 bytes, so they take the
        // padding branch.
        if (key.Length > BlockSize)
        {
            kPad = new byte[BlockSize];
            var hashed = Hash(key);
            Buffer.BlockCopy(hashed, 0, kPad, 0, hashed.Length);
        }
        else
        {
            kPad = new byte[BlockSize];
            Buffer.BlockCopy(key, 0, kPad, 0, key.Length);
        }

        // Inner key and outer key per HMAC construction: K XOR ipad/opad
        var innerKey = new byte[BlockSize];
        var outerKey = new byte[BlockSize];
        for (int i = 0; i < BlockSize; i++)
        {
            // 0x36 and 0x5c are the standard HMAC inner and outer pad bytes.
            innerKey[i] = (byte)(kPad[i] ^ 0x36);
            outerKey[i] = (byte)(kPad[i] ^ 0x5c);
        }

        // innerKey ‖ message
        var innerInput = new byte[BlockSize + message.Length];
        Buffer.BlockCopy(innerKey, 0, innerInput, 0, BlockSize);
        Buffer.BlockCopy(message, 0, innerInput, BlockSize, message.Length);
        // Result = H(K^opad ‖ H(K^ipad ‖ message)). The outer hash takes 64 + 32 = 96 bytes.
        var innerHash = Hash(innerInput);

        // outerKey ‖ innerHash
        var outerInput = new byte[BlockSize + HashSize];
        Buffer.BlockCopy(outerKey, 0, outerInput, 0, BlockSize);
        Buffer.BlockCopy(innerHash, 0, outerInput, BlockSize, HashSize);
        return Hash(outerInput);
    }
}
