/*
 * Shows a system-tray icon with Open, Restart service and Quit entries on macOS and Linux through
 * Avalonia's TrayIcon, and turns clicks into the OpenRequested, RestartServiceRequested and
 * QuitRequested events. Show, UpdateTooltip and Hide may be called from any thread, because each
 * re-posts itself to the UI thread before touching tray objects. Show builds the menu and icon
 * once, adds the icon to the application's TrayIcons collection and sets _shown. Later Show calls
 * only refresh the tooltip until Hide or a failure clears the icon. Menu headers follow language
 * changes through a LocalizationService subscription that only Dispose removes.
 */
using System;
using Avalonia;
using Avalonia.Collections;
using Avalonia.Controls;
using Avalonia.Media.Imaging;
using Avalonia.Platform;
using Avalonia.Svg.Skia;
using Avalonia.Threading;
using Microsoft.Extensions.Logging;
using LorroNex.Gui.Core.Services;

namespace LorroNex.Gui.Services;

/// <summary>
/// macOS / Linux system-tray service implemented on top of Avalonia's TrayIcon API.
/// Windows keeps using <see cref="TrayIconService"/> (System.Windows.Forms.NotifyIcon).
/// </summary>
public class AvaloniaTrayIconService : LorroNex.Gui.Core.Services.ITrayIconService, IDisposable
{
    private readonly ILogger<AvaloniaTrayIconService> _logger;

    private TrayIcon? _trayIcon;
    private NativeMenu? _menu;
    private NativeMenuItem? _openItem;
    private NativeMenuItem? _restartItem;
    private NativeMenuItem? _quitItem;

    private bool _disposed;
    /// <summary>
    /// Becomes true only after the icon is added to the collection, so a failed Show leaves it
    /// false and the next Show retries from scratch.
    /// </summary>
    private bool _shown;

    public event EventHandler? OpenRequested;
    public event EventHandler? RestartServiceRequested;
    public event EventHandler? QuitRequested;

    public AvaloniaTrayIconService(ILogger<AvaloniaTrayIconService> logger)
    {
        _logger = logger;
    }

    public bool IsAvailable
    {
        get
        {
            // macOS always has the menu bar.
            if (OperatingSystem.IsMacOS()) return true;
            // Linux: only if XEmbed / StatusNotifierItem is likely available.
            if (OperatingSystem.IsLinux()) return IsLinuxTrayLikelySupported();
            return false;
        }
    }

    /// <summary>
    /// Heuristic check for tray support on Linux.
    /// Returns true if a system tray protocol (XEmbed / StatusNotifierItem) appears to be available.
    /// </summary>
    internal static bool IsLinuxTrayLikelySupported()
    {
        // Explicit override: LORRONEX_TRAY=0 disables, LORRONEX_TRAY=1 forces enable.
        string? explicitSetting = Environment.GetEnvironmentVariable("LORRONEX_TRAY");
        // Only the exact strings "0" and "1" count as overrides; any other value falls through to
        // the desktop detection below.
        if (explicitSetting == "0") return false;
        if (explicitSetting == "1") return true;

        // If XDG_CURRENT_DESKTOP is set, the desktop environment likely supports tray.
        string? desktop = Environment.GetEnvironmentVariable("XDG_CURRENT_DESKTOP");
        // DESKTOP_SESSION is read only when XDG_CURRENT_DESKTOP is empty or whitespace. For
        // example, with XDG_CURRENT_DESKTOP unset and DESKTOP_SESSION set to "xfce", the method
        // returns true.
        if (string.IsNullOrWhiteSpace(desktop))
            desktop = Environment.GetEnvironmentVariable("DESKTOP_SESSION");

        if (string.IsNullOrWhiteSpace(desktop))
        {
            // No desktop detected (headless, SSH, plain Xvfb) — tray likely unsupported.
            return false;
        }

        // Desktop detected; could still be a window manager without tray (flwm, twm).
        // We can't easily check for StatusNotifierWatcher without D-Bus, so assume true.
        return true;
    }

