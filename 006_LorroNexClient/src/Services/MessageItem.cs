namespace LorroNex.Client.Services;

/// <summary>
/// 优先级消息队列的内部数据结构
/// </summary>
public class MessageItem
{
    /// <summary>
    /// 消息实例（可以是任意协议消息类型）
    /// </summary>
    public required object Message { get; set; }

    /// <summary>
    /// 消息优先级
    /// </summary>
    public MessagePriority Priority { get; set; }

    /// <summary>
    /// 入队时间（用于排序和超时检测）
    /// </summary>
    public DateTime EnqueueTime { get; set; }
}
