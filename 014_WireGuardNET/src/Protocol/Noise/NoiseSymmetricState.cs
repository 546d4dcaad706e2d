using System;
using System.Buffers.Binary;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;
using WireGuard.NET.Crypto;

namespace WireGuard.NET.Protocol.Noise;

/// <summary>
/// Implements the Noise_IKpsk2_25519_ChaChaPoly_BLAKE2s symmetric state machine.
/// This manages the hash state and key material derived from the Noise protocol handshake.
/// </summary>
public class NoiseSymmetricState : IDisposable
{
    private byte[] _ck;      // Chaining key for key derivation
    private byte[] _h;       // Hash state
    private byte[] _k;       // Current symmetric key
    /// <summary>
    /// Restarts at 0 whenever the key changes, so each key uses each nonce at most once.
    /// </summary>
    private ulong _n;        // Nonce counter
    private bool _hasKey;    // Whether we have a key yet
    private bool _disposed;

    /// <summary>
    /// The initial arrays are stored without copying.
    /// </summary>
    public NoiseSymmetricState(byte[] ck, byte[] h)
    {
        _ck = ck;
        _h = h;
        _k = Array.Empty<byte>();
        _n = 0;
        _hasKey = false;
    }

    /// <summary>
    /// MixKey: Derive new key material using HKDF. Updates ck and k.
    /// </summary>
    public void MixKey(byte[] inputKeyMaterial)
    {
        // HKDF with two outputs: the first becomes the chaining key and the second the cipher key.
        var (newCk, newK, _) = HKDF(_ck, inputKeyMaterial, 2);
        _ck = newCk;
        _k  = newK;     
        _n  = 0;
        _hasKey = true;
    }

    /// <summary>
    /// MixKeyAndHash: Mix key material and absorb into hash. Used for PSKs.
    /// </summary>
    public void MixKeyAndHash(byte[] inputKeyMaterial)
    {
        // Three outputs: the chaining key, a value absorbed into the hash, and the cipher key. The
        // middle output binds the PSK step into the transcript.
        var (newCk, newHash, newK) = HKDF(_ck, inputKeyMaterial, 3);
        _ck = newCk;
        MixHash(newHash);
        _k = newK;
        _n = 0;
        _hasKey = true;
    }

    /// <summary>
    /// MixHash: Absorb data into hash state.
    /// </summary>
    public void MixHash(byte[] data)
    {
        var combined = new byte[_h.Length + data.Length];
        Buffer.BlockCopy(_h, 0, combined, 0, _h.Length);
        Buffer.BlockCopy(data, 0, combined, _h.Length, data.Length);
        // h' = BLAKE2s(h ‖ data). This creates a fresh 32-byte array each time.
        _h = Blake2s.Hash(combined);
    }

    /// <summary>
    /// EncryptAndHash: Encrypt with current key and absorb result into hash.
    /// </summary>
    public byte[] EncryptAndHash(byte[] plaintext)
    {
        if (_hasKey)
        {
            // WireGuard 12.1 nonce: 4 bytes zero + 8 byte counter
            Span<byte> nonceSpan = stackalloc byte[12];
            // Bytes 0 to 3 stay zero, and the counter goes little-endian into bytes 4 to 11. The
            // first message under a key therefore uses counter 0.
            BinaryPrimitives.WriteUInt64LittleEndian(nonceSpan.Slice(4), Interlocked.Increment(ref _n) - 1);
            // The current hash is the associated data, which binds the ciphertext to the
            // transcript so far. The ciphertext, not the plaintext, is then hashed.
            var ciphertext = WireGuard.NET.Crypto.ChaCha20Poly1305.Encrypt(_k, nonceSpan.ToArray(), plaintext, _h);
            MixHash(ciphertext);
            return ciphertext;
        }

        // No key yet, just mix the plaintext into the hash.
        var output = plaintext;
        // Before any MixKey, the data is returned in the clear and only hashed, as Noise
        // specifies.
        MixHash(output);
        return output;
    }