    public void Show(string tooltip)
    {
        // A repeat call does not rebuild the menu or icon; it only forwards the new tooltip.
        if (_shown)
        {
            UpdateTooltip(tooltip);
            return;
        }

        if (!OperatingSystem.IsMacOS() && !OperatingSystem.IsLinux())
            return;

        // Off the UI thread the whole call is re-posted, so Show returns before the icon exists
        // and before _shown is set.
        if (!Dispatcher.UIThread.CheckAccess())
        {
            Dispatcher.UIThread.Post(() => Show(tooltip));
            return;
        }

        try
        {
            // TrayIcon MUST be created on the UI thread (Avalonia requirement).
            var loc = LocalizationService.Instance;

            _menu = new NativeMenu();

            _openItem = new NativeMenuItem(loc.T("Tray_Open"));
            _openItem.Click += OnOpenClicked;
            _menu.Items.Add(_openItem);

            _restartItem = new NativeMenuItem(loc.T("Common_RestartService"));
            _restartItem.Click += OnRestartClicked;
            _menu.Items.Add(_restartItem);

            _menu.Items.Add(new NativeMenuItemSeparator());

            _quitItem = new NativeMenuItem(loc.T("Tray_Quit"));
            _quitItem.Click += OnQuitClicked;
            _menu.Items.Add(_quitItem);

            // Subscribe to language changes so menu items update dynamically.
            loc.LanguageChanged -= OnLanguageChanged;
            // Removing the handler first keeps it attached only once when Show runs again after
            // Hide, since Hide leaves the subscription in place.
            loc.LanguageChanged += OnLanguageChanged;

            _trayIcon = new TrayIcon
            {
                Icon = LoadTrayWindowIcon(),
                ToolTipText = tooltip,
                Menu = _menu,
                IsVisible = true
            };
            _trayIcon.Clicked += OnTrayClicked;

            // The TrayIcons collection is an attached property of the Application; it is created
            // and attached here when none has been set yet.
            var trayIcons = Application.Current?.GetValue(TrayIcon.IconsProperty);
            if (trayIcons == null)
            {
                trayIcons = new TrayIcons();
                Application.Current?.SetValue(TrayIcon.IconsProperty, trayIcons);
            }
            trayIcons.Add(_trayIcon);
            _shown = true;

            _logger.LogInformation("Avalonia tray icon shown (platform: {Os})",
                OperatingSystem.IsMacOS() ? "macOS" : "Linux");
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "Failed to show Avalonia tray icon");
            // Any partly built icon or menu is detached again, and _shown stays false.
            CleanupTrayIcon();
        }
    }

    public void UpdateTooltip(string tooltip)
    {
        // Before the icon exists, the new tooltip is dropped rather than stored, so the next Show
        // supplies its own text.
        if (!_shown || _trayIcon == null) return;

        if (!Dispatcher.UIThread.CheckAccess())
        {
            Dispatcher.UIThread.Post(() => UpdateTooltip(tooltip));
            return;
        }

        _trayIcon.ToolTipText = tooltip;
    }

    public void Hide()
    {
        if (!_shown) return;

        if (!Dispatcher.UIThread.CheckAccess())
        {
            Dispatcher.UIThread.Post(Hide);
            return;
        }

        // Cleanup runs before _shown is cleared, so a later Show rebuilds the icon and menu.
        CleanupTrayIcon();
        _shown = false;
    }

    /// <summary>
    /// Each step has its own try block, so a failure while removing the icon still lets the menu
    /// handlers be detached; errors are only logged at debug level.
    /// </summary>
    private void CleanupTrayIcon()
    {
        // Hide the icon and detach it from the global TrayIcons collection.
        try
        {
            if (_trayIcon != null)
            {
                _trayIcon.Clicked -= OnTrayClicked;
                _trayIcon.IsVisible = false;

                var icons = Application.Current?.GetValue(TrayIcon.IconsProperty);
                icons?.Remove(_trayIcon);
                _trayIcon = null;
            }
        }
        catch (Exception ex)
        {
            _logger.LogDebug(ex, "[TrayIcon] Error removing tray icon");
        }

        // Detach menu item handlers. The menu itself is owned by TrayIcon; do not dispose it.
        try
        {
            if (_menu != null)
            {
                foreach (var item in _menu.Items)
                {
                    if (item is NativeMenuItem n)
                    {
                        // All three handlers are removed from every item because the loop does not
                        // track which one each item received; removing a handler that was never
                        // added has no effect.
                        n.Click -= OnOpenClicked;
                        n.Click -= OnRestartClicked;
                        n.Click -= OnQuitClicked;
                    }
                }
                _menu = null;
            }
        }
        catch (Exception ex)
        {
            _logger.LogDebug(ex, "[TrayIcon] Error disposing tray menu");
        }
    }

    private static WindowIcon? LoadTrayWindowIcon()
    {
        // Packaged PNG files are tried first, in the Assets folder and then the application base
        // folder. A file that exists but cannot be read moves on to the next path.
        foreach (var path in new[]
        {
            System.IO.Path.Combine(AppContext.BaseDirectory, "Assets", "app.png"),
            System.IO.Path.Combine(AppContext.BaseDirectory, "app.png"),
        })
        {
            try
            {
                if (System.IO.File.Exists(path))
                {
                    using var raw = System.IO.File.OpenRead(path);
                    return new WindowIcon(raw);
                }
            }
            catch
            {
                // Keep trying the next packaged asset path.
            }
        }

        try
        {
            using var iconStream = AssetLoader.Open(new Uri("avares://LorroNex.Gui/Assets/appicon.svg"));
            var source = SvgSource.LoadFromStream(iconStream);
            if (source != null)
            {
                var svgImage = new SvgImage { Source = source };
                // The embedded SVG is drawn into a 64×64 pixel bitmap at 96 DPI, which is one
                // pixel per device-independent unit.
                using var bitmap = new RenderTargetBitmap(new PixelSize(64, 64), new Vector(96, 96));
                using (var dc = bitmap.CreateDrawingContext())
                {
                    dc.DrawImage(svgImage, new Rect(0, 0, 64, 64));
                }
                return new WindowIcon(bitmap);
            }
        }
        catch
        {
            // Tray is not important enough to fall back to the global default icon.
        }

        return null;
    }

    /// <summary>
    /// Clicking the icon itself and choosing Open both raise OpenRequested.
    /// </summary>
    private void OnTrayClicked(object? sender, EventArgs e)
        => OpenRequested?.Invoke(this, EventArgs.Empty);

    private void OnOpenClicked(object? sender, EventArgs e)
        => OpenRequested?.Invoke(this, EventArgs.Empty);

    private void OnRestartClicked(object? sender, EventArgs e)
        => RestartServiceRequested?.Invoke(this, EventArgs.Empty);

    private void OnQuitClicked(object? sender, EventArgs e)
        => QuitRequested?.Invoke(this, EventArgs.Empty);

    private void OnLanguageChanged(object? sender, string lang)
    {
        try
        {
            Action update = () =>
            {
                var loc = LocalizationService.Instance;
                if (_openItem != null) _openItem.Header = loc.T("Tray_Open");
                if (_restartItem != null) _restartItem.Header = loc.T("Common_RestartService");
                if (_quitItem != null) _quitItem.Header = loc.T("Tray_Quit");
            };

            // Language changes may arrive on any thread, so header updates run directly or are
            // posted to the UI thread. Items that Show has not yet created are null and are
            // skipped.
            if (Dispatcher.UIThread.CheckAccess())
                update();
            else
                Dispatcher.UIThread.Post(update);
        }
        catch (Exception ex)
        {
            _logger.LogDebug(ex, "[TrayIcon] Error updating menu language");
        }
    }

    public void Dispose()
    {
        // The flag makes repeated Dispose calls no-ops.
        if (_disposed) return;
        _disposed = true;

        // Unsubscribe from LocalizationService (which outlives this)
        LocalizationService.Instance.LanguageChanged -= OnLanguageChanged;

        try
        {
            // Hide may post itself to the UI thread, so the icon can be removed after Dispose
            // returns.
            Hide();
        }
        catch (Exception ex)
        {
            _logger.LogDebug(ex, "[TrayIcon] Error hiding tray icon during dispose");
        }
    }
}
