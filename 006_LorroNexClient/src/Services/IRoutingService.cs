/*
 * Declares routing and interface-address operations for the virtual network: per-subnet routes, IP
 * forwarding, primary and secondary interface addresses, and cleanup of stale or conflicting
 * routes and addresses.
 */
namespace LorroNex.Client.Services;

/// <summary>
/// 路由服务接口
/// </summary>
public interface IRoutingService
{
    Task AddVirtualNetworkRouteAsync(string subnetCidr, string interfaceName);
    Task RemoveVirtualNetworkRouteAsync(string subnetCidr);
    Task EnableIPForwardingAsync();
    Task ConfigureInterfaceIPAsync(string interfaceName, string ipAddress, int prefixLength);
    Task CleanupRoutesAsync();
    Task AddSecondaryAddressAsync(string interfaceName, string ipAddress, int prefixLength);
    Task<bool> InterfaceHasAddressAsync(string interfaceName, string ipAddress);
    Task<IReadOnlyList<string>> GetInterfaceAddressesAsync(string interfaceName, bool ipv6);
    Task RemoveInterfaceAddressAsync(string interfaceName, string ipAddress);
    /// <summary>
    /// The CIDRs to keep are a params array, so a call may name none; the result is an int.
    /// </summary>
    Task<int> RemoveLanOverridingRoutesAsync(string interfaceName, params string[] keepCidrs);
    Task PurgeStaleLoopbackAddressesAsync(string cidr);
    Task SetBaseNetworkCidrV6Async(string cidrV6);
}
