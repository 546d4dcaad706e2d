using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace LorroNex.Gui.Core.Services;

/// <summary>
/// Client-side AI assistant service. Talks to backend (/api/ai/chat),
/// NOT CLI. No third-party API key in client; backend handles LLM call.
/// </summary>
public interface IAiAssistantService
{
    Task<AiClientConfig> GetConfigAsync(CancellationToken cancellationToken = default);
    /// <summary>
    /// Events arrive as an async stream and are consumed with await foreach. The conversation id
    /// and client context are both nullable in the signature.
    /// </summary>
    System.Collections.Generic.IAsyncEnumerable<AiStreamEvent> ChatAsync(
        string message, System.Guid? conversationId, string? clientContext,
        CancellationToken cancellationToken = default);
    Task<List<AiConversationSummary>> GetConversationsAsync(CancellationToken cancellationToken = default);
    Task<List<AiHistoryMessage>> GetMessagesAsync(System.Guid conversationId, CancellationToken cancellationToken = default);
    /// <summary>
    /// Returns whether the suggestion was applied, together with a status string describing the
    /// outcome.
    /// </summary>
    Task<(bool applied, string status)> ApplySuggestionAsync(string configKey, string newValue, CancellationToken cancellationToken = default);
}
