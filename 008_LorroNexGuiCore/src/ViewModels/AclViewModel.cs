/*
 * Backs an editor for ACL rules: it loads rules from the local API service into a bindable list,
 * copies the selected rule into editable form fields, and sends create, update, delete, enable and
 * disable requests built from those fields. IsRefreshing is the shared busy flag: each operation
 * sets it, and its change re-evaluates every command's can-execute so the commands are disabled
 * while a call runs. After each successful change the list is reloaded through RefreshCoreAsync.
 * StatusMessage reports outcomes using localized text.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.Logging;
using LorroNex.Gui.Core.Collections;
using LorroNex.Gui.Core.Models;
using LorroNex.Gui.Core.Services;

namespace LorroNex.Gui.Core.ViewModels;

public partial class AclViewModel : ObservableObject
{
    private readonly ILocalApiService _localApiService;
    private readonly ILogger<AclViewModel>? _logger;

    [ObservableProperty]
    private AclRule? _selectedAclRule;

    [ObservableProperty]
    private string? _statusMessage;

    /// <summary>
    /// Changing this flag re-queries all six commands, so every command is disabled for the whole
    /// span of any running operation.
    /// </summary>
    [ObservableProperty]
    [NotifyCanExecuteChangedFor(nameof(RefreshCommand))]
    [NotifyCanExecuteChangedFor(nameof(CreateRuleCommand))]
    [NotifyCanExecuteChangedFor(nameof(DeleteRuleCommand))]
    [NotifyCanExecuteChangedFor(nameof(EnableRuleCommand))]
    [NotifyCanExecuteChangedFor(nameof(DisableRuleCommand))]
    [NotifyCanExecuteChangedFor(nameof(UpdateRuleCommand))]
    private bool _isRefreshing;

    [ObservableProperty]
    private string _aclRuleName = string.Empty;

    /// <summary>
    /// The defaults are entries of Actions and Directions below, and ClearForm never resets action
    /// or direction, so those two values carry over into the next rule.
    /// </summary>
    [ObservableProperty]
    private string _aclRuleAction = "allow";

    [ObservableProperty]
    private string _aclRuleDirection = "outbound";

    [ObservableProperty]
    private string _aclRuleProtocol = string.Empty;

    [ObservableProperty]
    private string _aclRuleSourcePort = string.Empty;

    [ObservableProperty]
    private string _aclRuleDestPort = string.Empty;

    [ObservableProperty]
    private string _aclRuleSourceIp = string.Empty;

    [ObservableProperty]
    private string _aclRuleDestIp = string.Empty;

    /// <summary>
    /// Refilled wholesale by ReplaceAll on every reload rather than patched item by item.
    /// </summary>
    public RangeObservableCollection<AclRule> AclRules { get; } = new();

    public ObservableCollection<string> Actions { get; } = new() { "allow", "deny" };
    public ObservableCollection<string> Directions { get; } = new() { "inbound", "outbound" };

    /// <summary>
    /// The logger is optional; every log call uses ?., so passing null simply turns logging off.
    /// </summary>
    public AclViewModel(ILocalApiService localApiService, ILogger<AclViewModel>? logger = null)
    {
        _localApiService = localApiService;
        _logger = logger;
        // All commands require the busy flag to be clear; delete, enable, disable and update also
        // require a selected rule, whose changes are announced by hand in
        // OnSelectedAclRuleChanged.
        RefreshCommand = new AsyncRelayCommand(RefreshAsync, () => !IsRefreshing);
        CreateRuleCommand = new AsyncRelayCommand(CreateRuleAsync, () => !IsRefreshing);
        DeleteRuleCommand = new AsyncRelayCommand(DeleteRuleAsync, () => SelectedAclRule is not null && !IsRefreshing);
        EnableRuleCommand = new AsyncRelayCommand(EnableRuleAsync, () => SelectedAclRule is not null && !IsRefreshing);
        DisableRuleCommand = new AsyncRelayCommand(DisableRuleAsync, () => SelectedAclRule is not null && !IsRefreshing);
        UpdateRuleCommand = new AsyncRelayCommand(UpdateRuleAsync, () => SelectedAclRule is not null && !IsRefreshing);
    }

    public IAsyncRelayCommand RefreshCommand { get; }
    public IAsyncRelayCommand CreateRuleCommand { get; }
    public IAsyncRelayCommand DeleteRuleCommand { get; }
    public IAsyncRelayCommand EnableRuleCommand { get; }
    public IAsyncRelayCommand DisableRuleCommand { get; }
    public IAsyncRelayCommand UpdateRuleCommand { get; }

    public async Task RefreshAsync()
    {
        // RefreshAsync is public and can be called outside the command, so this guard stops a
        // second load from starting while any operation holds the flag.
        if (IsRefreshing) return;

        IsRefreshing = true;
        try
        {
            await RefreshCoreAsync();
        }
        finally
        {
            IsRefreshing = false;
        }
    }

    /// <summary>
    /// Leaves IsRefreshing alone so mutating operations can call it while they hold the flag. Load
    /// failures are only logged at debug level, so the list keeps its old contents and a change
    /// that succeeded still reports success even if the reload fails.
    /// </summary>
    private async Task RefreshCoreAsync()
    {
        try
        {
            var rules = await _localApiService.GetAclRulesAsync();
            AclRules.ReplaceAll(rules);
        }
        catch (Exception ex)
        {
            _logger?.LogDebug(ex, "[ACL] Failed to load ACL rules");
        }
    }

    private async Task CreateRuleAsync()
    {
        // No busy check here; overlap is prevented only by the command's can-execute.
        IsRefreshing = true;
        try
        {
            // Optional fields that are empty or whitespace are sent as null, e.g. a protocol of "
            // " becomes null. Name, action and direction are sent as they are, even when empty.
            var request = new AclCreateRequest
            {
                Name = AclRuleName,
                Action = AclRuleAction,
                Direction = AclRuleDirection,
                Protocol = string.IsNullOrWhiteSpace(AclRuleProtocol) ? null : AclRuleProtocol,
                SourcePort = string.IsNullOrWhiteSpace(AclRuleSourcePort) ? null : AclRuleSourcePort,
                DestinationPort = string.IsNullOrWhiteSpace(AclRuleDestPort) ? null : AclRuleDestPort,
                SourceIp = string.IsNullOrWhiteSpace(AclRuleSourceIp) ? null : AclRuleSourceIp,
                DestinationIp = string.IsNullOrWhiteSpace(AclRuleDestIp) ? null : AclRuleDestIp
            };
            await _localApiService.CreateAclRuleAsync(request);
            // The form is cleared before the reload, so it stays cleared even if the reload fails.
            ClearForm();
            await RefreshCoreAsync();
            StatusMessage = LocalizationService.Instance.T("Acl_RuleCreated");
        }
        catch (Exception ex)
        {
            // The exception message is passed as the format argument of the localized failure
            // text.
            StatusMessage = string.Format(LocalizationService.Instance.T("Common_Failed"), ex.Message);
        }
        finally
        {
            IsRefreshing = false;
        }
    }

    private async Task DeleteRuleAsync()
    {
        // Repeats the command's selection check for direct calls.
        if (SelectedAclRule is null) return;
        IsRefreshing = true;
        try
        {
            await _localApiService.DeleteAclRuleAsync(SelectedAclRule.Id);
            await RefreshCoreAsync();
            StatusMessage = LocalizationService.Instance.T("Acl_RuleDeleted");
        }
        catch (Exception ex)
        {
            StatusMessage = string.Format(LocalizationService.Instance.T("Common_Failed"), ex.Message);
        }
        finally
        {
            IsRefreshing = false;
        }
    }

    private async Task EnableRuleAsync()
    {
        if (SelectedAclRule is null) return;
        IsRefreshing = true;
        try
        {
            // A successful enable sets no status message; only failures are reported.
            await _localApiService.EnableAclRuleAsync(SelectedAclRule.Id);
            await RefreshCoreAsync();
        }
        catch (Exception ex)
        {
            // Failures are both logged with the rule id and shown to the user, unlike create,
            // update and delete, which only set the status.
            _logger?.LogDebug(ex, "[ACL] Failed to enable ACL rule {RuleId}", SelectedAclRule.Id);
            StatusMessage = string.Format(LocalizationService.Instance.T("Acl_EnableFailed"), ex.Message);
        }
        finally
        {
            IsRefreshing = false;
        }
    }

    private async Task DisableRuleAsync()
    {
        if (SelectedAclRule is null) return;
        IsRefreshing = true;
        try
        {
            // Mirrors EnableRuleAsync, differing only in the service call and the failure text.
            await _localApiService.DisableAclRuleAsync(SelectedAclRule.Id);
            await RefreshCoreAsync();
        }
        catch (Exception ex)
        {
            _logger?.LogDebug(ex, "[ACL] Failed to disable ACL rule {RuleId}", SelectedAclRule.Id);
            StatusMessage = string.Format(LocalizationService.Instance.T("Acl_DisableFailed"), ex.Message);
        }
        finally
        {
            IsRefreshing = false;
        }
    }

    private async Task UpdateRuleAsync()
    {
        if (SelectedAclRule is null) return;
        IsRefreshing = true;
        try
        {
            // Update sends the same request shape as create, with the same blank-to-null rule for
            // optional fields; the rule is identified by the selected rule's Id.
            var request = new AclCreateRequest
            {
                Name = AclRuleName,
                Action = AclRuleAction,
                Direction = AclRuleDirection,
                Protocol = string.IsNullOrWhiteSpace(AclRuleProtocol) ? null : AclRuleProtocol,
                SourcePort = string.IsNullOrWhiteSpace(AclRuleSourcePort) ? null : AclRuleSourcePort,
                DestinationPort = string.IsNullOrWhiteSpace(AclRuleDestPort) ? null : AclRuleDestPort,
                SourceIp = string.IsNullOrWhiteSpace(AclRuleSourceIp) ? null : AclRuleSourceIp,
                DestinationIp = string.IsNullOrWhiteSpace(AclRuleDestIp) ? null : AclRuleDestIp
            };
            await _localApiService.UpdateAclRuleAsync(SelectedAclRule.Id, request);
            // The form is cleared after a successful update, although SelectedAclRule still points
            // at the edited rule.
            ClearForm();
            await RefreshCoreAsync();
            StatusMessage = LocalizationService.Instance.T("Acl_RuleUpdated");
        }
        catch (Exception ex)
        {
            StatusMessage = string.Format(LocalizationService.Instance.T("Common_Failed"), ex.Message);
        }
        finally
        {
            IsRefreshing = false;
        }
    }

    /// <summary>
    /// Resets the free-text fields only; action, direction and the selection keep their values.
    /// </summary>
    private void ClearForm()
    {
        AclRuleName = string.Empty;
        AclRuleProtocol = string.Empty;
        AclRuleSourcePort = string.Empty;
        AclRuleDestPort = string.Empty;
        AclRuleSourceIp = string.Empty;
        AclRuleDestIp = string.Empty;
    }

    /// <summary>
    /// Called by the generated setter after SelectedAclRule changes. A non-null rule is copied into
    /// the form, with null optional fields shown as empty strings, e.g. a rule whose Protocol is
    /// null sets AclRuleProtocol to "". A null selection leaves the form as it is. The four
    /// selection-dependent commands are notified here because SelectedAclRule has no
    /// NotifyCanExecuteChangedFor attributes.
    /// </summary>
    partial void OnSelectedAclRuleChanged(AclRule? value)
    {
        if (value is not null)
        {
            AclRuleName = value.Name;
            AclRuleAction = value.Action;
            AclRuleDirection = value.Direction;
            AclRuleProtocol = value.Protocol ?? string.Empty;
            AclRuleSourcePort = value.SourcePort ?? string.Empty;
            AclRuleDestPort = value.DestinationPort ?? string.Empty;
            AclRuleSourceIp = value.SourceIp ?? string.Empty;
            AclRuleDestIp = value.DestinationIp ?? string.Empty;
        }
        DeleteRuleCommand.NotifyCanExecuteChanged();
        EnableRuleCommand.NotifyCanExecuteChanged();
        DisableRuleCommand.NotifyCanExecuteChanged();
        UpdateRuleCommand.NotifyCanExecuteChanged();
    }
}
