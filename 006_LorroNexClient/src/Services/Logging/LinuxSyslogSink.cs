/*
 * Writes rendered log events to the local syslog through the C library's openlog, syslog and
 * closelog. The syslog connection is process-wide, so all instances share it through a static
 * reference count guarded by InitLock. The first constructor opens it with the process id in each
 * entry, an immediate connection and the daemon facility. The Dispose that brings the count back
 * to zero closes it.
 */
using System;
using System.Runtime.InteropServices;
using Serilog.Core;
using Serilog.Events;
namespace LorroNex.Client.Services.Logging;
public sealed class LinuxSyslogSink : ILogEventSink, IDisposable
{
    [System.Runtime.InteropServices.DllImport("libc", EntryPoint = "openlog", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    private extern static void openlog(System.IntPtr ident, int option, int facility);

    [System.Runtime.InteropServices.DllImport("libc", EntryPoint = "syslog", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    private extern static void syslog(int priority, string format, string message);

    [System.Runtime.InteropServices.DllImport("libc", EntryPoint = "closelog", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    private extern static void closelog();

    private const int LogPid = 1;
    private const int LogNdelay = 8;
    private const int FacilityDaemon = 24;
    private static readonly object InitLock = new object();
    private static int _refCount;
    private static System.IntPtr _identPtr;

    public LinuxSyslogSink()
    {
        lock (InitLock)
        {
            if (_refCount++ == 0)
            {
                // openlog keeps this pointer rather than copying the string, so it is held in a
                // static field.
                _identPtr = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi("lorronex");
                openlog(_identPtr, LogPid | LogNdelay, FacilityDaemon);
            }
        }
    }

    public void Emit(LogEvent logEvent)
    {
        try
        {
            string message = logEvent.RenderMessage(null);
            if (logEvent.Exception != null)
            {
                // A logged exception is appended on its own line as its full ToString text, which
                // includes the stack trace.
                message = message + System.Environment.NewLine + logEvent.Exception!;
            }
            // The message is passed as the argument to a fixed %s format, so percent signs in log
            // text print literally instead of being read as format directives.
            syslog(MapPriority(logEvent.Level), "%s", message);
        }
        catch
        {
        }
    }

    private static int MapPriority(LogEventLevel level)
    {
        // Each value is the daemon facility (24) plus a syslog severity: 31 = 24 + 7 (debug), 28 =
        // 24 + 4 (warning), 26 = 24 + 2 (critical). Verbose shares debug.
        return level switch
        {
#pragma warning disable IDE0066
            LogEventLevel.Verbose => 31,
            LogEventLevel.Debug => 31,
            LogEventLevel.Information => 30,
            LogEventLevel.Warning => 28,
            LogEventLevel.Error => 27,
            LogEventLevel.Fatal => 26,
            _ => 26,
#pragma warning restore IDE0066
        };
    }

    public void Dispose()
    {
        lock (InitLock)
        {
            // Only the last outstanding instance closes the shared connection; earlier disposals
            // just lower the count.
            if (--_refCount == 0)
            {
                closelog();
            }
        }
    }
}
