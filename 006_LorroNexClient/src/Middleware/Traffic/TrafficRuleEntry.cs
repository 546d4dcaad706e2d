namespace LorroNex.Client.Middleware.Traffic;

/// <summary>
/// Traffic rule entry — firewall-style area-to-area or IP/Port to IP/Port rule
/// </summary>
public class TrafficRuleEntry
{
    /// <summary>Unique rule identifier</summary>
    public string Id { get; set; } = string.Empty;

    /// <summary>Human-readable rule name</summary>
    public string Name { get; set; } = string.Empty;

    /// <summary>Rule action: allow, deny, drop</summary>
    public string Action { get; set; } = "allow";

    /// <summary>Rule priority — lower numbers executed first</summary>
    public int Priority { get; set; } = 100;

    /// <summary>Source CIDR range (e.g. "10.0.0.0/24") or empty for any</summary>
    public string? SourceCidr { get; set; }

    /// <summary>Destination CIDR range or empty for any</summary>
    public string? DestinationCidr { get; set; }

    /// <summary>Protocol filter: tcp, udp, icmp, icmpv6, \"all\", or null for any</summary>
    public string? Protocol { get; set; }

    /// <summary>Destination port or null for any</summary>
    public int? DestinationPort { get; set; }

    /// <summary>Whether the rule is enabled</summary>
    public bool Enabled { get; set; } = true;
}
