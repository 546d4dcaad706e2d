namespace LorroNex.Client.Models.Config;

/// <summary>
/// WireGuard 模式选择
/// </summary>
public enum WireGuardMode
{
    /// <summary>自动选择：优先内核模式，失败则回落用户态</summary>
    Auto = 0,

    /// <summary>强制使用用户态 wireguard-go（保持向后兼容）</summary>
    Userspace = 1,

    /// <summary>强制使用内核模式（失败直接报错，便于诊断）</summary>
    Kernel = 2
}
