using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Threading;
using LorroNex.Gui.Core.Services;

namespace LorroNex.Gui.Platform;

/// <summary>
/// Provides a native macOS Dock menu ("Show main window" / "Quit") by adding
/// -applicationDockMenu: to the app's existing NSApplicationDelegate, and hooks
/// terminate: / applicationShouldTerminate: so that quitting bypasses the
/// close-to-tray behaviour.
/// </summary>
public static class MacDockMenuHook
{
    private static Avalonia.Controls.Window? _mainWindow;
    private static Action? _quitRequested;
    private static IntPtr _appDelegate;          // captured NSApplicationDelegate
    private static TerminateImpl? _originalTerminate;  // original NSApp.terminate: impl
    private static ShouldTerminateImpl? _origShouldTerminate;  // original applicationShouldTerminate: impl
    private static readonly List<Delegate> _keepAlive = new();   // GC pin all delegates

    private delegate IntPtr DockMenuBuilder(IntPtr self, IntPtr sel, IntPtr sender);

    private delegate void DockAction(IntPtr self, IntPtr sel, IntPtr sender);

    private delegate void TerminateImpl(IntPtr self, IntPtr sel, IntPtr sender);

    private delegate IntPtr ShouldTerminateImpl(IntPtr self, IntPtr sel, IntPtr sender);

    // ---- libobjc P/Invoke -------------------------------------------------

    [DllImport("/usr/lib/libobjc.A.dylib", EntryPoint = "objc_getClass", CharSet = CharSet.Ansi)]
    private static extern IntPtr objc_getClass(string name);

    [DllImport("/usr/lib/libobjc.A.dylib", EntryPoint = "sel_registerName", CharSet = CharSet.Ansi)]
    private static extern IntPtr sel_registerName(string selector);

    [DllImport("/usr/lib/libobjc.A.dylib", EntryPoint = "object_getClass")]
    private static extern IntPtr object_getClass(IntPtr obj);

    [DllImport("/usr/lib/libobjc.A.dylib", EntryPoint = "class_getName", CharSet = CharSet.Ansi)]
    private static extern IntPtr class_getName(IntPtr cls);

    [DllImport("/usr/lib/libobjc.A.dylib", EntryPoint = "class_addMethod", CharSet = CharSet.Ansi)]
    private static extern bool class_addMethod(IntPtr cls, IntPtr selector, IntPtr imp, string types);

    [DllImport("/usr/lib/libobjc.A.dylib", EntryPoint = "class_getInstanceMethod")]
    private static extern IntPtr class_getInstanceMethod(IntPtr cls, IntPtr selector);

    [DllImport("/usr/lib/libobjc.A.dylib", EntryPoint = "method_getImplementation")]
    private static extern IntPtr method_getImplementation(IntPtr method);

    [DllImport("/usr/lib/libobjc.A.dylib", EntryPoint = "method_setImplementation")]
    private static extern IntPtr method_setImplementation(IntPtr method, IntPtr imp);

    [DllImport("/usr/lib/libobjc.A.dylib", EntryPoint = "objc_msgSend")]
    private static extern IntPtr objc_msgSend(IntPtr receiver, IntPtr selector);

    [DllImport("/usr/lib/libobjc.A.dylib", EntryPoint = "objc_msgSend")]
    private static extern IntPtr objc_msgSend(IntPtr receiver, IntPtr selector, IntPtr arg1);

    // ---- Public API -------------------------------------------------------

