/*
 * Forwards local AI assistant requests to the control plane's api/v1/ai endpoints, signed with the
 * node token from the client config. ResolveEndpoint reads the server URL and token on every
 * request, and each action answers 503 when either is missing. Read requests are relayed as JSON
 * with the upstream status kept, and chat is streamed back as server-sent events. Applying a
 * suggestion first asks the control plane whether config writes are allowed, then writes through
 * AiConfigKeyApplier and saves the config.
 */
using System.Net.Http.Json;
using System.Text;
using System.Text.Json;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using LorroNex.Client.Services;

namespace LorroNex.Service.Core.Services;

/// <summary>
/// 本机 AI 助手：以节点身份将请求转发到控制面 AI API。
/// </summary>
[ApiController]
[Route("api/ai")]
public class AiProxyController : ControllerBase
{
    /// <summary>
    /// One client is shared by all requests; pooled connections are replaced every five minutes,
    /// and a connect attempt gives up after 15 seconds.
    /// </summary>
    private static readonly HttpClient _http = new(new SocketsHttpHandler
    {
        PooledConnectionLifetime = TimeSpan.FromMinutes(5),
        ConnectTimeout = TimeSpan.FromSeconds(15)
    })
    {
        // The default 100-second timeout is turned off so long chat streams are not cut off; a
        // request ends only when it completes or the caller's token is cancelled.
        Timeout = System.Threading.Timeout.InfiniteTimeSpan
    };

    private readonly IServiceProvider _services;
    private readonly ILogger<AiProxyController> _logger;

    public AiProxyController(CliServiceAccessor accessor, ILogger<AiProxyController> logger)
    {
        // Only the provider is kept; IConfigService is resolved from it on each call.
        _services = accessor.Services;
        _logger = logger;
    }

    [HttpGet("config")]
    public Task<IActionResult> GetConfigAsync(CancellationToken cancellationToken)
        => ProxyJsonAsync(HttpMethod.Get, "config", null, cancellationToken);

    [HttpGet("conversations")]
    public Task<IActionResult> GetConversationsAsync(CancellationToken cancellationToken)
        => ProxyJsonAsync(HttpMethod.Get, "conversations", null, cancellationToken);

    [HttpGet("conversations/{conversationId}/messages")]
    public Task<IActionResult> GetMessagesAsync(string conversationId, CancellationToken cancellationToken)
        => ProxyJsonAsync(HttpMethod.Get, $"conversations/{Uri.EscapeDataString(conversationId)}/messages", null, cancellationToken);

    /// <summary>
    /// Returns no action result because it writes the response itself: JSON on error, otherwise the
    /// raw upstream stream.
    /// </summary>
    [HttpPost("chat")]
    public async Task ChatAsync(CancellationToken cancellationToken)
    {
        var (serverUrl, nodeToken) = ResolveEndpoint();
        if (serverUrl == null || nodeToken == null)
        {
            Response.StatusCode = 503;
            await Response.WriteAsJsonAsync(new { message = "尚未连接到控制面，无法使用 AI 助手" }, cancellationToken)
                .ConfigureAwait(false);
            return;
        }

        string body;
        // The body is read as text and forwarded unchanged, without being parsed.
        using (var reader = new StreamReader(Request.Body, Encoding.UTF8))
            body = await reader.ReadToEndAsync(cancellationToken).ConfigureAwait(false);

        using var request = new HttpRequestMessage(HttpMethod.Post, $"{serverUrl}/api/v1/ai/chat");
        request.Headers.Add("X-Node-Token", nodeToken);
        request.Content = new StringContent(body, Encoding.UTF8, "application/json");

        // ResponseHeadersRead returns as soon as the headers arrive, so the reply body is not
        // buffered before streaming starts.
        using var response = await _http.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, cancellationToken)
            .ConfigureAwait(false);

        if (!response.IsSuccessStatusCode)
        {
            // Upstream error text is wrapped in the message field and sent with the same status
            // code.
            var error = await response.Content.ReadAsStringAsync(cancellationToken).ConfigureAwait(false);
            Response.StatusCode = (int)response.StatusCode;
            await Response.WriteAsJsonAsync(new { message = error }, cancellationToken).ConfigureAwait(false);
            return;
        }

        Response.ContentType = "text/event-stream; charset=utf-8";
        Response.Headers.CacheControl = "no-cache";
        // Asks nginx-style reverse proxies not to buffer, so each event reaches the client as it
        // arrives.
        Response.Headers["X-Accel-Buffering"] = "no";

        // Sends the status and headers now, before any event data is copied.
        await Response.StartAsync(cancellationToken).ConfigureAwait(false);

