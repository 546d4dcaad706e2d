/*
 * Lists four kinds of routing path; Direct comes first, so it is the default value.
 */
namespace LorroNex.Client.Core.Services.Network.Topology;

/// <summary>
/// 路由路径类型
/// </summary>
public enum RoutingPathType
{
    Direct,
    HubRelay,
    MultiHop,
    External
}
