namespace LorroNex.Client.Services;

/// <summary>
/// API 版本协商结果
/// </summary>
public class ApiVersionNegotiationResult
{
    /// <summary>
    /// 是否成功
    /// </summary>
    public bool Success { get; set; }

    /// <summary>
    /// 是否为回退结果
    /// </summary>
    public bool IsFallback { get; set; }

    /// <summary>
    /// 是否需要升级
    /// </summary>
    public bool RequiresUpgrade { get; set; }

    /// <summary>
    /// 升级地址
    /// </summary>
    public string? UpgradeUrl { get; set; }

    /// <summary>
    /// 服务器版本
    /// </summary>
    public string? ServerVersion { get; set; }

    /// <summary>
    /// 协商得到的版本
    /// </summary>
    public string NegotiatedVersion { get; set; } = "v1";

    /// <summary>
    /// 结果说明
    /// </summary>
    public string Message { get; set; } = string.Empty;
}
