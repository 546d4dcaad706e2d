namespace LorroNex.Shared.Models.Common;

/// <summary>
/// 节点注册状态
/// </summary>
public enum NodeRegistrationStatus
{
    /// <summary>未注册</summary>
    NotRegistered = 0,

    /// <summary>待授权</summary>
    Pending = 1,

    /// <summary>已授权</summary>
    Authorized = 2,

    /// <summary>被拒绝</summary>
    Rejected = 3,

    /// <summary>Temporarily assigned, not yet confirmed by a registration</summary>
    TempAssigned = 4
}
