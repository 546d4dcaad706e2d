/*
 * Builds the desktop app's startup and shutdown around one dependency-injection container. Startup
 * loads saved GUI settings, applies the theme, creates and shows the main window, wires the tray
 * icon and the macOS Dock hooks, starts the hosted services, and then begins loading the view
 * model without waiting for it. Closing the window hides it to the tray when a tray is available,
 * unless the static ForceExitOnClose flag has been set by a quit from the tray or Dock. On exit
 * the tray icon is removed first, and the remaining cleanup runs on a worker task with a 10-second
 * cap. Failures along both paths are appended to a crash log instead of stopping the sequence.
 */
using Avalonia;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Markup.Xaml;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using LorroNex.Gui.Core.ViewModels;
using LorroNex.Gui.Views;
using LorroNex.Gui.Core.Extensions;
using LorroNex.Gui.Core.Services;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace LorroNex.Gui;

public class App : Application
{
    /// <summary>
    /// Created during startup and shut down by ShutdownAsync, so it is null before initialization
    /// and stays null if resolving it failed.
    /// </summary>
    private ShellViewModel? _shellViewModel;
    private IServiceProvider? _serviceProvider;
    /// <summary>
    /// Taken with Interlocked.Exchange in both OnExit and ShutdownAsync, so the icon is hidden and
    /// disposed by whichever runs first and skipped by the other.
    /// </summary>
    private ITrayIconService? _trayIcon;
    /// <summary>
    /// Holds only the services whose StartAsync succeeded, so shutdown never stops a service that
    /// never started.
    /// </summary>
    private List<IHostedService> _hostedServices = new();

    /// <summary>
    /// 标记是否为"用户主动退出"(托盘 / Dock 菜单 Quit),
    /// 放行 Window.Closing,让窗口真的关闭 → 进程退出
    /// </summary>
    internal static volatile bool ForceExitOnClose;

    /// <summary>
    /// 退出流程带超时兜底,防止清理操作阻塞退出
    /// </summary>
    private static readonly TimeSpan ShutdownTimeout = TimeSpan.FromSeconds(10);

    public override void Initialize()
    {
        AvaloniaXamlLoader.Load(this);
        Name = "LorroNex";
    }

    /// <summary>
    /// Because this is async void, the rethrow after logging surfaces on the UI context, and base
    /// is called only once startup has finished.
    /// </summary>
    public override async void OnFrameworkInitializationCompleted()
    {
        if (ApplicationLifetime is IClassicDesktopStyleApplicationLifetime desktop)
        {
            try
            {
                await InitializeCoreAsync(desktop);
            }
            catch (Exception ex)
            {
                // 异步启动链会静默吞异常,让启动失败留下现场
                WriteCrashLog("OnFrameworkInitializationCompleted", ex);
                throw;
            }
        }

        base.OnFrameworkInitializationCompleted();
    }

