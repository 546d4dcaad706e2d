/*
 * Declares a traffic rule engine. Rules are replaced as a whole list and can be read back together
 * with a hash. Each packet is evaluated by source, destination, protocol number and destination
 * port to Allow, Deny or Drop, and statistics can be reset.
 */
namespace LorroNex.Client.Middleware.Traffic;

public enum TrafficRuleAction
{
    Allow,
    Deny,
    Drop
}

public interface ITrafficRuleEngine
{
    void UpdateRules(List<TrafficRuleEntry> rules);
    List<TrafficRuleEntry> GetCurrentRules();
    string GetCurrentRulesHash();
    TrafficRuleAction EvaluatePacket(string sourceIp, string destinationIp, int protocol, int destinationPort);
    TrafficRuleAction EvaluateOutboundPacket(string sourceIp, string destinationIp, int protocol, int destinationPort);
    TrafficRuleAction EvaluateInboundPacket(string sourceIp, string destinationIp, int protocol, int destinationPort);
    TrafficRuleStats GetStats();
    void ResetStats();
}
