namespace LorroNex.Shared.Models.Protocol;

/// <summary>
/// 协议常量和超时配置
/// </summary>
public static class Timeouts
{
    /// <summary>默认操作超时时间 (5秒)</summary>
    public static readonly TimeSpan Default = TimeSpan.FromSeconds(5);

    /// <summary>短操作超时时间 (2秒)</summary>
    public static readonly TimeSpan Short = TimeSpan.FromSeconds(2);

    /// <summary>长操作超时时间 (30秒)</summary>
    public static readonly TimeSpan Long = TimeSpan.FromSeconds(30);

    /// <summary>连接超时时间 (10秒)</summary>
    public static readonly TimeSpan Connection = TimeSpan.FromSeconds(10);

    /// <summary>心跳间隔 (30秒)</summary>
    public static readonly TimeSpan Heartbeat = TimeSpan.FromSeconds(30);

    /// <summary>重连延迟 (5秒)</summary>
    public static readonly TimeSpan Reconnect = TimeSpan.FromSeconds(5);
}
