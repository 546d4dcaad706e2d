/*
 * Shows a detail window for one NodeInfo set as its DataContext. Each DataContext change fills the
 * yes/no fields, role tags, OS name, connection status, last-seen time and traffic counters, then
 * restarts a refresh timer. The timer fires on a thread-pool thread and posts RefreshDynamic to
 * the UI thread, which repaints only last-seen, connection status and traffic. Tapping a text
 * block or the public-key button copies text to the clipboard and reports it through the shell's
 * info command. Closing the window disposes it, which stops the timer.
 */
using System;
using System.Threading;
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Input.Platform;
using Avalonia.Threading;
using LorroNex.Gui.Core.Models;
using LorroNex.Gui.Core.Services;
using LorroNex.Gui.Core.ViewModels;

namespace LorroNex.Gui.Views.Windows;

public partial class NodeDetailWindow : Window, IDisposable
{
    private Timer? _refreshTimer;
    /// <summary>
    /// Set once by Dispose, then checked before starting a timer and at the top of each posted
    /// refresh, so refreshes queued before closing do nothing.
    /// </summary>
    private volatile bool _disposed;

    public NodeDetailWindow()
    {
        InitializeComponent();

        // Fires for each DataContext assignment, including the one in Show's initializer, so the
        // fields are filled and the timer started before the window is shown.
        DataContextChanged += (_, _) =>
        {
            OnDataContextChanged();
        };
    }

    /// <summary>
    /// Opens the window non-modally; with an owner it is centered over that window.
    /// </summary>
    public static void Show(NodeInfo node, Window? owner)
    {
        var window = new NodeDetailWindow
        {
            DataContext = node
        };
        if (owner != null)
        {
            window.Owner = owner;
            window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
        }
        window.Show();
    }

    // ──────────────────────────────────────────────
    //  DataContext change entry
    // ──────────────────────────────────────────────

    private void OnDataContextChanged()
    {
        UpdateBoolFields();
        UpdateRoleTags();
        UpdateOsInfo();
        UpdateConnectionStatus();
        UpdateLastSeen();
        UpdateTraffic();
        StartRefreshTimer();
    }

    // ──────────────────────────────────────────────
    //  Bool fields → Yes/No
    // ──────────────────────────────────────────────

    private void UpdateBoolFields()
    {
        if (DataContext is NodeInfo n)
        {
            var loc = LocalizationService.Instance;
            ExitNodeText.Text = n.IsExitNode ? loc.T("NodeDetail_Yes") : loc.T("NodeDetail_No");
            SubnetRouterText.Text = n.IsSubnetRouter ? loc.T("NodeDetail_Yes") : loc.T("NodeDetail_No");
        }
        else
        {
            ExitNodeText.Text = "-";
            SubnetRouterText.Text = "-";
        }
    }

    // ──────────────────────────────────────────────
    //  Role tags
    // ──────────────────────────────────────────────

    private void UpdateRoleTags()
    {
        if (DataContext is not NodeInfo n)
        {
            ExitNodeTag.IsVisible = false;
            SubnetTag.IsVisible = false;
            SelfTag.IsVisible = false;
            return;
        }

        // A "self" connection mode marks the local node, and it hides the exit-node and subnet
        // tags even when those flags are set.
        var isSelf = string.Equals(n.ConnectionMode, "self", StringComparison.OrdinalIgnoreCase);
        SelfTag.IsVisible = isSelf;
        if (isSelf)
        {
            ExitNodeTag.IsVisible = false;
            SubnetTag.IsVisible = false;
        }
        else
        {
            ExitNodeTag.IsVisible = n.IsExitNode;
            SubnetTag.IsVisible = n.IsSubnetRouter;
        }
    }

    // ──────────────────────────────────────────────
    //  OS info
    // ──────────────────────────────────────────────

