using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Collections.Concurrent;
using Serilog;

namespace LorroNex.Client.Middleware.Traffic;

/// <summary>
/// Traffic Rule Engine — firewall rule evaluation engine
/// 
/// Rule matching algorithm:
/// 1. Rules sorted by priority ascending, first match wins
/// 2. Source IP matching: parse CIDR, check whether packet's source IP falls within the range
/// 3. Destination IP matching: parse CIDR, check whether packet's destination IP falls within the range
/// 4. Protocol matching: tcp (6), udp (17), icmp (1) or "all"/wildcard
/// 5. Port matching: check whether destination port equals the specified port
/// 6. Default: allow
///
/// Performance optimizations:
/// - Cache IP address bytes to avoid repeated parsing
/// - Pre-compile CIDR masks once per rule update
/// </summary>
public class TrafficRuleEngine : ITrafficRuleEngine
{
    /// <summary>
    /// Pre-sorted enabled rules by priority ascending, first match wins.
    /// Replaced atomically via reference assignment — no locking needed for reads.
    /// </summary>
    private volatile List<CompiledRule> _compiledRules = [];

    private volatile int _totalRuleCount;
    private volatile string _rulesHash = string.Empty;
    private string _compileHash = string.Empty;
    private readonly object _updateLock = new();

    // IP address byte cache — avoids repeated parsing
    private static readonly ConcurrentDictionary<string, byte[]> IpCache = new();

    // CIDR object cache
    private static readonly ConcurrentDictionary<string, CompiledCidr?> CidrCache = new();

    // Stats counters
    private long _outboundBlocked;
    private long _outboundAllowed;
    private long _inboundBlocked;
    private long _inboundAllowed;

    /// <inheritdoc />
    public void UpdateRules(List<TrafficRuleEntry> rules)
    {
        // A null list is treated as an empty rule set, so it clears the rules instead of being
        // ignored.
        if (rules == null)
            rules = [];

        lock (_updateLock)
        {
            // The compile hash covers every field, including Name and Enabled, and is built over a
            // sorted copy. Renaming or toggling a rule forces a recompile, but reordering the
            // input does not.
            var newCompileHash = ComputeCompileHash(rules);
            if (newCompileHash == _compileHash)
            {
                // Only the first 8 characters of the hash are logged.
                Log.Debug("TrafficRuleEngine: Rules unchanged (hash={Hash}), skipping update",
                    newCompileHash.Length >= 8 ? newCompileHash[..8] : newCompileHash);
                return;
            }

            // Compile all enabled rules upfront; malformed CIDR entries
            // are skipped inside CompiledRule's constructor.
            var compiled = rules
                .Where(r => r.Enabled)
                .OrderBy(r => r.Priority)
                .ThenBy(r => r.Id)
                .Select(r => new CompiledRule(r))
                .ToList();

            // The list is fully built before it is published. Readers see either the old list or
            // the new one, never a partial one.
            _compiledRules = compiled;
            // This count includes disabled rules, while _compiledRules holds only enabled ones.
            _totalRuleCount = rules.Count;
            _compileHash = newCompileHash;
            // This hash omits Name and Enabled, so it can stay the same across updates that the
            // compile hash treats as changes.
            _rulesHash = ComputeRulesHash(rules);

            Log.Information(
                "TrafficRuleEngine: Updated rules, {TotalCount} total, {ActiveCount} active, hash={Hash}",
                rules.Count, compiled.Count,
                _rulesHash.Length >= 8 ? _rulesHash[..8] : _rulesHash);
        }
    }

    /// <inheritdoc />
    public List<TrafficRuleEntry> GetCurrentRules()
    {
        // Only enabled rules come back, since disabled ones are never compiled. The CIDR and
        // protocol texts are the original strings, not normalised forms.
        return _compiledRules.Select(r => new TrafficRuleEntry
        {
            Id = r.Id,
            Name = r.Name,
            Action = r.Action.ToString().ToLowerInvariant(),
            Priority = r.Priority,
            SourceCidr = r.SourceCidrText,
            DestinationCidr = r.DestinationCidrText,
            Protocol = r.ProtocolText,
            DestinationPort = r.DestinationPort,
            Enabled = r.Enabled,
        }).ToList();
    }

    /// <inheritdoc />
    public string GetCurrentRulesHash() => _rulesHash;

    /// <inheritdoc />
    public TrafficRuleAction EvaluatePacket(string sourceIp, string destinationIp, int protocol, int destinationPort)
    {
        // The reference is read once so a concurrent UpdateRules cannot swap the list partway
        // through the loop.
        var rules = _compiledRules;

        var srcIpBytes = ParseIpToBytes(sourceIp);
        var dstIpBytes = ParseIpToBytes(destinationIp);

        for (int i = 0; i < rules.Count; i++)
        {
            var rule = rules[i];

            // An empty matcher list means any source.
            if (rule.SourceCidr.Count > 0 && !rule.SourceCidr.Any(c => c.Contains(srcIpBytes)))
                continue;

            if (rule.DestinationCidr.Count > 0 && !rule.DestinationCidr.Any(c => c.Contains(dstIpBytes)))
                continue;

            // A ProtocolNumber of -1 never equals a packet protocol, so a rule with an unknown
            // protocol name is skipped.
            if (!rule.MatchAllProtocols && rule.ProtocolNumber.HasValue &&
                rule.ProtocolNumber.Value != protocol)
                continue;

            if (rule.DestinationPort.HasValue && rule.DestinationPort.Value != destinationPort)
                continue;

            return rule.Action;
        }

        // Default-allow — no matching rules means unrestricted traffic (current behavior)
        return TrafficRuleAction.Allow;
    }

