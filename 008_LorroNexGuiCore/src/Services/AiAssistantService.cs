/*
 * Talks to the AI endpoints of a background API on the loopback interface, and defines the data
 * types that those endpoints' JSON is read into. Each call first resolves the base URL through the
 * injected ILocalApiService and builds a request whose token header comes from the static
 * LocalApiService.s_currentAuthToken. All calls share one static HttpClient. The non-streaming
 * calls put a 15-second linked timeout on each request and turn any failure into null, an empty
 * list or a false result. ChatAsync instead reads the response line by line as server-sent events
 * and hands each parsed event to the caller as it arrives.
 */
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace LorroNex.Gui.Core.Services;

/// <summary>
/// AI 助手的数据类型。
/// </summary>
public class AiClientConfig
{
    /// <summary>
    /// Filled from the JSON of /api/ai/config using web defaults, so property names match camelCase
    /// JSON case-insensitively.
    /// </summary>
    public bool Available { get; set; }
    public string Model { get; set; } = string.Empty;
    public bool AllowConfigWrite { get; set; }
    public List<string> SuggestedPrompts { get; set; } = [];
}

/// <summary>
/// One entry of the list returned by GetMessagesAsync; if any field's JSON type does not fit, the
/// whole list comes back empty because the exception is caught there.
/// </summary>
public class AiHistoryMessage
{
    public Guid Id { get; set; }
    public string Role { get; set; } = string.Empty;
    public string? Content { get; set; }
    public string? ToolCalls { get; set; }
    public DateTime CreatedAt { get; set; }
}

/// <summary>
/// One entry of the list returned by GetConversationsAsync.
/// </summary>
public class AiConversationSummary
{
    public Guid ConversationId { get; set; }
    public string? Title { get; set; }
    public int MessageCount { get; set; }
    public DateTime? LastMessageAt { get; set; }
}

public class AiStreamEvent
{
    /// <summary>事件类型：delta | suggestion | conversation | done | error。</summary>
    public string Event { get; set; } = string.Empty;

    /// <summary>
    /// ParseEvent sets only the member that belongs to Event; the others keep their defaults, so
    /// Text stays "" and the nullable members stay null on non-delta events.
    /// </summary>
    public string Text { get; set; } = string.Empty; // delta
    public AiSuggestion? Suggestion { get; set; } // suggestion
    public Guid? ConversationId { get; set; } // conversation
    public string? Error { get; set; } // error
}

/// <summary>AI 助手可执行的配置变更（仅 VPN 未连接时应用）。</summary>
public class AiSuggestion
{
    /// <summary>
    /// Built by ParseEvent from a suggestion event; a missing configKey or title becomes "", not
    /// null.
    /// </summary>
    public string ConfigKey { get; set; } = string.Empty;
    public string Title { get; set; } = string.Empty;
    /// <summary>
    /// OldValue and NewValue take the raw JSON value as text, so a number 5 becomes "5" and a JSON
    /// string gives its unquoted contents.
    /// </summary>
    public string? OldValue { get; set; }
    public string? NewValue { get; set; }
    public string? Reason { get; set; }
    /// <summary>
    /// True when the "allowed" property is absent; false only when it is present and false.
    /// </summary>
    public bool Allowed { get; set; }
}

/// <summary>
/// 与后台本机 API 通信的 AI 助手客户端：`/api/ai/*`。
/// 连接端口与会话令牌统一从 <see cref="ILocalApiService"/>（进程内 LocalApiService）解析，
/// 不再读取环境变量，也不依赖任何配置文件（落实"所有配置都在内存里，不读任何文件"）。
/// </summary>
public class AiAssistantService : IAiAssistantService
{
    /// <summary>
    /// Used only to find the port; the token is read from a static instead.
    /// </summary>
    private readonly ILocalApiService _localApi;
    /// <summary>
    /// Applied to every call except ChatAsync, whose stream may stay open longer.
    /// </summary>
    private static readonly TimeSpan NonStreamingTimeout = TimeSpan.FromSeconds(15);

    // 单例 HttpClient。不设 BaseAddress，每次请求用绝对 URL，
    // 因为端口可能在构造后才就绪（lazy/延迟启动时）。
    // 超时改为每请求 CancellationToken，避免 SSE 流式响应被总超时中断。
    private static readonly HttpClient _http = new(new SocketsHttpHandler
    {
        PooledConnectionLifetime = TimeSpan.FromMinutes(5),
        ConnectTimeout = TimeSpan.FromSeconds(5),
        UseProxy = false
    })
    { Timeout = Timeout.InfiniteTimeSpan };

