/*
 * Declares P/Invoke bindings to the DPI functions of user32.dll and shcore.dll, and defines the
 * predefined DPI awareness context handle values. When the class is first used, its static
 * constructor probes both libraries by export name and records each function it finds in a shared
 * set. Callers can test that set before invoking an entry point, because calling a declared extern
 * that the loaded library lacks fails only at the call. The probed names cover every extern
 * declared here, and both GetDpiForWindow overloads share one entry.
 */
using CYMENEX.Utils.Drawing.Helpers;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security;

namespace CYMENEX.Utils.DPI;
[SecurityCritical]
internal static class UnsafeDpiNativeMethods
{
    /// <summary>
    /// Filled once by the static constructor and not changed afterwards; a member is present only
    /// if its export was found.
    /// </summary>
    internal static readonly HashSet<DpiNativeMethods.API> api;

    [DllImport("user32.dll")]
    [SuppressUnmanagedCodeSecurity]
    public static extern int SetThreadDpiHostingBehavior(int value);

    [DllImport("user32.dll")]
    [SuppressUnmanagedCodeSecurity]
    public static extern int GetThreadDpiHostingBehavior();

    [DllImport("user32.dll")]
    [SuppressUnmanagedCodeSecurity]
    public static extern IntPtr GetThreadDpiAwarenessContext();

    [DllImport("user32.dll")]
    [SuppressUnmanagedCodeSecurity]
    public static extern int GetAwarenessFromDpiAwarenessContext(IntPtr value);

    /// <summary>
    /// The HandleRef overload keeps the owning managed object reachable until the native call
    /// returns; the IntPtr overload takes a raw handle.
    /// </summary>
    [DllImport("user32.dll", SetLastError = true, ExactSpelling = true)]
    [SuppressUnmanagedCodeSecurity]
    public static extern uint GetDpiForWindow(HandleRef hWnd);

    [DllImport("user32.dll", SetLastError = true, ExactSpelling = true)]
    [SuppressUnmanagedCodeSecurity]
    public static extern uint GetDpiForWindow(IntPtr hWnd);

    [DllImport("user32.dll", SetLastError = true, ExactSpelling = true)]
    [SuppressUnmanagedCodeSecurity]
    public static extern IntPtr GetWindowDpiAwarenessContext(HandleRef hWnd);

    [DllImport("user32.dll")]
    [SuppressUnmanagedCodeSecurity]
    public static extern IntPtr SetThreadDpiAwarenessContext(IntPtr value);

