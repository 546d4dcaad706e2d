using Microsoft.Extensions.Logging;

namespace LorroNex.Service.Core.Services;

/// <summary>
/// 验证错误
/// </summary>
public class ValidationError
{
    /// <summary>
    /// 字段名称
    /// </summary>
    public string Field { get; }

    /// <summary>
    /// 错误消息
    /// </summary>
    public string Message { get; }

    /// <summary>
    /// 构造函数
    /// </summary>
    public ValidationError(string field, string message)
    {
        // Both values are stored as given; nothing checks for null or empty.
        Field = field;
        Message = message;
    }
}

/// <summary>
/// 验证结果
/// </summary>
public class ValidationResult
{
    /// <summary>
    /// 验证错误列表
    /// </summary>
    public List<ValidationError> Errors { get; } = new();

    /// <summary>
    /// 是否验证通过
    /// </summary>
    public bool IsValid => Errors.Count == 0;

    /// <summary>
    /// 添加错误
    /// </summary>
    public void AddError(string field, string message)
    {
        // Duplicates are kept, and IsValid turns false after the first call.
        Errors.Add(new ValidationError(field, message));
    }

    /// <summary>
    /// 添加多个错误
    /// </summary>
    public void AddErrors(ValidationResult result)
    {
        // Copies the other result's error references, so later changes to either list don't affect
        // the other; an empty result changes nothing.
        Errors.AddRange(result.Errors);
    }
}
