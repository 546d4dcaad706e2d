/*
 * Keeps one endpoint list in ControlPlaneConfig.Servers that holds both user-entered entries and
 * server-pushed entries marked Source "server". Apply replaces the previous server entries with
 * the pushed set and keeps user entries in front. ClearServerEntries drops server entries, and
 * ParseUserInput and FormatUserInput convert between text and user entries. URLs are compared
 * after Normalize and without regard to case, and both bool methods report whether Servers really
 * changed.
 */
using LorroNex.Client.Models.Config;
using LorroNex.Coordination.V1;

namespace LorroNex.Client.Services;

/// <summary>
/// 控制面端点合并帮助类
/// </summary>
public static class ControlPlaneEndpointMerge
{
    /// <summary>
    /// 端点列表容量上限
    /// </summary>
    public const int MaxEndpoints = 8;

    /// <summary>
    /// 将服务器推送的端点合并到本地配置（用户端点优先，服务器端点次之）
    /// </summary>
    public static bool Apply(ControlPlaneConfig control, IEnumerable<ControlServerInfo> pushed)
    {
        if (control == null || pushed == null)
        {
            return false;
        }

        var incoming = new List<ControlServerConfig>();
        var seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        foreach (var info in pushed)
        {
            // The first occurrence of a normalized URL wins, and a null info gives null here, so
            // info is non-null past this check.
            var normalized = Normalize(info?.Url);
            if (normalized == null || !seen.Add(normalized))
            {
                continue;
            }

            // A weight of zero or less becomes 1, and a blank region becomes "default".
            incoming.Add(new ControlServerConfig
            {
                Url = normalized,
                Priority = info!.Priority,
                Weight = info.Weight > 0 ? info.Weight : 1,
                Region = string.IsNullOrWhiteSpace(info.Region) ? "default" : info.Region.Trim(),
                Source = "server"
            });
        }

        // An empty or fully invalid push leaves the existing server entries in place, and only
        // ClearServerEntries removes them.
        if (incoming.Count == 0)
        {
            return false;
        }

        var before = Describe(control.Servers);

        // Any entry whose Source is not "server", including a null Source, counts as a user entry.
        // User entries with unusable URLs are dropped here.
        var userEntries = control.Servers
            .Where(s => !IsServerEntry(s))
            .Where(s => Normalize(s.Url) != null)
            .ToList();

        var userSet = new HashSet<string>(
            userEntries.Select(s => Normalize(s.Url)!),
            StringComparer.OrdinalIgnoreCase);

        var merged = new List<ControlServerConfig>();
        merged.AddRange(userEntries);

        foreach (var entry in incoming)
        {
            // The cap counts user entries too, so with 8 user entries no server entry fits. User
            // entries are never trimmed, even past 8.
            if (merged.Count >= MaxEndpoints)
            {
                break;
            }

            // A pushed URL that matches a user URL is skipped, so the user's priority and weight
            // win.
            if (userSet.Contains(entry.Url))
            {
                continue;
            }

            merged.Add(entry);
        }

        control.Servers = merged;
        // Pushing the same URLs with the same settings gives an identical string and false, while
        // a change in order counts as a change.
        return Describe(control.Servers) != before;
    }

    /// <summary>
    /// 清除服务器推送条目（保留所有用户条目）
    /// </summary>
    public static bool ClearServerEntries(ControlPlaneConfig control)
    {
        if (control == null)
        {
            return false;
        }

        var kept = control.Servers.Where(s => !IsServerEntry(s)).ToList();
        // Equal counts mean there were no server entries, so the list is left unreplaced.
        if (kept.Count == control.Servers.Count)
        {
            return false;
        }

        control.Servers = kept;
        return true;
    }

    /// <summary>
    /// 解析用户输入的端点文本（按行/逗号/分号及全角逗号、分号分隔）
    /// </summary>
    public static EndpointInputParseResult ParseUserInput(string? text)
    {
        var entries = new List<ControlServerConfig>();
        if (string.IsNullOrWhiteSpace(text))
        {
            return EndpointInputParseResult.Ok(entries);
        }

        var seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        var parts = text.Split(new[] { '\n', '\r', ',', ';', '，', '；' }, StringSplitOptions.RemoveEmptyEntries);
        var priority = 0;
        foreach (var raw in parts)
        {
            var trimmed = raw.Trim();
            if (trimmed.Length == 0)
            {
                continue;
            }

            var normalized = Normalize(trimmed);
            if (normalized == null || !HasHttpScheme(normalized))
            {
                return EndpointInputParseResult.Invalid(trimmed);
            }

            // Duplicates are skipped before the cap check, so repeats do not count toward the 8.
            if (!seen.Add(normalized))
            {
                continue;
            }

            // A ninth distinct URL returns TooMany and discards what was parsed so far.
            if (entries.Count >= MaxEndpoints)
            {
                return EndpointInputParseResult.TooMany();
            }

            // Priorities start at 0 and follow input order, counting only the entries kept.
            entries.Add(new ControlServerConfig
            {
                Url = normalized,
                Priority = priority++,
                Weight = 1,
                Source = "user"
            });
        }

        return EndpointInputParseResult.Ok(entries);
    }

    /// <summary>
    /// 将用户端点条目格式化为多行文本
    /// </summary>
    public static string FormatUserInput(IEnumerable<ControlServerConfig> servers)
    {
        if (servers == null)
        {
            return string.Empty;
        }

        // Output is normalized with one URL per line, and invalid entries are left out, so parsing
        // it again gives the same URLs.
        return string.Join(Environment.NewLine, servers.Where(s => !IsServerEntry(s)).Select(s => Normalize(s.Url) ?? "").Where(u => !string.IsNullOrEmpty(u)));
    }

    private static bool HasHttpScheme(string url)
    {
        return url.StartsWith("http://", StringComparison.OrdinalIgnoreCase)
            || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase);
    }

    private static bool IsServerEntry(ControlServerConfig? entry)
    {
        return string.Equals(entry?.Source, "server", StringComparison.OrdinalIgnoreCase);
    }

    private static string? Normalize(string? raw)
    {
        if (string.IsNullOrWhiteSpace(raw))
        {
            return null;
        }

        var trimmed = raw.Trim().TrimEnd('/');
        if (trimmed.Length == 0)
        {
            return null;
        }

        // The Uri is only a check, and the trimmed input is what is returned, so its case and form
        // are kept.
        if (!Uri.TryCreate(trimmed, UriKind.Absolute, out _))
        {
            return null;
        }

        return trimmed;
    }

    private static string Describe(IEnumerable<ControlServerConfig> servers)
    {
        // Invalid URLs fall back to the raw text, so they still affect the before and after
        // comparison.
        return string.Join("|", servers.Select(s => $"{Normalize(s.Url) ?? s.Url}#{s.Priority}#{s.Weight}#{s.Source}"));
    }
}
