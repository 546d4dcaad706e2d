/*
 * Login view code-behind whose key handler runs the bound LoginViewModel's JoinWithInviteCommand
 * when Enter is pressed and the command allows it.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Controls.Primitives;
using Avalonia.Input;
using Avalonia.Interactivity;
using LorroNex.Gui.Core.ViewModels;

namespace LorroNex.Gui.Views.Pages;

public partial class LoginPage : UserControl
{
    public LoginPage()
    {
        InitializeComponent();
    }

    private void OnInviteCodeKeyDown(object? sender, KeyEventArgs e)
    {
        if (e.Key != Key.Enter) return;
        // Without that view model, Enter is left unhandled and passes on.
        if (DataContext is not LoginViewModel vm) return;
        if (vm.JoinWithInviteCommand.CanExecute(null))
            vm.JoinWithInviteCommand.Execute(null);
        // Marked handled even when the command cannot execute, so Enter stops bubbling to parent
        // handlers.
        e.Handled = true;
    }
}