        await using var upstream = await response.Content.ReadAsStreamAsync(cancellationToken).ConfigureAwait(false);
        await upstream.CopyToAsync(Response.Body, cancellationToken).ConfigureAwait(false);
        await Response.Body.FlushAsync(cancellationToken).ConfigureAwait(false);
    }

    private async Task<IActionResult> ProxyJsonAsync(
        HttpMethod method,
        string relativePath,
        string? jsonBody,
        CancellationToken cancellationToken)
    {
        var (serverUrl, nodeToken) = ResolveEndpoint();
        if (serverUrl == null || nodeToken == null)
            return StatusCode(503, new { message = "尚未连接到控制面" });

        using var request = new HttpRequestMessage(method, $"{serverUrl}/api/v1/ai/{relativePath}");
        request.Headers.Add("X-Node-Token", nodeToken);
        if (jsonBody != null)
            request.Content = new StringContent(jsonBody, Encoding.UTF8, "application/json");

        try
        {
            // Upstream status and body are passed through as they are, error statuses included;
            // only exceptions such as network failures become 502.
            using var response = await _http.SendAsync(request, cancellationToken).ConfigureAwait(false);
            var content = await response.Content.ReadAsStringAsync(cancellationToken).ConfigureAwait(false);
            return new ContentResult
            {
                StatusCode = (int)response.StatusCode,
                Content = content,
                ContentType = "application/json; charset=utf-8"
            };
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "AI 代理请求失败: {Path}", relativePath);
            return StatusCode(502, new { message = ex.Message });
        }
    }

    /// <summary>将 AI 建议写入本机配置（白名单，写入前向控制面校验写入权限）。</summary>
    [HttpPost("apply")]
    public async Task<IActionResult> ApplySuggestionAsync(
        [FromBody] ApplySuggestionRequest request,
        CancellationToken cancellationToken)
    {
        if (request == null || string.IsNullOrWhiteSpace(request.ConfigKey))
            return BadRequest(new { message = "configKey 不能为空" });

        var (serverUrl, nodeToken) = ResolveEndpoint();
        if (serverUrl == null || nodeToken == null)
            return StatusCode(503, new { message = "尚未连接到控制面" });

        // 向控制面查询 AI 配置：available 且 allowConfigWrite 时才授权
        var authorized = false;
        try
        {
            using var probe = new HttpRequestMessage(HttpMethod.Get, $"{serverUrl}/api/v1/ai/config");
            probe.Headers.Add("X-Node-Token", nodeToken);
            using var cfgResponse = await _http.SendAsync(probe, cancellationToken).ConfigureAwait(false);
            var cfgJson = await cfgResponse.Content.ReadAsStringAsync(cancellationToken).ConfigureAwait(false);
            using var doc = JsonDocument.Parse(cfgJson);
            // Both flags must be present and true. GetBoolean throws on a non-boolean value, and
            // that, like a network error or a non-JSON reply, ends in the 502 below. An error
            // reply whose body lacks the flags leaves authorized false and gives 403.
            authorized = doc.RootElement.TryGetProperty("available", out var avail) &&
                         avail.GetBoolean() &&
                         doc.RootElement.TryGetProperty("allowConfigWrite", out var allow) &&
                         allow.GetBoolean();
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "应用 AI 建议前校验失败");
            return StatusCode(502, new { message = "无法校验配置写入权限" });
        }

        if (!authorized)
            return StatusCode(403, new { message = "管理员已关闭「AI 生成配置变更建议」或未启用客户端 AI" });

        try
        {
            var configService = _services.GetRequiredService<IConfigService>();
            // The allowlist check runs only after authorization, so a key outside the allowlist is
            // refused with 400 only when writes are allowed.
            var (ok, error) = AiConfigKeyApplier.Apply(configService, request.ConfigKey, request.NewValue ?? string.Empty);
            if (!ok)
                return BadRequest(new { message = error });

            // Apply changes only the in-memory config; this save makes the change persist.
            await configService.SaveConfigAsync(configService.Config, cancellationToken).ConfigureAwait(false);
            _logger.LogInformation("AI 建议已应用：{Key} = {Value}", request.ConfigKey, request.NewValue);
            return Ok(new { ok = true, message = "已应用，部分改动需重新连接后生效" });
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "应用 AI 建议失败");
            return StatusCode(500, new { message = ex.Message });
        }
    }

    private (string? serverUrl, string? nodeToken) ResolveEndpoint()
    {
        try
        {
            var configService = _services.GetRequiredService<IConfigService>();
            var control = configService.Config.Control;
            var serverUrl = control?.ServerUrl?.TrimEnd('/');
            var nodeToken = control?.NodeToken;
            // A missing or blank URL or token turns both results into null, which callers answer
            // with 503.
            if (string.IsNullOrWhiteSpace(serverUrl) || string.IsNullOrWhiteSpace(nodeToken))
                return (null, null);
            return (serverUrl, nodeToken);
        }
        catch (Exception ex)
        {
            // A failure resolving the service or reading the config is logged at debug level and
            // treated the same as not being connected.
            _logger.LogDebug(ex, "解析控制面端点失败");
            return (null, null);
        }
    }
}

public class ApplySuggestionRequest
{
    public string ConfigKey { get; set; } = string.Empty;
    public string? NewValue { get; set; }
}
