using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using LorroNex.Gui.Core.Services;

namespace LorroNex.Gui.Core.ViewModels;

/// <summary>
/// One chat message in the AI assistant transcript. The text is observable so the
/// streamed assistant reply can grow in place as deltas arrive.
/// </summary>
public partial class AiChatMessageViewModel : ObservableObject
{
    public bool IsUser { get; init; }

    /// <summary>Display label for the bubble ("我" / "AI").</summary>
    public string RoleLabel => IsUser ? "我" : "AI";

    [ObservableProperty]
    private string _text = string.Empty;
}

/// <summary>
/// View model behind the per-node AI assistant drawer. Holds the transcript,
/// the conversation history list, the streaming state, and the trailing config-change
/// suggestion cards the assistant emitted.
/// </summary>
public partial class AiAssistantViewModel : ObservableObject, IDisposable
{
    private readonly IAiAssistantService _service;
    private CancellationTokenSource? _cts;
    private System.Timers.Timer? _availabilityTimer;
    private volatile bool _disposed;

    public AiAssistantViewModel(IAiAssistantService service)
    {
        _service = service;
        SuggestedPrompts = new ObservableCollection<string>();
    }

    public ObservableCollection<AiChatMessageViewModel> Messages { get; } = [];
    public ObservableCollection<AiConversationSummary> Conversations { get; } = [];
    public ObservableCollection<AiSuggestion> Suggestions { get; } = [];
    public ObservableCollection<string> SuggestedPrompts { get; }

    // Marshals the availability-poll callback (Elapsed fires on a threadpool thread)
    // back onto the UI thread before touching the observable state.
    private readonly SynchronizationContext? _uiSyncContext = SynchronizationContext.Current;

    [ObservableProperty]
    private bool _isAvailable;

    [ObservableProperty]
    private bool _isStreaming;

    [ObservableProperty]
    private string _input = string.Empty;

    [ObservableProperty]
    private string _statusText = string.Empty;

    /// <summary>Whether the current user can apply suggestion cards from this drawer.</summary>
    [ObservableProperty]
    private bool _allowConfigWrite;

    /// <summary>
    /// Conversation the next message will continue (null = a fresh chat / new conversation).
    /// Cleared by <see cref="NewChat"/>; set when a conversation is opened from history.
    /// </summary>
    [ObservableProperty]
    private Guid? _currentConversationId;

    /// <summary>True after the first successful <see cref="InitializeAsync"/>.</summary>
    [ObservableProperty]
    private bool _historyLoaded;

    /// <summary>Loads availability, capability capsule and conversation history (idempotent when already loaded).</summary>
    [RelayCommand]
    private async Task InitializeAsync()
    {
        // HistoryLoaded is set only on the available path, so calling this again after an
        // unavailable result retries the full load.
        if (HistoryLoaded)
        {
            return;
        }

        var config = await _service.GetConfigAsync().ConfigureAwait(true);
        // A null config counts as unavailable with writes disallowed.
        IsAvailable = config?.Available ?? false;
        AllowConfigWrite = config?.AllowConfigWrite ?? false;
        SuggestedPrompts.Clear();
        foreach (var prompt in config?.SuggestedPrompts ?? [])
        {
            SuggestedPrompts.Add(prompt);
        }

        if (!IsAvailable)
        {
            StatusText = LocalizationService.Instance.T("Ai_NotAvailable");
            StartAvailabilityWatch();
            return;
        }

        // Clears a watch left running by an earlier call that saw the assistant unavailable.
        StopAvailabilityWatch();
        await ReloadConversationsAsync().ConfigureAwait(true);
        HistoryLoaded = true;
    }