    [DllImport("user32.dll", SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    public static extern bool SetProcessDpiAwarenessContext(int dpiFlag);

    [DllImport("shcore.dll", SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int SetProcessDpiAwareness(DPI_AWARENESS awareness);

    /// <summary>
    /// Returns an HRESULT; the awareness level comes back through the out parameter.
    /// </summary>
    [DllImport("shcore.dll", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    public static extern uint GetProcessDpiAwareness(IntPtr hProcess, out IntPtr awareness);

    /// <summary>
    /// The rectangle is adjusted in place through the ref parameter; bMenu is marshaled as a
    /// four-byte Win32 BOOL.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Auto, ExactSpelling = true)]
    [SuppressUnmanagedCodeSecurity]
    public static extern bool AdjustWindowRectExForDpi(ref NativeMethods.RECT lpRect, int dwStyle, [MarshalAs(UnmanagedType.Bool)] bool bMenu, int dwExStyle, int dpi);

    [DllImport("user32.dll")]
    [SuppressUnmanagedCodeSecurity]
    public static extern bool AreDpiAwarenessContextsEqual(IntPtr dpiContextA, IntPtr dpiContextB);

    [DllImport("user32.dll")]
    [SuppressUnmanagedCodeSecurity]
    public static extern int GetSystemMetricsForDpi(int nIndex, uint dpi);

    /// <summary>
    /// Runs once, before the first access to any static member of the class, so the set is complete
    /// before any extern here is called through this type.
    /// </summary>
    static UnsafeDpiNativeMethods()
    {
        api = new HashSet<DpiNativeMethods.API>();
        // The user32 probe object is disposed at the end of this block, before shcore.dll is
        // probed.
        using (NativeAPI nativeAPI = new NativeAPI("user32.dll"))
        {
            if (nativeAPI.IsPresent("GetThreadDpiAwarenessContext"))
            {
                api.Add(DpiNativeMethods.API.GetThreadDpiAwarenessContext);
            }
            if (nativeAPI.IsPresent("SetThreadDpiAwarenessContext"))
            {
                api.Add(DpiNativeMethods.API.SetThreadDpiAwarenessContext);
            }
            if (nativeAPI.IsPresent("GetAwarenessFromDpiAwarenessContext"))
            {
                api.Add(DpiNativeMethods.API.GetAwarenessFromDpiAwarenessContext);
            }
            if (nativeAPI.IsPresent("GetDpiForWindow"))
            {
                api.Add(DpiNativeMethods.API.GetDpiForWindow);
            }
            if (nativeAPI.IsPresent("SetProcessDpiAwarenessContext"))
            {
                api.Add(DpiNativeMethods.API.SetProcessDpiAwarenessContext);
            }
            if (nativeAPI.IsPresent("GetWindowDpiAwarenessContext"))
            {
                api.Add(DpiNativeMethods.API.GetWindowDpiAwarenessContext);
            }
            if (nativeAPI.IsPresent("SetThreadDpiHostingBehavior"))
            {
                api.Add(DpiNativeMethods.API.SetThreadDpiHostingBehavior);
            }
            if (nativeAPI.IsPresent("GetThreadDpiHostingBehavior"))
            {
                api.Add(DpiNativeMethods.API.GetThreadDpiHostingBehavior);
            }
            if (nativeAPI.IsPresent("AdjustWindowRectExForDpi"))
            {
                api.Add(DpiNativeMethods.API.AdjustWindowRectExForDpi);
            }
            if (nativeAPI.IsPresent("AreDpiAwarenessContextsEqual"))
            {
                api.Add(DpiNativeMethods.API.AreDpiAwarenessContextsEqual);
            }
            if (nativeAPI.IsPresent("GetSystemMetricsForDpi"))
            {
                api.Add(DpiNativeMethods.API.GetSystemMetricsForDpi);
            }
        }
        using NativeAPI nativeAPI2 = new NativeAPI("shcore.dll");
        // nativeAPI2 uses a using declaration, so it is disposed when the constructor returns.
        if (nativeAPI2.IsPresent("SetProcessDpiAwareness"))
        {
            api.Add(DpiNativeMethods.API.SetProcessDpiAwareness);
        }
        if (nativeAPI2.IsPresent("GetProcessDpiAwareness"))
        {
            api.Add(DpiNativeMethods.API.GetProcessDpiAwareness);
        }
    }
}
/// <summary>
/// Named handle values for the predefined awareness contexts, for passing to the context functions
/// declared above.
/// </summary>
internal static class PREDEFINED_DPI_AWARENESS_CONTEXTS
{
    public static IntPtr DPI_AWARENESS_CONTEXT_DEFAULT = IntPtr.Zero;

    public static IntPtr DPI_AWARENESS_CONTEXT_UNAWARE = new IntPtr(-1);

    public static IntPtr DPI_AWARENESS_CONTEXT_SYSTEM_AWARE = new IntPtr(-2);

    public static IntPtr DPI_AWARENESS_CONTEXT_PER_MONITOR_AWARE = new IntPtr(-3);

    public static IntPtr DPI_AWARENESS_CONTEXT_PER_MONITOR_AWARE_V2 = new IntPtr(-4);

    public static IntPtr DPI_AWARENESS_CONTEXT_UNAWARE_GDISCALED = new IntPtr(-5);
}
