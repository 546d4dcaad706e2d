using System.Collections.Concurrent;
using Microsoft.Extensions.Options;
using Microsoft.Extensions.Logging;

namespace LorroNex.Client.Core.Services.Network.Routing;

/// <summary>
/// Route advertisement that contains all subnets available through this node
/// </summary>
public class RouteAdvertisement
{
    /// <summary>
    /// Data only. No ordering or de-duplication of Routes is enforced here.
    /// </summary>
    public string NodeId { get; set; } = string.Empty;
    public List<SubnetRoute> Routes { get; set; } = new();
    public bool IsRouter { get; set; }
    public DateTime Timestamp { get; set; }
}

/// <summary>
/// Routing table entry for external systems
/// </summary>
public class RouteEntry
{
    public string Network { get; set; } = string.Empty;
    public string Gateway { get; set; } = string.Empty;
    public int Metric { get; set; }
    public DateTime LearnedAt { get; set; }
    public bool IsReachable { get; set; }
}
