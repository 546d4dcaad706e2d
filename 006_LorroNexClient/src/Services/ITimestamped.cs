namespace LorroNex.Client.Services;

/// <summary>
/// 带有UTC时间戳的接口标记
/// </summary>
public interface ITimestamped
{
    /// <summary>
    /// UTC时间戳
    /// </summary>
    DateTime Timestamp { get; set; }
}