    /// <summary>
    /// Install the Dock menu on the app's existing NSApplicationDelegate. IMPORTANT: do not
    /// replace the delegate (would break Avalonia lifetime events). Instead, retrieve the
    /// delegate via [NSApp delegate] and add a new method to its class.
    /// </summary>
    public static void Register(Avalonia.Controls.Window mainWindow, Action quitRequested)
    {
        if (!OperatingSystem.IsMacOS()) return;

        try
        {
            // Stored before the runtime calls because the callbacks run later from AppKit and read
            // these fields.
            _mainWindow = mainWindow;
            _quitRequested = quitRequested;

            IntPtr sharedApplication = objc_msgSend(objc_getClass("NSApplication"), sel_registerName("sharedApplication"));
            if (sharedApplication == IntPtr.Zero) return;

            // delegateClass holds the class of the shared NSApplication, not of its delegate.
            // terminate: is hooked on this class below.
            IntPtr delegateClass = object_getClass(sharedApplication);
            class_getName(delegateClass);
            // Capture the bundle's actual NSApplicationDelegate — do NOT replace it.
            _appDelegate = objc_msgSend(sharedApplication, sel_registerName("delegate"));
            if (_appDelegate == IntPtr.Zero) return;

            IntPtr appDelegateClass = object_getClass(_appDelegate);
            if (appDelegateClass == IntPtr.Zero) return;

            // Pinned for the process lifetime because the runtime keeps only raw function pointers
            // to them. Indexes 0–2 are used right below.
            _keepAlive.Add(new DockMenuBuilder(BuildDockMenu));
            _keepAlive.Add(new DockAction(OnDockShow));
            _keepAlive.Add(new DockAction(OnDockQuit));

            // Add our methods. class_addMethod returns false when the method
            // already exists; the menu actions are only added alongside it.
            if (class_addMethod(appDelegateClass, sel_registerName("applicationDockMenu:"),
                    Marshal.GetFunctionPointerForDelegate(_keepAlive[0]), "@@:@"))
            {
                // The menu builder uses "@@:@" and returns an NSMenu. These actions use "v@:@", a
                // void return with self, _cmd and the sending menu item.
                class_addMethod(appDelegateClass, sel_registerName("vmDockShow:"),
                    Marshal.GetFunctionPointerForDelegate(_keepAlive[1]), "v@:@");
                class_addMethod(appDelegateClass, sel_registerName("vmDockQuit:"),
                    Marshal.GetFunctionPointerForDelegate(_keepAlive[2]), "v@:@");
            }

            // Runs even when the Dock methods already existed. Both hooks wrap whatever
            // implementation is current at this point.
            InstallTerminateHook(delegateClass);
            InstallShouldTerminateHook(appDelegateClass);
        }
        catch (Exception)
        {
            // Best-effort — don't crash startup if the ObjC runtime says no.
        }
    }

    // ---- File logging helper (debug diagnostics) ---------------------------

    [System.Diagnostics.Conditional("DEBUG")]
    private static void Log(string msg)
    {
        try { File.AppendAllText("/tmp/vm_dock_hook.log", $"[{DateTime.Now:HH:mm:ss.fff}] {msg}\n"); } catch { }
    }

    // ---- Dock menu builder ------------------------------------------------

    private static IntPtr BuildDockMenu(IntPtr self, IntPtr sel, IntPtr sender)
    {
        try
        {
            // AppKit asks for this menu each time the Dock menu opens, so titles are re-read in
            // the current language. new returns an owned object; autorelease hands it to the
            // current pool so each opening does not accumulate menus.
            IntPtr menu = objc_msgSend(objc_getClass("NSMenu"), sel_registerName("new"));
            objc_msgSend(menu, sel_registerName("autorelease"));

            AddItem(menu, LocalizationService.Instance.T("Dock_ShowMainWindow"), sel_registerName("vmDockShow:"));
            AddItem(menu, LocalizationService.Instance.T("Dock_Quit"), sel_registerName("vmDockQuit:"));

            return menu;
        }
        catch { return IntPtr.Zero; }
    }

    private static void AddItem(IntPtr menu, string title, IntPtr action)
    {
        IntPtr item = objc_msgSend(objc_getClass("NSMenuItem"), sel_registerName("new"));
        objc_msgSend(item, sel_registerName("autorelease"));

        // Set title via NSString
        IntPtr cstr = Marshal.StringToCoTaskMemUTF8(title);
        try
        {
            // initWithUTF8String: copies the UTF-8 bytes, so the CoTaskMem buffer can be freed
            // right after.
            IntPtr str = objc_msgSend(objc_msgSend(objc_getClass("NSString"), sel_registerName("alloc")),
                sel_registerName("initWithUTF8String:"), cstr);
            objc_msgSend(str, sel_registerName("autorelease"));
            objc_msgSend(item, sel_registerName("setTitle:"), str);
        }
        finally { Marshal.FreeCoTaskMem(cstr); }

        // The action selectors were added to the delegate's class in Register, so the delegate is
        // the target that answers them.
        objc_msgSend(item, sel_registerName("setTarget:"), _appDelegate);
        objc_msgSend(item, sel_registerName("setAction:"), action);

        objc_msgSend(menu, sel_registerName("addItem:"), item);
    }

