namespace LorroNex.Service.Core.Services;

/// <summary>
/// 更新配置 YAML DTO
/// </summary>
public class UpdateConfigYamlDto
{
    /// <summary>
    /// 配置 YAML 字符串
    /// </summary>
    public string ConfigYaml { get; set; } = string.Empty;
}

/// <summary>
/// 使用出口节点请求 DTO
/// </summary>
public class UseExitNodeRequestDto
{
    /// <summary>
    /// 出口节点 ID
    /// </summary>
    public string NodeId { get; set; } = string.Empty;

    /// <summary>
    /// 虚拟 IP
    /// </summary>
    public string? VirtualIp { get; set; }
}
