namespace LorroNex.Client.Services;

/// <summary>
///     消息优先级
/// </summary>
public enum MessagePriority
{
    /// <summary>
    /// Low is 0 and therefore the default, and High compares greatest.
    /// </summary>
    Low,
    Normal,
    High,
}
