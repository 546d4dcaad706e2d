namespace WireGuard.NET.Tun;

/// <summary>
/// TUN 设备抽象接口
/// </summary>
public interface ITunDevice : IDisposable
{
    /// <summary>
    /// 设备名称（如 "wg0", "utun3"）
    /// </summary>
    string Name { get; }

    /// <summary>
    /// MTU 大小
    /// </summary>
    int Mtu { get; }

    /// <summary>
    /// 启动 TUN 设备
    /// </summary>
    void Start();

    /// <summary>
    /// 停止并关闭 TUN 设备
    /// </summary>
    void Stop();

    /// <summary>
    /// 异步读取一个 IP 数据包
    /// </summary>
    System.Threading.Tasks.Task<byte[]> ReadPacketAsync(System.Threading.CancellationToken cancellationToken = default);

    /// <summary>
    /// 异步写入一个 IP 数据包（解密后的数据写入内核）
    /// </summary>
    System.Threading.Tasks.Task WritePacketAsync(byte[] packet, System.Threading.CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置虚拟网卡的 IPv4 地址和子网掩码
    /// </summary>
    void SetAddress(string address, int prefixLength);

    /// <summary>
    /// 设置虚拟网卡的 IPv6 地址和子网掩码
    /// </summary>
    void SetAddressIPv6(string address, int prefixLength);

    /// <summary>
    /// 添加路由
    /// </summary>
    void AddRoute(string cidrDestination, string? gateway = null);

    /// <summary>
    /// 删除路由
    /// </summary>
    void DeleteRoute(string cidrDestination);
}
