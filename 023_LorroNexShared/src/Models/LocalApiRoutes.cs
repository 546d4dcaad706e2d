namespace LorroNex.Shared.Models;

/// <summary>
/// Routes of the service's local HTTP API (127.0.0.1, header X-Auth-Token), named once for the
/// service's controllers (009) and the GUI's LocalApiService (008). Paths are absolute; the
/// methods fill in the route values a template carries in braces.
/// </summary>
public static class LocalApiRoutes
{
    public const string Health = "/health";

    public const string Status = "/api/status";
    /// <summary>Server-sent events: one <c>data: {json}</c> line per status change.</summary>
    public const string StatusStream = "/api/status/stream";
    public const string Dashboard = "/api/dashboard";
    public const string Peers = "/api/peers";
    public const string Nodes = "/api/nodes";
    public const string NodeInfo = "/api/node/info";
    public const string Hostname = "/api/node/hostname";

    public const string Connect = "/api/connect";
    public const string Disconnect = "/api/disconnect";
    public const string Register = "/api/register";
    public const string Unregister = "/api/unregister";
    /// <summary>Query: count, level.</summary>
    public const string Logs = "/api/logs";
    public const string Restart = "/api/service/restart";

    public const string ConfigEnvironments = "/api/config/environments";
    public const string ConfigEnvironmentTemplate = "/api/config/environments/{name}";
    public const string ConfigEnvironmentSwitchTemplate = "/api/config/environments/{name}/switch";
    public const string ConfigYaml = "/api/config/yaml";
    public const string ClientConfig = "/api/config";

    public const string GenerateKeyPair = "/api/keys/generate";
    public const string MagicDns = "/api/magic-dns";
    public const string SubnetRouter = "/api/subnet-router";
    public const string ExitNode = "/api/exit-node";

    public const string DerpLatency = "/api/derp/latency";
    /// <summary>Query: probe.</summary>
    public const string Netcheck = "/api/netcheck";
    public const string Version = "/api/version";
    public const string UpdateCheck = "/api/update/check";
    public const string ServerConnection = "/api/server/connection";

    /// <summary>Answered without X-Auth-Token.</summary>
    public const string GuiHeartbeat = "/api/gui/heartbeat";
    /// <summary>Answered without X-Auth-Token.</summary>
    public const string LocalToken = "/api/auth/local-token";

    public const string AclRules = "/api/acl/rules";
    public const string DnsCache = "/api/dns/cache";
    public const string DnsCacheClear = "/api/dns/cache/clear";
    public const string TrafficSummary = "/api/traffic/summary";

    public static string ConfigEnvironment(string name) => ConfigEnvironments + "/" + Uri.EscapeDataString(name);
    public static string ConfigEnvironmentSwitch(string name) => ConfigEnvironment(name) + "/switch";
    public static string AclRule(string id) => AclRules + "/" + Uri.EscapeDataString(id);
    public static string AclRuleEnable(string id) => AclRule(id) + "/enable";
    public static string AclRuleDisable(string id) => AclRule(id) + "/disable";
}
