using LorroNex.Client.Exceptions;

namespace LorroNex.Client.Middleware;

/// <summary>
/// 全局异常处理中间件接口
/// </summary>
public interface IGlobalExceptionHandler
{
    /// <summary>
    /// 处理异常
    /// </summary>
    Task<ExceptionHandlingResult> HandleAsync(Exception exception, string context);

    /// <summary>
    /// 包装异步操作，自动处理异常
    /// </summary>
    Task<T> ExecuteAsync<T>(Func<Task<T>> operation, string operationName);

    /// <summary>
    /// 包装异步操作（无返回值），自动处理异常
    /// </summary>
    Task ExecuteAsync(Func<Task> operation, string operationName);
}
