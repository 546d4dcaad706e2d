/*
 * Plain data holder for one subnet route; strings default to empty, not null.
 */
using System;

namespace LorroNex.Client.Core.Services.Network.Routing;

public class SubnetRoute
{
    public string Network { get; set; } = string.Empty;
    public string Gateway { get; set; } = string.Empty;
    public int Metric { get; set; }
    public DateTime AdvertisedAt { get; set; }
}