    private void StartAvailabilityWatch()
    {
        if (_disposed || _availabilityTimer != null)
        {
            return;
        }

        // Polls every 300000 ms and repeats until stopped.
        _availabilityTimer = new System.Timers.Timer(TimeSpan.FromMinutes(5).TotalMilliseconds)
        {
            AutoReset = true,
        };
        _availabilityTimer.Elapsed += async (_, _) =>
        {
            // The handler is async void on a threadpool thread, so an escaped exception would be
            // unobserved and could end the process. Failures are swallowed, and AutoReset makes
            // the next tick retry.
            try
            {
                // Stop polling once disposed, or once another InitializeAsync call has already
                // found the assistant available.
                if (_disposed || IsAvailable)
                {
                    StopAvailabilityWatch();
                    return;
                }

                // This continues off the UI thread, so all observable state below is changed
                // through RunOnUiThread.
                var config = await _service.GetConfigAsync().ConfigureAwait(false);
                // Dispose may have run while the config request was in flight.
                if (_disposed)
                {
                    return;
                }

                if (config?.Available == true)
                {
                    // Stop before posting so a later tick cannot apply the same state twice.
                    // HistoryLoaded stays false, so the next InitializeAsync still loads history.
                    StopAvailabilityWatch();
                    RunOnUiThread(() =>
                    {
                        AllowConfigWrite = config.AllowConfigWrite;
                        SuggestedPrompts.Clear();
                        foreach (var prompt in config.SuggestedPrompts ?? [])
                        {
                            SuggestedPrompts.Add(prompt);
                        }

                        StatusText = string.Empty;
                        IsAvailable = true;
                    });
                }
            }
            catch (Exception)
            {
            }
        };
        _availabilityTimer.Start();
    }

    private void StopAvailabilityWatch()
    {
        // Only the caller that wins the exchange stops and disposes a given timer. Dispose,
        // InitializeAsync and the tick itself may all race here.
        var timer = System.Threading.Interlocked.Exchange(ref _availabilityTimer, null);
        if (timer == null)
        {
            return;
        }

        try
        {
            timer.Stop();
        }
        catch
        {
        }

        try
        {
            timer.Dispose();
        }
        catch
        {
        }
    }

    private void RunOnUiThread(Action action)
    {
        if (_disposed)
        {
            return;
        }

        if (_uiSyncContext is not null)
        {
            if (!ReferenceEquals(SynchronizationContext.Current, _uiSyncContext))
            {
                _uiSyncContext.Post(_ =>
                {
                    // Check again when the posted callback runs, because Dispose can happen
                    // between Post and execution.
                    if (!_disposed)
                    {
                        action();
                    }
                }, null);
                return;
            }
        }

        // With no captured context, or when already on it, the action runs inline on the calling
        // thread.
        action();
    }

    private async Task ReloadConversationsAsync()
    {
        var list = await _service.GetConversationsAsync().ConfigureAwait(true);
        Conversations.Clear();
        foreach (var c in list)
        {
            Conversations.Add(c);
        }
    }

    /// <summary>Sends the input and streams the assistant reply.</summary>
    [RelayCommand]
    private async Task SendAsync()
    {
        var text = Input?.Trim();
        if (string.IsNullOrEmpty(text) || IsStreaming || !IsAvailable)
        {
            return;
        }

        Input = string.Empty;
        Messages.Add(new AiChatMessageViewModel { IsUser = true, Text = text });
        // Add the empty assistant bubble before the first event so deltas and errors have a
        // message to grow.
        var assistant = new AiChatMessageViewModel();
        Messages.Add(assistant);

        IsStreaming = true;
        StatusText = string.Empty;
        // Suggestion cards belong only to the latest reply.
        Suggestions.Clear();
        // Swap in a fresh source and cancel the old one. NewChat clears IsStreaming without
        // waiting for the running loop, so an earlier stream can still be active when a new send
        // starts.
        var previousCts = System.Threading.Interlocked.Exchange(ref _cts, new CancellationTokenSource());
        if (previousCts != null)
        {
            try
            {
                previousCts.Cancel();
            }
            catch
            {
            }

            previousCts.Dispose();
        }
        // Keep a local reference so this send keeps its own token, even if a later send or Dispose
        // replaces _cts.
        var cts = _cts;

        try
        {
            await foreach (var evt in _service
                .ChatAsync(text, CurrentConversationId, BuildClientContext(), cts.Token)
                .ConfigureAwait(true))
            {
                switch (evt.Event)
                {
                    case "delta":
                        assistant.Text += evt.Text;
                        break;

                    case "conversation":
                        // First event of a fresh server-side chat — record the new
                        // conversation id so history + the next message line up.
                        if (evt.ConversationId != null)
                        {
                            CurrentConversationId = evt.ConversationId;
                        }
                        break;

                    case "suggestion":
                        if (evt.Suggestion != null)
                        {
                            Suggestions.Add(evt.Suggestion);
                        }
                        break;

                    case "error":
                        // With no text yet, show the error with no leading blank lines. Otherwise
                        // append it after the partial reply.
                        assistant.Text = string.IsNullOrEmpty(assistant.Text)
                            ? "⚠ " + evt.Error
                            : assistant.Text + "\n\n⚠ " + evt.Error;
                        break;
                }
            }

            // Refresh after a completed stream so a newly created conversation shows up in
            // history. Cancellation and errors skip this.
            await ReloadConversationsAsync().ConfigureAwait(true);
        }
        catch (OperationCanceledException)
        {
            // The partial reply stays in the transcript; only the status reports the cancellation.
            StatusText = LocalizationService.Instance.T("Ai_Cancelled");
        }
        catch (Exception ex)
        {
            assistant.Text += "\n\n⚠ " + ex.Message;
        }
        finally
        {
            IsStreaming = false;
        }
    }

