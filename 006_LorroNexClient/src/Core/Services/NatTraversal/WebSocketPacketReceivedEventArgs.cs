/*
 * Event data for one received binary WebSocket message, carried as a byte array.
 */
namespace LorroNex.Client.Core.Services.NatTraversal;

public class WebSocketPacketReceivedEventArgs : EventArgs
{
    public byte[] Data { get; set; } = Array.Empty<byte>();
}
