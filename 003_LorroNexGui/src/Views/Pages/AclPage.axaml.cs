/*
 * Code-behind for an Avalonia user control whose layout is defined in XAML.
 */
using Avalonia.Controls;

namespace LorroNex.Gui.Views.Pages;

public partial class AclPage : UserControl
{
    public AclPage()
    {
        // Builds the XAML-defined content; named controls exist only after this.
        InitializeComponent();
    }
}