    private void UpdateOsInfo()
    {
        if (DataContext is NodeInfo n && !string.IsNullOrEmpty(n.OsName))
        {
            OsNameRun.Text = n.OsName;
        }
        else
        {
            OsNameRun.Text = LocalizationService.Instance.T("NodeDetail_Unknown");
        }
    }

    // ──────────────────────────────────────────────
    //  Connection status
    // ──────────────────────────────────────────────

    private void UpdateConnectionStatus()
    {
        if (DataContext is not NodeInfo n)
        {
            StatusTextRun.Text = "—";
            ConnectionModeRun.Text = "unknown";
            return;
        }

        StatusTextRun.Text = n.IsOnline
            ? LocalizationService.Instance.T("NodeDetail_Online")
            : LocalizationService.Instance.T("NodeDetail_Offline");

        // Empty ConnectionMode gives the localized Unknown. Otherwise a real RouteMode wins:
        // ConnectionMode "direct" with RouteMode "relay" shows RouteSummary, while RouteMode
        // "unknown" or empty shows "direct".
        ConnectionModeRun.Text = string.IsNullOrEmpty(n.ConnectionMode)
            ? LocalizationService.Instance.T("NodeDetail_Unknown")
            : (!string.IsNullOrEmpty(n.RouteMode) && !string.Equals(n.RouteMode, "unknown", StringComparison.OrdinalIgnoreCase)
                ? n.RouteSummary
                : n.ConnectionMode);
    }

    // ──────────────────────────────────────────────
    //  Last seen
    // ──────────────────────────────────────────────

    private void UpdateLastSeen()
    {
        // A null LastSeen and default(DateTime) are both treated as never seen.
        if (DataContext is not NodeInfo n || n.LastSeen == null || n.LastSeen == default(DateTime))
        {
            LastSeenText.Text = "—";
            return;
        }

        LastSeenText.Text = Core.Converters.Formatter.FormatRelativeTime(n.LastSeen.Value);
    }

    // ──────────────────────────────────────────────
    //  Traffic
    // ──────────────────────────────────────────────

    private void UpdateTraffic()
    {
        if (DataContext is not NodeInfo n)
        {
            TxBytesText.Text = "—";
            RxBytesText.Text = "—";
            return;
        }

        TxBytesText.Text = Core.Converters.Formatter.FormatBytes(n.BytesSent);
        RxBytesText.Text = Core.Converters.Formatter.FormatBytes(n.BytesReceived);
    }

    // ──────────────────────────────────────────────
    //  Auto-refresh timer while window is open
    // ──────────────────────────────────────────────

    private void StartRefreshTimer()
    {
        // Stops any earlier timer first, so a second DataContext change does not leave two timers
        // posting refreshes.
        StopRefreshTimer();
        if (_disposed || DataContext is not NodeInfo n) return;

        // The local node refreshes every 2 seconds, whatever its LastSeen value.
        if (string.Equals(n.ConnectionMode, "self", StringComparison.OrdinalIgnoreCase))
        {
            _refreshTimer = new Timer(
                _ => Dispatcher.UIThread.Post(RefreshDynamic),
                null,
                TimeSpan.FromSeconds(2),
                TimeSpan.FromSeconds(2));
        }
        else
        {
            // Remote nodes never seen, or last seen an hour or more ago, get no timer at all.
            if (n.LastSeen == null || n.LastSeen == default(DateTime)) return;
            var age = DateTime.UtcNow - n.LastSeen.Value;
            if (age.TotalHours >= 1.0) return;

            // Seen 20 seconds ago gives 2 seconds; seen 10 minutes ago gives 30 seconds. The
            // interval is picked once here and is not recomputed as the node ages.
            var interval = age.TotalMinutes < 1.0
                ? TimeSpan.FromSeconds(2)
                : TimeSpan.FromSeconds(30);

            _refreshTimer = new Timer(
                _ => Dispatcher.UIThread.Post(RefreshDynamic),
                null,
                interval,
                interval);
        }
    }

