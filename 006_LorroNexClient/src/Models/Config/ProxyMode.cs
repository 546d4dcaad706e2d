namespace LorroNex.Client.Models.Config;

/// <summary>
/// 客户端代理模式。控制如何为控制面 zero-trust HTTP 客户端解析代理出口。
/// </summary>
public static class ProxyMode
{
    /// <summary>不使用代理</summary>
    public const string None = "none";

    /// <summary>从 LORRONEX_PROXY_* 环境变量读取代理端点（默认值）</summary>
    public const string System = "system";

    /// <summary>使用 ProxyHost/ProxyPort/ProxyScheme 显式配置指定代理端点</summary>
    public const string Manual = "manual";
}

/// <summary>
/// 代理协议方案。
/// </summary>
public static class ProxyScheme
{
    /// <summary>
    /// Values are lowercase literals. Use these constants so comparisons see the same spelling.
    /// </summary>
    public const string Http = "http";
    public const string Socks5 = "socks5";
}
