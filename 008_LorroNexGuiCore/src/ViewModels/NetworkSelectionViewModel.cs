/*
 * Holds a list of networks for the user to pick from and raises an event once a choice is
 * confirmed. LoadNetworks fills the list, preselects the first entry and clears the error and busy
 * state. ConfirmSelectionCommand is enabled only while a network is selected and IsBusy is false,
 * and the generated setters of both properties re-query it. Confirming sets IsBusy, which in this
 * class only LoadNetworks clears, then logs and raises NetworkSelected with the chosen network's
 * id.
 */
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.Logging;
using LorroNex.Client.Models.Auth;

namespace LorroNex.Gui.Core.ViewModels;

public partial class NetworkSelectionViewModel : ObservableObject
{
    private readonly ILogger<NetworkSelectionViewModel>? _logger;

    [ObservableProperty]
    [NotifyCanExecuteChangedFor(nameof(ConfirmSelectionCommand))]
    private MyNetworkInfo? _selectedNetwork;

    [ObservableProperty]
    [NotifyCanExecuteChangedFor(nameof(ConfirmSelectionCommand))]
    private bool _isBusy;

    [ObservableProperty]
    private string? _errorMessage;

    public ObservableCollection<MyNetworkInfo> Networks { get; } = [];

    public IRelayCommand ConfirmSelectionCommand { get; }

    public NetworkSelectionViewModel(ILogger<NetworkSelectionViewModel>? logger = null)
    {
        _logger = logger;

        ConfirmSelectionCommand = new RelayCommand(
            ConfirmSelection,
            () => SelectedNetwork != null && !IsBusy);
    }

    /// <summary>
    /// Raised after the user picks a network and confirms.
    /// </summary>
    public event EventHandler<NetworkSelectedEventArgs>? NetworkSelected;

    /// <summary>
    /// Load networks into the list, clearing any previous error state. The first
    /// network is auto-selected so the user can hit Confirm immediately.
    /// </summary>
    public void LoadNetworks(IEnumerable<MyNetworkInfo> networks)
    {
        Networks.Clear();
        foreach (var n in networks)
        {
            Networks.Add(n);
        }

        // With empty input FirstOrDefault yields null, so the confirm command stays disabled.
        SelectedNetwork = Networks.FirstOrDefault();
        ErrorMessage = null;
        IsBusy = false;
    }

    private void ConfirmSelection()
    {
        // The selection is copied to a local so the null check and the later reads see the same
        // instance. The guard repeats the command predicate for callers that skip CanExecute.
        var selected = SelectedNetwork;
        if (selected is null || IsBusy) return;

        IsBusy = true;
        ErrorMessage = null;

        _logger?.LogInformation(
            "[NetworkSelection] user selected network {NetworkId} ({Name})",
            selected.NetworkId, selected.Name);

        NetworkSelected?.Invoke(this, new NetworkSelectedEventArgs(selected.NetworkId));
    }
}
