using System.Net;

namespace LorroNex.Client.Core.Services.NatTraversal;

/// <summary>
/// RemoteEndpoint is the normalized key, with IPv4-mapped addresses shown as plain IPv4.
/// </summary>
public class TcpConnectionClosedEventArgs : EventArgs
{
    public IPEndPoint? RemoteEndpoint { get; set; }
}
