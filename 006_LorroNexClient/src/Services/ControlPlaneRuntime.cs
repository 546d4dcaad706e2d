/*
 * Holds the process-wide active control-plane URL, normalized on write, which ResolveServerUrl
 * prefers over a configured URL.
 */
namespace LorroNex.Client.Services;

/// <summary>
/// 控制面当前生效入口的进程内单例，客户端可据此值选择 URL。
/// </summary>
public static class ControlPlaneRuntime
{
    private static string? _activeServerUrl;

    public static string? ActiveServerUrl
    {
        get => Volatile.Read(ref _activeServerUrl);
        set => Volatile.Write(ref _activeServerUrl,
            string.IsNullOrWhiteSpace(value) ? null : value.Trim().TrimEnd('/'));
    }

    /// <summary>
    /// The configured URL is used only while no active URL is set.
    /// </summary>
    public static string? ResolveServerUrl(string? configuredUrl) => ActiveServerUrl ?? configuredUrl;
}
