/*
 * Hosts the app's pages inside PageHost, sets the window icon with fallbacks, and handles
 * title-bar dragging, clipboard copy, Escape and the command palette. The bound ShellViewModel
 * drives page changes: when CurrentPage changes, ShowPage either builds the page once through
 * CreatePage and caches it, or reuses the cached one. SwitchTo then changes only visibility. After
 * the window opens, a cancellable background pass pre-builds several pages into the same cache, so
 * a later navigation finds them ready. View-model event subscriptions are moved whenever
 * DataContext changes and are dropped when the window closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Media;
using Avalonia.Platform;
using Avalonia.Styling;
using Avalonia.Svg.Skia;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using LorroNex.Gui.Core.Models;
using LorroNex.Gui.Core.Services;
using LorroNex.Gui.Core.ViewModels;
using LorroNex.Gui.Views.Pages;
using AvaloniaBitmap = Avalonia.Media.Imaging.Bitmap;
using RenderTargetBitmap = Avalonia.Media.Imaging.RenderTargetBitmap;

namespace LorroNex.Gui.Views;

public partial class MainWindow : Window
{
    /// <summary>
    /// The view model whose ThemeChanged and PropertyChanged events are attached, kept so they can
    /// be detached when DataContext changes or the window closes.
    /// </summary>
    private ShellViewModel? _subscribedVm;
    /// <summary>
    /// Holds one control per page, and each control is also a child of PageHost; both ShowPage and
    /// the warm-up pass fill this cache.
    /// </summary>
    private readonly Dictionary<NavigationPage, Control> _pages = new();
    /// <summary>
    /// Last page handed to SwitchTo; null until the first switch.
    /// </summary>
    private NavigationPage? _pageShown;
    private ILogger<MainWindow>? _navLog;
    /// <summary>
    /// Created in OnOpened; cancelled and disposed again in OnOpened and in OnClosed.
    /// </summary>
    private CancellationTokenSource? _warmUpCts;

    public MainWindow()
    {
        InitializeComponent();

        // Adds a platform class to the window so styles can target macOS separately from other
        // systems.
        Classes.Add(OperatingSystem.IsMacOS() ? "os-macos" : "os-other");

        // 设置窗口图标：优先加载 app.png，找不到时渲染内置 SVG
        try
        {
            // Candidates are tried in order, and the first file that exists and loads ends the
            // loop.
            foreach (var candidate in new[]
                     {
                         Path.Combine(AppContext.BaseDirectory, "Assets", "app.png"),
                         Path.Combine(AppContext.BaseDirectory, "app.png")
                     })
            {
                try
                {
                    if (File.Exists(candidate))
                    {
                        using var fs = File.OpenRead(candidate);
                        Icon = new Avalonia.Controls.WindowIcon(fs);
                        break;
                    }
                }
                catch
                {
                    // 单个候选加载失败时尝试下一个
                }
            }

            // Icon is still null only when neither PNG could be loaded, so the embedded SVG is
            // rendered instead.
            if (Icon is null)
            {
                using var s = AssetLoader.Open(new Uri("avares://LorroNex.Gui/Assets/appicon.svg"));
                var svgSource = SvgSource.LoadFromStream(s);
                if (svgSource is not null)
                {
                    var svgImage = new SvgImage { Source = svgSource };
                    // At 96 DPI one device-independent unit is one pixel, so the 256×256 Rect
                    // below fills the whole 256×256 bitmap.
                    using var rendered = new RenderTargetBitmap(new Avalonia.PixelSize(256, 256), new Avalonia.Vector(96, 96));
                    // The inner using block finishes drawing before the bitmap is handed to
                    // WindowIcon.
                    using (var ctx = rendered.CreateDrawingContext())
                    {
                        ctx.DrawImage(svgImage, new Avalonia.Rect(0, 0, 256, 256));
                    }
                    Icon = new Avalonia.Controls.WindowIcon(rendered);
                }
            }
        }
        catch
        {
            // 兜底：Windows 上使用内置 .ico 字节，失败则保持无图标
            try
            {
                // Reached only when something outside the per-candidate try throws, for example
                // loading or rendering the SVG.
                if (OperatingSystem.IsWindows())
                {
                    using var icoMs = new MemoryStream(AppIconFactory.CreateWindowIconBytes());
                    Icon = new Avalonia.Controls.WindowIcon(icoMs);
                }
            }
            catch
            {
                // 图标缺失不影响使用
            }
        }

        // 自定义标题栏：macOS 需要为红绿灯按钮留出空间
        if (OperatingSystem.IsMacOS())
        {
            TitleBarDragArea.Margin = new Avalonia.Thickness(66, 0, 0, 0);
        }
    }

    /// <summary>
    /// Starts a window drag only on a left-button press that did not land inside an interactive
    /// control.
    /// </summary>
    private void OnTitleBarPointerPressed(object? sender, PointerPressedEventArgs e)
    {
        if (e.GetCurrentPoint(this).Properties.IsLeftButtonPressed)
        {
            // 检查是否点击的是按钮（如最小化/关闭）— 不拖拽
            var source = e.Source as Control;
            if (source != null)
            {
                Control? parent = source;
                // Walks up the logical parents from the pressed element until it reaches the
                // window or runs out of parents.
                while (parent != null && parent != this)
                {
                    if (parent is Button || parent is ToggleButton ||
                        parent is TextBox || parent is ComboBox ||
                        parent is Slider || parent is MenuItem)
                    {
                        return; // 点击交互控件，不拖拽窗口
                    }
                    parent = parent.Parent as Control;
                }
            }

            // Hands the move to the platform's native drag loop.
            BeginMoveDrag(e);
        }
    }

    /// <summary>
    /// Resolved once. If AppServices.Root is null or has no logger, NullLogger is cached instead,
    /// and a logger registered later is not picked up.
    /// </summary>
    private Microsoft.Extensions.Logging.ILogger<MainWindow> NavLog =>
        _navLog ??= AppServices.Root?.GetService(typeof(Microsoft.Extensions.Logging.ILogger<MainWindow>))
                    as Microsoft.Extensions.Logging.ILogger<MainWindow>
                    ?? NullLogger<MainWindow>.Instance;

    /// <summary>根据页面枚举同步创建 UserControl 实例，绑定对应子 VM 作为 DataContext。</summary>
    private static Control? CreatePage(NavigationPage page, ShellViewModel vm) => page switch
    {
        NavigationPage.Dashboard => new DashboardPage { DataContext = vm.Dashboard },
        NavigationPage.Peers => new PeersPage { DataContext = vm.Peers },
        NavigationPage.Nodes => new NodesPage { DataContext = vm.Nodes },
        NavigationPage.Dns => new DnsPage { DataContext = vm.Dns },
        NavigationPage.Traffic => new TrafficPage { DataContext = vm.Traffic },
        NavigationPage.Logs => new LogsPage { DataContext = vm.Logs },
        NavigationPage.Diagnostics => new DiagnosticsPage { DataContext = vm.Diagnostics },
        NavigationPage.NetworkCheck => new NetworkCheckPage { DataContext = vm.NetworkCheck },
        NavigationPage.AiAssistant => new AiAssistantPage { DataContext = vm.AiAssistant },
        NavigationPage.Acl => new AclPage { DataContext = vm.Acl },
        NavigationPage.Config => new ConfigPage { DataContext = vm.Config },
        NavigationPage.Settings => new SettingsPage { DataContext = vm.Settings },
        NavigationPage.Login => new LoginPage { DataContext = vm.Login },
        NavigationPage.NetworkSelection => new NetworkSelectionPage { DataContext = vm.NetworkSelection },
        _ => null,
    };

    /// <summary>页面切换：按需创建或从缓存取出，全部保留，切换只改 IsVisible，DataContext 不重绑。</summary>
    private void ShowPage(NavigationPage page)
    {
        // Without a ShellViewModel there is nothing to bind the page to, so navigation is ignored.
        var vm = DataContext as ShellViewModel;
        if (vm is null) return;

        // 同页面重复点击：IsVisible 已是正确值，跳过以省一次布局遍历
        if (_pageShown == page && PageHost.Children.Count > 0) return;

        // Cache hit: only visibility changes, and the page keeps its existing DataContext and
        // state.
        if (_pages.TryGetValue(page, out var cached))
        {
            var swSww = Stopwatch.StartNew();
            SwitchTo(cached, page);
            swSww.Stop();
            NavLog.LogDebug("[Nav] {Page} 切换 {Ms} ms（缓存命中）", page, swSww.ElapsedMilliseconds);
            return;
        }

        var sw = Stopwatch.StartNew();
        var control = CreatePage(page, vm);
        // A page CreatePage does not map leaves the currently visible page in place.
        if (control is null) return;
        // Cached before switching, so the next visit takes the cache path above.
        _pages[page] = control;
        PageHost.Children.Add(control);
        SwitchTo(control, page);
        sw.Stop();
        NavLog.LogInformation("[Nav] {Page} 首次创建 {Ms} ms", page, sw.ElapsedMilliseconds);
    }

    /// <summary>
    /// Makes exactly the target visible. For example, with Dashboard, Peers and Logs hosted and
    /// Peers as the target, Dashboard and Logs become hidden.
    /// </summary>
    private void SwitchTo(Control target, NavigationPage page)
    {
        _pageShown = page;
        foreach (var child in PageHost.Children)
        {
            if (child is null) continue;
            // Compared by reference, because each page exists as one control instance.
            child.IsVisible = ReferenceEquals(child, target);
        }
    }

    /// <summary>
    /// 后台预热重页面。
    /// 时机：首帧显示后再调用，避免阻塞启动。
    /// 方式：逐页让出 UI 线程 + 30ms 延时，创建后保持 IsVisible=false。
    /// </summary>
    public async Task WarmUpPagesAsync(CancellationToken cancellationToken = default)
    {
        if (DataContext is not ShellViewModel vm) return;
        NavLog.LogInformation("[Nav] 页面预热开始");
        // Pages not listed here, such as Dashboard or Login, are built only on first navigation.
        var heavyPages = new[]
        {
            NavigationPage.Peers, NavigationPage.Nodes, NavigationPage.Dns,
            NavigationPage.Traffic, NavigationPage.Logs,
            NavigationPage.NetworkCheck, NavigationPage.Settings
        };
        foreach (var page in heavyPages)
        {
            // Cancellation is checked before each page and again after the delay.
            if (cancellationToken.IsCancellationRequested) return;
            // Skips pages that navigation has already created.
            if (_pages.ContainsKey(page)) continue;
            // Awaiting an empty Background-priority job lets pending higher-priority UI work run
            // before the next page is built.
            await Avalonia.Threading.Dispatcher.UIThread.InvokeAsync(static () => { }, Avalonia.Threading.DispatcherPriority.Background);
            // If cancelled during the wait, this throws OperationCanceledException. The try below
            // does not cover it, so the exception reaches the catch in RunWarmUpAsync.
            await Task.Delay(30, cancellationToken);
            if (cancellationToken.IsCancellationRequested) return;
            try
            {
                var swSp = Stopwatch.StartNew();
                var control = CreatePage(page, vm);
                if (control is null) continue;
                // 预热时保持 IsVisible=false，避免 Grid 绘制视觉闪烁
                control.IsVisible = false;
                // The page stays hidden in the cache; ShowPage later makes it visible through the
                // cache-hit path.
                _pages[page] = control;
                PageHost.Children.Add(control);
                swSp.Stop();
                NavLog.LogInformation("[Nav] 预热 {Page} {Ms} ms", page, swSp.ElapsedMilliseconds);
            }
            catch (System.Exception ex)
            {
                // A failing page is logged and skipped. Because it never entered the cache,
                // ShowPage will try to create it again on navigation.
                NavLog.LogWarning(ex, "[Nav] 预热 {Page} 失败", page);
            }
        }
        NavLog.LogInformation("[Nav] 页面预热完成");
    }

    /// <summary>
    /// Only CurrentPage changes drive navigation; other properties are ignored.
    /// </summary>
    private void OnShellPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName != nameof(ShellViewModel.CurrentPage)) return;
        if (sender is ShellViewModel vm)
        {
            ShowPage(vm.CurrentPage);
        }
    }

    protected override void OnOpened(EventArgs e)
    {
        base.OnOpened(e);
        NavLog.LogInformation("[Nav] OnOpened（窗口已显示）");
        // Cancels any warm-up from an earlier OnOpened, so two runs never fill the cache at the
        // same time.
        _warmUpCts?.Cancel();
        _warmUpCts?.Dispose();
        // The new token is passed to RunWarmUpAsync, and the returned task is deliberately not
        // awaited.
        _warmUpCts = new CancellationTokenSource();
        // fire-and-forget，取消时静默退出
        _ = RunWarmUpAsync(_warmUpCts.Token);
    }

    private async Task RunWarmUpAsync(CancellationToken cancellationToken)
    {
        try
        {
            NavLog.LogInformation("[Nav] 预热调度已排队");
            // Waits 1.5 seconds after the window opens before warming pages. Cancelling during
            // this wait throws, and the first catch below handles it.
            await Task.Delay(1500, cancellationToken);
            if (cancellationToken.IsCancellationRequested) return;
            // Runs the warm-up on the UI thread, where controls must be created, and awaits the
            // Task it returns, so its exceptions also reach the catches below.
            await Avalonia.Threading.Dispatcher.UIThread.InvokeAsync(() => WarmUpPagesAsync(cancellationToken));
        }
        catch (OperationCanceledException)
        {
            // 窗口关闭时正常退出
        }
        catch (System.Exception ex)
        {
            NavLog.LogWarning(ex, "[Nav] 预热流程异常");
        }
    }

    protected override void OnDataContextChanged(EventArgs e)
    {
        base.OnDataContextChanged(e);

        // Detaches the previous view model first, so handlers are never attached twice or left on
        // an old instance.
        if (_subscribedVm is not null)
        {
            _subscribedVm.ThemeChanged -= OnThemeChanged;
            _subscribedVm.PropertyChanged -= OnShellPropertyChanged;
            _subscribedVm = null;
        }

        if (DataContext is ShellViewModel vm)
        {
            vm.ThemeChanged += OnThemeChanged;
            vm.PropertyChanged += OnShellPropertyChanged;
            _subscribedVm = vm;
            // 绑定时显示初始页面
            ShowPage(vm.CurrentPage);
        }
    }

    protected override void OnClosed(EventArgs e)
    {
        // 取消预热，防止窗口关闭后继续加载
        if (_warmUpCts is not null)
        {
            try { _warmUpCts.Cancel(); }
            catch { /* 已取消 */ }
            _warmUpCts.Dispose();
            _warmUpCts = null;
        }

        if (_subscribedVm is not null)
        {
            _subscribedVm.ThemeChanged -= OnThemeChanged;
            _subscribedVm.PropertyChanged -= OnShellPropertyChanged;
            _subscribedVm = null;
        }
        base.OnClosed(e);
    }

    private void OnThemeChanged(object? sender, bool isDark)
    {
        // ThemeChanged carries a bool: true selects Dark, false selects Light.
        RequestedThemeVariant = isDark ? ThemeVariant.Dark : ThemeVariant.Light;
    }

    public void ClearNotifications(object? sender, RoutedEventArgs e)
    {
        if (DataContext is ShellViewModel vm)
            vm.Notifications.ClearAll();
    }

    /// <summary>双击错误提示：复制文本到剪贴板。</summary>
    private void OnErrorToastPointerPressed(object? sender, PointerPressedEventArgs e)
    {
        // Ignores single presses; only a press with ClickCount of 2 or more copies.
        if (e.ClickCount < 2) return;
        if (DataContext is not ShellViewModel vm || string.IsNullOrEmpty(vm.ErrorMessage)) return;
        e.Handled = true;
        // The copy is not awaited; CopyTextAsync swallows its own failures.
        _ = CopyTextAsync(vm.ErrorMessage, vm);
    }

    /// <summary>双击通知条目：复制文本到剪贴板。</summary>
    private void OnNotificationItemPointerPressed(object? sender, PointerPressedEventArgs e)
    {
        if (e.ClickCount < 2) return;
        if (DataContext is not ShellViewModel vm) return;
        NotificationItem? item = null;
        // Copies only when the sender's DataContext is a NotificationItem with a non-empty
        // message.
        if (sender is Control ctrl && ctrl.DataContext is NotificationItem n && !string.IsNullOrEmpty(n.Message))
            item = n;
        else
            return;
        e.Handled = true;
        _ = CopyTextAsync(item.Message, vm);
    }

    private async Task CopyTextAsync(string text, ShellViewModel vm)
    {
        try
        {
            var topLevel = GetTopLevel(this);
            // Without a top level or clipboard, the copy silently does nothing.
            if (topLevel?.Clipboard is null) return;
            await topLevel.Clipboard.SetTextAsync(text);
            // The confirmation shows at most 20 characters. A 25-character text appears as its
            // first 20 plus "…", while a 20-character text appears whole.
            vm.InfoMessage = string.Format(LocalizationService.Instance.T("NodeDetail_Copied"), text.Length > 20 ? text[..20] + "…" : text);
        }
        catch { /* 剪贴板操作失败时静默忽略 */ }
    }

    protected override void OnKeyDown(KeyEventArgs e)
    {
        base.OnKeyDown(e);
        // Escape closes one overlay per press, the command palette before the notification panel.
        // The key is marked handled only when something was closed.
        if (e.Key == Key.Escape)
        {
            if (DataContext is ShellViewModel vm)
            {
                if (vm.IsCommandPaletteOpen)
                {
                    vm.IsCommandPaletteOpen = false;
                    e.Handled = true;
                }
                else if (vm.IsNotificationPanelOpen)
                {
                    vm.IsNotificationPanelOpen = false;
                    e.Handled = true;
                }
            }
        }
    }

    /// <summary>
    /// 命令面板列表选中变化：选中项即触发。排队到 Dispatcher.Post，
    /// 避免在 Avalonia 输入管线里直接驱动状态变更。
    /// </summary>
    public void OnPaletteSelectionChanged(object? sender, SelectionChangedEventArgs e)
    {
        if (DataContext is not ShellViewModel vm) return;
        // A null or non-CommandItem selection, for example a cleared list, does nothing.
        if ((sender as ListBox)?.SelectedItem is CommandItem item)
        {
            // Posted at Background priority, so the command runs after the current selection event
            // has finished processing.
            Avalonia.Threading.Dispatcher.UIThread.Post(
                () => vm.ExecutePaletteItemCommand.Execute(item),
                Avalonia.Threading.DispatcherPriority.Background);
        }
    }

    /// <summary>
    /// 命令面板键盘处理：按 Enter 时若列表已有选中项则直接执行；
    /// 否则仅在过滤结果只剩一项时执行该项。
    /// </summary>
    public void OnPaletteKeyDown(object? sender, KeyEventArgs e)
    {
        // Unlike the selection path, Enter executes synchronously inside the key handler.
        if (e.Key == Key.Enter && DataContext is ShellViewModel vm)
        {
            // 优先执行列表中已选中的项
            if ((sender as ListBox)?.SelectedItem is CommandItem selected)
            {
                vm.ExecutePaletteItemCommand.Execute(selected);
                e.Handled = true;
                return;
            }
            // 兜底：仅过滤出唯一一项时直接执行
            if (vm.FilteredCommands.Count == 1)
            {
                vm.ExecutePaletteItemCommand.Execute(vm.FilteredCommands[0]);
                e.Handled = true;
            }
        }
    }
}
