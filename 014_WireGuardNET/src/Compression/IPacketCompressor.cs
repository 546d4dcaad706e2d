namespace WireGuard.NET.Compression;

/// <summary>
/// 数据包压缩接口
/// </summary>
public interface IPacketCompressor
{
    /// <summary>
    /// 压缩数据包
    /// </summary>
    /// <param name="data">原始数据</param>
    /// <returns>压缩后的数据（含标志位），如果不需要压缩则返回 null</returns>
    byte[]? Compress(byte[] data);

    /// <summary>
    /// 解压数据包
    /// </summary>
    /// <param name="data">压缩数据（含标志位）</param>
    /// <returns>解压后的数据，如果解压失败则返回 null</returns>
    byte[]? Decompress(byte[] data);

    /// <summary>
    /// 是否启用压缩
    /// </summary>
    bool IsEnabled { get; set; }
}
