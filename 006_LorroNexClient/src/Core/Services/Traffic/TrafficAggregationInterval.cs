namespace LorroNex.Client.Core.Services.Traffic;

/// <summary>
/// 流量聚合时间间隔枚举
/// </summary>
public enum TrafficAggregationInterval
{
    /// <summary>
    /// 分钟级聚合
    /// </summary>
    Minute,

    /// <summary>
    /// 每5分钟聚合
    /// </summary>
    FiveMinutes,

    /// <summary>
    /// 小时级聚合
    /// </summary>
    Hour,

    /// <summary>
    /// 天级聚合
    /// </summary>
    Day
}
