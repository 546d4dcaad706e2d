using System;

namespace WireGuard.NET.Protocol.Noise;

/// <summary>
/// Signals that a NoiseHandshakeState has been disposed or its message patterns exhausted.
/// </summary>
public class NoiseHandshakeConsumedException : InvalidOperationException
{
    /// <summary>
    /// Derives from InvalidOperationException, so generic state-error handlers also catch it.
    /// </summary>
    public NoiseHandshakeConsumedException(string message) : base(message) { }
}