    /// <summary>
    /// 启动主链:先恢复本地化 + 创建主窗口(让关闭/托盘行为尽快就绪),
    /// 再启动后台服务,最后开始加载订阅状态
    /// </summary>
    private async Task InitializeCoreAsync(IClassicDesktopStyleApplicationLifetime desktop)
    {
        // Setup DI
        var services = new ServiceCollection();
        services.AddGuiCore();

        // 非 Windows 平台使用 Avalonia 托盘实现;Windows 沿用 AddGuiCore 中的实现
        if (!OperatingSystem.IsWindows())
        {
            // Registered after AddGuiCore, so this later registration is the one
            // GetRequiredService returns for ITrayIconService.
            services.AddSingleton<ITrayIconService, LorroNex.Gui.Services.AvaloniaTrayIconService>();
        }

        _serviceProvider = services.BuildServiceProvider();

        // Publish the root service provider so user controls can
        // resolve services without creating their own duplicate container.
        AppServices.Root = _serviceProvider;

        // 先恢复本地化 + 创建主窗口,托盘行为(关闭=隐藏)在窗口出现前即生效
        var guiSettings = _serviceProvider.GetRequiredService<IGuiSettingsService>();
        try
        {
            // A failed load is logged and startup continues with whatever values the service
            // holds.
            await guiSettings.LoadAsync();
        }
        catch (Exception ex)
        {
            WriteCrashLog("GuiSettings.LoadAsync", ex);
        }

        _shellViewModel = _serviceProvider.GetRequiredService<ShellViewModel>();
        _trayIcon = _serviceProvider.GetRequiredService<ITrayIconService>();

        try { guiSettings.NotifyChanged(); }
        catch (Exception ex) { WriteCrashLog("GuiSettings.NotifyChanged", ex); }

        // Restore theme
        var theme = guiSettings.Theme;
        // Any value other than Dark or Light, including null, leaves both the requested theme
        // variant and IsDarkTheme untouched.
        if (string.Equals(theme, "Dark", StringComparison.OrdinalIgnoreCase))
        {
            RequestedThemeVariant = Avalonia.Styling.ThemeVariant.Dark;
            _shellViewModel.IsDarkTheme = true;
        }
        else if (string.Equals(theme, "Light", StringComparison.OrdinalIgnoreCase))
        {
            RequestedThemeVariant = Avalonia.Styling.ThemeVariant.Light;
            _shellViewModel.IsDarkTheme = false;
        }

        var mainWindow = new MainWindow
        {
            DataContext = _shellViewModel,
        };

        // HighQuality 插值让缩小显示的位图保留细节
        try
        {
            Avalonia.Media.RenderOptions.SetBitmapInterpolationMode(mainWindow, Avalonia.Media.Imaging.BitmapInterpolationMode.HighQuality);
        }
        catch { /* 设置 RenderOptions 不应该阻断启动,失败就保持原行为 */ }

        desktop.MainWindow = mainWindow;

        if (OperatingSystem.IsMacOS())
        {
            // 点击 Dock 图标 / Cmd+Tab 把窗口带回前台
            LorroNex.Gui.Platform.MacActivationHook.Register(mainWindow);
            // Dock 右键菜单:退出
            LorroNex.Gui.Platform.MacDockMenuHook.Register(mainWindow, QuitGracefully);
        }

        // 关闭按钮 = 隐藏窗口到托盘(Linux 与无托盘的平台仍走退出,
        // 否则关闭会彻底没入口)
        mainWindow.Closing += (_, e) =>
        {
            // On Linux, when no tray is available, or after a quit request, the close goes ahead
            // and the app exits; otherwise the window only hides.
            if (!ForceExitOnClose && !OperatingSystem.IsLinux() && _trayIcon?.IsAvailable == true)
            {
                e.Cancel = true;
                mainWindow.Hide();
            }
        };

        // Initialize system tray
        if (_trayIcon != null)
        {
            _trayIcon.OpenRequested += (_, _) =>
            {
                mainWindow.Show();
                // Show alone does not restore a minimized window, so the state is reset to Normal
                // before activating it.
                mainWindow.WindowState = Avalonia.Controls.WindowState.Normal;
                mainWindow.Activate();
            };
            _trayIcon.RestartServiceRequested += (_, _) =>
            {
                if (_shellViewModel != null)
                    SafeFireAndForget(_shellViewModel.ExecuteRestartServicePublic(), "TrayIcon.RestartService");
            };
            _trayIcon.QuitRequested += (_, _) => QuitGracefully();
            _trayIcon.Show(LocalizationService.Instance.T("Tray_Tooltip"));
        }

        desktop.Exit += OnExit;

        // Makes sure the window is visible before hosted services start, since starting them is
        // awaited one at a time.
        if (!mainWindow.IsVisible)
            mainWindow.Show();

        // 后台服务在订阅列表加载之前启动
        var hostedServices = _serviceProvider.GetServices<IHostedService>();
        foreach (var hosted in hostedServices)
        {
            try
            {
                // Services start in the order they were registered, and each start is awaited
                // before the next one begins.
                await hosted.StartAsync(CancellationToken.None);
                _hostedServices.Add(hosted);
            }
            catch (Exception ex)
            {
                WriteCrashLog($"IHostedService.StartAsync ({hosted.GetType().Name})", ex);
            }
        }

        // 订阅状态加载不阻塞主窗口显示
        SafeFireAndForget(_shellViewModel.InitializeAsync(), "ShellViewModel.InitializeAsync");
    }

    /// <summary>
    /// 托盘 / Dock 菜单 Quit 触发的退出
    /// </summary>
    private void QuitGracefully()
    {
        // Set before Shutdown so the Closing handler lets the window close instead of hiding it.
        ForceExitOnClose = true;
        try { _trayIcon?.Hide(); } catch { /* 托盘可能未 ready */ }

        if (ApplicationLifetime is IClassicDesktopStyleApplicationLifetime desktop)
            desktop.Shutdown();
    }

