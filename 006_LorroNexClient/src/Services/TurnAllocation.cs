using System.Net;

namespace LorroNex.Client.Services;

/// <summary>
/// A TURN allocation (RFC 5766): the relayed address the server gave us and when it runs out.
/// </summary>
public class TurnAllocation
{
    public bool Success { get; set; }
    public IPEndPoint? ServerEndpoint { get; set; }
    public IPEndPoint? RelayedEndpoint { get; set; }
    public IPEndPoint? MappedEndpoint { get; set; }
    public TimeSpan Lifetime { get; set; }
    public DateTime AllocatedAt { get; set; }
    public DateTime ExpiresAt { get; set; }
    public string? ErrorMessage { get; set; }
    public int ErrorCode { get; set; }
}
