namespace LorroNex.Client.Core.Services.Network.Metrics;

/// <summary>
/// Ping 结果。
/// </summary>
public class PingResult
{
    /// <summary>
    /// 是否成功。
    /// </summary>
    public bool Success { get; set; }

    /// <summary>
    /// 往返时间（毫秒）。
    /// </summary>
    public long RoundtripTime { get; set; }
}
