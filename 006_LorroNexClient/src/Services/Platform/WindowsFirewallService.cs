namespace LorroNex.Client.Services.Platform;

/// <summary>
/// Windows Defender Firewall rules through netsh advfirewall: one inbound rule for the WireGuard UDP
/// port and one inbound rule admitting the mesh CIDRs. All rules carry the "LorroNex" name prefix,
/// so RemoveFirewallRulesAsync deletes exactly what this class added. Windows needs no NAT rule for
/// the tunnel, so NatCidrMatches has nothing to compare and reports a match.
/// </summary>
public class WindowsFirewallService : IFirewallService
{
    private const string RulePrefix = "LorroNex";

    private static string PortRuleName(int listenPort) => $"{RulePrefix} WireGuard UDP {listenPort}";
    private const string MeshRuleName = RulePrefix + " Mesh";

    public async Task<bool> ConfigureFirewallAsync(string interfaceName, int listenPort, string? cidrV6 = null, string? cidrV4 = null)
    {
        if (listenPort is < 1 or > 65535)
        {
            Log.Warning("Invalid WireGuard listen port {Port}, firewall not configured", listenPort);
            return false;
        }

        // Re-adding a rule with the same name would duplicate it, so existing ones are removed first.
        await RemoveFirewallRulesAsync();

        var ok = await ProcessHelper.RunAndCheckAsync("netsh",
            $"advfirewall firewall add rule name=\"{PortRuleName(listenPort)}\" dir=in action=allow protocol=UDP localport={listenPort}");

        var remote = string.Join(",", new[] { cidrV4, cidrV6 }.Where(c => !string.IsNullOrWhiteSpace(c))
            .Select(c => ProcessHelper.SanitizeForShell(c)));
        if (remote.Length > 0)
        {
            ok &= await ProcessHelper.RunAndCheckAsync("netsh",
                $"advfirewall firewall add rule name=\"{MeshRuleName}\" dir=in action=allow remoteip={remote}");
        }

        if (ok)
            Log.Information("Windows firewall rules configured for {Interface} (UDP {Port})", interfaceName, listenPort);
        return ok;
    }

    public async Task<bool> RemoveFirewallRulesAsync()
    {
        var (exitCode, output, _) = ProcessHelper.Run("netsh", "advfirewall firewall show rule name=all");
        if (exitCode != 0)
            return false;

        var ok = true;
        foreach (var name in ParseRuleNames(output).Where(n => n.StartsWith(RulePrefix, StringComparison.Ordinal)).Distinct())
        {
            ok &= await ProcessHelper.RunAndCheckAsync("netsh",
                $"advfirewall firewall delete rule name=\"{ProcessHelper.SanitizeForShell(name)}\"");
        }
        return ok;
    }

    public bool RulesExist(int listenPort)
    {
        var (exitCode, _, _) = ProcessHelper.Run("netsh", $"advfirewall firewall show rule name=\"{PortRuleName(listenPort)}\"");
        return exitCode == 0;
    }

    public bool NatCidrMatches(string cidrV4) => true;

    public Task ConfigureThirdPartyCompatAsync(string interfaceName, string? cidrV6 = null, string? cidrV4 = null, int? listenPort = null)
        => Task.CompletedTask;

    /// <summary>Rule names from "netsh advfirewall firewall show rule" output ("Rule Name:   X" lines).</summary>
    private static IEnumerable<string> ParseRuleNames(string output)
    {
        foreach (var line in output.Split('\n'))
        {
            var idx = line.IndexOf(':');
            if (idx > 0 && line.TrimStart().StartsWith("Rule Name", StringComparison.OrdinalIgnoreCase))
                yield return line.Substring(idx + 1).Trim();
        }
    }
}
