/*
 * Keeps a copy of the config file's text and its last-write time, so a poller can tell when the
 * file was edited outside the service. The constructor takes the first snapshot. Callers poll
 * HasChanged and must call UpdateSnapshot after handling a change, because HasChanged never
 * refreshes the snapshot and would keep reporting the same change.
 */
using Serilog;
using LorroNex.Client.Services;

namespace LorroNex.Service.Core.Services;

/// <summary>
/// Local snapshot of config.json, used to poll for out-of-band edits.
/// </summary>
public class FileConfigCache
{
    private readonly IConfigService _configService;
    private string? _cachedContent;
    private DateTime _lastWriteTime;

    public FileConfigCache(IConfigService configService)
    {
        _configService = configService;
        UpdateSnapshot();
    }

    /// <summary>True when config.json on disk differs from the cached snapshot.</summary>
    public bool HasChanged()
    {
        try
        {
            var configPath = _configService.ConfigPath;
            if (!File.Exists(configPath)) return false;

            // The timestamp is a cheap first filter, and the content comparison then ignores
            // writes that leave the text unchanged. If the file was missing at construction, the
            // snapshot is null, so the file's later appearance reads as a change.
            if (File.GetLastWriteTimeUtc(configPath) != _lastWriteTime)
            {
                var content = File.ReadAllText(configPath);
                return content != _cachedContent;
            }
            return false;
        }
        catch
        {
            return false;
        }
    }

    /// <summary>Refresh the snapshot.</summary>
    public void UpdateSnapshot()
    {
        try
        {
            var configPath = _configService.ConfigPath;
            if (File.Exists(configPath))
            {
                _cachedContent = File.ReadAllText(configPath);
                _lastWriteTime = File.GetLastWriteTimeUtc(configPath);
            }
        }
        catch (Exception ex)
        {
            Log.Debug(ex, "AutoConnect: failed to read config file snapshot");
        }
    }
}
