/*
 * Avalonia user control whose constructor builds its layout from the matching markup file.
 */
using Avalonia.Controls;

namespace LorroNex.Gui.Views.Pages;

public partial class NetworkSelectionPage : UserControl
{
    public NetworkSelectionPage()
    {
        // Creates the controls declared in the markup for this page.
        InitializeComponent();
    }
}
