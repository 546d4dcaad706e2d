/*
 * Page of peers in which double-tapping a list entry converts the selected PeerInfo to node info
 * and opens a detail window for that node.
 */
using Avalonia.Controls;
using Avalonia.Input;
using LorroNex.Gui.Converters;
using LorroNex.Gui.Core.Adapters;
using LorroNex.Gui.Core.Models;

namespace LorroNex.Gui.Views.Pages;

public partial class PeersPage : UserControl
{
    public PeersPage()
    {
        InitializeComponent();
    }

    private void OnPeerDoubleTapped(object? sender, TappedEventArgs e)
    {
        if (sender is not ListBox lb) return;
        // The double-tap is ignored if no PeerInfo is selected.
        if (lb.SelectedItem is not PeerInfo peer) return;

        // The owner is null when the page's top level is not a Window.
        var topLevel = TopLevel.GetTopLevel(this) as Window;
        Windows.NodeDetailWindow.Show(PeerInfoAdapter.ToNodeInfo(peer), topLevel);
    }
}
