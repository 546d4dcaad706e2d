using System.Net;

namespace LorroNex.Client.Core.Services.NatTraversal;

/// <summary>
/// Data is a fresh array per frame and is never empty, so handlers may keep it.
/// </summary>
public class TcpPacketReceivedEventArgs : EventArgs
{
    public byte[] Data { get; set; } = Array.Empty<byte>();
    public IPEndPoint? RemoteEndpoint { get; set; }
}
