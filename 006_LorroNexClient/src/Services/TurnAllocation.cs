using System.Net;

namespace LorroNex.Client.Services;

/// <summary>
/// A TURN allocation (RFC 5766): the relayed address the server gave us and when it runs out.
/// </summary>
public class TurnAllocation
{
    public bool Success { get; set; }
    public IPEndPoint? RelayedEndpoint { get; set; }
    public DateTime ExpiresAt { get; set; }
    public string? ErrorMessage { get; set; }
}
