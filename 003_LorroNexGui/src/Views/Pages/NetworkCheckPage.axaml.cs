/*
 * Starts a network check when a NetworkCheckViewModel becomes the data context and no results
 * exist yet, refreshes its diagnostics, and cancels it on detach.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Interactivity;
using LorroNex.Gui.Core.ViewModels;

namespace LorroNex.Gui.Views.Pages;

public partial class NetworkCheckPage : UserControl
{
    private NetworkCheckViewModel? _viewModel;

    public NetworkCheckPage()
    {
        InitializeComponent();
        DataContextChanged += OnDataContextChanged;
    }

    private void OnDataContextChanged(object? sender, System.EventArgs e)
    {
        // Reassigning the same view model does nothing, so checks are not rerun.
        if (ReferenceEquals(_viewModel, DataContext))
        {
            return;
        }

        // Any other DataContext type leaves the field null, so later calls are skipped.
        _viewModel = DataContext as NetworkCheckViewModel;
        if (_viewModel is not null && _viewModel.Items.Count == 0)
        {
            _viewModel.RunCommand.Execute(null);
        }
        _viewModel?.Diagnostics.RefreshCommand.Execute(null);
    }

    protected override void OnDetachedFromVisualTree(VisualTreeAttachmentEventArgs e)
    {
        _viewModel?.Cancel();
        base.OnDetachedFromVisualTree(e);
    }
}
