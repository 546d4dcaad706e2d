namespace LorroNex.Client.Services;

/// <summary>
/// IPv6 接口地址热更新接口
/// <para>
/// 注册成功后服务端才下发虚拟 IPv6，客户端需要在不断开 WireGuard 的前提下
/// 将新 IPv6 地址加入接口并使其生效。
/// </para>
/// <para>
/// 实现须保证：
/// <list type="bullet">
/// <item><description>只处理 IPv6，绝不影响 IPv4</description></item>
/// <item><description>不影响 WireGuard 隧道</description></item>
/// <item><description>操作具备幂等和重试能力</description></item>
/// </list>
/// </para>
/// </summary>
public interface IInterfaceV6AddressHotUpdater
{
    /// <summary>
    /// 热更新 IPv6 接口地址
    /// </summary>
    /// <param name="interfaceName">WireGuard 接口名</param>
    /// <param name="ipv6Address">IPv6 地址</param>
    /// <param name="prefixLength">前缀长度</param>
    Task UpdateInterfaceAddressV6Async(string interfaceName, string ipv6Address, int prefixLength);
}
