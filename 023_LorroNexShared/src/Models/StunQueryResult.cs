namespace LorroNex.Shared.Models;

/// <summary>
/// STUN查询结果
/// 包含服务器返回的公共IP和端口
/// </summary>
public class StunQueryResult
{
    /// <summary>
    /// 是否查询成功
    /// </summary>
    public bool Success { get; set; }

    /// <summary>
    /// 公共IP地址（经过NAT后的地址）
    /// </summary>
    public string? PublicIp { get; set; }

    /// <summary>
    /// 公共端口（经过NAT后的端口）
    /// </summary>
    public int PublicPort { get; set; }

    /// <summary>
    /// NAT类型（如果检测到）
    /// </summary>
    public NatType NatType { get; set; }

    /// <summary>
    /// 错误信息（如果查询失败）
    /// </summary>
    public string? ErrorMessage { get; set; }

    /// <summary>
    /// STUN服务器响应时间（毫秒）
    /// </summary>
    public long ResponseTimeMs { get; set; }

    /// <summary>
    /// 使用的STUN服务器地址
    /// </summary>
    public string? ServerHost { get; set; }

    /// <summary>
    /// STUN服务器端口
    /// </summary>
    public int ServerPort { get; set; }
}
