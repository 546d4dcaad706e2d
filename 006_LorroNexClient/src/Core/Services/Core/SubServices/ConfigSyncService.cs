/*
 * Converts protobuf traffic rules into engine entries and replaces the traffic rule engine's whole
 * rule set with them. After a successful update it bumps a version counter and raises
 * OnConfigUpdated with the new value. Any exception from conversion or from the engine is logged
 * and swallowed, so the version and the event only advance when the update succeeds.
 * PushLocalConfigAsync always returns true.
 */
using Google.Protobuf.Collections;
using Serilog;
using LorroNex.Client.Middleware.Traffic;
using LorroNex.Client.Services;
using LorroNex.Coordination.V1;

namespace LorroNex.Client.Core.Services.Core.SubServices;

public sealed class ConfigSyncService : IConfigSyncService
{
    private readonly IConfigService _configService;
    private readonly ITrafficRuleEngine _trafficRuleEngine;
    /// <summary>
    /// Version counter starting at 0, raised by one per applied rule set; read through Interlocked
    /// so a 64-bit read cannot tear on 32-bit runtimes.
    /// </summary>
    private long _currentConfigVersion;

    public event Action<long>? OnConfigUpdated;

    public long CurrentConfigVersion => Interlocked.Read(ref _currentConfigVersion);

    public ConfigSyncService(IConfigService configService, ITrafficRuleEngine trafficRuleEngine)
    {
        _configService = configService ?? throw new ArgumentNullException(nameof(configService));
        _trafficRuleEngine = trafficRuleEngine ?? throw new ArgumentNullException(nameof(trafficRuleEngine));
    }

    public async Task SyncFromServerAsync(CancellationToken ct = default)
    {
        lock (_syncLock) { }
        Log.Debug("ConfigSyncService: SyncFromServerAsync invoked");
        await Task.CompletedTask;
    }

    public async Task<bool> PushLocalConfigAsync(CancellationToken ct = default)
    {
        Log.Debug("ConfigSyncService: PushLocalConfigAsync invoked");
        await Task.CompletedTask;
        return true;
    }

    private readonly object _syncLock = new();

    /// <summary>
    /// A null list still reaches the engine as an empty list, so it clears all rules rather than
    /// keeping the old ones. Actions are lowercased and an empty action becomes "allow", e.g.
    /// "DENY" gives "deny" and "" gives "allow"; null strings become empty strings.
    /// </summary>
    public void SyncTrafficRules(RepeatedField<TrafficRuleInfo>? trafficRules, string? serverRulesHash = null)
    {
        try
        {
            var entries = new List<TrafficRuleEntry>();
            if (trafficRules != null)
            {
                foreach (var rule in trafficRules)
                {
                    entries.Add(new TrafficRuleEntry
                    {
                        Id = rule.Id ?? string.Empty,
                        Name = rule.Name ?? string.Empty,
                        Action = string.IsNullOrEmpty(rule.Action) ? "allow" : rule.Action.ToLowerInvariant(),
                        SourceCidr = rule.SourceCidr ?? string.Empty,
                        DestinationCidr = rule.DestinationCidr ?? string.Empty,
                        Protocol = rule.Protocol ?? string.Empty,
                        DestinationPort = rule.DestinationPort,
                        Priority = rule.Priority,
                        Enabled = rule.Enabled
                    });
                }
            }

            // This runs before the version bump, so an exception here leaves the version and event
            // untouched.
            _trafficRuleEngine.UpdateRules(entries);
            Log.Information("ConfigSyncService: applied {Count} traffic rules (hash={Hash})", entries.Count, serverRulesHash ?? "n/a");

            // The event passes the counter after the increment, e.g. the first successful sync
            // reports 1.
            System.Threading.Interlocked.Increment(ref _currentConfigVersion);
            OnConfigUpdated?.Invoke(_currentConfigVersion);
        }
        catch (Exception ex)
        {
            Log.Error(ex, "ConfigSyncService: failed to sync traffic rules");
        }
    }
}
