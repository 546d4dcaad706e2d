using System.Net;

namespace LorroNex.Client.Core.Services.NatTraversal;

/// <summary>
/// Outcome of a hole punch attempt.
/// </summary>
public class HolePunchResult
{
    public bool Success { get; set; }
    public string RemoteNodeId { get; set; } = string.Empty;
    public IPEndPoint? LocalEndpoint { get; set; }
    public IPEndPoint? RemoteEndpoint { get; set; }
    public HolePunchMethod Method { get; set; }
    public TimeSpan Duration { get; set; }
    public int AttemptCount { get; set; }
    public string? ErrorMessage { get; set; }
}
