/*
 * Exposes a remote exit-node HTTP API under the base URL plus "/api/v1/exit-nodes" as typed async
 * calls. Read calls (list, details, test, recommend) run through ExecuteWithRetryAsync, which
 * repeats the request after transport errors and timeouts. When attempts run out, it yields null,
 * which the list methods turn into an empty list. Enable, disable and the set and clear usage
 * calls are single attempts that catch every exception and return a success flag with a message,
 * preferring a "message" field from a JSON error body. Stats neither retries nor catches. The
 * bearer token from SetAuthToken is kept in a field that CreateRequest reads for each request, and
 * it is also set on the shared client's default headers.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading.Tasks;
using Serilog;
using LorroNex.Service.Core.Models;

namespace LorroNex.Service.Core.Services;

/// <summary>
/// Exit node API service implementation
/// </summary>
public class ExitNodeApiService : IExitNodeApiService
{
    /// <summary>
    /// Supplied by the caller and changed here: its Timeout and its default Authorization header
    /// are set, so any other user of the same instance sees these changes.
    /// </summary>
    private readonly HttpClient _httpClient;
    /// <summary>
    /// Held without a trailing slash so that appending "/api/v1/exit-nodes" never produces "//",
    /// e.g. a base ending in "/" loses that slash.
    /// </summary>
    private readonly string _baseUrl;
    private string? _authToken;
    /// <summary>
    /// Counts retries, not attempts: the loop makes up to MaxRetryCount + 1 = 4 attempts, the first
    /// plus three retries.
    /// </summary>
    private const int MaxRetryCount = 3;
    /// <summary>
    /// A fixed pause before each retry; the delay does not grow between attempts.
    /// </summary>
    private readonly TimeSpan _retryDelay = TimeSpan.FromMilliseconds(500);

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="httpClient">HTTP client instance</param>
    /// <param name="baseUrl">API base URL</param>
    public ExitNodeApiService(HttpClient httpClient, string baseUrl)
    {
        _httpClient = httpClient;
        _baseUrl = baseUrl.TrimEnd('/');
        // HttpClient rejects changes to Timeout once it has sent a request, so the client passed
        // in must not have been used yet.
        _httpClient.Timeout = TimeSpan.FromSeconds(30);
    }

    /// <summary>
    /// Set authentication token
    /// </summary>
    public void SetAuthToken(string token)
    {
        // Stored even when empty; CreateRequest checks for empty again before adding a header.
        _authToken = token;
        // A null or empty token clears _authToken and any earlier default header on the
        // client.
        if (!string.IsNullOrEmpty(token))
        {
            _httpClient.DefaultRequestHeaders.Authorization = 
                new AuthenticationHeaderValue("Bearer", token);
        }
        else
        {
            _httpClient.DefaultRequestHeaders.Authorization = null;
        }
    }

    /// <summary>
    /// Create request message
    /// </summary>
    private HttpRequestMessage CreateRequest(HttpMethod method, string url)
    {
        // The suffix is appended verbatim, so callers pass either a path starting with "/" or a
        // query starting with "?". For example, "?includeOffline=false" becomes base +
        // "/api/v1/exit-nodes?includeOffline=false".
        var request = new HttpRequestMessage(method, _baseUrl + "/api/v1/exit-nodes" + url);
        if (!string.IsNullOrEmpty(_authToken))
        {
            // Sets the header on the message itself, so the token is sent even if the client's
            // default header was changed elsewhere.
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", _authToken);
        }
        return request;
    }

    /// <summary>
    /// Execute with retry
    /// </summary>
    private async Task<T?> ExecuteWithRetryAsync<T>(Func<Task<T?>> operation, string operationName) where T : class
    {
        Exception? lastException = null;
        
        // retry runs from 0 to 3; the exception filters below use it to let the final attempt's
        // exception escape.
        for (int retry = 0; retry <= MaxRetryCount; retry++)
        {
            try
            {
                var result = await operation();
                // A null result is not returned. The loop goes straight to the next attempt, with
                // no delay and without recording an exception, so an operation that returns null
                // on an error status is sent again up to four times.
                if (result != null)
                {
                    return result;
                }
            }
            catch (HttpRequestException ex) when (retry < MaxRetryCount)
            {
                lastException = ex;
                Log.Debug(ex, "{Operation} failed, attempt {Attempt}/{MaxAttempts}", operationName, retry + 1, MaxRetryCount + 1);
                await Task.Delay(_retryDelay);
            }
            catch (TaskCanceledException ex) when (retry < MaxRetryCount && ex.InnerException is TimeoutException)
            {
                lastException = ex;
                Log.Debug("{Operation} timeout, attempt {Attempt}/{MaxAttempts}", operationName, retry + 1, MaxRetryCount + 1);
                await Task.Delay(_retryDelay);
            }
        }

        // Reached only when the last attempt returned null; lastException holds an earlier failure
        // or is null if every attempt returned null.
        Log.Warning(lastException, "{Operation} failed after {MaxAttempts} attempts", operationName, MaxRetryCount + 1);
        return null;
    }

    /// <inheritdoc/>
    public async Task<List<ExitNodeModel>> GetExitNodesAsync(Guid? networkId = null, bool includeOffline = false)
    {
        return await ExecuteWithRetryAsync(async () =>
        {
            // bool.ToString gives "True" or "False", lowered to "true" or "false", e.g.
            // includeOffline false gives "?includeOffline=false".
            var queryParams = $"?includeOffline={includeOffline.ToString().ToLower()}";
            if (networkId.HasValue)
            {
                queryParams += $"&networkId={networkId.Value}";
            }

            using var request = CreateRequest(HttpMethod.Get, queryParams);
            var response = await _httpClient.SendAsync(request);
            
            if (!response.IsSuccessStatusCode)
            {
                Log.Warning("GetExitNodes failed with status: {Status}", response.StatusCode);
                // An empty list is non-null, so the retry helper returns it at once; HTTP error
                // statuses are not retried here.
                return new List<ExitNodeModel>();
            }

            var content = await response.Content.ReadAsStringAsync();
            var jsonDocument = JsonDocument.Parse(content);
            
            // Expects an object root holding an "items" array; a missing "items" gives an empty
            // list. Unparseable JSON, or a root that is not an object, throws and is not caught by
            // the retry helper.
            if (jsonDocument.RootElement.TryGetProperty("items", out var items))
            {
                // Case-insensitive matching lets camelCase JSON properties bind to the model's
                // PascalCase properties.
                var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = true };
                return JsonSerializer.Deserialize<List<ExitNodeModel>>(items.GetRawText(), options) 
                    ?? new List<ExitNodeModel>();
            }

            // The trailing ?? covers the retry helper's null after attempts run out.
            return new List<ExitNodeModel>();
        }, "GetExitNodes") ?? new List<ExitNodeModel>();
    }

    /// <inheritdoc/>
    public async Task<ExitNodeDetailsModel?> GetExitNodeDetailsAsync(Guid id)
    {
        return await ExecuteWithRetryAsync(async () =>
        {
            using var request = CreateRequest(HttpMethod.Get, $"/{id}");
            var response = await _httpClient.SendAsync(request);
            
            if (!response.IsSuccessStatusCode)
            {
                Log.Warning("GetExitNodeDetails failed with status: {Status}", response.StatusCode);
                // Returning null makes the retry helper repeat the request immediately; after four
                // nulls the caller receives null.
                return null;
            }

            var json = await response.Content.ReadAsStringAsync();
            var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = true };
            return JsonSerializer.Deserialize<ExitNodeDetailsModel>(json, options);
        }, $"GetExitNodeDetails");
    }

    /// <inheritdoc/>
    public async Task<(bool Success, string Message, object? Data)> EnableExitNodeAsync(Guid id)
    {
        // Every exception, including transport errors and timeouts, is turned into a failed tuple
        // below rather than thrown, and the request is attempted only once.
        try
        {
            using var request = CreateRequest(HttpMethod.Post, $"/{id}/enable");
            var response = await _httpClient.SendAsync(request);
            var responseContent = await response.Content.ReadAsStringAsync();

            if (response.IsSuccessStatusCode)
            {
                // Success bodies are parsed without a guard, so a non-JSON success body lands in
                // the outer catch and is reported as a failure.
                var jsonDocument = JsonDocument.Parse(responseContent);
                var message = jsonDocument.RootElement.TryGetProperty("message", out var msgElement) 
                    ? msgElement.GetString() 
                    : "Exit node enabled successfully";
                
                object? config = null;
                if (jsonDocument.RootElement.TryGetProperty("data", out var dataElement))
                {
                    // Deserializing to object with System.Text.Json yields a JsonElement copy of
                    // the "data" value, not a typed model.
                    config = JsonSerializer.Deserialize<object>(dataElement.GetRawText());
                }

                return (true, message!, config);
            }
            else
            {
                // The status-based text is the fallback, kept when the error body is not JSON or
                // has no string "message".
                var errorMessage = $"Failed to enable exit node: {response.StatusCode}";
                try
                {
                    var errorJson = JsonDocument.Parse(responseContent);
                    if (errorJson.RootElement.TryGetProperty("message", out var msgElement))
                    {
                        errorMessage = msgElement.GetString() ?? errorMessage;
                    }
                }
                catch (Exception ex)
                {
                    Log.Debug(ex, "Failed to parse error response JSON");
                }
                return (false, errorMessage, null);
            }
        }
        catch (Exception ex)
        {
            Log.Error(ex, "EnableExitNode failed");
            // The caller receives the exception text prefixed with "Error: " and a null payload.
            return (false, $"Error: {ex.Message}", null);
        }
    }

    /// <inheritdoc/>
    public async Task<(bool Success, string Message)> DisableExitNodeAsync(Guid id)
    {
        try
        {
            using var request = CreateRequest(HttpMethod.Post, $"/{id}/disable");
            var response = await _httpClient.SendAsync(request);
            var responseContent = await response.Content.ReadAsStringAsync();

            if (response.IsSuccessStatusCode)
            {
                // The success body is read but not inspected; the fixed text is returned.
                return (true, "Exit node disabled successfully");
            }
            else
            {
                var errorMessage = $"Failed to disable exit node: {response.StatusCode}";
                try
                {
                    var errorJson = JsonDocument.Parse(responseContent);
                    if (errorJson.RootElement.TryGetProperty("message", out var msgElement))
                    {
                        errorMessage = msgElement.GetString() ?? errorMessage;
                    }
                }
                catch (Exception ex)
                {
                    Log.Debug(ex, "Failed to parse error response JSON");
                }
                return (false, errorMessage);
            }
        }
        catch (Exception ex)
        {
            Log.Error(ex, "DisableExitNode failed");
            return (false, $"Error: {ex.Message}");
        }
    }

    /// <inheritdoc/>
    public async Task<ExitNodeTestResultModel?> TestExitNodeAsync(Guid id)
    {
        // This POST runs inside the retry helper, so the server may receive the test request up to
        // four times.
        return await ExecuteWithRetryAsync(async () =>
        {
            using var request = CreateRequest(HttpMethod.Post, $"/{id}/test");
            var response = await _httpClient.SendAsync(request);
            
            if (!response.IsSuccessStatusCode)
            {
                Log.Warning("TestExitNode failed with status: {Status}", response.StatusCode);
                return null;
            }

            var json = await response.Content.ReadAsStringAsync();
            var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = true };
            return JsonSerializer.Deserialize<ExitNodeTestResultModel>(json, options);
        }, "TestExitNode");
    }

    /// <inheritdoc/>
    public async Task<object> GetExitNodeStatsAsync(Guid? id = null, string period = "day")
    {
        // With no id this requests aggregate stats, e.g. id null and period "week" gives
        // "/stats?period=week"; period is inserted without escaping.
        var url = id.HasValue 
            ? $"/{id.Value}/stats" 
            : "/stats";
        url += $"?period={period}";

        using var request = CreateRequest(HttpMethod.Get, url);
        var response = await _httpClient.SendAsync(request);
        
        if (!response.IsSuccessStatusCode)
        {
            // Unlike the other calls, failure is thrown as a plain Exception; transport errors and
            // timeouts also propagate, since nothing here catches.
            throw new Exception($"Failed to get exit node stats: {response.StatusCode}");
        }

        var json = await response.Content.ReadAsStringAsync();
        var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = true };
        // A literal JSON null body yields an empty anonymous object, so the result is never null.
        return JsonSerializer.Deserialize<object>(json, options) ?? new { };
    }

    /// <inheritdoc/>
    public async Task<List<ExitNodeRecommendationModel>> RecommendExitNodesAsync(string? clientIp = null, bool preferLowLatency = true)
    {
        return await ExecuteWithRetryAsync(async () =>
        {
            var queryParams = new List<string>();
            
            if (!string.IsNullOrEmpty(clientIp))
            {
                // The IP is escaped so characters such as ":" in IPv6 addresses stay intact in the
                // query string.
                queryParams.Add($"clientIp={Uri.EscapeDataString(clientIp)}");
            }
            queryParams.Add($"preferLowLatency={preferLowLatency.ToString().ToLower()}");
            
            var url = "/recommend";
            // Always true, because preferLowLatency is added unconditionally; the URL therefore
            // always carries a query string.
            if (queryParams.Count > 0)
            {
                url += "?" + string.Join("&", queryParams);
            }

            using var request = CreateRequest(HttpMethod.Get, url);
            var response = await _httpClient.SendAsync(request);
            
            if (!response.IsSuccessStatusCode)
            {
                Log.Warning("RecommendExitNodes failed with status: {Status}", response.StatusCode);
                return new List<ExitNodeRecommendationModel>();
            }

            var content = await response.Content.ReadAsStringAsync();
            var jsonDocument = JsonDocument.Parse(content);
            
            // Uses the same "items" envelope as the exit-node list; anything else yields an empty
            // list.
            if (jsonDocument.RootElement.TryGetProperty("items", out var items))
            {
                var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = true };
                return JsonSerializer.Deserialize<List<ExitNodeRecommendationModel>>(items.GetRawText(), options) 
                    ?? new List<ExitNodeRecommendationModel>();
            }

            return new List<ExitNodeRecommendationModel>();
        }, "RecommendExitNodes") ?? new List<ExitNodeRecommendationModel>();
    }

    /// <inheritdoc/>
    public async Task<(bool Success, string Message)> SetExitNodeUsageAsync(Guid clientNodeId, string exitNodeId)
    {
        try
        {
            // The same client-scoped path serves both calls: POST here records the chosen exit
            // node, and DELETE in ClearExitNodeUsageAsync removes it.
            var url = $"/client/use/{clientNodeId}";

            var requestBody = new { ExitNodeId = exitNodeId };
            using var request = CreateRequest(HttpMethod.Post, url);
            // JsonContent.Create uses web serializer defaults, so the body is sent as
            // {"exitNodeId": ...} with a camelCase name.
            request.Content = JsonContent.Create(requestBody);
            var response = await _httpClient.SendAsync(request);
            var responseContent = await response.Content.ReadAsStringAsync();

            if (response.IsSuccessStatusCode)
            {
                Log.Information("Server acknowledged exit node usage: client={Client} exit={Exit}", clientNodeId, exitNodeId);
                return (true, "Exit node usage set successfully");
            }
            else
            {
                var errorMessage = $"Failed to set exit node usage: {response.StatusCode}";
                try
                {
                    var errorJson = JsonDocument.Parse(responseContent);
                    if (errorJson.RootElement.TryGetProperty("message", out var msgElement))
                    {
                        errorMessage = msgElement.GetString() ?? errorMessage;
                    }
                }
                catch (Exception ex)
                {
                    Log.Debug(ex, "Failed to parse error response JSON");
                }
                // Failures are logged at warning level with the final message, whether it came
                // from the body or the status code.
                Log.Warning("SetExitNodeUsage failed: {Msg}", errorMessage);
                return (false, errorMessage);
            }
        }
        catch (Exception ex)
        {
            Log.Error(ex, "SetExitNodeUsage failed");
            return (false, $"Error: {ex.Message}");
        }
    }

    /// <inheritdoc/>
    public async Task<(bool Success, string Message)> ClearExitNodeUsageAsync(Guid clientNodeId)
    {
        try
        {
            // No body is sent; the client node id in the path alone identifies what to clear.
            var url = $"/client/use/{clientNodeId}";

            using var request = CreateRequest(HttpMethod.Delete, url);
            var response = await _httpClient.SendAsync(request);
            var responseContent = await response.Content.ReadAsStringAsync();

            if (response.IsSuccessStatusCode)
            {
                Log.Information("Server acknowledged exit node usage cleared: client={Client}", clientNodeId);
                return (true, "Exit node usage cleared successfully");
            }
            else
            {
                var errorMessage = $"Failed to clear exit node usage: {response.StatusCode}";
                try
                {
                    var errorJson = JsonDocument.Parse(responseContent);
                    if (errorJson.RootElement.TryGetProperty("message", out var msgElement))
                    {
                        errorMessage = msgElement.GetString() ?? errorMessage;
                    }
                }
                catch (Exception ex)
                {
                    Log.Debug(ex, "Failed to parse error response JSON");
                }
                Log.Warning("ClearExitNodeUsage failed: {Msg}", errorMessage);
                return (false, errorMessage);
            }
        }
        catch (Exception ex)
        {
            Log.Error(ex, "ClearExitNodeUsage failed");
            // As with the other write calls, any exception becomes a failed tuple whose message is
            // the exception text prefixed with "Error: ".
            return (false, $"Error: {ex.Message}");
        }
    }
}
