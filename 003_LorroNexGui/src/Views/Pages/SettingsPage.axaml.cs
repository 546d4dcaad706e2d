/*
 * A user control whose constructor only loads its associated XAML markup.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace LorroNex.Gui.Views.Pages;

public partial class SettingsPage : UserControl
{
    public SettingsPage()
    {
        AvaloniaXamlLoader.Load(this);
    }
}
