/*
 * Carries an operation outcome as data: a success flag, an optional error text and code, and, in
 * Result<T>, a value. Instances come only from the static factories, because the constructor is
 * protected and the setters are not public. Result<T> adds accessors and Map, MapAsync, OnSuccess
 * and OnFailure. ResultExtensions chains Task-returning results so that a later step runs only
 * when the earlier one succeeded. Throughout, a successful Result<T> whose Value is null is
 * treated like a failure.
 */
namespace LorroNex.Shared.Infrastructure;

/// <summary>
/// 操作结果（Result Pattern）
/// </summary>
public class Result
{
    /// <summary>
    /// The protected setter lets the static factories, declared on Result itself, set the flag on
    /// new Result and Result&lt;T&gt; objects. Outside callers cannot change it afterwards.
    /// </summary>
    public bool IsSuccess { get; protected set; }
    /// <summary>
    /// Derived from IsSuccess, so the two flags can never disagree.
    /// </summary>
    public bool IsFailure => !IsSuccess;
    public string? Error { get; protected set; }
    public string? ErrorCode { get; protected set; }

    protected Result() { }

    /// <summary>
    /// 创建成功结果
    /// </summary>
    public static Result Success() => new() { IsSuccess = true };

    /// <summary>
    /// 创建失败结果
    /// </summary>
    public static Result Failure(string error, string? errorCode = null)
        => new() { IsSuccess = false, Error = error, ErrorCode = errorCode };

    /// <summary>
    /// 创建带值的成功结果
    /// </summary>
    public static Result<T> Success<T>(T value) => new() { IsSuccess = true, Value = value };

    /// <summary>
    /// 创建带值的失败结果
    /// </summary>
    public static Result<T> Failure<T>(string error, string? errorCode = null)
        => new() { IsSuccess = false, Error = error, ErrorCode = errorCode };
}

/// <summary>
/// 带值的操作结果
/// </summary>
public class Result<T> : Result
{
    /// <summary>
    /// The setter is internal, so code in the same assembly can change Value after creation. Code
    /// outside it cannot.
    /// </summary>
    public T? Value { get; internal set; }

    /// <summary>
    /// 获取值或抛出异常
    /// </summary>
    public T? GetValueOrThrow()
    {
        // A success whose Value is null also throws. Error is null in that case, so the message
        // ends in ": " with nothing after it.
        if (IsSuccess && Value != null)
            return Value;

        throw new InvalidOperationException($"Cannot get value from failed result: {Error}");
    }

    /// <summary>
    /// 获取值或默认值
    /// </summary>
    public T? GetValueOrDefault(T defaultValue)
    {
        // Returns defaultValue both for failures and for a success holding null.
        return IsSuccess && Value != null ? Value : defaultValue;
    }

    /// <summary>
    /// 映射结果到新类型
    /// </summary>
    public Result<TResult> Map<TResult>(Func<T, TResult> mapper)
    {
        // A success with a null Value becomes a failure "Unknown error" with a null ErrorCode.
        // Exceptions thrown by mapper are not caught here and reach the caller.
        if (!IsSuccess || Value == null)
            return Result.Failure<TResult>(Error ?? "Unknown error", ErrorCode);

        return Result.Success(mapper(Value));
    }

    /// <summary>
    /// 异步映射结果
    /// </summary>
    public async Task<Result<TResult>> MapAsync<TResult>(Func<T, Task<TResult>> mapper)
    {
        if (IsFailure || Value == null)
            return Result.Failure<TResult>(Error ?? "Unknown error", ErrorCode);

        try
        {
            var result = await mapper(Value).ConfigureAwait(false);
            return Result.Success(result);
        }
        catch (Exception ex)
        {
            // Unlike Map, this catches mapper exceptions. The failure keeps only ex.Message, so
            // its ErrorCode is null.
            return Result.Failure<TResult>(ex.Message);
        }
    }

    /// <summary>
    /// 当结果成功时执行操作
    /// </summary>
    public Result<T> OnSuccess(Action<T> action)
    {
        if (IsSuccess && Value != null)
            action(Value);

        // Returning the same instance lets OnSuccess and OnFailure be chained on one result.
        return this;
    }

    /// <summary>
    /// 当结果失败时执行操作
    /// </summary>
    public Result<T> OnFailure(Action<string> action)
    {
        if (IsFailure && Error != null)
            action(Error);

        return this;
    }
}

/// <summary>
/// 结果扩展方法
/// </summary>
public static class ResultExtensions
{
    /// <summary>
    /// 绑定异步操作
    /// </summary>
    public static async Task<Result> BindAsync(this Task<Result> task, Func<Task<Result>> next)
    {
        var result = await task.ConfigureAwait(false);
        // next is invoked only after a success. A failed result is passed through unchanged, so
        // later steps never run.
        return result.IsSuccess ? await next().ConfigureAwait(false) : result;
    }

    /// <summary>
    /// 绑定异步操作（带值）
    /// </summary>
    public static async Task<Result<T>> BindAsync<T>(
        this Task<Result> task,
        Func<Task<Result<T>>> next)
    {
        var result = await task.ConfigureAwait(false);
        // A valueless failure is copied into a Result<T> that keeps its ErrorCode. A null Error
        // becomes "Unknown error".
        return result.IsSuccess ? await next().ConfigureAwait(false) : Result.Failure<T>(result.Error ?? "Unknown error", result.ErrorCode);
    }

    /// <summary>
    /// 绑定异步操作（带值和值）
    /// </summary>
    public static async Task<Result<TResult>> BindAsync<T, TResult>(
        this Task<Result<T>> task,
        Func<T, Task<Result<TResult>>> next)
    {
        var result = await task.ConfigureAwait(false);
        // A success with a null Value stops the chain here as "Unknown error", so next is never
        // called with null.
        if (result.IsFailure || result.Value == null)
            return Result.Failure<TResult>(result.Error ?? "Unknown error", result.ErrorCode);

        return await next(result.Value).ConfigureAwait(false);
    }

    /// <summary>
    /// 异步操作成功时执行
    /// </summary>
    public static async Task<Result<T>> TapAsync<T>(
        this Task<Result<T>> task,
        Action<T> action)
    {
        var result = await task.ConfigureAwait(false);
        if (result.IsSuccess && result.Value != null)
            action(result.Value);

        return result;
    }

    /// <summary>
    /// 异步操作失败时执行
    /// </summary>
    public static async Task<Result<T>> TapErrorAsync<T>(
        this Task<Result<T>> task,
        Action<string> action)
    {
        var result = await task.ConfigureAwait(false);
        if (result.IsFailure && result.Error != null)
            action(result.Error);

        return result;
    }
}