    /// <summary>Starts a fresh chat (drops the transcript but keeps the history list).</summary>
    [RelayCommand]
    private void NewChat()
    {
        // Cancelled but not disposed here; the next send or Dispose disposes it.
        _cts?.Cancel();
        Messages.Clear();
        Suggestions.Clear();
        CurrentConversationId = null;
        IsStreaming = false;
        StatusText = string.Empty;
    }

    /// <summary>Loads a past conversation's transcript from the server.</summary>
    [RelayCommand]
    private async Task OpenConversationAsync(AiConversationSummary? conversation)
    {
        if (conversation == null)
        {
            return;
        }

        Messages.Clear();
        Suggestions.Clear();
        // Set before loading so a message sent during the load still continues this conversation.
        CurrentConversationId = conversation.ConversationId;

        var history = await _service.GetMessagesAsync(conversation.ConversationId).ConfigureAwait(true);
        foreach (var msg in history)
        {
            // Roles other than assistant and user are left out of the transcript.
            if (string.Equals(msg.Role, "assistant", StringComparison.OrdinalIgnoreCase))
            {
                Messages.Add(new AiChatMessageViewModel { Text = msg.Content ?? string.Empty });
            }
            else if (string.Equals(msg.Role, "user", StringComparison.OrdinalIgnoreCase))
            {
                Messages.Add(new AiChatMessageViewModel { IsUser = true, Text = msg.Content ?? string.Empty });
            }
        }
    }

    /// <summary>
    /// Applies a suggestion card through the node's normal config edit path. The AI
    /// only proposes; nothing changes until the user clicks this.
    /// </summary>
    [RelayCommand]
    private async Task ApplySuggestionAsync(AiSuggestion? suggestion)
    {
        // Cards the server marked as not allowed are never applied.
        if (suggestion == null || !suggestion.Allowed)
        {
            return;
        }

        StatusText = LocalizationService.Instance.T("Ai_Applying");
        var (success, error) = await _service
            .ApplySuggestionAsync(suggestion.ConfigKey, suggestion.NewValue)
            .ConfigureAwait(true);

        StatusText = success
            ? string.Format(LocalizationService.Instance.T("Ai_Applied"), suggestion.Title)
            : string.Format(LocalizationService.Instance.T("Ai_ApplyFailed"), error);

        if (success)
        {
            // A failed card stays visible so the user can retry.
            Suggestions.Remove(suggestion);
        }
    }

    /// <summary>Fills the input box from a capability suggested prompt (does not send).</summary>
    [RelayCommand]
    private void UsePrompt(string? prompt)
    {
        if (!string.IsNullOrWhiteSpace(prompt))
        {
            Input = prompt;
        }
    }

    /// <summary>Cancels the in-flight stream, if any. Safe to call repeatedly / after Dispose.</summary>
    public void Cancel()
    {
        try
        {
            _cts?.Cancel();
        }
        catch (ObjectDisposedException)
        {
        }
    }

    public void Dispose()
    {
        if (_disposed)
        {
            return;
        }

        // Set first so timer ticks and posted UI actions that check the flag skip their work
        // during teardown.
        _disposed = true;
        StopAvailabilityWatch();
        var cts = System.Threading.Interlocked.Exchange(ref _cts, null);
        if (cts != null)
        {
            try
            {
                cts.Cancel();
            }
            catch
            {
            }

            try
            {
                cts.Dispose();
            }
            catch
            {
            }
        }
    }

    /// <summary>
    /// Optional client-side facts for the assistant's context capsule; none are sent yet.
    /// </summary>
    private static string? BuildClientContext()
    {
        // Always null, so ChatAsync gets no client context.
        return null;
    }
}
