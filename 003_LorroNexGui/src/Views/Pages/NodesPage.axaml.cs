/*
 * Keeps a nodes list fresh while the page is visible. A subscription to IsVisible starts a
 * five-second refresh timer on the NodesViewModel when the page shows and stops it when the page
 * hides. Leaving the visual tree or unloading stops the timer and drops the subscription.
 * Double-tapping a node opens its detail window.
 */
using System;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Threading;
using LorroNex.Gui.Core.Models;
using LorroNex.Gui.Core.ViewModels;
using LorroNex.Gui.Views.Windows;

namespace LorroNex.Gui.Views.Pages;

public partial class NodesPage : UserControl
{
    private DispatcherTimer? _autoRefreshTimer;
    private IDisposable? _isVisibleSubscription;

    public NodesPage()
    {
        InitializeComponent();
        SubscribeVisibility();
        // Detaching disposes the visibility subscription, so it is re-created on each attach; an
        // existing one is replaced so the first callback sees the current DataContext.
        AttachedToVisualTree += (_, _) =>
        {
            _isVisibleSubscription?.Dispose();
            _isVisibleSubscription = null;
            SubscribeVisibility();
        };
        DetachedFromVisualTree += (_, _) => OnVisualTreeDetached();
        Unloaded += (_, _) => OnVisualTreeDetached();
    }

    private void SubscribeVisibility()
    {
        if (_isVisibleSubscription != null) return;
        _isVisibleSubscription = this.GetObservable(IsVisibleProperty).Subscribe(
            new Avalonia.Reactive.AnonymousObserver<bool>(isVisible =>
            {
                if (isVisible) OnAttached();
                else OnDetached();
            })
        );
    }

    private void OnVisualTreeDetached()
    {
        OnDetached();
        _isVisibleSubscription?.Dispose();
        _isVisibleSubscription = null;
    }

    private void OnAttached()
    {
        if (DataContext is not NodesViewModel vm) return;

        // Replaces any running timer, so repeated visible notifications never leave two timers
        // ticking.
        StopAutoRefresh();
        _autoRefreshTimer = new DispatcherTimer
        {
            Interval = TimeSpan.FromSeconds(5)
        };
        _autoRefreshTimer.Tick += async (_, _) =>
        {
            // Swallows refresh failures so they cannot escape the async tick handler; the next
            // tick simply tries again.
            try { await vm.RefreshAsync(); } catch { }
        };
        _autoRefreshTimer.Start();

        // Loads the list at once instead of waiting five seconds for the first tick. The call is
        // not awaited.
        vm.RefreshAsync();
    }

    private void OnDetached()
    {
        StopAutoRefresh();
    }

    private void StopAutoRefresh()
    {
        if (_autoRefreshTimer == null) return;
        _autoRefreshTimer.Stop();
        // Clearing the field makes repeated calls harmless, since both detach and unload call
        // this.
        _autoRefreshTimer = null;
    }

    private void OnNodeDoubleTapped(object? sender, Avalonia.Input.TappedEventArgs e)
    {
        if (sender is not ListBox listBox || listBox.SelectedItem is not NodeInfo node) return;
        // The owner is null when the top level is not a Window.
        var owner = TopLevel.GetTopLevel(this) as Window;
        NodeDetailWindow.Show(node, owner);
    }
}