    /// <summary>
    /// DecryptAndHash: Decrypt with current key and absorb the ciphertext into hash.
    /// </summary>
    public byte[] DecryptAndHash(byte[] ciphertext)
    {
        if (_hasKey)
        {
            // WireGuard 12.1 nonce: 4 bytes zero + 8 byte counter
            Span<byte> nonceSpan = stackalloc byte[12];
            // The counter is consumed before decrypting, so a failed tag still advances it.
            BinaryPrimitives.WriteUInt64LittleEndian(nonceSpan.Slice(4), Interlocked.Increment(ref _n) - 1);
            try
            {
                var plaintext = WireGuard.NET.Crypto.ChaCha20Poly1305.Decrypt(_k, nonceSpan.ToArray(), ciphertext, _h);
                MixHash(ciphertext);
                return plaintext;
            }
            catch (CryptographicException ex)
            {
                // Wrapped so that handshake callers can tell tag failures apart from other
                // cryptographic errors.
                throw new NoiseAuthenticationException(ex.Message, ex);
            }
        }

        var output = ciphertext;
        MixHash(output);
        return output;
    }

    /// <summary>
    /// Get current hash value.
    /// </summary>
    public byte[] GetHash() => (byte[])_h.Clone();
    
    /// <summary>
    /// Get current chaining key.
    /// </summary>
    public byte[] GetChainingKey() => (byte[])_ck.Clone();
    
    /// <summary>
    /// Get current encryption key.
    /// </summary>
    public byte[] GetEncryptionKey() => (byte[])_k.Clone();
    
    /// <summary>
    /// Get nonce counter.
    /// </summary>
    public ulong GetNonce() => _n;
    
    /// <summary>
    /// Whether we have a cipher key yet.
    /// </summary>
    public bool HasKey => _hasKey;

    /// <summary>
    /// Split the handshake state into two independent cipher states (sending and receiving).
    /// This is called after the handshake is complete.
    /// </summary>
    public (byte[] hash, byte[] chainingKey, byte[] sendingKey, byte[] receivingKey) Split()
    {
        // HKDF over an empty input. The first output goes initiator-to-responder and the second
        // responder-to-initiator; NoiseHandshakeState.Split assigns them.
        var (temp1, temp2, _) = HKDF(_ck, Array.Empty<byte>(), 2);
        return (_h, _ck, temp1, temp2);
    }

    /// <summary>
    /// HKDF using BLAKE2s as per Noise Protocol specification.
    /// Returns up to 3 outputs; unused outputs are empty arrays.
    /// </summary>
    private static (byte[] ck, byte[] k, byte[] hash) HKDF(byte[] salt, byte[] ikm, int numOutputs)
    {
        // PRK = HMAC(salt, IKM)
        var prk = Blake2s.HMAC(salt, ikm);

        // OKM1 = HMAC(PRK, 0x01)
        var okm1 = Blake2s.HMAC(prk, new byte[] { 0x01 });

        // Each output chains the previous one, for example T2 = HMAC(PRK, T1 ‖ 0x02). Outputs 1
        // and 2 are therefore identical whether 2 or 3 outputs are requested.
        if (numOutputs == 1)
            return (okm1, Array.Empty<byte>(), Array.Empty<byte>());

        // OKM2 = HMAC(PRK, OKM1 || 0x02)
        var okm2Input = new byte[okm1.Length + 1];
        Buffer.BlockCopy(okm1, 0, okm2Input, 0, okm1.Length);
        okm2Input[okm1.Length] = 0x02;
        var okm2 = Blake2s.HMAC(prk, okm2Input);

        if (numOutputs == 2)
            return (okm1, okm2, Array.Empty<byte>());

        // OKM3 = HMAC(PRK, OKM2 || 0x03) - for 3-output derivation
        var okm3Input = new byte[okm2.Length + 1];
        Buffer.BlockCopy(okm2, 0, okm3Input, 0, okm2.Length);
        okm3Input[okm2.Length] = 0x03;
        var okm3 = Blake2s.HMAC(prk, okm3Input);

        return (okm1, okm2, okm3);
    }

    /// <summary>
    /// Combine multiple byte arrays
    /// </summary>
    private static byte[] Combine(params byte[][] arrays)
    {
        var combined = new byte[arrays.Sum(a => a.Length)];
        int offset = 0;
        foreach (var array in arrays)
        {
            Buffer.BlockCopy(array, 0, combined, offset, array.Length);
            offset += array.Length;
        }
        return combined;
    }

    /// <summary>
    /// Zero out cryptographic material on disposal.
    /// </summary>
    public void Dispose()
    {
        // Repeat calls do nothing.
        if (_disposed) return;
        System.Security.Cryptography.CryptographicOperations.ZeroMemory(_ck);
        System.Security.Cryptography.CryptographicOperations.ZeroMemory(_k);
        System.Security.Cryptography.CryptographicOperations.ZeroMemory(_h);
        _disposed = true;
    }
}