    // ---- Callbacks --------------------------------------------------------

    private static void OnDockShow(IntPtr self, IntPtr sel, IntPtr sender)
    {
        // AppKit calls this from its menu handling; the window work is deferred to Avalonia's
        // dispatcher.
        Dispatcher.UIThread.Post(() =>
        {
            var win = _mainWindow;
            if (win is null) return;
            // Show re-adds a window hidden by close-to-tray. Normal then restores a minimised one
            // before Activate brings it forward.
            win.Show();
            win.WindowState = WindowState.Normal;
            win.Activate();
        });
    }

    private static void OnDockQuit(IntPtr self, IntPtr sel, IntPtr sender)
    {
        // Quit runs the handler passed to Register on the UI thread rather than sending terminate:
        // itself.
        Dispatcher.UIThread.Post(() =>
        {
            _quitRequested?.Invoke();
        });
    }

    // ---- NSApp.terminate override ------------------------------------------

    /// <summary>
    /// Override NSApp's built-in `terminate:` action to set
    /// App.ForceExitOnClose = true before calling through to the original implementation.
    /// This prevents the SetCloseToTray intercept from hiding the window
    /// when the user quits the app.
    /// </summary>
    private static void InstallTerminateHook(IntPtr nsappClass)
    {
        IntPtr selTerminate = sel_registerName("terminate:");
        IntPtr originalMethod = class_getInstanceMethod(nsappClass, selTerminate);
        if (originalMethod == IntPtr.Zero) return;

        _keepAlive.Add(new TerminateImpl(OnTerminate));
        IntPtr ourImp = Marshal.GetFunctionPointerForDelegate(_keepAlive[^1]);

        // Save original BEFORE replacing — frees nothing, just reads the old function pointer.
        IntPtr origImpPtr = method_getImplementation(originalMethod);
        // The saved original is a managed wrapper around the native pointer. OnTerminate calls
        // through it so normal termination proceeds after the flag is set.
        _originalTerminate = Marshal.GetDelegateForFunctionPointer<TerminateImpl>(origImpPtr);

        // From here every terminate: sent to NSApp, including the menu-bar Quit and Cmd-Q, enters
        // OnTerminate.
        method_setImplementation(originalMethod, ourImp);
    }

    private static void OnTerminate(IntPtr self, IntPtr sel, IntPtr sender)
    {
        // Must be set before the original runs: termination closes the windows, and the
        // close-to-tray intercept must let them close instead of hiding them.
        App.ForceExitOnClose = true;
        _originalTerminate?.Invoke(self, sel, sender);
    }

    // ---- AppDelegate applicationShouldTerminate: override ------------------

    /// <summary>
    /// Override -[AppDelegate applicationShouldTerminate:] to set
    /// App.ForceExitOnClose = true before calling through to the original
    /// implementation, so quitting terminates instead of hiding the window.
    /// </summary>
    private static void InstallShouldTerminateHook(IntPtr delegateClass)
    {
        IntPtr selShouldTerminate = sel_registerName("applicationShouldTerminate:");
        IntPtr originalMethod = class_getInstanceMethod(delegateClass, selShouldTerminate);
        // Nothing is hooked when the class has no applicationShouldTerminate:, but the terminate:
        // hook still sets the flag.
        if (originalMethod == IntPtr.Zero) return;

        _keepAlive.Add(new ShouldTerminateImpl(OnShouldTerminate));
        IntPtr ourImp = Marshal.GetFunctionPointerForDelegate(_keepAlive[^1]);

        IntPtr origImpPtr = method_getImplementation(originalMethod);
        _origShouldTerminate = Marshal.GetDelegateForFunctionPointer<ShouldTerminateImpl>(origImpPtr);

        method_setImplementation(originalMethod, ourImp);
    }

    private static IntPtr OnShouldTerminate(IntPtr self, IntPtr sel, IntPtr sender)
    {
        // Set before the original decides, so any quit path that consults the delegate also
        // bypasses close-to-tray.
        App.ForceExitOnClose = true;
        var orig = _origShouldTerminate;
        // Return NSTerminateNow (1) if original delegate isn't available — ensures quit.
        return orig is not null ? orig(self, sel, sender) : (IntPtr)1;
    }
}
