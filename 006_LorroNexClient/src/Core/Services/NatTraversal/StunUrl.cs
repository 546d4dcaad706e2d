namespace LorroNex.Client.Core.Services.NatTraversal;

/// <summary>
/// Parses STUN server entries as written in config: "stun:host:port", "stun://host:port",
/// "host:port", "[v6]:port" or a bare host (port 3478).
/// </summary>
internal static class StunUrl
{
    public const int DefaultPort = 3478;

    public static bool TryParse(string? url, out string host, out int port)
    {
        host = string.Empty;
        port = DefaultPort;
        if (string.IsNullOrWhiteSpace(url)) return false;

        var s = url.Trim();
        // Anything after '?' is dropped before parsing.
        var q = s.IndexOf('?');
        if (q >= 0) s = s[..q];
        foreach (var prefix in new[] { "stuns://", "stun://", "stuns:", "stun:" })
        {
            if (s.StartsWith(prefix, StringComparison.OrdinalIgnoreCase)) { s = s[prefix.Length..]; break; }
        }
        s = s.TrimEnd('/');
        if (s.Length == 0) return false;

        if (s.StartsWith('['))
        {
            var close = s.IndexOf(']');
            if (close < 0) return false;
            host = s[1..close];
            var rest = s[(close + 1)..];
            // "[v6]" with no port keeps 3478. Text after ']' that does not start with ':' is
            // ignored.
            if (rest.StartsWith(':') && !int.TryParse(rest[1..], out port)) return false;
            return port is > 0 and <= 65535;
        }

        var colon = s.LastIndexOf(':');
        // Exactly one colon means host:port. More colons are taken as a bare IPv6 address on the
        // default port, e.g. "fe80::1" gives 3478.
        if (colon > 0 && s.IndexOf(':') == colon)
        {
            host = s[..colon];
            if (!int.TryParse(s[(colon + 1)..], out port)) return false;
        }
        else
        {
            host = s; // bare host or bare IPv6 address
        }
        return host.Length > 0 && port is > 0 and <= 65535;
    }
}
