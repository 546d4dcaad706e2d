using System.Runtime.InteropServices;
using Microsoft.Extensions.Logging;

namespace LorroNex.Gui.Core.Services;

/// <summary>
/// Windows notification-area icon (Shell_NotifyIcon) on its own message thread. A left click
/// asks to open the window; the right-click menu offers Open, Restart service and Quit.
/// </summary>
public sealed class TrayIconService : ITrayIconService
{
    /// <summary>
    /// Callback message taken from the WM_APP range (0x8000 and up), so it cannot collide with
    /// system messages.
    /// </summary>
    private const int WM_APP_TRAY = 0x8001;
    private const int WM_CLOSE = 0x0010;
    private const int WM_DESTROY = 0x0002;
    private const int WM_LBUTTONUP = 0x0202;
    private const int WM_RBUTTONUP = 0x0205;
    private const int NIM_ADD = 0, NIM_MODIFY = 1, NIM_DELETE = 2;
    private const int NIF_MESSAGE = 1, NIF_ICON = 2, NIF_TIP = 4;
    private const int MenuOpen = 1, MenuRestart = 2, MenuQuit = 3;
    /// <summary>
    /// A message-only parent: the window is never shown and exists only to receive the icon's
    /// messages.
    /// </summary>
    private static readonly IntPtr HWND_MESSAGE = new(-3);
    private static readonly IntPtr IDI_APPLICATION = new(32512);

    private readonly ILogger _logger;
    /// <summary>
    /// Kept in a field so the delegate stays alive while native code calls the pointer passed to
    /// RegisterClass.
    /// </summary>
    private readonly WndProc _wndProc;
    private Thread? _thread;
    private IntPtr _hwnd;
    private string _tooltip = "LorroNex";

    public TrayIconService(ILogger logger)
    {
        _logger = logger;
        _wndProc = WindowProc;
    }

    public event EventHandler? OpenRequested;
    public event EventHandler? RestartServiceRequested;
    public event EventHandler? QuitRequested;

    public bool IsAvailable => OperatingSystem.IsWindows();

    public void Show(string tooltip)
    {
        _tooltip = tooltip;
        // The tooltip is stored even when nothing is shown, so a later Show uses it. A repeated
        // Show only updates the stored text, not the visible icon.
        if (!IsAvailable || _thread != null)
            return;
        using var created = new ManualResetEventSlim();
        // Window messages go to the thread that created the window, so the window and its message
        // loop share this thread.
        _thread = new Thread(() => MessageLoop(created)) { IsBackground = true, Name = "TrayIcon" };
        _thread.SetApartmentState(ApartmentState.STA);
        _thread.Start();
        // Waits up to 5 s so that _hwnd is set before Show returns. On timeout it returns anyway.
        created.Wait(TimeSpan.FromSeconds(5));
    }

    public void UpdateTooltip(string tooltip)
    {
        _tooltip = tooltip;
        if (_hwnd != IntPtr.Zero)
            Notify(NIM_MODIFY);
    }

    public void Hide()
    {
        // The close is posted to the window's own thread. WindowProc then removes the icon and
        // destroys the window, and WM_DESTROY ends the loop.
        if (_hwnd != IntPtr.Zero)
            PostMessage(_hwnd, WM_CLOSE, IntPtr.Zero, IntPtr.Zero);
        // After 5 s the thread field is cleared even if the thread is still running, so a later
        // Show may start another.
        _thread?.Join(TimeSpan.FromSeconds(5));
        _thread = null;
    }

    public void Dispose() => Hide();

    private void MessageLoop(ManualResetEventSlim created)
    {
        // The process id in the class name gives each running GUI its own class. A failed
        // RegisterClass shows up as a zero handle from CreateWindowEx.
        var wc = new WNDCLASS { lpfnWndProc = _wndProc, lpszClassName = "LorroNexTray" + Environment.ProcessId };
        RegisterClass(ref wc);
        _hwnd = CreateWindowEx(0, wc.lpszClassName, "", 0, 0, 0, 0, 0, HWND_MESSAGE, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero);
        if (_hwnd == IntPtr.Zero || !Notify(NIM_ADD))
            _logger.LogWarning("[Tray] tray icon could not be created");
        // Signalled even on failure, so Show does not sit out the whole timeout.
        created.Set();
        // GetMessage returns 0 after WM_QUIT and -1 on error. Both end the loop.
        while (GetMessage(out var msg, IntPtr.Zero, 0, 0) > 0)
        {
            TranslateMessage(ref msg);
            DispatchMessage(ref msg);
        }
        // Cleared so UpdateTooltip and Hide stop addressing the destroyed window.
        _hwnd = IntPtr.Zero;
    }

    private bool Notify(int message)
    {
        // hWnd plus uID 1 identify the same icon for add, modify and delete.
        var data = new NOTIFYICONDATA
        {
            cbSize = Marshal.SizeOf<NOTIFYICONDATA>(),
            hWnd = _hwnd,
            uID = 1,
            uFlags = NIF_MESSAGE | NIF_ICON | NIF_TIP,
            uCallbackMessage = WM_APP_TRAY,
            hIcon = LoadIcon(IntPtr.Zero, IDI_APPLICATION),
            szTip = _tooltip.Length > 127 ? _tooltip[..127] : _tooltip
        };
        return Shell_NotifyIcon(message, ref data);
    }

