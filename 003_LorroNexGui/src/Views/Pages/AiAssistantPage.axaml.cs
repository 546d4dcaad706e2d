using System;
using Avalonia.Controls;
using LorroNex.Gui.Core.ViewModels;

namespace LorroNex.Gui.Views.Pages;

public partial class AiAssistantPage : UserControl
{
    private AiAssistantViewModel? _viewModel;

    public AiAssistantPage()
    {
        InitializeComponent();
        DataContextChanged += OnDataContextChanged;
    }

    /// <summary>Loads the assistant's configuration and conversation list once per view model.</summary>
    private void OnDataContextChanged(object? sender, EventArgs e)
    {
        if (ReferenceEquals(_viewModel, DataContext)) return;
        _viewModel = DataContext as AiAssistantViewModel;
        _viewModel?.InitializeCommand.Execute(null);
    }
}
