namespace LorroNex.Client.Models.Config;

/// <summary>
/// 一条静态路由（network.routes）。
/// </summary>
public class RouteConfig
{
    /// <summary>目标网段（CIDR）。</summary>
    public string Destination { get; set; } = string.Empty;
}
