/*
 * Keeps one ordered list of control-plane entry URLs, built from config, and tracks the health of
 * each URL, so that registration, probing and config fetch all draw from the same list.
 * BuildCandidates merges the configured servers, sorted by priority and then by descending weight,
 * with the single ServerUrl as a last entry. Blanks and duplicates are dropped after trimming.
 * RankCandidatesAsync removes URLs in cooldown when high availability is enabled, then moves the
 * current or preferred URL to the front. ReportSuccess and ReportFailure update per-URL state
 * under a lock. ReportSuccess also records the current URL, which is mirrored into
 * ControlPlaneRuntime.
 */
namespace LorroNex.Client.Services;

using System.Collections.Concurrent;
using LorroNex.Client.Models.Config;

/// <summary>
/// 控制面入口目录与健康状态记录：确保注册、探活、配置拉取使用同一组入口。
/// </summary>
public sealed class ControlPlaneEndpointSelector : IControlPlaneEndpointSelector
{
    private const int MinCooldownBaseSeconds = 15;
    private const int MaxCooldownSeconds = 300;
    private const int MaxCooldownDoublingSteps = 4;

    private readonly IConfigService _configService;
    private readonly Func<DateTime> _utcNow;
    private string? _current;
    /// <summary>
    /// Keyed by normalized URL, compared case-insensitively. Entries are created lazily through
    /// GetOrAdd and are removed only by Reset.
    /// </summary>
    private readonly ConcurrentDictionary<string, EndpointState> _states = new(StringComparer.OrdinalIgnoreCase);

    public ControlPlaneEndpointSelector(IConfigService configService, Func<DateTime>? utcNow = null)
    {
        _configService = configService ?? throw new ArgumentNullException(nameof(configService));
        _utcNow = utcNow ?? (() => DateTime.UtcNow);
    }

    public string? CurrentServerUrl => Volatile.Read(ref _current);

    public IReadOnlyList<ControlServerConfig> BuildCandidates()
    {
        var control = _configService.Config?.Control;
        var seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        var result = new List<ControlServerConfig>();

        void append(ControlServerConfig? cfg, int fallbackPriority)
        {
            if (cfg == null) return;
            var u = Normalize(cfg.Url);
            if (u.Length == 0) return;
            // Duplicates are compared after normalization, so the first occurrence wins. A sorted
            // Servers entry therefore beats a ServerUrl with the same address.
            if (!seen.Add(u)) return;
            result.Add(new ControlServerConfig
            {
                Url = u,
                Priority = cfg.Priority == 0 && fallbackPriority != 0 ? fallbackPriority : cfg.Priority,
                Weight = cfg.Weight,
                HealthCheckEndpoint = string.IsNullOrWhiteSpace(cfg.HealthCheckEndpoint)
                    ? "/health" : cfg.HealthCheckEndpoint,
                Region = string.IsNullOrWhiteSpace(cfg.Region) ? "default" : cfg.Region
            });
        }

        if (control?.Servers is { Count: > 0 })
        {
            foreach (var s in control.Servers.OrderBy(s => s.Priority).ThenByDescending(s => s.Weight))
            {
                append(s, 0);
            }
        }

        // ServerUrl is appended last with int.MaxValue priority, making it the final fallback. It
        // is skipped when it matches a Servers entry.
        append(new ControlServerConfig { Url = control?.ServerUrl ?? string.Empty, Priority = int.MaxValue }, int.MaxValue);
        return result;
    }

    public Task<IReadOnlyList<ControlServerConfig>> RankCandidatesAsync(CancellationToken cancellationToken = default)
        => RankCandidatesAsync(preferredUrl: null, cancellationToken);

    /// <summary>
    /// 按当前健康状态排序入口列表。<paramref name="preferredUrl"/> 非空时，将该入口前置（仍受 cooldown 约束）。
    /// </summary>
    public Task<IReadOnlyList<ControlServerConfig>> RankCandidatesAsync(string? preferredUrl, CancellationToken cancellationToken = default)
    {
        cancellationToken.ThrowIfCancellationRequested();

        var ranked = RankByConfig(cancellationToken);

        if (string.IsNullOrWhiteSpace(preferredUrl))
        {
            return Task.FromResult<IReadOnlyList<ControlServerConfig>>(ranked);
        }

        var preferred = Normalize(preferredUrl);
        if (preferred.Length == 0)
        {
            return Task.FromResult<IReadOnlyList<ControlServerConfig>>(ranked);
        }

        var idx = ranked.FindIndex(c => UrlEquals(c.Url, preferred));
        if (idx >= 0)
        {
            // At index 0 the list is already in the right order and is returned unchanged.
            if (idx > 0)
            {
                var entry = ranked[idx];
                ranked.RemoveAt(idx);
                ranked.Insert(0, entry);
            }
            return Task.FromResult<IReadOnlyList<ControlServerConfig>>(ranked);
        }

        // The preferred URL is configured but missing from the ranking because it is cooling down,
        // so the ranking is returned without it and cooldown still applies.
        if (BuildCandidates().Any(c => UrlEquals(c.Url, preferred)))
        {
            return Task.FromResult<IReadOnlyList<ControlServerConfig>>(ranked);
        }

        // A preferred URL unknown to config replaces the whole list as the only candidate, with
        // the default health path and region.
        return Task.FromResult<IReadOnlyList<ControlServerConfig>>(new List<ControlServerConfig>
        {
            new ControlServerConfig
            {
                Url = preferred,
                Priority = 0,
                Weight = 1,
                HealthCheckEndpoint = "/health",
                Region = "default"
            }
        });
    }

