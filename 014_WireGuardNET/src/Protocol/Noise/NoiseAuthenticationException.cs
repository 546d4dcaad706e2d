using System;
using System.Security.Cryptography;

namespace WireGuard.NET.Protocol.Noise;

/// <summary>
/// ChaCha20-Poly1305 tag verification failure during handshake decryption.
/// Triggers silent packet drop per WireGuard security model.
/// </summary>
public class NoiseAuthenticationException : CryptographicException
{
    /// <summary>
    /// Derives from CryptographicException, so existing catch blocks for crypto failures also catch
    /// it.
    /// </summary>
    public NoiseAuthenticationException(string message) : base(message) { }
    public NoiseAuthenticationException(string message, Exception innerException) : base(message, innerException) { }
}