    private IntPtr WindowProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam)
    {
        switch (msg)
        {
            // The mouse message that caused the callback arrives in lParam.
            case WM_APP_TRAY when (int)lParam == WM_LBUTTONUP:
                OpenRequested?.Invoke(this, EventArgs.Empty);
                return IntPtr.Zero;
            case WM_APP_TRAY when (int)lParam == WM_RBUTTONUP:
                ShowMenu(hwnd);
                return IntPtr.Zero;
            case WM_CLOSE:
                Notify(NIM_DELETE);
                DestroyWindow(hwnd);
                return IntPtr.Zero;
            case WM_DESTROY:
                PostQuitMessage(0);
                return IntPtr.Zero;
        }
        return DefWindowProc(hwnd, msg, wParam, lParam);
    }

    private void ShowMenu(IntPtr hwnd)
    {
        var loc = LocalizationService.Instance;
        var menu = CreatePopupMenu();
        AppendMenu(menu, 0, MenuOpen, loc.T("Tray_Open"));
        AppendMenu(menu, 0, MenuRestart, loc.T("Common_RestartService"));
        AppendMenu(menu, 0x800 /* MF_SEPARATOR */, 0, null);
        AppendMenu(menu, 0, MenuQuit, loc.T("Tray_Quit"));
        GetCursorPos(out var point);
        // The window must be in the foreground so the menu closes when the user clicks elsewhere.
        SetForegroundWindow(hwnd);
        // TPM_RETURNCMD returns the chosen id, or 0 when dismissed, instead of posting WM_COMMAND,
        // so the choice is handled below.
        var chosen = TrackPopupMenu(menu, 0x0100 /* TPM_RETURNCMD */, point.X, point.Y, 0, hwnd, IntPtr.Zero);
        DestroyMenu(menu);
        switch (chosen)
        {
            case MenuOpen: OpenRequested?.Invoke(this, EventArgs.Empty); break;
            case MenuRestart: RestartServiceRequested?.Invoke(this, EventArgs.Empty); break;
            case MenuQuit: QuitRequested?.Invoke(this, EventArgs.Empty); break;
        }
    }

    private delegate IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam);

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    private struct WNDCLASS
    {
        public uint style;
        public WndProc lpfnWndProc;
        public int cbClsExtra, cbWndExtra;
        public IntPtr hInstance, hIcon, hCursor, hbrBackground;
        public string? lpszMenuName;
        public string lpszClassName;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    private struct NOTIFYICONDATA
    {
        public int cbSize;
        public IntPtr hWnd;
        public int uID, uFlags, uCallbackMessage;
        public IntPtr hIcon;
        /// <summary>
        /// Must match the native 128-character szTip array, or cbSize and the layout are wrong.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        public string szTip;
    }

    [StructLayout(LayoutKind.Sequential)]
    private struct MSG
    {
        public IntPtr hwnd;
        public int message;
        public IntPtr wParam, lParam;
        public int time, ptX, ptY;
    }

    [StructLayout(LayoutKind.Sequential)]
    private struct POINT
    {
        public int X, Y;
    }

    [DllImport("user32.dll", CharSet = CharSet.Unicode)] private static extern ushort RegisterClass(ref WNDCLASS wc);
    [DllImport("user32.dll", CharSet = CharSet.Unicode)] private static extern IntPtr CreateWindowEx(int exStyle, string className, string windowName, int style, int x, int y, int width, int height, IntPtr parent, IntPtr menu, IntPtr instance, IntPtr param);
    [DllImport("user32.dll")] private static extern bool DestroyWindow(IntPtr hwnd);
    [DllImport("user32.dll", CharSet = CharSet.Unicode)] private static extern IntPtr DefWindowProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam);
    [DllImport("user32.dll", CharSet = CharSet.Unicode)] private static extern int GetMessage(out MSG msg, IntPtr hwnd, int min, int max);
    [DllImport("user32.dll")] private static extern bool TranslateMessage(ref MSG msg);
    [DllImport("user32.dll", CharSet = CharSet.Unicode)] private static extern IntPtr DispatchMessage(ref MSG msg);
    [DllImport("user32.dll", CharSet = CharSet.Unicode)] private static extern bool PostMessage(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam);
    [DllImport("user32.dll")] private static extern void PostQuitMessage(int exitCode);
    [DllImport("user32.dll", CharSet = CharSet.Unicode)] private static extern IntPtr LoadIcon(IntPtr instance, IntPtr name);
    [DllImport("user32.dll")] private static extern IntPtr CreatePopupMenu();
    [DllImport("user32.dll", CharSet = CharSet.Unicode)] private static extern bool AppendMenu(IntPtr menu, int flags, int id, string? text);
    [DllImport("user32.dll")] private static extern int TrackPopupMenu(IntPtr menu, int flags, int x, int y, int reserved, IntPtr hwnd, IntPtr rect);
    [DllImport("user32.dll")] private static extern bool DestroyMenu(IntPtr menu);
    [DllImport("user32.dll")] private static extern bool GetCursorPos(out POINT point);
    [DllImport("user32.dll")] private static extern bool SetForegroundWindow(IntPtr hwnd);
    [DllImport("shell32.dll", CharSet = CharSet.Unicode)] private static extern bool Shell_NotifyIcon(int message, ref NOTIFYICONDATA data);
}
