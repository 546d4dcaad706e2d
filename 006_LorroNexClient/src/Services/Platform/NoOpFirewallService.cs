using System.Threading.Tasks;

namespace LorroNex.Client.Services.Platform;

/// <summary>
/// A no-operation firewall service that doesn't actually modify any firewall rules.
/// </summary>
public class NoOpFirewallService : IFirewallService
{
    /// <summary>
    /// Arguments go unchecked here, so an invalid interface name or out-of-range port, which the pf
    /// variant rejects with false, still reports success.
    /// </summary>
    public Task<bool> ConfigureFirewallAsync(string interfaceName, int listenPort, string? cidrV6 = null, string? cidrV4 = null)
    {
        // Always return success without doing anything
        return Task.FromResult(true);
    }

    public Task<bool> RemoveFirewallRulesAsync()
    {
        // Always return success without doing anything
        return Task.FromResult(true);
    }

    public bool RulesExist(int listenPort)
    {
        // Always return false (no rules exist since we never create them)
        return false;
    }

    public bool NatCidrMatches(string cidrV4)
    {
        // No rules exist to drift, so a CIDR change never requires a firewall rebuild.
        return true;
    }

    /// <summary>
    /// Touches no system state, so repeated or out-of-order calls are harmless.
    /// </summary>
    public Task ConfigureThirdPartyCompatAsync(string interfaceName, string? cidrV6 = null, string? cidrV4 = null, int? listenPort = null)
    {
        return Task.CompletedTask;
    }
}