    private void StopRefreshTimer()
    {
        // The field is cleared before the old timer is torn down, so nothing else reaches a timer
        // that is being disposed.
        var t = _refreshTimer;
        _refreshTimer = null;
        if (t != null)
        {
            // Setting both periods to Infinite halts further callbacks before disposal; errors
            // from either step are ignored.
            try { t.Change(System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite); } catch { }
            try { t.Dispose(); } catch { }
        }
    }

    /// <summary>
    /// Only the time-dependent fields are redrawn; tags, OS name and the yes/no fields change only
    /// on a new DataContext.
    /// </summary>
    private void RefreshDynamic()
    {
        if (_disposed) return;
        UpdateLastSeen();
        UpdateConnectionStatus();
        UpdateTraffic();
    }

    // ──────────────────────────────────────────────
    //  Copy to clipboard
    // ──────────────────────────────────────────────

    private void OnCopyText(object? sender, TappedEventArgs e)
    {
        if (sender is not TextBlock tb) return;
        // A string Tag takes precedence over the shown text, so a block can show formatted text
        // but copy another value; the "—" placeholder is never copied.
        var text = tb.Tag as string ?? tb.Text;
        if (string.IsNullOrEmpty(text) || text == "—") return;
        var label = InferCopyLabel(text, tb);
        _ = CopyToClipboardAsync(text, label);
    }

    private void OnCopyPublicKey(object? sender, RoutedEventArgs e)
    {
        if (DataContext is NodeInfo n && !string.IsNullOrEmpty(n.PublicKey))
            _ = CopyToClipboardAsync(n.PublicKey, LocalizationService.Instance.T("NodeDetail_PublicKey"));
    }

    /// <summary>
    /// Exact matches against the block's NodeInfo pick the label first. Otherwise a dot means IPv4
    /// and a colon IPv6, so "fd00::1" gets the IPv6 label, while text containing both is labelled
    /// IPv4 because the dot is tested first.
    /// </summary>
    private string InferCopyLabel(string text, TextBlock? source)
    {
        var loc = LocalizationService.Instance;
        if (source?.DataContext is NodeInfo n)
        {
            if (text == n.VirtualIp) return loc.T("NodeDetail_IpV4Address");
            if (text == n.VirtualIpv6) return loc.T("NodeDetail_IpV6Address");
            if (text == n.PublicKey) return loc.T("NodeDetail_PublicKey");
            if (text == n.NodeId) return loc.T("NodeDetail_NodeId");
        }
        if (text.Contains('.')) return loc.T("NodeDetail_IpV4Address");
        if (text.Contains(':')) return loc.T("NodeDetail_IpV6Address");
        return loc.T("NodeDetail_Content");
    }

    private async System.Threading.Tasks.Task CopyToClipboardAsync(string text, string label)
    {
        try
        {
            // With no TopLevel or clipboard nothing is copied and no message shows; any exception
            // is swallowed, since callers discard the task.
            var clipboard = TopLevel.GetTopLevel(this)?.Clipboard;
            if (clipboard != null)
            {
                await clipboard.SetTextAsync(text);
                // The message shows only after the text is set. If no ShellViewModel is registered
                // the copy still happens silently; the localized string takes the label as its {0}
                // argument.
                AppServices.Get<ShellViewModel>()?.ShowInfoCommand.Execute(
                    string.Format(LocalizationService.Instance.T("NodeDetail_Copied"), label));
            }
        }
        catch
        {
        }
    }

    // ──────────────────────────────────────────────
    //  Window events
    // ──────────────────────────────────────────────

    private void OnClose(object? sender, RoutedEventArgs e) => Close();

    protected override void OnClosed(EventArgs e)
    {
        base.OnClosed(e);
        // Disposing after the base close stops the refresh timer once the window is gone.
        Dispose();
    }

    public void Dispose()
    {
        // Repeat calls, such as an explicit Dispose followed by closing, return here without
        // stopping the timer again.
        if (_disposed) return;
        _disposed = true;
        StopRefreshTimer();
        GC.SuppressFinalize(this);
    }
}
