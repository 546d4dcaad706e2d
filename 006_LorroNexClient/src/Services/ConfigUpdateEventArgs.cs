using LorroNex.Client.Models;
using LorroNex.Client.Models.Config;

namespace LorroNex.Client.Services;

/// <summary>
/// 配置更新事件参数
/// </summary>
public class ConfigUpdateEventArgs : EventArgs
{
    /// <summary>
    /// 更新后的配置
    /// </summary>
    public NetworkConfig Config { get; set; } = null!;
}
