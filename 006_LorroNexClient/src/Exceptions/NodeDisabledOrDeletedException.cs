/*
 * Records whether a node was disabled or deleted; each factory method sets exactly one flag and
 * supplies a fixed message.
 */
namespace LorroNex.Client.Exceptions;

/// <summary>
/// 节点被禁用或被删除时的心跳异常，用于终止节点并记录原因
/// </summary>
public class NodeDisabledOrDeletedException : LorroNexException
{
    public bool IsDisabled { get; }
    public bool IsDeleted { get; }

    /// <summary>
    /// The public constructor accepts any combination of flags, including both or neither. Only
    /// Disabled() and Deleted() guarantee that exactly one flag is true.
    /// </summary>
    public NodeDisabledOrDeletedException(bool isDisabled, bool isDeleted, string message)
        : base(message)
    {
        IsDisabled = isDisabled;
        IsDeleted = isDeleted;
    }

    /// <summary>
    /// 创建禁用状态异常
    /// </summary>
    public static NodeDisabledOrDeletedException Disabled() =>
        new(isDisabled: true, isDeleted: false,
            message: "节点已被管理员禁用，无法继续连接。如需恢复，请联系管理员。");

    /// <summary>
    /// 创建已删除状态异常
    /// </summary>
    public static NodeDisabledOrDeletedException Deleted() =>
        new(isDisabled: false, isDeleted: true,
            message: "节点已被管理员删除，无法重新注册。如需重新加入网络，请联系管理员。");
}
