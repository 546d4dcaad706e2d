namespace LorroNex.Client.Middleware.Traffic;

/// <summary>
/// Traffic rule engine statistics
/// </summary>
public class TrafficRuleStats
{
    /// <summary>Total outbound packets blocked</summary>
    public long OutboundBlocked { get; set; }

    /// <summary>Total outbound packets allowed</summary>
    public long OutboundAllowed { get; set; }

    /// <summary>Total inbound packets blocked</summary>
    public long InboundBlocked { get; set; }

    /// <summary>Total inbound packets allowed</summary>
    public long InboundAllowed { get; set; }

    /// <summary>Total packets evaluated</summary>
    public long TotalEvaluated => OutboundBlocked + OutboundAllowed + InboundBlocked + InboundAllowed;

    /// <summary>Currently active rules</summary>
    public List<TrafficRuleEntry> ActiveRules { get; set; } = [];

    /// <summary>Rules version hash</summary>
    public string RulesHash { get; set; } = string.Empty;
}
