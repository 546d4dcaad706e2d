/*
 * Event data carrying the old and new configuration version strings for a sync.
 */
namespace LorroNex.Client.Models;

public class ConfigSyncEventArgs : EventArgs
{
    public string OldVersion { get; set; } = string.Empty;

    public string NewVersion { get; set; } = string.Empty;
}
