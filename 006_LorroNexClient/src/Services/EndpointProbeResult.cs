namespace LorroNex.Client.Services;

/// <summary>
/// 端点探测结果
/// </summary>
public enum EndpointProbeResult
{
    /// <summary>
    /// Started is 0, so an unset EndpointProbeResult reads as Started.
    /// </summary>
    Started,
    Suppressed,
    Unsupported
}
