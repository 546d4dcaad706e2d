using System.Net.NetworkInformation;
using Serilog;

namespace LorroNex.Client.Core.Services.Network;

/// <summary>
/// Detects non-LorroNex TUN/TAP virtual network interfaces that are
/// already up, so the operator can be warned about other VPNs
/// (Clash / Mihomo / sing-box / V2Ray / Xray / Tailscale) up front.
///
/// Detection is best-effort and never throws — failures fall back to "no
/// external interfaces detected" so the connect path can continue.
/// </summary>
public static class TunConflictDetector
{
    /// <summary>
    /// Substring keywords used to classify a network interface as a probable VPN
    /// conflict. Matched case-insensitively against either the interface Name or
    /// the Description.
    /// </summary>
    private static readonly string[] TunKeywords = new[]
    {
        "tun",
        "tap",
        "utun",
        "tunnel",
        "wintun",
        "clash",
        "mihomo",
        "sing-box",
        "singbox",
        "v2ray",
        "xray",
        "tailscale",
        "tun2socks"
    };

    /// <summary>
    /// Enumerate operationally up network interfaces that look like another VPN,
    /// excluding LorroNex's own interfaces and WireGuard interfaces.
    /// </summary>
    public static IReadOnlyList<string> DetectExternalTunInterfaces()
    {
        var conflicts = new List<string>();
        try
        {
            foreach (var nic in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (nic.OperationalStatus != OperationalStatus.Up)
                    continue;

                // Lowercasing with the invariant culture and then comparing ordinally gives a
                // case-insensitive match that does not depend on the current culture.
                var name = (nic.Name ?? string.Empty).ToLowerInvariant();
                var desc = (nic.Description ?? string.Empty).ToLowerInvariant();

                // Skip our own interfaces and WireGuard adapters
                if (IsLorroNexInterface(name, desc))
                    continue;

                // Matching runs only after the exclusion check, so an own or WireGuard interface
                // is never reported even if it contains a keyword such as "tun". Substring
                // matching is broad: any name or description containing "tap" counts.
                if (TunKeywords.Any(k => name.Contains(k, StringComparison.Ordinal) ||
                                         desc.Contains(k, StringComparison.Ordinal)))
                {
                    conflicts.Add($"{nic.Name} ({nic.Description})");
                }
            }
        }
        catch (Exception ex)
        {
            // Interfaces collected before the failure are still returned, so the list can be
            // partial.
            Log.Warning(ex, "TunConflictDetector: failed to enumerate network interfaces, skipping TUN conflict detection");
        }

        return conflicts;
    }

    private static bool IsLorroNexInterface(string name, string desc)
    {
        // Interfaces named after LorroNex
        if (name.Contains("lorronex", StringComparison.Ordinal) ||
            desc.Contains("lorronex", StringComparison.Ordinal))
            return true;

        // Generic WireGuard interface naming
        if (name == "wg" || name.StartsWith("wg", StringComparison.Ordinal))
            return true;

        if (desc.Contains("wireguard", StringComparison.Ordinal))
            return true;

        return false;
    }
}
