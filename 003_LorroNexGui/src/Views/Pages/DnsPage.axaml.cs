/*
 * Avalonia page whose constructor builds its content from the paired XAML markup.
 */
using Avalonia.Controls;

namespace LorroNex.Gui.Views.Pages;

public partial class DnsPage : UserControl
{
    public DnsPage()
    {
        // Loads the markup-defined controls; without it the page stays empty.
        InitializeComponent();
    }
}
