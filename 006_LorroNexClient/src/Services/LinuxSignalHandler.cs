/*
 * Routes process-ending signals to one caller-supplied CancellationTokenSource and SIGHUP to an
 * optional reload callback, all held in static fields. RegisterHandlers swaps in the new state
 * under a lock, subscribing to ProcessExit and Ctrl+C and then to SIGTERM and SIGHUP. Every
 * shutdown path ends in SafeCancel. Off Linux and macOS it only returns the token and hooks
 * nothing.
 */
using System.Runtime.InteropServices;
using Serilog;

namespace LorroNex.Client.Services;

public static class LinuxSignalHandler
{
    private static CancellationTokenSource? _cts;
    private static readonly List<PosixSignalRegistration> _registrations = new();
    private static readonly object _lock = new();
    private static Action? _reloadCallback;
    private static Action? _statusCallback;

    public static bool IsLinux => RuntimeInformation.IsOSPlatform(OSPlatform.Linux);
    public static bool IsPosix => RuntimeInformation.IsOSPlatform(OSPlatform.Linux) || RuntimeInformation.IsOSPlatform(OSPlatform.OSX);

    public static CancellationToken RegisterHandlers(
        CancellationTokenSource cts,
        Action? reloadCallback = null,
        Action? statusCallback = null)
    {
        if (!IsPosix)
            return cts.Token;

        lock (_lock)
        {
            // Clearing first makes a repeated call replace the earlier source and callbacks
            // instead of stacking duplicate event subscriptions.
            UnregisterHandlersCore();

            _cts = cts;
            _reloadCallback = reloadCallback;
            _statusCallback = statusCallback;

            AppDomain.CurrentDomain.ProcessExit += OnProcessExit;
            Console.CancelKeyPress += OnCancelKeyPress;

            try
            {
                RegisterPosixSignals();
            }
            catch (Exception ex)
            {
                Log.Debug(ex, "POSIX signal registration not available (requires .NET 7+ or libSystem)");
            }
        }

        return cts.Token;
    }

    public static void UnregisterHandlers()
    {
        lock (_lock)
        {
            UnregisterHandlersCore();
        }
    }

    /// <summary>
    /// Callers must hold _lock. Removing handlers that were never added is harmless, so this also
    /// works when nothing was registered. A disposal failure is swallowed so that the remaining
    /// registrations are still disposed.
    /// </summary>
    private static void UnregisterHandlersCore()
    {
        AppDomain.CurrentDomain.ProcessExit -= OnProcessExit;
        Console.CancelKeyPress -= OnCancelKeyPress;

        foreach (var reg in _registrations)
        {
            try { reg.Dispose(); }
            catch { }
        }
        _registrations.Clear();

        _cts = null;
        _reloadCallback = null;
        _statusCallback = null;
    }

    private static void RegisterPosixSignals()
    {
        _registrations.Add(PosixSignalRegistration.Create(PosixSignal.SIGTERM, ctx =>
        {
            // Cancelling the default handling keeps the runtime from ending the process, so
            // shutdown runs through the token instead.
            ctx.Cancel = true;
            OnSigterm();
        }));

        _registrations.Add(PosixSignalRegistration.Create(PosixSignal.SIGHUP, ctx =>
        {
            // Without this, SIGHUP would end the process rather than only trigger a reload.
            ctx.Cancel = true;
            OnSighup();
        }));

        Log.Information("POSIX signal handlers registered (SIGTERM, SIGHUP)");
    }

    private static void SafeCancel()
    {
        try
        {
            // _cts is null after unregistering, which turns late signals into no-ops.
            _cts?.Cancel();
        }
        catch (ObjectDisposedException)
        {
            // CTS was disposed before we could cancel — shutdown is already in progress
        }
    }

    private static void OnProcessExit(object? sender, EventArgs e)
    {
        Log.Information("Process exit signal received, initiating graceful shutdown...");
        SafeCancel();
    }

    private static void OnCancelKeyPress(object? sender, ConsoleCancelEventArgs e)
    {
        // Keeps the process alive after Ctrl+C so that cleanup can finish once the token is
        // cancelled.
        e.Cancel = true;
        Log.Information("SIGINT (Ctrl+C) received, initiating graceful shutdown...");
        SafeCancel();
    }

    private static void OnSigterm()
    {
        Log.Information("SIGTERM received, initiating graceful shutdown...");
        SafeCancel();
    }

    private static void OnSighup()
    {
        Log.Information("SIGHUP received, reloading configuration...");
        _reloadCallback?.Invoke();
    }

    private static void OnSigusr1()
    {
        Log.Information("SIGUSR1 received, dumping status...");
        _statusCallback?.Invoke();
    }
}
