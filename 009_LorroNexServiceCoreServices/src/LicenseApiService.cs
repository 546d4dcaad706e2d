/*
 * Calls the license REST endpoints under the base URL plus "/api/v1/license" and maps replies onto
 * the model classes below. Each call builds a request through CreateRequest, sends it on the
 * injected HttpClient, and in most cases unwraps a JSON envelope with `success`, `data` and
 * `message` through UnwrapAsync. To send a bearer token, call SetAuthToken before making requests.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using LorroNex.Client.Models;

namespace LorroNex.Service.Core.Services;

/// <summary>
/// HTTP client for the License REST API (/api/v1/license/*).
/// </summary>
public class LicenseApiService : ILicenseApiService
{
    /// <summary>
    /// Injected and shared, so the Timeout set in the constructor applies to every user of this
    /// HttpClient instance.
    /// </summary>
    private readonly HttpClient _httpClient;
    private readonly string _baseUrl;
    private string? _authToken;

    public LicenseApiService(HttpClient httpClient, string baseUrl)
    {
        _httpClient = httpClient;
        // Trailing slashes are trimmed because every path appended later is either empty or starts
        // with "/".
        _baseUrl = baseUrl.TrimEnd('/');
        // HttpClient throws InvalidOperationException if Timeout is changed after the client has
        // sent its first request, so a client passed in must not have been used yet.
        _httpClient.Timeout = TimeSpan.FromSeconds(30);
    }

    /// <summary>
    /// Stores the token for CreateRequest and, if it is non-empty, also sets it as the client's
    /// default Authorization header. An empty token makes CreateRequest stop adding the header, but
    /// leaves any earlier default header in place.
    /// </summary>
    public void SetAuthToken(string token)
    {
        _authToken = token;
        if (!string.IsNullOrEmpty(token))
        {
            _httpClient.DefaultRequestHeaders.Authorization =
                new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", token);
        }
    }

    private System.Net.Http.HttpRequestMessage CreateRequest(System.Net.Http.HttpMethod method, string url)
    {
        var req = new System.Net.Http.HttpRequestMessage(method, _baseUrl + "/api/v1/license" + url);
        if (!string.IsNullOrEmpty(_authToken))
            req.Headers.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", _authToken);
        return req;
    }

    /// <summary>
    /// Case-insensitive matching lets camelCase JSON such as "maxNodes" fill MaxNodes.
    /// </summary>
    private static readonly System.Text.Json.JsonSerializerOptions _deserializeOptions = new()
    {
        PropertyNameCaseInsensitive = true
    };

    /// <summary>
    /// The HTTP status is not checked here; the envelope decides. If `success` is true and `data`
    /// is not null, `data` is deserialized into T. Otherwise an InvalidOperationException is thrown
    /// with a message built from the envelope. A body that is not JSON makes Parse throw
    /// JsonException, and a non-boolean `success` makes GetBoolean throw.
    /// </summary>
    private static async Task<T> UnwrapAsync<T>(System.Net.Http.HttpResponseMessage resp)
    {
        using var doc = System.Text.Json.JsonDocument.Parse(await resp.Content.ReadAsStringAsync());
        var root = doc.RootElement;
        if (root.TryGetProperty("success", out var s) && s.GetBoolean() &&
            root.TryGetProperty("data", out var d) && d.ValueKind != System.Text.Json.JsonValueKind.Null)
        {
            return System.Text.Json.JsonSerializer.Deserialize<T>(d, _deserializeOptions)!
                ?? throw new System.InvalidOperationException("License API returned empty data");
        }
        var msg = root.TryGetProperty("message", out var m) ? m.GetString() : null;
        // Extract errorCode from data if present
        var errorCode = root.TryGetProperty("data", out var data) && data.ValueKind == System.Text.Json.JsonValueKind.Object
            && data.TryGetProperty("errorCode", out var ec) ? ec.GetString() : null;
        // For example, {"success":false,"message":"Expired","data":{"errorCode":"CODE"}} gives
        // "Expired [CODE]". Without an errorCode the message is used on its own. With no message
        // either, the text is "HTTP " followed by the status code, such as "HTTP 500".
        throw new System.InvalidOperationException(
            !string.IsNullOrEmpty(errorCode) ? $"{msg} [{errorCode}]" : (msg ?? $"HTTP {(int)resp.StatusCode}"));
    }

    /// <summary>
    /// A 404 status returns null before any parsing. Every other status goes through UnwrapAsync,
    /// which throws unless the envelope reports success.
    /// </summary>
    public async Task<LicenseStatusModel?> GetStatusAsync()
    {
        using var request = CreateRequest(System.Net.Http.HttpMethod.Get, "");
        var resp = await _httpClient.SendAsync(request);
        if (resp.StatusCode == System.Net.HttpStatusCode.NotFound)
            return null;
        return await UnwrapAsync<LicenseStatusModel>(resp);
    }

    public async Task<LicenseImportResultModel> ImportAsync(string fileName, string content)
    {
        using var request = CreateRequest(System.Net.Http.HttpMethod.Post, "/import-json");
        // The anonymous type's member names are serialized as written, giving
        // {"fileName":…,"content":…}.
        var bodyJson = System.Text.Json.JsonSerializer.Serialize(new { fileName, content });
        request.Content = new System.Net.Http.StringContent(bodyJson, System.Text.Encoding.UTF8, "application/json");
        var resp = await _httpClient.SendAsync(request);
        return await UnwrapAsync<LicenseImportResultModel>(resp);
    }

    /// <summary>
    /// Judges success only by the status code. The body is ignored, and a non-2xx status returns
    /// false instead of throwing.
    /// </summary>
    public async Task<bool> RemoveAsync()
    {
        using var request = CreateRequest(System.Net.Http.HttpMethod.Delete, "");
        var resp = await _httpClient.SendAsync(request);
        return resp.IsSuccessStatusCode;
    }
}

/// <summary>
/// Result model for license import
/// </summary>
public class LicenseImportResultModel
{
    /// <summary>
    /// Filled by ImportAsync from the envelope's `data` object. Properties missing from the JSON
    /// keep their defaults: false, null or 0.
    /// </summary>
    public bool Success { get; set; }
    public string? Message { get; set; }
    public string? LicenseKey { get; set; }
    public string? Plan { get; set; }
    public string? PlanName { get; set; }
    public int MaxNodes { get; set; }
    public int MaxNetworks { get; set; }
}

/// <summary>
/// License plan model for API responses
/// </summary>
public class LicensePlanModel
{
    public string Code { get; set; } = string.Empty;
    public string Name { get; set; } = string.Empty;
    public int MaxNodes { get; set; }
    public int MaxNetworks { get; set; }
    public int MaxExitNodes { get; set; }
    public int MaxAclRules { get; set; }
    public string AclTier { get; set; } = string.Empty;
    public int PriceYear { get; set; }
    public bool Perpetual { get; set; }
}

/// <summary>
/// License status model for API responses.
/// Contains both basic license info and enforcement-specific fields.
/// </summary>
public class LicenseStatusModel
{
    /// <summary>
    /// Filled by GetStatusAsync from `data`. Any field absent in the JSON keeps its default, so the
    /// non-nullable strings stay empty and the counts stay 0.
    /// </summary>
    public bool HasLicense { get; set; }
    public bool EnforcementEnabled { get; set; }
    public string? ErrorCode { get; set; }
    public string? ErrorMessage { get; set; }
    public string? LicenseKey { get; set; }
    public string? ProductCode { get; set; }
    public string? Plan { get; set; }
    public string? PlanName { get; set; }
    public int KeyVersion { get; set; }
    /// <summary>
    /// System.Text.Json reads these from ISO 8601 strings. A JSON null or a missing field leaves
    /// them null.
    /// </summary>
    public DateTime? IssuedAt { get; set; }
    public DateTime? ExpiresAt { get; set; }
    public bool IsPerpetual { get; set; }
    public int? DaysRemaining { get; set; }
    public string HardwareId { get; set; } = string.Empty;
    public string? HardwareBinding { get; set; }
    public string LicenseFilePath { get; set; } = string.Empty;
    
    // Enforcement-specific fields
    public int MaxNodes { get; set; }
    public int MaxNetworks { get; set; }
    public int MaxExitNodes { get; set; }
    public int MaxAclRules { get; set; }
    public int MaxSubAccounts { get; set; }
    public int AuditLogDays { get; set; }
    public string? AclTier { get; set; }
    public bool CustomDns { get; set; }
    public bool Mfa { get; set; }
    public bool Sso { get; set; }
    public bool Rbac { get; set; }
}
