/*
 * Finds the OS name of a network adapter, first by case-insensitive name match and then by a
 * unicast IP address assigned to it. Public methods take a fresh capture of all adapters and pass
 * it to internal overloads that work on any list of InterfaceSnapshot. ResolveAsync adds an
 * optional name-probing step between the two lookups. Unlike Resolve, it falls back to the logical
 * name instead of null.
 */
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace LorroNex.Client.Core.Utilities;

/// <summary>
/// 统一解析 WinTun 虚拟网卡的实际 OS 名称。
/// 支持降级查找：精确匹配 → IP 地址匹配。
/// </summary>
public static class TunnelInterfaceLocator
{
    /// <summary>
    /// 在 OS 网卡列表中精确匹配名称（忽略大小写）是否存在。
    /// </summary>
    /// <param name="interfaceName">要检测的网卡名称</param>
    /// <param name="actualName">如果找到，返回 OS 上的实际名称（可能大小写不同）</param>
    public static bool Exists(string interfaceName, out string? actualName)
    {
        return ExistsIn(CaptureInterfaces(), interfaceName, out actualName);
    }

    /// <summary>
    /// Returns the first adapter in list order whose name matches, reporting the OS spelling. A
    /// blank name is never matched.
    /// </summary>
    internal static bool ExistsIn(IEnumerable<InterfaceSnapshot> interfaces, string interfaceName, out string? actualName)
    {
        actualName = null;

        if (string.IsNullOrWhiteSpace(interfaceName))
            return false;

        foreach (var nic in interfaces)
        {
            if (string.Equals(nic.Name, interfaceName, StringComparison.OrdinalIgnoreCase))
            {
                actualName = nic.Name;
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 遍历系统网卡，根据分配的虚拟 IP 地址反向查找网卡名称。
    /// 这是当 OS 实际创建的网卡名与逻辑名不一致时的兜底匹配方法。
    /// </summary>
    /// <param name="address">虚拟 IP 地址（如 "100.64.2.5"）</param>
    /// <returns>匹配的网卡名称，未匹配返回 null</returns>
    public static string? FindByAddress(string address)
    {
        return FindByAddressIn(CaptureInterfaces(), address);
    }

    internal static string? FindByAddressIn(IEnumerable<InterfaceSnapshot> interfaces, string address)
    {
        if (string.IsNullOrWhiteSpace(address))
            return null;

        // Both sides are parsed to IPAddress, so differently written forms of one address, such as
        // "2001:db8::1" and "2001:db8:0:0::1", still match.
        if (!IPAddress.TryParse(address, out var target))
            return null;

        foreach (var nic in interfaces)
        {
            foreach (var candidate in nic.Addresses)
            {
                if (IPAddress.TryParse(candidate, out var addr) && addr.Equals(target))
                    return nic.Name;
            }
        }

        return null;
    }

    /// <summary>
    /// 综合使用逻辑名和 IP 地址解析实际的 OS 网卡名称。
    /// 依次尝试：精确名称匹配 → IP 地址匹配。
    /// 两级均未匹配时返回 null。
    /// </summary>
    /// <param name="logicalName">逻辑名称</param>
    /// <param name="virtualIp">虚拟 IP 地址</param>
    /// <returns>实际的 OS 网卡名称</returns>
    public static string? Resolve(string logicalName, string virtualIp)
    {
        return ResolveFrom(CaptureInterfaces(), logicalName, virtualIp);
    }

    internal static string? ResolveFrom(IEnumerable<InterfaceSnapshot> interfaces, string logicalName, string virtualIp)
    {
        // The list is materialized once so both lookups see the same adapters; a List passes
        // through the cast without being copied.
        var snapshot = interfaces as IReadOnlyList<InterfaceSnapshot> ?? interfaces.ToList();

        if (ExistsIn(snapshot, logicalName, out var nameMatch))
            return nameMatch!;

        return FindByAddressIn(snapshot, virtualIp);
    }

    /// <summary>
    /// 支持自定义名称探测的解析（精确匹配 → 实际名称探测 → IP 匹配 → 原逻辑名）。
    /// 当 <paramref name="actualNameProvider"/> 不为 null 时，使用该委托获取实际名称，
    /// 适用于底层库实际创建的名称与逻辑名不一致的场景。
    /// </summary>
    public static async Task<string> ResolveAsync(
        string logicalName,
        string virtualIp,
        Func<string, Task<string?>>? actualNameProvider = null)
    {
        // A blank logical name is returned unchanged, or as an empty string if null, with no
        // lookup. Every later step calls a public method, so each one captures the adapter list
        // again.
        if (string.IsNullOrWhiteSpace(logicalName))
            return logicalName ?? string.Empty;

        // 1. 精确匹配
        if (Exists(logicalName, out var nameMatch))
            return nameMatch!;

        // 2. 实际名称探测
        if (actualNameProvider is not null)
        {
            try
            {
                // A null or blank probe result matches nothing and falls through to the address
                // lookup. Exceptions from the provider are swallowed the same way.
                var probedName = await actualNameProvider(logicalName);
                if (Exists(probedName!, out var probeMatch))
                    return probeMatch!;
            }
            catch { /* 探测失败不阻塞 */ }
        }

        // 3. IP 地址匹配
        var ipMatch = FindByAddress(virtualIp);
        // Never returns null; if no adapter matched, the logical name is returned as given.
        return !string.IsNullOrEmpty(ipMatch) ? ipMatch : logicalName;
    }

    /// <summary>
    /// Returns whatever was gathered before any enumeration failure, which may be an empty list.
    /// </summary>
    private static List<InterfaceSnapshot> CaptureInterfaces()
    {
        var snapshots = new List<InterfaceSnapshot>();
        try
        {
            foreach (var nic in NetworkInterface.GetAllNetworkInterfaces())
            {
                var addresses = new List<string>();
                try
                {
                    foreach (var unicast in nic.GetIPProperties().UnicastAddresses)
                    {
                        var addr = unicast.Address;
                        // Loopback and IPv6 link-local addresses are left out, so FindByAddress
                        // can never match them.
                        if (IPAddress.IsLoopback(addr) || (addr.AddressFamily == AddressFamily.InterNetworkV6 && addr.IsIPv6LinkLocal))
                            continue;
                        addresses.Add(addr.ToString());
                    }
                }
                catch { /* 跳过无法读取地址的网卡 */ }

                // An adapter whose addresses could not be read is still added with an empty list,
                // so it can still be found by name.
                snapshots.Add(new InterfaceSnapshot(nic.Name, addresses));
            }
        }
        catch { /* NetworkInterface 枚举失败不阻塞主流程 */ }

        return snapshots;
    }
}
