namespace LorroNex.Client.Core.Services.Network.Connection;

/// <summary>
/// Connection quality level
/// </summary>
public enum ConnectionQuality
{
    /// <summary>
    /// Excellent quality
    /// </summary>
    Excellent,

    /// <summary>
    /// Good quality
    /// </summary>
    Good,

    /// <summary>
    /// Fair quality
    /// </summary>
    Fair,

    /// <summary>
    /// Poor quality
    /// </summary>
    Poor,

    /// <summary>
    /// Bad quality
    /// </summary>
    Bad
}
