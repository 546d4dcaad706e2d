using System.Net;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text.Json;
using LorroNex.Client.Models.Auth;
using LorroNex.Client.Services;

namespace LorroNex.Client.Core.Services.Auth;

/// <summary>
/// User account sign-in against the coordination server's HTTP API (same base URL as gRPC):
/// POST /api/v1/auth/login {email,password} → {token, user{email}};
/// GET /api/v1/auth/my-networks (Bearer) → [{networkId,name,role}];
/// POST /api/v1/auth/logout (Bearer).
/// The session is kept in <see cref="UserCredentialStore"/>; the account e-mail and server go to
/// the client config (control.auth) when a config service is at hand.
/// </summary>
public sealed class ClientAuthService
{
    /// <summary>
    /// Web defaults match property names case-insensitively in camelCase, so "token" in the answer
    /// binds to Token.
    /// </summary>
    private static readonly JsonSerializerOptions JsonOptions = new(JsonSerializerDefaults.Web);
    /// <summary>
    /// Applies to each request on its own; an expired timeout surfaces as a TaskCanceledException.
    /// </summary>
    private static readonly TimeSpan RequestTimeout = TimeSpan.FromSeconds(30);

    private readonly UserCredentialStore _store;
    private readonly IConfigService? _configService;
    /// <summary>
    /// Guards _current, _loaded and the store calls made with them. The store holds its own
    /// semaphore, so calling it while holding this gate does not deadlock.
    /// </summary>
    private readonly SemaphoreSlim _sessionGate = new(1, 1);
    private AuthSession? _current;
    /// <summary>
    /// Separates "not read yet" from "read and found nothing", so a missing session is not reloaded
    /// on every call.
    /// </summary>
    private bool _loaded;

    public ClientAuthService(UserCredentialStore store, IConfigService? configService)
    {
        _store = store ?? throw new ArgumentNullException(nameof(store));
        _configService = configService;
    }

    public async Task<AuthSession> LoginAsync(string serverUrl, string email, string password, CancellationToken cancellationToken = default)
    {
        var baseUrl = NormalizeServerUrl(serverUrl);
        using var client = CreateClient();
        using var response = await client.PostAsJsonAsync($"{baseUrl}/api/v1/auth/login", new { email, password }, JsonOptions, cancellationToken);
        await EnsureSuccessAsync(response, "login", cancellationToken);

        var body = await response.Content.ReadFromJsonAsync<LoginResponse>(JsonOptions, cancellationToken);
        // Without a token nothing is stored and the previous session stays.
        if (string.IsNullOrEmpty(body?.Token))
            throw new InvalidOperationException("The server's login answer holds no token.");

        // When the answer carries no user object, the e-mail the user typed is used instead.
        var session = new AuthSession
        {
            ServerUrl = baseUrl,
            AccessToken = body.Token,
            User = new AuthUser
            {
                Email = body.User?.Email ?? email
            }
        };

        // The file is saved before memory is updated. If the save throws, _current keeps the
        // previous session.
        await _sessionGate.WaitAsync(cancellationToken);
        try
        {
            await _store.SaveAsync(session, cancellationToken);
            _current = session;
            _loaded = true;
        }
        finally
        {
            _sessionGate.Release();
        }

        // Runs outside the gate, and its failures are only logged, so a config that cannot be
        // written does not fail the login.
        await RecordAccountInConfigAsync(session.User.Email, baseUrl, cancellationToken);
        Serilog.Log.Information("Signed in as {Email} at {Server}", session.User.Email, baseUrl);
        return session;
    }

    /// <summary>Returns the session of this run, or the stored one from an earlier run.</summary>
    public async Task<AuthSession?> TryRestoreSessionAsync(CancellationToken cancellationToken = default)
    {
        await _sessionGate.WaitAsync(cancellationToken);
        try
        {
            if (!_loaded)
            {
                _current = await _store.LoadAsync(cancellationToken);
                _loaded = true;
            }
            return _current;
        }
        finally
        {
            _sessionGate.Release();
        }
    }

    public async Task<IReadOnlyList<MyNetworkInfo>> GetMyNetworksAsync(string serverUrl, string accessToken, CancellationToken cancellationToken = default)
    {
        var baseUrl = NormalizeServerUrl(serverUrl);
        using var client = CreateClient();
        using var request = new HttpRequestMessage(HttpMethod.Get, $"{baseUrl}/api/v1/auth/my-networks");
        request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);
        using var response = await client.SendAsync(request, cancellationToken);

        // ForgetSessionAsync clears only a session holding this same token, so a newer login
        // survives. EnsureSuccessAsync below still throws UnauthorizedAccessException.
        if (response.StatusCode == HttpStatusCode.Unauthorized)
        {
            // The server no longer knows this token: the stored session is worthless.
            await ForgetSessionAsync(accessToken, cancellationToken);
        }
        await EnsureSuccessAsync(response, "my-networks", cancellationToken);

