using System.Runtime.CompilerServices;
using Serilog;

namespace LorroNex.Client.Core.Utilities;

/// <summary>
/// Exception capture guard: used to isolate minor side effects, recovery probes, platform event callbacks, etc.
/// Runs an action, logs any exception at the chosen level, and replaces scattered try/catch blocks with a single call.
/// </summary>
public static class ExceptionGuard
{
    /// <summary>
    /// Execute the asynchronous action and log it at warning level on exception.
    /// </summary>
    public static async Task WarnAsync(
        Func<Task> action,
        string messageTemplate,
        params object[] args)
    {
        // A null action is a silent no-op: nothing runs and nothing is logged.
        if (action == null)
            return;
        try
        {
            // ConfigureAwait(false) keeps the continuation off any captured synchronization
            // context.
            await action().ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            // Every exception is swallowed after logging, including OperationCanceledException, so
            // callers never see cancellation through this method.
            Log.Warning(ex, messageTemplate, args);
        }
    }

    /// <summary>
    /// Execute a synchronous action and log exceptions at warning level.
    /// </summary>
    public static void Warn(
        Action action,
        string messageTemplate,
        params object[] args)
    {
        if (action == null)
            return;
        try
        {
            action();
        }
        catch (Exception ex)
        {
            Log.Warning(ex, messageTemplate, args);
        }
    }

    /// <summary>
    /// Execute the asynchronous action and log it with an error on exception.
    /// </summary>
    public static async Task ErrorAsync(
        Func<Task> action,
        string messageTemplate,
        params object[] args)
    {
        if (action == null)
            return;
        try
        {
            await action().ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            Log.Error(ex, messageTemplate, args);
        }
    }

    /// <summary>
    /// Execute the asynchronous action and log it with debug level on exception.
    /// Used for high-frequency or noisy background callbacks.
    /// </summary>
    public static async Task DebugAsync(
        Func<Task> action,
        string messageTemplate,
        params object[] args)
    {
        if (action == null)
            return;
        try
        {
            await action().ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            Log.Debug(ex, messageTemplate, args);
        }
    }

    /// <summary>
    /// Execute the asynchronous function and return the default value on exception, logging at error level.
    /// </summary>
    public static async Task<T> TryAsync<T>(
        Func<Task<T>> func,
        string errorMessage,
        params object[] args)
    {
        if (func == null)
            return default!;
        try
        {
            return await func().ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            Log.Error(ex, errorMessage, args);
            // The returned default (null, 0, false) cannot be told apart from a genuine default
            // result. Use the onError overload when failure must be detected.
            return default!;
        }
    }

    /// <summary>
    /// Execute the asynchronous function; on exception log it, call onError (e.g. to convert the exception into a result) and return the default value.
    /// </summary>
    public static async Task<T> TryAsync<T>(
        Func<Task<T>> func,
        Action<Exception> onError,
        string errorMessageTemplate,
        params object[] args)
    {
        if (func == null)
            return default!;
        try
        {
            return await func().ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            Log.Error(ex, errorMessageTemplate, args);
            // onError runs after logging. An exception thrown by onError itself escapes this
            // method.
            onError?.Invoke(ex);
            return default!;
        }
    }

    /// <summary>
    /// Synchronous function: return the default value in case of exception, logging at error level.
    /// </summary>
    public static T Try<T>(
        Func<T> func,
        string errorMessageTemplate,
        params object[] args)
    {
        if (func == null)
            return default!;
        try
        {
            return func();
        }
        catch (Exception ex)
        {
            Log.Error(ex, errorMessageTemplate, args);
            return default!;
        }
    }

    /// <summary>
    /// Execute the asynchronous function, log any exception at error level and rethrow it unchanged.
    /// </summary>
    public static async Task<T> WrapAsync<T>(
        Func<Task<T>> func,
        string errorMessageTemplate,
        params object[] args)
    {
        // There is no null check here. A null func throws NullReferenceException inside the try,
        // where it is logged and rethrown.
        try
        {
            return await func().ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            Log.Error(ex, errorMessageTemplate, args);
            // A bare throw keeps the original stack trace.
            throw;
        }
    }
}