    /// <summary>
    /// Web defaults write the anonymous request bodies with camelCase names, such as message and
    /// conversationId, and write a null conversationId as a JSON null.
    /// </summary>
    private static readonly JsonSerializerOptions Json = new(JsonSerializerDefaults.Web);

    public AiAssistantService(ILocalApiService localApi)
    {
        _localApi = localApi;
    }

    /// <summary>
    /// 解析后台 API 基础地址（127.0.0.1:端口）。
    /// 若为 <see cref="LocalApiService"/> 则调用 EnsurePortAndGetAsync 等待端口就绪；
    /// 否则直接读 CurrentPort。
    /// </summary>
    private async Task<string> ResolveBaseUrlAsync(CancellationToken cancellationToken)
    {
        // Only the concrete LocalApiService can be awaited for a ready port; any other
        // implementation's CurrentPort is used as it stands.
        if (_localApi is LocalApiService concrete)
        {
            var port = await concrete.EnsurePortAndGetAsync(cancellationToken).ConfigureAwait(false);
            return $"http://127.0.0.1:{port}";
        }

        return $"http://127.0.0.1:{_localApi.CurrentPort}";
    }

    /// <summary>
    /// 构造携带进程令牌的 HttpRequestMessage 工厂。
    /// 全部 AI API 端点都由进程内 BackgroundApi 托管，需要 X-Auth-Token 进行身份验证。
    /// </summary>
    private static HttpRequestMessage CreateAuthorizedRequest(HttpMethod method, string url, HttpContent? content = null)
    {
        var request = new HttpRequestMessage(method, url) { Content = content };
        // Read on every request, so a token that is set after this service was built is still
        // sent; a null or empty token means the header is left out.
        var token = LocalApiService.s_currentAuthToken;
        if (!string.IsNullOrEmpty(token))
        {
            request.Headers.Add("X-Auth-Token", token);
        }
        return request;
    }

    public async Task<AiClientConfig?> GetConfigAsync(CancellationToken cancellationToken = default)
    {
        try
        {
            // Cancels on either the caller's token or the 15-second limit, and the limit covers
            // port resolution, the send and the body read together.
            using var cts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
            cts.CancelAfter(NonStreamingTimeout);

            var baseUrl = await ResolveBaseUrlAsync(cts.Token).ConfigureAwait(false);

            using var request = CreateAuthorizedRequest(
                HttpMethod.Get,
                $"{baseUrl}/api/ai/config");
            using var response = await _http.SendAsync(request, cts.Token).ConfigureAwait(false);
            // A non-success status and an exception both give null, so callers cannot tell them
            // apart.
            if (!response.IsSuccessStatusCode)
                return null;

            var body = await response.Content.ReadAsStringAsync(cts.Token).ConfigureAwait(false);
            // Returns null as well when the body is the JSON literal null.
            return JsonSerializer.Deserialize<AiClientConfig>(body, Json);
        }
        catch (Exception ex)
        {
            // Catches everything, including cancellation by the caller.
            System.Diagnostics.Debug.WriteLine($"[AI] GetConfig failed: {ex.Message}");
            return null;
        }
    }

