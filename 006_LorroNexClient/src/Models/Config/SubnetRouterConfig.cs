/*
 * Settings holder for subnet routing: an on switch, acceptance of other nodes' routes (on by
 * default), two separate lists of local CIDRs and a server-managed flag.
 */
namespace LorroNex.Client.Models.Config;

/// <summary>
/// 子网路由配置（network.subnet_router）。
/// </summary>
public class SubnetRouterConfig
{
    public bool Enabled { get; set; }
    /// <summary>接受其他节点通告的子网路由。</summary>
    public bool AcceptRoutes { get; set; } = true;
    /// <summary>本机通告的子网（CIDR）。</summary>
    public List<string> AdvertisedRoutes { get; set; } = new();
    public List<string> AdvertisedSubnets { get; set; } = new();
    /// <summary>子网路由由服务端管理（RegisterNodeRequest.manages_subnet_routes）。</summary>
    public bool Managed { get; set; }
}
