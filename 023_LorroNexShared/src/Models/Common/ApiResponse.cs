/*
 * Envelope for API replies that carries a success flag, optional data, a message, an error code
 * and a list of error details. The static Ok and Fail factories fill the fields that matter for
 * each case. The non-generic ApiResponse derives from ApiResponse<object> for replies that carry
 * no data.
 */
namespace LorroNex.Shared.Models.Common;

/// <summary>
/// 通用API响应基类
/// </summary>
public class ApiResponse<T>
{
    /// <summary>
    /// 请求是否成功
    /// </summary>
    public bool Success { get; set; }

    /// <summary>
    /// 响应数据
    /// </summary>
    public T? Data { get; set; }

    /// <summary>
    /// 消息提示
    /// </summary>
    public string? Message { get; set; }

    /// <summary>
    /// 错误码
    /// </summary>
    public string? ErrorCode { get; set; }

    /// <summary>
    /// 错误详情列表
    /// </summary>
    public List<string>? Errors { get; set; }

    /// <summary>
    /// 成功响应
    /// </summary>
    public static ApiResponse<T> Ok(T data, string? message = null)
    {
        return new ApiResponse<T>
        {
            Success = true,
            Data = data,
            Message = message
        };
    }

    /// <summary>
    /// 失败响应
    /// </summary>
    public static ApiResponse<T> Fail(string message, string? errorCode = null, List<string>? errors = null)
    {
        // Data keeps its default value here, which is null for reference types.
        return new ApiResponse<T>
        {
            Success = false,
            Message = message,
            ErrorCode = errorCode,
            Errors = errors
        };
    }
}

/// <summary>
/// 无数据响应
/// </summary>
public class ApiResponse : ApiResponse<object>
{
    /// <summary>
    /// 成功响应
    /// </summary>
    public static new ApiResponse Ok(string? message = null)
    {
        // The new modifier hides the inherited static Ok(T, string?). Through this type, Ok takes
        // only a message and Data stays null. The result still fits anywhere an
        // ApiResponse<object> is expected.
        return new ApiResponse
        {
            Success = true,
            Message = message
        };
    }

    /// <summary>
    /// 失败响应
    /// </summary>
    public static new ApiResponse Fail(string message, string? errorCode = null, List<string>? errors = null)
    {
        return new ApiResponse
        {
            Success = false,
            Message = message,
            ErrorCode = errorCode,
            Errors = errors
        };
    }
}