    /// <summary>
    /// 流式对话：消费后台多个分块的 SSE。每次 MoveNextAsync 返回一个事件
    /// （delta / suggestion / conversation / done / error），由调用方处理。
    /// </summary>
    public async IAsyncEnumerable<AiStreamEvent> ChatAsync(
        string message,
        Guid? conversationId,
        string? clientContext,
        [System.Runtime.CompilerServices.EnumeratorCancellation] CancellationToken cancellationToken = default)
    {
        System.Diagnostics.Debug.WriteLine("[AI] === ChatAsync start ===");
        // Nothing here is caught: network errors, cancellation and a failed port lookup reach
        // whoever enumerates the sequence, and only the caller's token limits the time.
        var baseUrl = await ResolveBaseUrlAsync(cancellationToken).ConfigureAwait(false);
        System.Diagnostics.Debug.WriteLine($"[AI] Resolved baseUrl={baseUrl}");

        var body = JsonSerializer.Serialize(new
        {
            message,
            conversationId,
            clientContext
        }, Json);

        using var request = CreateAuthorizedRequest(
            HttpMethod.Post,
            $"{baseUrl}/api/ai/chat",
            new StringContent(body, Encoding.UTF8, "application/json"));

        System.Diagnostics.Debug.WriteLine($"[AI] POST {baseUrl}/api/ai/chat body={body}");
        // ResponseHeadersRead returns as soon as the headers arrive, so events are read while the
        // server is still writing instead of after the whole body is buffered.
        using var response = await _http.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
        System.Diagnostics.Debug.WriteLine($"[AI] Response: StatusCode={response.StatusCode} IsSuccessStatusCode={response.IsSuccessStatusCode} ReasonPhrase={response.ReasonPhrase}");
        // Yields a single error event carrying the raw response body, then ends without a done
        // event.
        if (!response.IsSuccessStatusCode)
        {
            var err = await response.Content.ReadAsStringAsync(cancellationToken).ConfigureAwait(false);
            System.Diagnostics.Debug.WriteLine($"[AI] !! Non-success response, body={err}");
            yield return new AiStreamEvent { Event = "error", Error = err };
            yield break;
        }

        System.Diagnostics.Debug.WriteLine($"[AI] Content-Type={response.Content.Headers.ContentType} (expect text/event-stream)");
        await using var stream = await response.Content.ReadAsStreamAsync(cancellationToken).ConfigureAwait(false);
        System.Diagnostics.Debug.WriteLine($"[AI] Stream opened: CanRead={stream.CanRead}");
        using var reader = new StreamReader(stream, Encoding.UTF8);

        // Holds the name from the last event: line until a data: line uses it. It is then reset,
        // so only the first data line after an event line gets that name; a later data line sees
        // "" and is dropped by ParseEvent. For example, "event: delta" followed by a data line
        // with text "Hi" yields a delta event whose Text is "Hi".
        var currentEvent = string.Empty;
        while (true)
        {
            // A null line means end of stream; the loop ends whether or not a done event was
            // received.
            string? line = await reader.ReadLineAsync(cancellationToken).ConfigureAwait(false);
            if (line is null)
            {
                System.Diagnostics.Debug.WriteLine("[AI] Stream EOF");
                break;
            }

            // Blank lines separate events in the stream format, but each event here is dispatched
            // at its data line, so they are skipped.
            if (line.Length == 0)
            {
                continue;
            }

            // "event:" is 6 characters; Trim removes the optional space after the colon.
            if (line.StartsWith("event:", StringComparison.Ordinal))
            {
                currentEvent = line[6..].Trim();
                System.Diagnostics.Debug.WriteLine($"[AI] SSE event: '{currentEvent}'");
                continue;
            }
            // Any other line, such as a ":" comment or an id: field, is logged and ignored.
            if (!line.StartsWith("data:", StringComparison.Ordinal))
            {
                System.Diagnostics.Debug.WriteLine($"[AI] non-data line: {line}");
                continue;
            }

            // "data:" is 5 characters.
            var data = line[5..].Trim();
            System.Diagnostics.Debug.WriteLine($"[AI] SSE data line: event='{currentEvent}' data={data}");
            var ev = ParseEvent(currentEvent, data);
            if (ev is null)
            {
                System.Diagnostics.Debug.WriteLine($"[AI] !! ParseEvent returned null for event='{currentEvent}' data={data}");
                // The name is cleared even when parsing fails, so it cannot attach to the next
                // data line.
                currentEvent = string.Empty;
                continue;
            }
            System.Diagnostics.Debug.WriteLine($"[AI] yield event='{ev.Event}' text={(ev.Event=="delta" ? ev.Text : null)}");
            yield return ev;
            currentEvent = string.Empty;
        }
    }

    /// <summary>解析一个 SSE 数据块为结构化事件。</summary>
    private static AiStreamEvent? ParseEvent(string eventName, string data)
    {
        try
        {
            // The data is parsed before the name is checked, so every event, done included, needs
            // valid JSON data or it returns null.
            using var doc = JsonDocument.Parse(data);
            var root = doc.RootElement;
            switch (eventName)
            {
                case "delta":
                    return new AiStreamEvent
                    {
                        Event = "delta",
                        Text = root.GetProperty("text").GetString() ?? ""
                    };
                case "suggestion":
                    return new AiStreamEvent
                    {
                        Event = "suggestion",
                        Suggestion = new AiSuggestion
                        {
                            ConfigKey = root.TryGetProperty("configKey", out var k) ? k.GetString() ?? "" : "",
                            Title = root.TryGetProperty("title", out var t) ? t.GetString() ?? "" : "",
                            OldValue = root.TryGetProperty("oldValue", out var o) ? o.ToString() : null,
                            NewValue = root.TryGetProperty("newValue", out var n) ? n.ToString() : null,
                            Reason = root.TryGetProperty("reason", out var r) ? r.GetString() : null,
                            Allowed = !root.TryGetProperty("allowed", out var a) || a.GetBoolean()
                        }
                    };
                // A missing or non-GUID string still yields the event with a null ConversationId,
                // but a non-string value makes GetString throw and drops the event.
                case "conversation":
                    return new AiStreamEvent
                    {
                        Event = "conversation",
                        ConversationId = root.TryGetProperty("conversationId", out var c)
                            && Guid.TryParse(c.GetString(), out var g) ? g : null
                    };
                case "done":
                    return new AiStreamEvent { Event = "done" };
                // A missing "message" gives a fixed fallback text; a JSON null message gives a
                // null Error.
                case "error":
                    return new AiStreamEvent
                    {
                        Event = "error",
                        Error = root.TryGetProperty("message", out var m) ? m.GetString() : "未知错误"
                    };
                // Unknown names, including the empty name of a data line with no event line, give
                // null and the line is skipped.
                default:
                    return null;
            }
        }
        catch (Exception ex)
        {
            System.Diagnostics.Debug.WriteLine($"[AI] ParseEvent failed for event='{eventName}' data={data}: {ex.Message}");
            return null;
        }
    }

