/*
 * Holds one sent packet's bytes, destination, send time, retransmission count and ConvId/Seq
 * values as a mutable record.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading.Channels;

namespace LorroNex.Client.Core.Services.NatTraversal;

internal class PendingPacket
{
    public byte[] Packet { get; set; } = Array.Empty<byte>();
    /// <summary>
    /// Null until assigned; the null-forgiving initializer only silences the compiler's nullable
    /// warning.
    /// </summary>
    public IPEndPoint RemoteEndpoint { get; set; } = null!;
    public DateTime SendTime { get; set; }
    public int RetransmitCount { get; set; } = 0;
    public int ConvId { get; set; }
    public uint Seq { get; set; }
}
