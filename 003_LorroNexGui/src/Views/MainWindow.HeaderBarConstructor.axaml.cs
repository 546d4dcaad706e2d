/*
 * Constructs the main window and loads its markup-defined layout on creation.
 */
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Media;
using LorroNex.Gui.ViewModels;

namespace LorroNex.Gui.Views;

public partial class MainWindow : Window
{
    public MainWindow()
    {
        // Named controls exist only after this call.
        InitializeComponent();
    }
}
