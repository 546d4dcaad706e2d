using System.Net;
using System.Net.Sockets;

namespace LorroNex.Client.Core.Utilities;

/// <summary>
/// URL Authority Host Name Formatting Tool: Automatically bracket IPv6 literals, leave IPv4 and domain names unchanged.
/// </summary>
public static class EndpointUrlFormatter
{
    /// <summary>
    /// Format the host (server IP or domain) as a host fragment that can be directly embedded in the URI Authority.
    /// </summary>
    public static string FormatHost(string host)
    {
        if (string.IsNullOrWhiteSpace(host))
            return string.Empty;
        var trimmed = host.Trim();
        // Input that is already bracketed is returned untouched, so formatting twice gives the
        // same result.
        if (trimmed.StartsWith('[') && trimmed.EndsWith(']'))
            return trimmed;
        if (trimmed.Contains(':') && IPAddress.TryParse(trimmed, out var addr) &&
            addr.AddressFamily == AddressFamily.InterNetworkV6)
            return "[" + trimmed + "]";
        return trimmed;
    }

    /// <summary>
    /// Format "Host:Port" as Authority component (with port).
    /// </summary>
    public static string FormatAuthority(string host, int? port)
    {
        var h = FormatHost(host);
        // A null, zero or negative port is omitted, giving "[::1]" rather than "[::1]:0".
        return port.HasValue && port.Value > 0 ? $"{h}:{port.Value}" : h;
    }
}