    /// <summary>
    /// Never returns null: a failure, a non-success status or a JSON null body each give an empty
    /// list.
    /// </summary>
    public async Task<List<AiConversationSummary>> GetConversationsAsync(CancellationToken cancellationToken = default)
    {
        try
        {
            using var cts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
            cts.CancelAfter(NonStreamingTimeout);

            var baseUrl = await ResolveBaseUrlAsync(cts.Token).ConfigureAwait(false);

            using var request = CreateAuthorizedRequest(
                HttpMethod.Get,
                $"{baseUrl}/api/ai/conversations");
            using var response = await _http.SendAsync(request, cts.Token).ConfigureAwait(false);
            if (!response.IsSuccessStatusCode)
                return [];

            var body = await response.Content.ReadAsStringAsync(cts.Token).ConfigureAwait(false);
            return JsonSerializer.Deserialize<List<AiConversationSummary>>(body, Json) ?? [];
        }
        catch (Exception ex)
        {
            System.Diagnostics.Debug.WriteLine($"[AI] GetConversations failed: {ex.Message}");
            return [];
        }
    }

    /// <summary>
    /// The Guid is written into the path in its default hyphenated form.
    /// </summary>
    public async Task<List<AiHistoryMessage>> GetMessagesAsync(Guid conversationId, CancellationToken cancellationToken = default)
    {
        try
        {
            using var cts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
            cts.CancelAfter(NonStreamingTimeout);

            var baseUrl = await ResolveBaseUrlAsync(cts.Token).ConfigureAwait(false);

            using var request = CreateAuthorizedRequest(
                HttpMethod.Get,
                $"{baseUrl}/api/ai/conversations/{conversationId}/messages");
            using var response = await _http.SendAsync(request, cts.Token).ConfigureAwait(false);
            if (!response.IsSuccessStatusCode)
                return [];

            var body = await response.Content.ReadAsStringAsync(cts.Token).ConfigureAwait(false);
            return JsonSerializer.Deserialize<List<AiHistoryMessage>>(body, Json) ?? [];
        }
        catch (Exception ex)
        {
            System.Diagnostics.Debug.WriteLine($"[AI] GetMessages failed: {ex.Message}");
            return [];
        }
    }

    /// <summary>
    /// Returns true with a fixed status only on a success status. On failure the status is the
    /// response's "message" property, or the raw payload, or the exception text.
    /// </summary>
    public async Task<(bool applied, string status)> ApplySuggestionAsync(
        string configKey,
        string newValue,
        CancellationToken cancellationToken = default)
    {
        try
        {
            using var cts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
            cts.CancelAfter(NonStreamingTimeout);

            var baseUrl = await ResolveBaseUrlAsync(cts.Token).ConfigureAwait(false);

            var body = JsonSerializer.Serialize(new { configKey, newValue }, Json);
            using var content = new StringContent(body, Encoding.UTF8, "application/json");
            using var request = CreateAuthorizedRequest(
                HttpMethod.Post,
                $"{baseUrl}/api/ai/apply",
                content);
            using var response = await _http.SendAsync(request, cts.Token).ConfigureAwait(false);
            // The body is read before the status check because the failure branch needs it.
            var payload = await response.Content.ReadAsStringAsync(cts.Token).ConfigureAwait(false);
            if (response.IsSuccessStatusCode)
                return (true, "已应用");

            // JSON that is not an object, such as an array, makes TryGetProperty throw
            // InvalidOperationException; this inner catch does not take it, so the outer catch
            // returns that exception's message.
            try
            {
                using var doc = JsonDocument.Parse(payload);
                var message = doc.RootElement.TryGetProperty("message", out var m) ? m.GetString() : payload;
                // Falls back to the raw payload when "message" is a JSON null.
                return (false, message ?? payload);
            }
            catch (JsonException)
            {
                return (false, payload);
            }
        }
        catch (Exception ex)
        {
            System.Diagnostics.Debug.WriteLine($"[AI] ApplySuggestion failed: {ex.Message}");
            return (false, ex.Message);
        }
    }
}
