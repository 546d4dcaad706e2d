/*
 * DERP relay settings, with filtering of the main server list. Assigning Servers replaces the
 * stored list with a new filtered list that drops null entries, blank hostnames, ports outside
 * 1–65535 and one fixed placeholder host and port pair. The getter returns the stored list itself,
 * so entries added to it afterwards are not filtered. The remaining properties carry plain
 * defaults for STUN, TURN, region choice and custom servers.
 */
namespace LorroNex.Client.Models.Config;

public class DerpConfig
{
    private const string LegacyPlaceholderHost = "203.0.113.95";
    private const int LegacyPlaceholderPort = 58080;

    private List<DerpServerConfig> _servers = new();

    /// <summary>
    /// DERP server list, always sanitized on assignment. Removes the legacy
    /// template placeholder host that older client builds wrote into
    /// users' config files.
    /// </summary>
    public List<DerpServerConfig> Servers
    {
        get => _servers;
        set => _servers = Sanitize(value);
    }

    /// <summary>
    /// Always returns a new list, even when nothing is dropped, so null or empty input yields an
    /// empty list rather than null.
    /// </summary>
    private static List<DerpServerConfig> Sanitize(List<DerpServerConfig>? servers)
    {
        if (servers is null || servers.Count == 0) return new List<DerpServerConfig>();

        var cleaned = new List<DerpServerConfig>(servers.Count);
        foreach (var s in servers)
        {
            if (s is null) continue;
            if (string.IsNullOrWhiteSpace(s.Hostname)) continue;
            // For example a Port of 0 or 70000 drops the entry.
            if (s.Port is < 1 or > 65535) continue;

            // Drop the hard-coded placeholder values shipped in earlier releases.
            if (string.Equals(s.Hostname.Trim(), LegacyPlaceholderHost, StringComparison.OrdinalIgnoreCase)
                && s.Port == LegacyPlaceholderPort)
            {
                continue;
            }

            // Kept entries retain their untrimmed hostname; trimming is used only for the
            // placeholder comparison, and the same host on any other port is kept.
            cleaned.Add(s);
        }
        return cleaned;
    }

    public bool Enabled { get; set; } = true;

    /// <summary>
    /// CustomServers has a plain setter, so unlike Servers nothing assigned here is filtered.
    /// </summary>
    public List<DerpServerConfig> CustomServers { get; set; } = new();

    public bool UseControlPlaneServers { get; set; } = true;

    public string PreferredRegion { get; set; } = string.Empty;

    public string RegionSelectionPolicy { get; set; } = "nearest";

    public bool EnableStun { get; set; } = true;

    public List<string> StunServers { get; set; } = new();

    public bool EnableTurn { get; set; } = true;

    public List<TurnServerConfig> TurnServers { get; set; } = new();

    public List<string> Subprotocols { get; set; } = new();
}
