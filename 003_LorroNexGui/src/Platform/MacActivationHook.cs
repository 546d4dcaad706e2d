using System;
using System.Runtime.InteropServices;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Threading;

namespace LorroNex.Gui.Platform;

/// <summary>
/// Re-shows the main window when the user clicks the Dock icon on macOS.
///
/// Avalonia's ClassicDesktopStyleApplicationLifetime does not respond to the
/// NSApplicationDidBecomeActiveNotification. That notification fires every time
/// the app is activated — notably when the user clicks the Dock icon — even
/// for an app hidden by the close-button SetCloseToTray intercept.
///
/// The hook registers a tiny Objective-C class at runtime via the libobjc P/Invoke
/// API, allocates one instance, and subscribes it to the notification. When the
/// notification fires, the instance enters our managed callback, which shows the
/// window on the UI thread.
/// </summary>
public static class MacActivationHook
{
    private static Avalonia.Controls.Window? _mainWindow;
    private static IntPtr _observerInstance;
    private static Delegate? _impDelegate;
    private const string NotificationName = "NSApplicationDidBecomeActiveNotification";

    // ---- libobjc P/Invoke ---------------------------------------------------

    [DllImport("/usr/lib/libobjc.A.dylib", EntryPoint = "objc_getClass", CharSet = CharSet.Ansi)]
    private static extern IntPtr objc_getClass(string name);

    [DllImport("/usr/lib/libobjc.A.dylib", EntryPoint = "sel_registerName", CharSet = CharSet.Ansi)]
    private static extern IntPtr sel_registerName(string selector);

    [DllImport("/usr/lib/libobjc.A.dylib", EntryPoint = "objc_allocateClassPair", CharSet = CharSet.Ansi)]
    private static extern IntPtr objc_allocateClassPair(IntPtr superclass, string name, IntPtr extraBytes);

    [DllImport("/usr/lib/libobjc.A.dylib", EntryPoint = "objc_registerClassPair")]
    private static extern void objc_registerClassPair(IntPtr cls);

    [DllImport("/usr/lib/libobjc.A.dylib", EntryPoint = "class_addMethod", CharSet = CharSet.Ansi)]
    private static extern bool class_addMethod(IntPtr cls, IntPtr selector, IntPtr imp, string types);

    [DllImport("/usr/lib/libobjc.A.dylib", EntryPoint = "objc_msgSend")]
    private static extern IntPtr objc_msgSend(IntPtr receiver, IntPtr selector);

    [DllImport("/usr/lib/libobjc.A.dylib", EntryPoint = "objc_msgSend")]
    private static extern IntPtr objc_msgSend(IntPtr receiver, IntPtr selector, IntPtr arg1);

    [DllImport("/usr/lib/libobjc.A.dylib", EntryPoint = "objc_msgSend")]
    private static extern IntPtr objc_msgSend(IntPtr receiver, IntPtr selector, IntPtr arg1, IntPtr arg2, IntPtr arg3, IntPtr arg4);

    // ---- Public API ---------------------------------------------------------

    /// <summary>
    /// Register the Dock-click activation observer. Safe to call on any platform;
    /// no-ops on non-macOS.
    /// </summary>
    public static void Register(Avalonia.Controls.Window mainWindow)
    {
        if (!OperatingSystem.IsMacOS())
            return;

        try
        {
            // Stored before the Objective-C setup. A second Register still replaces the window
            // even though the class allocation then fails on the duplicate name, so the existing
            // observer shows the newer window.
            _mainWindow = mainWindow;
            IntPtr observerClass = AllocateObserverClass();
            if (observerClass == IntPtr.Zero)
                return;

            IntPtr allocSel = sel_registerName("alloc");
            IntPtr initSel  = sel_registerName("init");
            // Sent as two messages, alloc then init. A nil from either leaves no observer
            // registered.
            _observerInstance = objc_msgSend(objc_msgSend(observerClass, allocSel), initSel);
            if (_observerInstance == IntPtr.Zero)
                return;

            IntPtr center = objc_msgSend(objc_getClass("NSNotificationCenter"), sel_registerName("defaultCenter"));

            IntPtr nameCString = Marshal.StringToHGlobalAnsi(NotificationName);
            try
            {
                // initWithUTF8String: copies the bytes, so the unmanaged buffer can be freed in
                // the finally right after.
                IntPtr nsString = objc_msgSend(objc_msgSend(objc_getClass("NSString"), sel_registerName("alloc")),
                                              sel_registerName("initWithUTF8String:"), nameCString);

                // A nil object argument means the notification is delivered whichever object posts
                // it.
                objc_msgSend(center, sel_registerName("addObserver:selector:name:object:"),
                            _observerInstance,
                            sel_registerName("onActivated:"),
                            nsString,
                            IntPtr.Zero);
            }
            finally
            {
                Marshal.FreeHGlobal(nameCString);
            }
        }
        catch
        {
            // Hook is best-effort. If anything above fails, the worst case is the
            // user must click the Dock drawer icon to re-show the window.
        }
    }

    // ---- Objective-C callback -----------------------------------------------

    private delegate void OnActivatedDelegate(IntPtr self, IntPtr sel, IntPtr notification);

    /// <summary>
    /// Implementation of the -[VMActivationObserver onActivated:] method.
    /// Wakes the hidden main window by calling Show().
    /// </summary>
    private static void OnActivated(IntPtr self, IntPtr sel, IntPtr notification)
    {
        // Dispatch to the UI thread — Window.Show() must be called on it.
        Dispatcher.UIThread.Post(() =>
        {
            // The notification fires on every activation, Cmd-Tab included, so a window hidden by
            // close-to-tray also comes back then.
            var win = _mainWindow;
            if (win is null) return;

            // Show always — if the window was hidden by SetCloseToTray, this re-adds
            // it to the activation window list. No-op if already visible.
            win.Show();

            // Bring to front and take keyboard focus.
            win.Activate();
        });
    }

    // ---- ObjC class allocation ----------------------------------------------

    private static IntPtr AllocateObserverClass()
    {
        IntPtr nsobjectClass = objc_getClass("NSObject");
        if (nsobjectClass == IntPtr.Zero)
            return IntPtr.Zero;

        // objc_allocateClassPair returns nil when a class with this name already exists, so only
        // the first Register in a process installs an observer.
        IntPtr cls = objc_allocateClassPair(nsobjectClass, "VMActivationObserver", IntPtr.Zero);
        if (cls == IntPtr.Zero)
            return IntPtr.Zero;

        // Add the -onActivated: method. Signature: v@:@ = void(self, cmd, NSNotification*).
        // Keep a strong reference to the delegate so the GC can't collect it while
        // macOS still holds the function pointer.
        _impDelegate = (OnActivatedDelegate)OnActivated;
        IntPtr imp = Marshal.GetFunctionPointerForDelegate(_impDelegate);

        bool added = class_addMethod(cls, sel_registerName("onActivated:"), imp, "v@:@");
        // A false result stops Register before any instance is created.
        if (!added)
            return IntPtr.Zero;

        // The class must be registered before Register can send it alloc and init.
        objc_registerClassPair(cls);
        return cls;
    }
}