    private List<ControlServerConfig> RankByConfig(CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();

        var candidates = BuildCandidates();
        var ha = _configService.Config?.Control?.HighAvailability;
        // With zero or one candidate, or with HA off, the config order is returned and cooldowns
        // are ignored.
        if (candidates.Count <= 1 || ha is not { Enabled: true })
        {
            return candidates.ToList();
        }

        var now = _utcNow();
        // A never-failed endpoint has CooldownUntilUtc at DateTime.MinValue, so it is eligible.
        // GetState creates a state entry for every candidate it checks.
        var eligible = candidates.Where(c => GetState(c.Url).CooldownUntilUtc <= now).ToList();

        if (eligible.Count == 0)
        {
            // When every endpoint is cooling, they are ordered by earliest expiry, so callers
            // still get something to try instead of an empty list.
            var fallback = candidates.OrderBy(c => GetState(c.Url).CooldownUntilUtc).ToList();
            Serilog.Log.Warning("[Failover] 全部控制面入口均处于冷却，按最早恢复顺序重试: {Servers}",
                string.Join(" -> ", fallback.Select(c => c.Url)));
            return fallback;
        }

        // The last successful URL is kept first, so a healthy connection is not switched away
        // from.
        var current = CurrentServerUrl;
        if (!string.IsNullOrEmpty(current))
        {
            var idx = eligible.FindIndex(c => UrlEquals(c.Url, current));
            if (idx > 0)
            {
                var entry = eligible[idx];
                eligible.RemoveAt(idx);
                eligible.Insert(0, entry);
            }
        }

        return eligible;
    }

    public void ReportSuccess(string serverUrl)
    {
        var url = Normalize(serverUrl);
        if (url.Length == 0) return;

        var state = _states.GetOrAdd(url, _ => new EndpointState());
        lock (state)
        {
            state.ConsecutiveFailures = 0;
            state.CooldownUntilUtc = DateTime.MinValue;
            state.LastError = null;
        }

        // The previous value is read before the write, so a switch is logged only when the URL
        // changes. The first success, when previous is null, logs nothing.
        var previous = Volatile.Read(ref _current);
        Volatile.Write(ref _current, url);
        ControlPlaneRuntime.ActiveServerUrl = url;

        if (!string.IsNullOrEmpty(previous) && !UrlEquals(previous, url))
        {
            Serilog.Log.Information("[Failover] 控制面当前入口已切换: {Previous} -> {Current}", previous, url);
        }
    }

    public void ReportFailure(string serverUrl, string? reason = null)
    {
        var url = Normalize(serverUrl);
        if (url.Length == 0) return;

        var ha = _configService.Config?.Control?.HighAvailability;
        // The threshold is at least 1 and defaults to 3. The interval defaults to 10 and is raised
        // to at least 15.
        var threshold = Math.Max(1, ha?.HealthCheckFailureThreshold ?? 3);
        var interval = Math.Max(MinCooldownBaseSeconds, ha?.HealthCheckIntervalSeconds ?? 10);
        var state = _states.GetOrAdd(url, _ => new EndpointState());

        int failures;
        TimeSpan cooldownApplied = TimeSpan.Zero;
        lock (state)
        {
            state.ConsecutiveFailures++;
            failures = state.ConsecutiveFailures;
            state.LastError = reason;
            // Below the threshold only the count and LastError change. No cooldown is set, and
            // cooldownApplied stays zero, so nothing is logged.
            if (failures >= threshold)
            {
                // With threshold 3 and interval 15, failures 3 to 7 give 15, 30, 60, 120 and 240s,
                // and later failures stay at 240s. With interval 20, the 7th failure gives 320s,
                // which is clipped to 300.
                var exponent = Math.Min(failures - threshold, MaxCooldownDoublingSteps);
                var baseCooldown = interval * Math.Pow(2, exponent);
                var seconds = Math.Min(MaxCooldownSeconds, baseCooldown);
                cooldownApplied = TimeSpan.FromSeconds(seconds);
                state.CooldownUntilUtc = _utcNow() + cooldownApplied;
            }
        }

        if (cooldownApplied > TimeSpan.Zero)
        {
            Serilog.Log.Warning(
                "[Failover] 控制面入口 {Server} 连续失败 {Count} 次，冷却 {Seconds:F0}s（原因：{Reason}）",
                url, failures, cooldownApplied.TotalSeconds, reason ?? "unknown");
        }
    }

    /// <summary>
    /// Clears all health records and the current URL, including the process-wide copy.
    /// </summary>
    public void Reset()
    {
        _states.Clear();
        Volatile.Write(ref _current, null);
        ControlPlaneRuntime.ActiveServerUrl = null;
    }

    private EndpointState GetState(string url) => _states.GetOrAdd(Normalize(url), _ => new EndpointState());

    private static string Normalize(string? url)
        => string.IsNullOrWhiteSpace(url) ? string.Empty : url.Trim().TrimEnd('/');

    private static bool UrlEquals(string? a, string? b)
        => string.Equals(Normalize(a), Normalize(b), StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Mutable fields are guarded by locking the instance itself.
    /// </summary>
    private sealed class EndpointState
    {
        public int ConsecutiveFailures;
        public DateTime CooldownUntilUtc = DateTime.MinValue;
        public string? LastError;
    }
}
