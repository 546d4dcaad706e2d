/*
 * Holds one update check's outcome: whether an update exists, both versions, where to download it,
 * and whether it is forced.
 */
namespace LorroNex.Client.Services;

/// <summary>
/// Result of IClientUpdateService.CheckForUpdatesAsync.
/// </summary>
public class UpdateCheckResult
{
    public bool UpdateAvailable { get; set; }
    public string CurrentVersion { get; set; } = string.Empty;
    public string? LatestVersion { get; set; }
    public string? DownloadUrl { get; set; }
    public bool IsForced { get; set; }
}
