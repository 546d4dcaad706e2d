namespace LorroNex.Client.Services;

/// <summary>
/// 对端可达性状态
/// </summary>
public enum PeerAvailabilityStatus
{
    /// <summary>
    /// Unknown is 0, so an unset value reads as Unknown rather than Offline.
    /// </summary>
    Unknown,
    Online,
    Offline
}
