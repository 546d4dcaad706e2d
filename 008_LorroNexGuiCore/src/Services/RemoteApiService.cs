/*
 * Fetches a node's status, peer list and dashboard from a control-plane server over HTTP. The
 * caller must first call Initialize with a server URL and node token; until then, and after Reset,
 * every query returns null without sending anything. All three public queries go through GetAsync,
 * which builds the URL, adds the token header and deserializes the JSON reply. GetAsync turns each
 * failure into a null result and logs it only at Debug level, so callers cannot tell the cause.
 */
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using Microsoft.Extensions.Logging;
using LorroNex.Gui.Core.Models;
namespace LorroNex.Gui.Core.Services;
/// <summary>
/// Minimal HTTP client used to query live state from the control-plane
/// server.
/// </summary>
public class RemoteApiService : IDisposable
{
    /// <summary>
    /// Case-insensitive matching lets the models bind to camelCase or PascalCase JSON names.
    /// </summary>
    private static readonly JsonSerializerOptions JsonOpts = new()
    {
        PropertyNameCaseInsensitive = true,
        PropertyNamingPolicy = JsonNamingPolicy.CamelCase
    };
    private readonly HttpClient _httpClient;
    private readonly ILogger<RemoteApiService> _logger;
    /// <summary>
    /// Held as one immutable record so the URL and token are always swapped together, and volatile
    /// so a change on one thread is seen by requests on another.
    /// </summary>
    private volatile EndpointCredentials? _creds;
    public bool IsInitialized => _creds is not null;
    public RemoteApiService(ILogger<RemoteApiService> logger)
    {
        _logger = logger;
        // A two-minute pooled connection lifetime makes the handler open fresh connections
        // periodically instead of reusing one socket forever.
        _httpClient = new HttpClient(new SocketsHttpHandler
        {
            PooledConnectionLifetime = TimeSpan.FromMinutes(2),
        })
        {
            // A request that runs past ten seconds throws, and GetAsync catches that and returns
            // null.
            Timeout = TimeSpan.FromSeconds(10),
        };
    }
    /// <summary>
    /// Lets a caller supply the HttpClient; Dispose will still dispose it.
    /// </summary>
    internal RemoteApiService(ILogger<RemoteApiService> logger, HttpClient httpClient)
    {
        _logger = logger;
        _httpClient = httpClient;
    }
    public void Initialize(string serverUrl, string nodeToken)
    {
        // A blank URL or token clears the credentials, so this call works like Reset.
        if (string.IsNullOrWhiteSpace(serverUrl) || string.IsNullOrWhiteSpace(nodeToken))
        {
            _creds = null;
            return;
        }
        var normalized = serverUrl.TrimEnd('/');
        _creds = new EndpointCredentials(normalized, nodeToken);
        _logger.LogInformation("RemoteApiService initialized, ServerUrl={Url}", normalized);
    }
    public void Reset() => _creds = null;
    // ── Helpers ──────────────────────────────────────────────────────────────
    private static HttpRequestMessage CreateRequest(HttpMethod method, string path, EndpointCredentials creds)
    {
        var url = creds.ServerUrl + "/" + path.TrimStart('/');
        var req = new HttpRequestMessage(method, url);
        // The token goes on each request, not on the shared client's default headers, so replacing
        // the credentials never changes the client.
        req.Headers.Add("X-Node-Token", creds.NodeToken);
        return req;
    }
    private async Task<T?> GetAsync<T>(string path, CancellationToken ct = default) where T : class
    {
        // Reads the field once, so a concurrent Initialize or Reset cannot mix credentials within
        // one request.
        var creds = _creds;
        if (creds is null) return default;
        try
        {
            using var req = CreateRequest(HttpMethod.Get, path, creds);
            using var resp = await _httpClient.SendAsync(req, ct);
            if (!resp.IsSuccessStatusCode)
            {
                _logger.LogDebug("RemoteApi {Path} returned {Status}", path, resp.StatusCode);
                return default;
            }
            var json = await resp.Content.ReadAsStringAsync(ct);
            // A JSON body of "null" also gives null, and malformed JSON throws into the catch
            // below.
            return JsonSerializer.Deserialize<T>(json, JsonOpts);
        }
        catch (Exception ex)
        {
            _logger.LogDebug(ex, "RemoteApi {Path} failed", path);
            return default;
        }
    }
    // ── Public API methods ───────────────────────────────────────────────────
    public async Task<RemoteNodeStatus?> GetSelfStatusAsync(CancellationToken ct = default)
        => await GetAsync<RemoteNodeStatus>("api/v1/node/self/status", ct);
    public async Task<List<NodeInfo>?> GetSelfPeersAsync(CancellationToken ct = default)
        => await GetAsync<List<NodeInfo>>("api/v1/node/self/peers", ct);
    public async Task<RemoteDashboard?> GetSelfDashboardAsync(CancellationToken ct = default)
        => await GetAsync<RemoteDashboard>("api/v1/node/self/dashboard", ct);
    // ── Dispose ──────────────────────────────────────────────────────────────
    public void Dispose() => _httpClient.Dispose();
    private sealed record EndpointCredentials(string ServerUrl, string NodeToken);
}
/// <summary>Node status as reported by the server.</summary>
public class RemoteNodeStatus
{
    /// <summary>
    /// Text fields missing from the JSON stay empty strings, while nullable ones stay null.
    /// </summary>
    public bool NetworkActive { get; set; }
    public bool Enabled { get; set; }
    public string NodeId { get; set; } = string.Empty;
    public string Status { get; set; } = string.Empty;
    public string VirtualIp { get; set; } = string.Empty;
    public string? VirtualIpv6 { get; set; }
    public Guid NetworkId { get; set; }
    public string NetworkName { get; set; } = string.Empty;
    public string NetworkCidr { get; set; } = string.Empty;
    public string? NetworkCidrV6 { get; set; }
    public string? Hostname { get; set; }
    public string? OsName { get; set; }
    public string? ClientVersion { get; set; }
    public bool IsSubnetRouter { get; set; }
    public string? SubnetCidr { get; set; }
    public bool IsExitNode { get; set; }
    public DateTime? LastSeen { get; set; }
}

/// <summary>Mirrors the server's node dashboard response.</summary>
public class RemoteDashboard
{
    /// <summary>
    /// Fields are filled only from the server reply, and the counts default to zero when absent.
    /// </summary>
    public bool NetworkActive { get; set; }
    public string NetworkName { get; set; } = string.Empty;
    public string NetworkCidr { get; set; } = string.Empty;
    public int TotalNodes { get; set; }
    public int OnlineNodes { get; set; }
    public string MyNodeId { get; set; } = string.Empty;
    public string MyVirtualIp { get; set; } = string.Empty;
    public string? MyHostname { get; set; }
    public string? MyOsName { get; set; }
    public string? MyClientVersion { get; set; }
    public string MyStatus { get; set; } = string.Empty;
}
