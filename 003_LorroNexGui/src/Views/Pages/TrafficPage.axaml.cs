using Avalonia.Controls;

namespace LorroNex.Gui.Views.Pages;

public partial class TrafficPage : UserControl
{
    public TrafficPage()
    {
        InitializeComponent();
    }
}
