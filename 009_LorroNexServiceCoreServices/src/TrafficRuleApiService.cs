/*
 * Wraps the traffic-rule REST endpoints under {baseUrl}/api/v1/traffic-rules in typed async calls
 * that return models, lists, booleans or null instead of surfacing HTTP errors. Every call builds
 * its message through CreateRequest, which attaches the bearer token last stored by SetAuthToken,
 * so the token should be set before calls that need it. Listing, lookup, create and update run
 * inside ExecuteWithRetryAsync, while delete and enable/disable run their own loops; both make up
 * to MaxRetryCount + 1 attempts. Rule data is read from an ApiResponse envelope whose Data
 * property holds the rule or a page of rules.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text;
using System.Text.Json;
using Serilog;
using LorroNex.Shared.Models.Common;

namespace LorroNex.Service.Core.Services;

/// <summary>
/// 流量规则 API 服务实现
/// </summary>
public class TrafficRuleApiService : ITrafficRuleApiService
{
    /// <summary>
    /// The client comes from the caller; the constructor changes its Timeout and SetAuthToken
    /// changes its default headers, so these settings apply to every request sent through this
    /// instance, not only the ones made here.
    /// </summary>
    private readonly HttpClient _httpClient;
    private readonly string _baseUrl;
    /// <summary>
    /// Null until SetAuthToken is called; while it is null or empty, CreateRequest adds no
    /// Authorization header to the message.
    /// </summary>
    private string? _authToken;

    /// <summary>
    /// 初始化服务
    /// </summary>
    /// <param name="httpClient">HTTP 客户端</param>
    /// <param name="baseUrl">基础 URL</param>
    public TrafficRuleApiService(HttpClient httpClient, string baseUrl)
    {
        _httpClient = httpClient;
        _baseUrl = baseUrl.TrimEnd('/');
        // HttpClient throws InvalidOperationException if Timeout is changed after the client has
        // started sending requests, so the instance passed in must still be unused.
        _httpClient.Timeout = TimeSpan.FromSeconds(30);
    }

    /// <summary>
    /// 设置认证令牌
    /// </summary>
    /// <param name="token">JWT 令牌</param>
    public void SetAuthToken(string token)
    {
        // An empty or null token clears _authToken, so CreateRequest stops adding a header, and
        // also clears any default header set earlier on the client.
        _authToken = token;
        if (!string.IsNullOrEmpty(token))
        {
            _httpClient.DefaultRequestHeaders.Authorization = 
                new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", token);
        }
        else
        {
            _httpClient.DefaultRequestHeaders.Authorization = null;
        }
    }

    /// <summary>
    /// 创建 HTTP 请求消息
    /// </summary>
    private HttpRequestMessage CreateRequest(HttpMethod method, string url)
    {
        // The url argument is appended verbatim, so callers pass "" for the collection, "/{id}"
        // for one rule, or a query string starting with "?".
        var request = new HttpRequestMessage(method, $"{_baseUrl}/api/v1/traffic-rules{url}");
        if (!string.IsNullOrEmpty(_authToken))
        {
            request.Headers.Authorization = 
                new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", _authToken);
        }
        return request;
    }

    /// <summary>
    /// 执行 HTTP 请求，带重试逻辑
    /// </summary>
    private async Task<T?> ExecuteWithRetryAsync<T>(
        Func<Task<T?>> operation,
        string operationName) where T : class
    {
        Exception? lastException = null;
        // With MaxRetryCount = 3 this runs attempts 0 to 3, four in total. A non-null result
        // returns at once, while a null result counts as an unsuccessful attempt and the loop
        // moves on without waiting. Request failures and client timeouts are caught and delayed
        // only before the last attempt; on the last attempt the when filters are false, so the
        // exception propagates to the caller.
        for (int retry = 0; retry <= MaxRetryCount; retry++)
        {
            try
            {
                var result = await operation();
                if (result != null)
                {
                    return result;
                }
            }
            catch (HttpRequestException ex) when (retry < MaxRetryCount)
            {
                lastException = ex;
                Log.Debug(ex, "{Operation} failed, attempt {Attempt}/{MaxAttempts}",
                    operationName, retry + 1, MaxRetryCount + 1);
                await Task.Delay(_retryDelay);
            }
            catch (TaskCanceledException ex) when (retry < MaxRetryCount && ex.InnerException is TimeoutException)
            {
                // HttpClient reports its own Timeout as a TaskCanceledException whose inner
                // exception is a TimeoutException; other cancellations do not match this filter
                // and propagate immediately.
                lastException = ex;
                Log.Debug("{Operation} timeout, attempt {Attempt}/{MaxAttempts}",
                    operationName, retry + 1, MaxRetryCount + 1);
                await Task.Delay(_retryDelay);
            }
        }

        // Reached only when the final attempt returned null, since an exception on that attempt
        // escapes the loop; lastException is null if no earlier attempt threw.
        Log.Warning(lastException, "{Operation} failed after {MaxAttempts} attempts", operationName, MaxRetryCount + 1);
        return null;
    }

    /// <inheritdoc />
    public async Task<List<TrafficRuleModel>> GetTrafficRulesAsync(
        int page = 1,
        int pageSize = 20,
        string? keyword = null,
        Guid? networkId = null)
    {
        return await ExecuteWithRetryAsync(async () =>
        {
            // Example: page 2, pageSize 20 and keyword "a b" produce
            // "?pageNumber=2&pageSize=20&keyword=a%20b".
            var queryString = $"?pageNumber={page}&pageSize={pageSize}";
            if (!string.IsNullOrEmpty(keyword))
                queryString += $"&keyword={Uri.EscapeDataString(keyword)}";
            if (networkId.HasValue)
                queryString += $"&networkId={networkId.Value}";

            using var request = CreateRequest(HttpMethod.Get, queryString);
            var response = await _httpClient.SendAsync(request);

            if (!response.IsSuccessStatusCode)
            {
                Log.Warning("GetTrafficRules failed with status: {Status}", response.StatusCode);
                // An empty list is non-null, so a failing status ends the retry loop at once
                // instead of triggering more attempts.
                return new List<TrafficRuleModel>();
            }

            var content = await response.Content.ReadAsStringAsync();
            var result = JsonSerializer.Deserialize<ApiResponse<Shared.Models.Common.PagedResult<TrafficRuleModel>>>(
                content, _deserializeOptions);

            // A body with no Data or no Items also yields an empty list; the outer ?? covers the
            // null that ExecuteWithRetryAsync returns when every attempt comes back null.
            return result?.Data?.Items ?? new List<TrafficRuleModel>();
        }, "GetTrafficRules") ?? new List<TrafficRuleModel>();
    }

    /// <inheritdoc />
    public async Task<TrafficRuleModel?> GetTrafficRuleByIdAsync(Guid id)
    {
        return await ExecuteWithRetryAsync(async () =>
        {
            using var request = CreateRequest(HttpMethod.Get, $"/{id}");
            var response = await _httpClient.SendAsync(request);

            // A 404 returns null, which ExecuteWithRetryAsync treats like any other null result
            // and runs the request again.
            if (response.StatusCode == HttpStatusCode.NotFound)
            {
                Log.Information("Traffic rule not found: {Id}", id);
                return null;
            }

            if (!response.IsSuccessStatusCode)
            {
                Log.Warning("GetTrafficRuleById failed with status: {Status}", response.StatusCode);
                return null;
            }

            var content = await response.Content.ReadAsStringAsync();
            var result = JsonSerializer.Deserialize<ApiResponse<TrafficRuleModel>>(
                content, _deserializeOptions);

            return result?.Data;
        }, "GetTrafficRuleById");
    }

    /// <inheritdoc />
    public async Task<TrafficRuleModel?> CreateTrafficRuleAsync(TrafficRuleCreateRequest request)
    {
        // This flag is captured by the retry lambda and persists across its attempts within this
        // one call.
        var created = false;
        return await ExecuteWithRetryAsync(async () =>
        {
            // Once the server has accepted the POST, later attempts do not send it again.
            if (created)
                return null;
            using var httpRequest = CreateRequest(HttpMethod.Post, "");
            // Properties are written in camelCase, and null properties are left out of the JSON
            // entirely.
            var json = JsonSerializer.Serialize(request, _jsonOptions);
            httpRequest.Content = new StringContent(json, Encoding.UTF8, "application/json");

            var response = await _httpClient.SendAsync(httpRequest);
            if (!response.IsSuccessStatusCode)
            {
                var errorContent = await response.Content.ReadAsStringAsync();
                Log.Warning("CreateTrafficRule failed: {Error}", errorContent);
                return null;
            }

            // Set before the body is read, so if the response has no Data, the remaining attempts
            // return null without sending the POST again, and the caller receives null.
            created = true;
            var responseContent = await response.Content.ReadAsStringAsync();
            var result = JsonSerializer.Deserialize<ApiResponse<TrafficRuleModel>>(
                responseContent, _deserializeOptions);

            Log.Information("Traffic rule created successfully: {Name}", request.Name);
            return result?.Data;
        }, "CreateTrafficRule");
    }

    /// <inheritdoc />
    public async Task<TrafficRuleModel?> UpdateTrafficRuleAsync(Guid id, TrafficRuleUpdateRequest request)
    {
        return await ExecuteWithRetryAsync(async () =>
        {
            using var httpRequest = CreateRequest(HttpMethod.Put, $"/{id}");
            // Because null properties are omitted, only the fields the caller set on
            // TrafficRuleUpdateRequest are sent to the server.
            var json = JsonSerializer.Serialize(request, _jsonOptions);
            httpRequest.Content = new StringContent(json, Encoding.UTF8, "application/json");

            var response = await _httpClient.SendAsync(httpRequest);

            // As with the lookup, this null is seen by ExecuteWithRetryAsync as an unsuccessful
            // attempt, so the PUT is sent again.
            if (response.StatusCode == HttpStatusCode.NotFound)
            {
                Log.Warning("Traffic rule not found for update: {Id}", id);
                return null;
            }

            if (!response.IsSuccessStatusCode)
            {
                var errorContent = await response.Content.ReadAsStringAsync();
                Log.Warning("UpdateTrafficRule failed: {Error}", errorContent);
                return null;
            }

            var responseContent = await response.Content.ReadAsStringAsync();
            var result = JsonSerializer.Deserialize<ApiResponse<TrafficRuleModel>>(
                responseContent, _deserializeOptions);

            // API 更新成功后可能返回空 data，需要重新获取规则
            if (result?.Data != null)
            {
                Log.Information("Traffic rule updated successfully: {Id}", id);
                return result.Data;
            }
            else if (result?.Success == true)
            {
                // When Success is true but Data is empty, the rule is read back through the
                // non-retrying fetch so that a retry loop does not run inside another retry loop.
                Log.Information("Traffic rule update accepted, fetching updated rule: {Id}", id);
                return await GetTrafficRuleByIdInternalAsync(id);
            }

            return null;
        }, "UpdateTrafficRule");
    }

    /// <summary>
    /// 内部方法：获取流量规则（不含重试逻辑）
    /// </summary>
    private async Task<TrafficRuleModel?> GetTrafficRuleByIdInternalAsync(Guid id)
    {
        try
        {
            // Runs inside UpdateTrafficRuleAsync's retry loop; any failing status, exception or
            // missing Data becomes null, and the enclosing loop decides what happens next.
            using var request = CreateRequest(HttpMethod.Get, $"/{id}");
            var response = await _httpClient.SendAsync(request);

            if (!response.IsSuccessStatusCode)
            {
                return null;
            }

            var content = await response.Content.ReadAsStringAsync();
            var result = JsonSerializer.Deserialize<ApiResponse<TrafficRuleModel>>(
                content, _deserializeOptions);

            return result?.Data;
        }
        catch
        {
            // Every exception is swallowed here, including JSON errors, so a failed read-back
            // never throws out of the update.
            return null;
        }
    }

    /// <inheritdoc />
    public async Task<bool> DeleteTrafficRuleAsync(Guid id)
    {
        // A success or a 404 ends the loop at once; any other status is logged and retried after
        // _retryDelay. An exception on the last attempt is not caught and propagates to the
        // caller.
        for (int retry = 0; retry <= MaxRetryCount; retry++)
        {
            try
            {
                using var request = CreateRequest(HttpMethod.Delete, $"/{id}");
                var response = await _httpClient.SendAsync(request);

                if (response.StatusCode == HttpStatusCode.NotFound)
                {
                    Log.Warning("Traffic rule not found for deletion: {Id}", id);
                    return false;
                }

                if (response.IsSuccessStatusCode)
                {
                    Log.Information("Traffic rule deleted successfully: {Id}", id);
                    return true;
                }

                Log.Warning("DeleteTrafficRule failed with status: {Status}, attempt {Attempt}",
                    response.StatusCode, retry + 1);
            }
            catch (Exception ex) when (retry < MaxRetryCount)
            {
                Log.Debug(ex, "DeleteTrafficRule error, attempt {Attempt}", retry + 1);
            }

            // Runs after both non-success statuses and caught exceptions, including after the
            // fourth attempt before the method returns false.
            await Task.Delay(_retryDelay);
        }

        return false;
    }

    /// <inheritdoc />
    public async Task<bool> EnableTrafficRuleAsync(Guid id)
    {
        // Sends POST /{id}/enable; DisableTrafficRuleAsync sends the same request with "disable".
        return await ToggleRuleEnabledStatusAsync(id, "enable");
    }

    /// <inheritdoc />
    public async Task<bool> DisableTrafficRuleAsync(Guid id)
    {
        return await ToggleRuleEnabledStatusAsync(id, "disable");
    }

    /// <summary>
    /// 切换规则启用状态
    /// </summary>
    private async Task<bool> ToggleRuleEnabledStatusAsync(Guid id, string action)
    {
        for (int retry = 0; retry <= MaxRetryCount; retry++)
        {
            try
            {
                // The POST has no body; the action segment alone selects enable or disable.
                using var request = CreateRequest(HttpMethod.Post, $"/{id}/{action}");
                var response = await _httpClient.SendAsync(request);

                if (response.StatusCode == HttpStatusCode.NotFound)
                {
                    Log.Warning("Traffic rule not found for {Action}: {Id}", action, id);
                    return false;
                }

                if (response.IsSuccessStatusCode)
                {
                    // The template appends "d" to the action, so the log reads "enabled" or
                    // "disabled".
                    Log.Information("Traffic rule {Action}d successfully: {Id}", action, id);
                    return true;
                }

                Log.Warning("{Action}TrafficRule failed with status: {Status}, attempt {Attempt}",
                    action, response.StatusCode, retry + 1);
            }
            catch (Exception ex) when (retry < MaxRetryCount)
            {
                Log.Debug(ex, "{Action}TrafficRule error, attempt {Attempt}", action, retry + 1);
            }

            await Task.Delay(_retryDelay);
        }

        return false;
    }

    /// <summary>
    /// Used only for request bodies: camelCase names and omission of null values.
    /// </summary>
    private static readonly JsonSerializerOptions _jsonOptions = new()
    {
        PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
        DefaultIgnoreCondition = System.Text.Json.Serialization.JsonIgnoreCondition.WhenWritingNull
    };

    /// <summary>
    /// Used only for responses; case-insensitive matching lets camelCase JSON bind to the
    /// PascalCase model properties.
    /// </summary>
    private static readonly JsonSerializerOptions _deserializeOptions = new()
    {
        PropertyNameCaseInsensitive = true
    };

    /// <summary>
    /// Counts retries, not attempts: each loop makes MaxRetryCount + 1 attempts, which is why the
    /// logs show totals such as "attempt 1/4".
    /// </summary>
    private const int MaxRetryCount = 3;
    /// <summary>
    /// The pause between attempts. ExecuteWithRetryAsync waits only after a caught exception, while
    /// the delete and toggle loops wait after every unsuccessful attempt.
    /// </summary>
    private readonly TimeSpan _retryDelay = TimeSpan.FromMilliseconds(500);
}

/// <summary>
/// 流量规则创建请求
/// </summary>
public class TrafficRuleCreateRequest
{
    /// <summary>
    /// 规则名称
    /// </summary>
    public string Name { get; set; } = string.Empty;

    /// <summary>
    /// 网络 ID
    /// </summary>
    public Guid NetworkId { get; set; }

    /// <summary>
    /// 规则描述
    /// </summary>
    public string? Description { get; set; }

    /// <summary>
    /// 优先级
    /// </summary>
    public int Priority { get; set; } = 100;

    /// <summary>
    /// 动作 (allow/deny)
    /// </summary>
    public string Action { get; set; } = "allow";

    /// <summary>
    /// 源 CIDR
    /// </summary>
    public string? SourceCidr { get; set; }

    /// <summary>
    /// 源标签 ID 列表 (JSON 格式)
    /// </summary>
    public string? SourceTagIds { get; set; }

    /// <summary>
    /// 目标 CIDR
    /// </summary>
    public string? DestinationCidr { get; set; }

    /// <summary>
    /// 目标标签 ID 列表 (JSON 格式)
    /// </summary>
    public string? DestinationTagIds { get; set; }

    /// <summary>
    /// 协议
    /// </summary>
    public string? Protocol { get; set; }

    /// <summary>
    /// 目标端口
    /// </summary>
    public string? DestinationPort { get; set; }

    /// <summary>
    /// 规则是否启用
    /// </summary>
    public bool Enabled { get; set; } = true;
}

/// <summary>
/// 流量规则更新请求
/// </summary>
public class TrafficRuleUpdateRequest
{
    /// <summary>
    /// 规则名称
    /// </summary>
    public string? Name { get; set; }

    /// <summary>
    /// 规则描述
    /// </summary>
    public string? Description { get; set; }

    /// <summary>
    /// 优先级
    /// </summary>
    public int? Priority { get; set; }

    /// <summary>
    /// 动作 (allow/deny)
    /// </summary>
    public string? Action { get; set; }

    /// <summary>
    /// 源 CIDR
    /// </summary>
    public string? SourceCidr { get; set; }

    /// <summary>
    /// 源标签 ID 列表 (JSON 格式)
    /// </summary>
    public string? SourceTagIds { get; set; }

    /// <summary>
    /// 目标 CIDR
    /// </summary>
    public string? DestinationCidr { get; set; }

    /// <summary>
    /// 目标标签 ID 列表 (JSON 格式)
    /// </summary>
    public string? DestinationTagIds { get; set; }

    /// <summary>
    /// 协议
    /// </summary>
    public string? Protocol { get; set; }

    /// <summary>
    /// 目标端口
    /// </summary>
    public string? DestinationPort { get; set; }

    /// <summary>
    /// 规则是否启用
    /// </summary>
    public bool? Enabled { get; set; }
}

/// <summary>
/// 流量规则数据模型
/// </summary>
public class TrafficRuleModel
{
    /// <summary>
    /// 规则 ID
    /// </summary>
    public Guid Id { get; set; }

    /// <summary>
    /// 网络 ID
    /// </summary>
    public Guid NetworkId { get; set; }

    /// <summary>
    /// 规则名称
    /// </summary>
    public string Name { get; set; } = string.Empty;

    /// <summary>
    /// 规则描述
    /// </summary>
    public string? Description { get; set; }

    /// <summary>
    /// 优先级
    /// </summary>
    public int Priority { get; set; } = 100;

    /// <summary>
    /// 动作 (allow/deny)
    /// </summary>
    public string Action { get; set; } = "allow";

    /// <summary>
    /// 源 CIDR
    /// </summary>
    public string? SourceCidr { get; set; }

    /// <summary>
    /// 源标签 ID 列表 (JSON 格式)
    /// </summary>
    public string? SourceTagIds { get; set; }

    /// <summary>
    /// 目标 CIDR
    /// </summary>
    public string? DestinationCidr { get; set; }

    /// <summary>
    /// 目标标签 ID 列表 (JSON 格式)
    /// </summary>
    public string? DestinationTagIds { get; set; }

    /// <summary>
    /// 协议
    /// </summary>
    public string? Protocol { get; set; }

    /// <summary>
    /// 目标端口
    /// </summary>
    public int? DestinationPort { get; set; }

    /// <summary>
    /// 规则是否启用
    /// </summary>
    public bool Enabled { get; set; } = true;

    /// <summary>
    /// 创建时间
    /// </summary>
    public DateTime CreatedAt { get; set; }

    /// <summary>
    /// 更新时间
    /// </summary>
    public DateTime UpdatedAt { get; set; }
}
