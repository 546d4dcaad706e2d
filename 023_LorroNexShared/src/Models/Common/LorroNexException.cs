using System.Collections.Generic;

namespace LorroNex.Shared.Models.Common;

/// <summary>
/// LorroNex基础异常类
/// 所有自定义异常都应继承此类
/// </summary>
public class LorroNexException : Exception
{
    /// <summary>
    /// 错误代码（数值型）
    /// </summary>
    public int ErrorCode { get; }

    /// <summary>
    /// 额外的元数据信息
    /// </summary>
    public Dictionary<string, string> Metadata { get; }

    /// <summary>
    /// 创建异常实例
    /// </summary>
    /// <param name="errorCode">错误代码</param>
    /// <param name="message">错误消息（可选，如果不提供则使用错误代码对应的默认消息）</param>
    /// <param name="innerException">内部异常</param>
    public LorroNexException(
        int errorCode,
        string? message = null,
        Exception? innerException = null)
        : base(message ?? ErrorMessages.GetMessage(errorCode), innerException)
    {
        // When message is null, the text comes from ErrorMessages, so an unknown code still
        // produces a message that contains the number.
        ErrorCode = errorCode;
        // Starts empty and mutable so WithMetadata can add to it after construction.
        Metadata = new Dictionary<string, string>();
    }

    /// <summary>
    /// 创建异常实例（带元数据）
    /// </summary>
    public LorroNexException(
        int errorCode,
        string message,
        Dictionary<string, string> metadata)
        : base(message)
    {
        // Unlike the first constructor, message is used as given, with no lookup in ErrorMessages,
        // and there is no inner exception.
        ErrorCode = errorCode;
        // The caller's dictionary is kept as the same instance. Later changes by the caller show
        // up here, and WithMetadata writes into it.
        Metadata = metadata ?? new Dictionary<string, string>();
    }

    /// <summary>
    /// 添加元数据
    /// </summary>
    /// <param name="key">元数据键</param>
    /// <param name="value">元数据值</param>
    /// <returns>当前异常实例（支持链式调用）</returns>
    /// <example>
    /// throw new LorroNexException(errorCode: 3000000, message: "Network not found")
    ///     .WithMetadata("network_id", networkId)
    ///     .WithMetadata("user_id", userId);
    /// </example>
    public LorroNexException WithMetadata(string key, string value)
    {
        // Indexer assignment, so a repeated key replaces the earlier value instead of throwing.
        Metadata[key] = value;
        return this;
    }
}
