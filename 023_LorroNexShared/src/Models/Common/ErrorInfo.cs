namespace LorroNex.Shared.Models.Common;

/// <summary>
/// gRPC/API 错误信息
/// 用于在 gRPC 响应和 HTTP 响应中统一表示错误
/// </summary>
public class ErrorInfo
{
    /// <summary>
    /// 错误代码
    /// </summary>
    public string Code { get; set; } = string.Empty;

    /// <summary>
    /// 错误消息（可读的描述）
    /// </summary>
    public string Message { get; set; } = string.Empty;

    /// <summary>
    /// 详细错误信息（可选，如堆栈跟踪、建议等）
    /// </summary>
    public string? Details { get; set; }

    /// <summary>
    /// 额外的错误上下文（键值对）
    /// </summary>
    public Dictionary<string, string>? Extensions { get; set; }

    /// <summary>
    /// 构造函数
    /// </summary>
    public ErrorInfo() { }

    /// <summary>
    /// 构造函数（便捷方法）
    /// </summary>
    public ErrorInfo(string code, string message, string? details = null)
    {
        // Code is text here, while LorroNexException.ErrorCode is an int, so a numeric code has
        // to be formatted first. Values are not checked, and a null argument overrides the
        // empty-string defaults.
        Code = code;
        Message = message;
        Details = details;
    }

    /// <summary>
    /// 创建错误信息实例
    /// </summary>
    public static ErrorInfo Create(string code, string message, string? details = null)
    {
        return new ErrorInfo(code, message, details);
    }
}
