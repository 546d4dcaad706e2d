/*
 * Timeouts in seconds: 30 by default, 15 for connections, 30 for registration and 5 for quick
 * operations.
 */
namespace LorroNex.Client.Models.Config;

/// <summary>
/// 超时设置（config.yaml 的 timeouts 节），单位秒。
/// </summary>
public class TimeoutConfig
{
    public int DefaultSeconds { get; set; } = 30;
    public int ConnectionSeconds { get; set; } = 15;
    public int RegistrationSeconds { get; set; } = 30;
    public int QuickOperationSeconds { get; set; } = 5;
}
