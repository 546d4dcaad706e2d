namespace LorroNex.Shared.Infrastructure;

/// <summary>
/// 错误处理器
/// </summary>
public interface IErrorHandler
{
    Task<Result<TResult>> ExecuteAsync<TResult>(
        Func<Task<TResult>> action,
        string operationName,
        Dictionary<string, object>? context = null);

    Task<Result> ExecuteAsync(
        Func<Task> action,
        string operationName,
        Dictionary<string, object>? context = null);

    Result<TResult> Execute<TResult>(
        Func<TResult> action,
        string operationName,
        Dictionary<string, object>? context = null);

    Result Execute(
        Action action,
        string operationName,
        Dictionary<string, object>? context = null);
}
