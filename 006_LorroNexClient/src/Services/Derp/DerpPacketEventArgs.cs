using System;

namespace LorroNex.Client.Services.Derp;

/// <summary>
/// Event arguments for DERP packet received events
/// </summary>
public class DerpPacketEventArgs : EventArgs
{
    /// <summary>
    /// SourcePublicKey may be null; Data stays null until the raiser assigns it.
    /// </summary>
    public DerpPacketType PacketType { get; set; }
    public string? SourcePublicKey { get; set; }
    public byte[] Data { get; set; }
}
