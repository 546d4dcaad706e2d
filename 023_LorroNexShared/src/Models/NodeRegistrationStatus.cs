using ProtoStatus = LorroNex.Coordination.V1.NodeStatus;

namespace LorroNex.Shared.Models;

/// <summary>
/// 领域注册/授权语义，**唯一**用于控制后续会话行为。
/// 与线缆上的 <see cref="ProtoStatus"/>（<c>UNSPECIFIED</c>/PENDING/AUTHORIZED/REJECTED/…）无枚举 1:1 等价，见 <see cref="Common.NodeRegistrationStatusMapper.FromProto"/>。
/// 勿用 NodeStatus 推断 REJECT/重试。
/// </summary>
public enum NodeRegistrationStatus
{
    /// <summary>
    /// NotRegistered is 0, so default(NodeRegistrationStatus) and any unset field read as not
    /// registered.
    /// </summary>
    NotRegistered = 0,
    Pending = 1,
    Authorized = 2,
    Rejected = 3
}
