/*
 * Turns focus changes on text boxes into calls that begin and end a network code edit on the
 * SettingsViewModel.
 */
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Interactivity;
using LorroNex.Gui.Core.ViewModels;

namespace LorroNex.Gui.Views.Pages;

public partial class SettingsPage : UserControl
{
    public SettingsPage()
    {
        InitializeComponent();
    }

    private void OnNetworkIdOrCodeGotFocus(object? sender, GotFocusEventArgs e)
    {
        if (sender is not TextBox textBox || DataContext is not SettingsViewModel vm)
        {
            return;
        }

        // Read-only boxes are skipped, so focusing one never begins an edit.
        if (textBox.IsReadOnly)
        {
            return;
        }

        vm.BeginNetworkCodeEdit();
    }

    private void OnNetworkIdOrCodeLostFocus(object? sender, RoutedEventArgs e)
    {
        if (DataContext is not SettingsViewModel vm)
        {
            return;
        }

        // Ends the edit on any focus loss without checking the sender, including from a read-only
        // box.
        vm.EndNetworkCodeEdit();
    }
}
