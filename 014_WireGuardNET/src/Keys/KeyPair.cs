using System;
using System.Security.Cryptography;
using WireGuard.NET.Crypto;

namespace WireGuard.NET.Keys;

/// <summary>
/// Represents an X25519 Curve25519 key pair for WireGuard peer identification and key exchange.
/// </summary>
public class KeyPair : IDisposable
{
    /// <summary>
    /// Private key: 32-byte secret used for ECDH computation
    /// </summary>
    public byte[] PrivateKey { get; }

    /// <summary>
    /// Public key: 32-byte Curve25519 point derived from private key
    /// </summary>
    public byte[] PublicKey { get; }

    /// <summary>
    /// Create a new key pair with a provided private key.
    /// The public key will be derived using Curve25519 ScalarMult on the basepoint.
    /// </summary>
    /// <param name="privateKey">32-byte private key bytes</param>
    public KeyPair(byte[] privateKey)
    {
        // Only the length is checked here.
        if (privateKey.Length != 32)
            throw new ArgumentException("Private key must be 32 bytes", nameof(privateKey));

        // Cloned so that Dispose zeroes this copy rather than the caller's array. PublicKey is
        // derived from the copy.
        PrivateKey = (byte[])privateKey.Clone();
        PublicKey = X25519Crypto.GeneratePublicKey(PrivateKey);
    }

    /// <summary>
    /// Generate a new random key pair
    /// </summary>
    public static KeyPair Generate()
    {
        var privateKey = X25519Crypto.GeneratePrivateKey();
        return new KeyPair(privateKey);
    }

    /// <summary>
    /// Perform ECDH with a peer's public key to derive a shared secret.
    /// Uses X25519 scalar multiplication on the peer's public key.
    /// </summary>
    public byte[] ComputeSharedSecret(byte[] peerPublicKey)
    {
        // Returns the raw X25519 output. The handshake feeds such outputs through MixKey instead
        // of using them directly as keys.
        return X25519Crypto.ScalarMult(PrivateKey, peerPublicKey);
    }

    /// <summary>
    /// Derive a public key from a private key using Curve25519 basepoint.
    /// Static method for verification.
    /// </summary>
    public static byte[] DerivePublicKey(byte[] privateKey)
    {
        return X25519Crypto.GeneratePublicKey(privateKey);
    }

    /// <summary>
    /// Zero out private key material on disposal.
    /// </summary>
    public void Dispose()
    {
        // Only the private key is zeroed, and the public key stays readable. A repeat call simply
        // zeroes the array again.
        CryptographicOperations.ZeroMemory(PrivateKey);
    }
}