    /// <inheritdoc />
    public TrafficRuleAction EvaluateOutboundPacket(string sourceIp, string destinationIp, int protocol, int destinationPort)
    {
        var action = EvaluatePacket(sourceIp, destinationIp, protocol, destinationPort);
        // Both Deny and Drop are counted as blocked.
        if (action != TrafficRuleAction.Allow)
            Interlocked.Increment(ref _outboundBlocked);
        else
            Interlocked.Increment(ref _outboundAllowed);
        return action;
    }

    /// <inheritdoc />
    public TrafficRuleAction EvaluateInboundPacket(string sourceIp, string destinationIp, int protocol, int destinationPort)
    {
        var action = EvaluatePacket(sourceIp, destinationIp, protocol, destinationPort);
        if (action != TrafficRuleAction.Allow)
            Interlocked.Increment(ref _inboundBlocked);
        else
            Interlocked.Increment(ref _inboundAllowed);
        return action;
    }

    /// <inheritdoc />
    public TrafficRuleStats GetStats()
    {
        return new TrafficRuleStats
        {
            OutboundBlocked = Interlocked.Read(ref _outboundBlocked),
            OutboundAllowed = Interlocked.Read(ref _outboundAllowed),
            InboundBlocked = Interlocked.Read(ref _inboundBlocked),
            InboundAllowed = Interlocked.Read(ref _inboundAllowed),
            ActiveRules = GetCurrentRules(),
            RulesHash = _rulesHash
        };
    }

    /// <inheritdoc />
    public void ResetStats()
    {
        Interlocked.Exchange(ref _outboundBlocked, 0);
        Interlocked.Exchange(ref _outboundAllowed, 0);
        Interlocked.Exchange(ref _inboundBlocked, 0);
        Interlocked.Exchange(ref _inboundAllowed, 0);
    }

    /// <summary>
    /// Parse IP string to byte array — cached to avoid repeated parsing
    /// </summary>
    private static byte[] ParseIpToBytes(string ipAddress)
    {
        // Empty or unparseable input returns an empty array, and it is not cached, so it is parsed
        // again on every call.
        if (string.IsNullOrEmpty(ipAddress))
            return [];

        // Check cache first
        if (IpCache.TryGetValue(ipAddress, out var cachedBytes))
            return cachedBytes;

        if (!IPAddress.TryParse(ipAddress, out var ip))
            return [];

        var bytes = ip.GetAddressBytes();

        // Cap cache size to prevent unbounded growth
        if (IpCache.Count > 10000)
            IpCache.Clear();

        // The cache is static and shared by every engine instance. When it exceeds 10000 entries
        // it is cleared wholesale rather than trimmed.
        IpCache[ipAddress] = bytes;
        return bytes;
    }

    private static string ComputeRulesHash(List<TrafficRuleEntry> rules)
    {
        // An empty rule set hashes to "", the same value as before any update.
        if (rules.Count == 0)
            return string.Empty;

        var sb = new StringBuilder();
        bool first = true;
        // Ordinal Id ordering keeps the hash independent of culture and input order.
        foreach (var rule in rules.OrderBy(r => r.Priority).ThenBy(r => r.Id, StringComparer.Ordinal))
        {
            if (!first)
                sb.Append('\n');
            first = false;

            var actionStr = (rule.Action ?? string.Empty).ToLowerInvariant();
            var proto = string.IsNullOrEmpty(rule.Protocol) ? "all" : rule.Protocol.ToLowerInvariant();
            var dstPortStr = rule.DestinationPort is > 0
                ? rule.DestinationPort.Value.ToString(System.Globalization.CultureInfo.InvariantCulture) : string.Empty;

            sb.Append(rule.Id ?? string.Empty)
              .Append('|').Append(rule.Priority)
              .Append('|').Append(actionStr)
              .Append('|').Append(rule.SourceCidr ?? string.Empty)
              .Append('|').Append(rule.DestinationCidr ?? string.Empty)
              .Append('|') // reserved
              .Append('|').Append(dstPortStr)
              .Append('|').Append(proto);
        }

        var bytes = System.Security.Cryptography.SHA256.HashData(System.Text.Encoding.UTF8.GetBytes(sb.ToString()));
        return Convert.ToHexString(bytes).ToLowerInvariant();
    }

    private static string ComputeCompileHash(List<TrafficRuleEntry> rules)
    {
        // "empty" differs from the initial "" _compileHash, so the first update with no rules is
        // still applied.
        if (rules.Count == 0) return "empty";
        using var sha = SHA256.Create();
        using var ms = new MemoryStream();
        using var bw = new BinaryWriter(ms);
        foreach (var r in rules.OrderBy(r2 => r2.Priority).ThenBy(r2 => r2.Id))
        {
            // BinaryWriter length-prefixes strings, so field boundaries cannot blur. Null and ""
            // still hash alike, as do a null port and 0.
            bw.Write(r.Id ?? "");
            bw.Write(r.Name ?? "");
            bw.Write(r.Action ?? "");
            bw.Write(r.Priority);
            bw.Write(r.SourceCidr ?? "");
            bw.Write(r.DestinationCidr ?? "");
            bw.Write(r.Protocol ?? "");
            bw.Write(r.DestinationPort ?? 0);
            bw.Write(r.Enabled);
        }
        bw.Flush();
        // Uppercase hex; this hash is only compared with earlier values of itself.
        return Convert.ToHexString(sha.ComputeHash(ms.ToArray()));
    }
}
