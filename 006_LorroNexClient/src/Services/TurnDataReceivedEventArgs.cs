using System.Net;

namespace LorroNex.Client.Services;

/// <summary>
/// Data relayed by the TURN server from a peer (Data indication or ChannelData).
/// </summary>
public class TurnDataReceivedEventArgs : EventArgs
{
    public byte[] Data { get; set; } = Array.Empty<byte>();
    public IPEndPoint PeerEndpoint { get; set; } = new(IPAddress.Any, 0);
}
