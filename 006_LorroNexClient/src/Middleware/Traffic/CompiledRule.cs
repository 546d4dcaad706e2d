using System.Net;

namespace LorroNex.Client.Middleware.Traffic;

/// <summary>
/// Pre-compiled traffic rule with parsed CIDR and protocol matchers.
/// Immutable once created — safe for concurrent reads without locking.
/// </summary>
internal sealed class CompiledRule
{
    public string Id { get; }
    public string Name { get; }
    public TrafficRuleAction Action { get; }
    public int Priority { get; }
    public List<CompiledCidr> SourceCidr { get; }
    public List<CompiledCidr> DestinationCidr { get; }
    public int? ProtocolNumber { get; }
    public bool MatchAllProtocols { get; }
    public int? DestinationPort { get; }
    public bool Enabled { get; }

    // Original text, preserved for round-trip serialization in GetCurrentRules
    public string? SourceCidrText { get; }
    public string? DestinationCidrText { get; }
    public string? ProtocolText { get; }

    public CompiledRule(TrafficRuleEntry entry)
    {
        Id = entry.Id;
        Name = entry.Name;
        Priority = entry.Priority;
        SourceCidrText = entry.SourceCidr;
        DestinationCidrText = entry.DestinationCidr;
        ProtocolText = entry.Protocol;
        Enabled = entry.Enabled;

        // Matching is case-insensitive, and null or unrecognised text compiles to Allow: "DENY"
        // gives Deny, "reject" gives Allow.
        Action = entry.Action?.ToLowerInvariant() switch
        {
            "deny" => TrafficRuleAction.Deny,
            "drop" => TrafficRuleAction.Drop,
            _ => TrafficRuleAction.Allow
        };

        SourceCidr = CompileCidrList(entry.SourceCidr);
        DestinationCidr = CompileCidrList(entry.DestinationCidr);

        if (string.IsNullOrEmpty(entry.Protocol) || entry.Protocol.Equals("all", StringComparison.OrdinalIgnoreCase))
        {
            MatchAllProtocols = true;
            ProtocolNumber = null;
        }
        else
        {
            MatchAllProtocols = false;
            // Unknown protocol names compile to -1, which never matches a packet
            ProtocolNumber = entry.Protocol.ToLowerInvariant() switch
            {
                "tcp" => 6,
                "udp" => 17,
                "icmp" => 1,
                "icmpv6" or "icmp6" => 58,
                _ => int.TryParse(entry.Protocol, out var number) && number is >= 0 and <= 255 ? number : -1
            };
        }

        // Zero or a negative port compiles to null, which matches any destination port.
        DestinationPort = entry.DestinationPort is > 0 ? entry.DestinationPort.Value : null;
    }

    private static List<CompiledCidr> CompileCidrList(string? cidrText)
    {
        // A null or empty list means "any address", because EvaluatePacket skips the address check
        // when the list is empty.
        if (string.IsNullOrEmpty(cidrText)) return [];
        var compiled = cidrText
            .Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
            .Select(CompileCidr)
            .Where(c => c != null)
            .Cast<CompiledCidr>()
            .ToList();
        if (compiled.Count == 0)
        {
            // Text with no usable entry must not widen to "any address": an empty matcher never
            // matches.
            compiled.Add(new CompiledCidr([], [], false));
        }
        return compiled;
    }

    // CIDR parsing + pre-masking vary per IP family:
    //   - IPv4/IPv6 → specific prefix length (0..32 or 0..128)
    //   - Plain address without prefix → single host (/32 or /128)
    //   - Malformed input → null (skipped at compile time)
    private static CompiledCidr? CompileCidr(string cidr)
    {
        try
        {
            var parts = cidr.Split('/');
            if (parts.Length > 2) return null;

            if (!IPAddress.TryParse(parts[0], out var network)) return null;
            int prefixLength = 0;
            if (parts.Length == 2 && !int.TryParse(parts[1], out prefixLength)) return null;

            var networkBytes = network.GetAddressBytes();
            bool isIpv6 = networkBytes.Length == 16;
            int maxPrefix = isIpv6 ? 128 : 32;
            if (parts.Length == 1) prefixLength = maxPrefix;

            if (prefixLength < 0 || prefixLength > maxPrefix) return null;
            // Defensive: should never happen, but CompiledCidr requires 4 or 16 bytes.
            if (!isIpv6 && networkBytes.Length != 4) return null;

            var mask = new byte[networkBytes.Length];
            // Example: /20 gives fullBytes 2 and remainingBits 4, so the mask is 255.255.240.0.
            int fullBytes = prefixLength / 8;
            int remainingBits = prefixLength % 8;

            for (int i = 0; i < fullBytes && i < mask.Length; i++)
                mask[i] = 0xFF;
            if (remainingBits > 0 && fullBytes < mask.Length)
                mask[fullBytes] = (byte)(0xFF << (8 - remainingBits));

            // Pre-mask network address so Contains can do a simple AND + compare
            var maskedNetwork = new byte[networkBytes.Length];
            for (int i = 0; i < networkBytes.Length; i++)
                maskedNetwork[i] = (byte)(networkBytes[i] & mask[i]);

            return new CompiledCidr(maskedNetwork, mask, isIpv6);
        }
        catch
        {
            return null;
        }
    }
}
