using System.Net.Sockets;

namespace LorroNex.Client.Core.Services.NatTraversal;

/// <summary>
/// Raised when the address family used for a peer (or globally, PeerId null) changes.
/// </summary>
public class AddressFamilySwitchEventArgs : EventArgs
{
    public string? PeerId { get; set; }
    public AddressFamily OldFamily { get; set; }
    public AddressFamily NewFamily { get; set; }
    public string Reason { get; set; } = string.Empty;
}