    /// <summary>
    /// 退出路径:停托盘 → 带超时停后台服务 → 停 ViewModel → 根 provider
    /// </summary>
    private void OnExit(object? sender, ControlledApplicationLifetimeExitEventArgs e)
    {
        // 托盘首先隐藏可见图标(否则用户感知"退不掉")
        var trayIcon = Interlocked.Exchange(ref _trayIcon, null);
        if (trayIcon != null)
        {
            try { trayIcon.Hide(); } catch { /* 托盘可能已销毁 */ }
            try { trayIcon.Dispose(); } catch { /* 已 Dispose 或平台未实现 */ }
        }

        try
        {
            // 后台清理带超时隔离,不应当阻塞应用退出
            using var cts = new CancellationTokenSource(ShutdownTimeout);
            // Wait returns false after ShutdownTimeout, and the same span cancels the token given
            // to ShutdownAsync; an exception from ShutdownAsync comes out of Wait and is logged by
            // the catch below.
            if (!Task.Run(() => ShutdownAsync(cts.Token)).Wait(ShutdownTimeout))
                WriteCrashLog("OnExit", new TimeoutException($"GUI 清理超过 {ShutdownTimeout.TotalSeconds}s 未完成，强制退出"));
        }
        catch (Exception ex)
        {
            WriteCrashLog("OnExit", ex);
        }
    }

    private async Task ShutdownAsync(CancellationToken cancellationToken)
    {
        // 后台服务
        foreach (var hosted in _hostedServices)
        {
            // WhenAny ends the wait for one service at the earlier of its stop or the delay, and
            // cancelling the token ends the delay early.
            try { await Task.WhenAny(hosted.StopAsync(cancellationToken), Task.Delay(ShutdownTimeout, cancellationToken)); }
            catch (Exception ex) { WriteCrashLog($"IHostedService.StopAsync ({hosted.GetType().Name})", ex); }
        }
        _hostedServices.Clear();

        // 托盘已在外层预先隐藏 —— 这里只兜底
        var trayIcon = Interlocked.Exchange(ref _trayIcon, null);
        if (trayIcon != null)
        {
            try { trayIcon.Dispose(); } catch { /* Dispose 可重入 / 平台未实现 → 吞掉 */ }
        }

        // ViewModel
        if (_shellViewModel != null)
        {
            // Runs after the hosted services and tray are stopped, and before the container that
            // created the view model is disposed.
            try { await _shellViewModel.ShutdownAsync(); }
            catch (Exception ex) { WriteCrashLog("ShellViewModel.ShutdownAsync", ex); }
        }

        // DI 根 provider
        try { (_serviceProvider as IDisposable)?.Dispose(); }
        catch (Exception ex) { WriteCrashLog("ServiceProvider.Dispose", ex); }
        // Clearing both references stops later code from resolving services from a disposed
        // container.
        _serviceProvider = null;
        AppServices.Root = null;
    }

    /// <summary>
    /// 等待 Task 再吞异常 —— 防止异常静默丢失;OperationCanceledException 视为预期而忽略
    /// </summary>
    private static async Task SafeFireAndForget(Task task, string operation)
    {
        try
        {
            // Canceled tasks are ignored, and any other exception is logged under the given
            // operation name.
            await task;
        }
        catch (OperationCanceledException)
        {
            // 用户/系统主动取消 —— 属于预期行为，吞掉
        }
        catch (Exception ex)
        {
            WriteCrashLog(operation, ex);
        }
    }

    private static void WriteCrashLog(string heading, Exception ex)
    {
        try
        {
            var dataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            // If no application-data folder is reported, the log goes under a .lorronex folder in
            // the user profile instead.
            if (string.IsNullOrEmpty(dataPath))
                dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".lorronex");
            var logPath = Path.Combine(dataPath, "LorroNex", "logs", "crash.log");
            Directory.CreateDirectory(Path.GetDirectoryName(logPath)!);
            // Each entry is a bracketed local timestamp with milliseconds, the heading, and then
            // the exception's full text with its stack trace.
            var content = $"[{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff}] {heading}\n{ex}\n";
            // Opened for append with no sharing, so a write that overlaps another one fails and is
            // dropped by the empty catch, which keeps logging from ever throwing.
            using var fs = new FileStream(logPath, FileMode.Append, FileAccess.Write, FileShare.None);
            var bytes = System.Text.Encoding.UTF8.GetBytes(content);
            fs.Write(bytes, 0, bytes.Length);
        }
        catch { }
    }
}
