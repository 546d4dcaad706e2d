namespace LorroNex.Client.Services.Network;

/// <summary>
/// 熔断器状态
/// </summary>
public enum CircuitBreakerState
{
    /// <summary>
    /// 关闭状态 - 正常调用
    /// </summary>
    Closed,

    /// <summary>
    /// 打开状态 - 拒绝调用
    /// </summary>
    Open,

    /// <summary>
    /// 半开状态 - 允许试探性调用
    /// </summary>
    HalfOpen
}
