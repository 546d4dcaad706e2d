/*
 * A deny rule whose destination is a plain address without a prefix length blocks only packets to
 * that address; other destinations fall through to Allow.
 */
using LorroNex.Client.Middleware.Traffic;

namespace LorroNex.Client.Tests;

public class CompiledRuleTests
{
    [Fact]
    public void Deny_rule_for_one_plain_host_address_blocks_only_that_host()
    {
        var engine = new TrafficRuleEngine();
        engine.UpdateRules([new TrafficRuleEntry { Id = "r1", Action = "deny", DestinationCidr = "10.0.0.5" }]);

        Assert.Equal(TrafficRuleAction.Deny, engine.EvaluatePacket("10.0.0.1", "10.0.0.5", 6, 80));
        Assert.Equal(TrafficRuleAction.Allow, engine.EvaluatePacket("10.0.0.1", "10.0.0.9", 6, 80));
    }
}