        var networks = await response.Content.ReadFromJsonAsync<List<MyNetworkInfo>>(JsonOptions, cancellationToken);
        return networks ?? new List<MyNetworkInfo>();
    }

    public async Task LogoutAsync(string serverUrl, string accessToken, CancellationToken cancellationToken = default)
    {
        var baseUrl = NormalizeServerUrl(serverUrl);
        using var client = CreateClient();
        using var request = new HttpRequestMessage(HttpMethod.Post, $"{baseUrl}/api/v1/auth/logout");
        request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);
        using var response = await client.SendAsync(request, cancellationToken);

        // A token the server has already dropped is as good as logged out.
        if (response.StatusCode != HttpStatusCode.Unauthorized)
            await EnsureSuccessAsync(response, "logout", cancellationToken);

        // Reached only after a success or a 401. Any other failure throws above and leaves the
        // session in place.
        await ForgetSessionAsync(accessToken, cancellationToken);
        // Empty strings clear the account from control.auth.
        await RecordAccountInConfigAsync(string.Empty, string.Empty, cancellationToken);
        Serilog.Log.Information("Signed out from {Server}", baseUrl);
    }

    private async Task ForgetSessionAsync(string accessToken, CancellationToken cancellationToken)
    {
        await _sessionGate.WaitAsync(cancellationToken);
        try
        {
            // Reads the file when this run has not yet loaded it. A null result, including one
            // from an unreadable file, also leads to the file being deleted.
            var current = _loaded ? _current : await _store.LoadAsync(cancellationToken);
            if (current == null || string.Equals(current.AccessToken, accessToken, StringComparison.Ordinal))
            {
                await _store.ClearAsync(cancellationToken);
                _current = null;
                _loaded = true;
            }
        }
        finally
        {
            _sessionGate.Release();
        }
    }

    /// <summary>
    /// Does nothing without a config service. Failures are logged and never reach the caller.
    /// </summary>
    private async Task RecordAccountInConfigAsync(string email, string serverUrl, CancellationToken cancellationToken)
    {
        if (_configService == null)
            return;
        try
        {
            var config = _configService.Config;
            config.Control.Auth.Email = email;
            config.Control.Auth.ServerUrl = serverUrl;
            await _configService.SaveConfigAsync(config, cancellationToken);
        }
        catch (Exception ex)
        {
            Serilog.Log.Warning(ex, "Could not record the account in the client config");
        }
    }

    /// <summary>
    /// Each call gets a new handler and client, and both are disposed with the using that holds the
    /// client.
    /// </summary>
    private HttpClient CreateClient()
    {
        var handler = new HttpClientHandler();
        if (_configService?.Config.Control.SkipSslCertificateValidation == true)
            handler.ServerCertificateCustomValidationCallback = HttpClientHandler.DangerousAcceptAnyServerCertificateValidator;
        return new HttpClient(handler) { Timeout = RequestTimeout };
    }

    private static string NormalizeServerUrl(string serverUrl)
    {
        if (string.IsNullOrWhiteSpace(serverUrl))
            throw new ArgumentException("A server address is needed.", nameof(serverUrl));
        var url = serverUrl.Trim().TrimEnd('/');
        if (!url.Contains("://", StringComparison.Ordinal))
            url = "https://" + url;
        return url;
    }

    private static async Task EnsureSuccessAsync(HttpResponseMessage response, string operation, CancellationToken cancellationToken)
    {
        if (response.IsSuccessStatusCode)
            return;

        string? message = null;
        try
        {
            // The error body is expected as {message}. A body that is not JSON of that shape is
            // ignored, and the status is used instead.
            var error = await response.Content.ReadFromJsonAsync<ErrorResponse>(JsonOptions, cancellationToken);
            message = error?.Message;
        }
        catch (Exception ex) when (ex is JsonException or NotSupportedException or InvalidOperationException)
        {
        }

        // For example "503 Service Unavailable" when the body gives no message.
        var text = string.IsNullOrEmpty(message) ? $"{(int)response.StatusCode} {response.ReasonPhrase}" : message;
        // A 401 surfaces as UnauthorizedAccessException. Every other failure surfaces as
        // InvalidOperationException naming the operation.
        if (response.StatusCode == HttpStatusCode.Unauthorized)
            throw new UnauthorizedAccessException(text);
        throw new InvalidOperationException($"Account {operation} failed: {text}");
    }

    private sealed class LoginResponse
    {
        public string? Token { get; set; }
        public AuthUser? User { get; set; }
    }

    private sealed class ErrorResponse
    {
        public string? Message { get; set; }
    }
}
