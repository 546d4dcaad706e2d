/*
 * Shows and changes advanced network settings through the local API service: RefreshAsync reads
 * the MagicDNS and subnet router state into bindable flags and localized status text, two toggles
 * flip those settings, and a fourth operation turns off the exit node. All four operations share
 * IsBusy as a guard against overlap: each returns at once if it is set, sets it, and clears it in
 * finally. Any exception is logged and turned into a localized StatusMessage instead of
 * propagating. The toggles take the new state from the current bound flags, so those flags only
 * match the service after RefreshAsync has run.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using LorroNex.Gui.Core.Services;

namespace LorroNex.Gui.Core.ViewModels;

public partial class AdvancedNetworkViewModel : ObservableObject
{
    private readonly ILocalApiService _localApiService;
    private readonly ILogger<AdvancedNetworkViewModel>? _logger;

    [ObservableProperty]
    private bool _isMagicDnsEnabled;

    [ObservableProperty]
    private string _magicDnsStatus = string.Empty;

    [ObservableProperty]
    private bool _isSubnetRouterEnabled;

    /// <summary>
    /// Comma-separated subnet list that round-trips: RefreshAsync writes it joined with ", " and
    /// ToggleSubnetRouterAsync splits it back, so whatever the user edits here is what gets sent.
    /// </summary>
    [ObservableProperty]
    private string _subnetRouterSubnets = string.Empty;

    [ObservableProperty]
    private string _subnetRouterStatus = string.Empty;

    /// <summary>
    /// Only DisableExitNodeAsync writes this; RefreshAsync leaves it untouched.
    /// </summary>
    [ObservableProperty]
    private string _exitNodeStatus = string.Empty;

    [ObservableProperty]
    private bool _isBusy;

    /// <summary>
    /// Null means no message; a successful refresh resets it to null.
    /// </summary>
    [ObservableProperty]
    private string? _statusMessage;

    public AdvancedNetworkViewModel(ILocalApiService localApiService,
        ILogger<AdvancedNetworkViewModel>? logger = null)
    {
        _localApiService = localApiService;
        _logger = logger;

        // Every command's can-execute predicate reads IsBusy, and the methods also check it
        // themselves.
        RefreshCommand = new AsyncRelayCommand(RefreshAsync, () => !IsBusy);
        ToggleMagicDnsCommand = new AsyncRelayCommand(ToggleMagicDnsAsync, () => !IsBusy);
        ToggleSubnetRouterCommand = new AsyncRelayCommand(ToggleSubnetRouterAsync, () => !IsBusy);
        DisableExitNodeCommand = new AsyncRelayCommand(DisableExitNodeAsync, () => !IsBusy);
    }

    public IAsyncRelayCommand RefreshCommand { get; }
    public IAsyncRelayCommand ToggleMagicDnsCommand { get; }
    public IAsyncRelayCommand ToggleSubnetRouterCommand { get; }
    public IAsyncRelayCommand DisableExitNodeCommand { get; }

    /// <summary>
    /// The two service calls run one after the other, so if the subnet call throws, the MagicDNS
    /// fields already hold new values while StatusMessage reports the failure.
    /// </summary>
    public async Task RefreshAsync()
    {
        if (IsBusy) return;
        IsBusy = true;

        try
        {
            // MagicDNS status
            var magicDns = await _localApiService.GetMagicDnsStatusAsync();
            IsMagicDnsEnabled = magicDns.Enabled;
            // The domain is the only format argument, so the localized text can place it wherever
            // it likes.
            MagicDnsStatus = magicDns.Enabled
                ? string.Format(
                    LocalizationService.Instance.T("AdvancedNetwork_EnabledWithDomain"),
                    magicDns.Domain)
                : LocalizationService.Instance.T("AdvancedNetwork_Disabled");

            // Subnet Router status
            var subnetRouter = await _localApiService.GetSubnetRouterStatusAsync();
            IsSubnetRouterEnabled = subnetRouter.Enabled;
            SubnetRouterSubnets = string.Join(", ", subnetRouter.AdvertisedSubnets);
            SubnetRouterStatus = subnetRouter.Enabled
                ? string.Format(
                    LocalizationService.Instance.T("AdvancedNetwork_EnabledWithSubnets"),
                    subnetRouter.AdvertisedSubnets.Count)
                : LocalizationService.Instance.T("AdvancedNetwork_Disabled");

            StatusMessage = null;
        }
        catch (Exception ex)
        {
            _logger?.LogDebug(ex, "[AdvancedNetwork] Failed to refresh");
            StatusMessage = string.Format(
                LocalizationService.Instance.T("AdvancedNetwork_RefreshFailed"),
                ex.Message);
        }
        finally
        {
            // Resetting in finally keeps a failed call from leaving every operation blocked.
            IsBusy = false;
        }
    }

    private async Task ToggleMagicDnsAsync()
    {
        if (IsBusy) return;
        IsBusy = true;

        try
        {
            // The target state comes from inverting the local flag, not from asking the service.
            var newState = !IsMagicDnsEnabled;
            await _localApiService.SetMagicDnsAsync(newState);
            // The flag changes only after the call succeeds; on an exception it keeps its old
            // value.
            IsMagicDnsEnabled = newState;
            // Unlike RefreshAsync, this shows the plain enabled text without the domain.
            MagicDnsStatus = newState
                ? LocalizationService.Instance.T("AdvancedNetwork_Enabled")
                : LocalizationService.Instance.T("AdvancedNetwork_Disabled");
            StatusMessage = newState
                ? LocalizationService.Instance.T("AdvancedNetwork_MagicDnsEnabled")
                : LocalizationService.Instance.T("AdvancedNetwork_MagicDnsDisabled");
        }
        catch (Exception ex)
        {
            _logger?.LogWarning(ex, "[AdvancedNetwork] Failed to toggle MagicDNS");
            StatusMessage = string.Format(
                LocalizationService.Instance.T("Common_Failed"),
                ex.Message);
        }
        finally
        {
            IsBusy = false;
        }
    }

    private async Task ToggleSubnetRouterAsync()
    {
        if (IsBusy) return;
        IsBusy = true;

        try
        {
            var newState = !IsSubnetRouterEnabled;
            var subnets = SubnetRouterSubnets.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries).ToList();
            await _localApiService.SetSubnetRouterAsync(newState, subnets);
            IsSubnetRouterEnabled = newState;
            // The count comes from the parsed list, so it matches exactly what was sent.
            SubnetRouterStatus = newState
                ? string.Format(
                    LocalizationService.Instance.T("AdvancedNetwork_EnabledWithSubnets"),
                    subnets.Count)
                : LocalizationService.Instance.T("AdvancedNetwork_Disabled");
            StatusMessage = newState
                ? LocalizationService.Instance.T("AdvancedNetwork_SubnetRouterEnabled")
                : LocalizationService.Instance.T("AdvancedNetwork_SubnetRouterDisabled");
        }
        catch (Exception ex)
        {
            _logger?.LogWarning(ex, "[AdvancedNetwork] Failed to toggle subnet router");
            StatusMessage = string.Format(
                LocalizationService.Instance.T("Common_Failed"),
                ex.Message);
        }
        finally
        {
            IsBusy = false;
        }
    }

    private async Task DisableExitNodeAsync()
    {
        if (IsBusy) return;
        IsBusy = true;

        try
        {
            // No current state is read first; the status text changes only if this call succeeds.
            await _localApiService.DisableExitNodeAsync();
            ExitNodeStatus = LocalizationService.Instance.T("AdvancedNetwork_ExitNodeDisabled");
            StatusMessage = LocalizationService.Instance.T("AdvancedNetwork_ExitNodeDisabledMsg");
        }
        catch (Exception ex)
        {
            _logger?.LogWarning(ex, "[AdvancedNetwork] Failed to disable exit node");
            StatusMessage = string.Format(
                LocalizationService.Instance.T("Common_Failed"),
                ex.Message);
        }
        finally
        {
            IsBusy = false;
        }
    }
}
